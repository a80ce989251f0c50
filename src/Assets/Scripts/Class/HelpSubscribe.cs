/*
 * Base for components that initialize and subscribe themselves in Awake, Init before Subscribe,
 * and unsubscribe when they are destroyed.
 */
using Assets.Scripts.Interface;
using UnityEngine;

namespace Assets.Scripts.Class
{

 public abstract class HelpSubscribe:MonoBehaviour,ISubscribe
    {
       
        public abstract void Init();
        public abstract void Subscribe();
        public abstract void Unsubscribe();

        void Awake()
        {
            Init();
            Subscribe();
        }

        void OnDestroy()
        {
            Unsubscribe();
        }
    }
}
