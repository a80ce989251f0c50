/*
 * Subscribe and UnSubscribe pair; ISubscribe has the same shape but spells Unsubscribe with a
 * lower-case s.
 */
namespace Assets.Scripts {
    interface ISubscribeSingleton {
        void Subscribe();
        void UnSubscribe();
    }
}
