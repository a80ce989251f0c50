/*
 * Singleton base that, on Awake, calls the base LateAwake, then Init, then Subscribe. When
 * destroyed, it runs the base OnDestroy cleanup before UnSubscribe.
 */
using UnityEngine;

namespace Assets.Scripts   
{
    public abstract  class HelperSubscribeSingleton<T>:Singleton<T>,ISubscribeSingleton
        where T:MonoBehaviour
    {
        protected  void Awake()
        {
            base.LateAwake();
            Init();
            Subscribe();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnSubscribe();
        }


        public abstract void Subscribe();
      
        public abstract void UnSubscribe();
    }
}
