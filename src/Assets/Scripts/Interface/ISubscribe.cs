/*
 * Internal subscribe pair, spelled Unsubscribe, unlike UnSubscribe in ISubscribeSingleton.
 */
namespace Assets.Scripts.Interface {
    internal interface ISubscribe {
        void Subscribe();
        void Unsubscribe();
    }
}
