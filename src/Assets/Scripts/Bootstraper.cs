/*
 * Runs the game's one-time startup through a lazily created single instance. Run first initializes
 * Facebook and its image cache. It then sets up level, user and settings storage, and then the
 * level manager, advertising and audio singletons. Finally it sets a flag, so later calls return
 * at once.
 */
using Assets.Scripts.Advertising;
using Assets.Scripts.Game.Manager;
using Assets.Scripts.Game.Managers;
using Assets.Scripts.Progress.Levels;
using Assets.Scripts.Progress.User;
using Assets.Scripts.Server;
using UnityEngine;
using UnityEngine.Analytics;

namespace Assets.Scripts
{
    class Bootstraper
    {
        private bool _isLoaded;
        private static Bootstraper _instance;

        private Bootstraper() { }
        public static Bootstraper Instance
        {
            // The instance is created on first access and reused by every later access.
            get { return _instance ?? (_instance = new Bootstraper()); }
        }


        public void Run()
        {
            if (_isLoaded) return;
            Singleton<FaceBookManager>.Instance.Init();
            Server.FacebookImageCacheManager.FacebookImageCacheManager.Instance.Initialize();

            LevelsStorage.Instance.Initialize();
            UserStorage.Instance.Initialize();
            AppSettings.Instance.Initialize();
            Singleton<LevelManager>.Instance.Initialized();
            Singleton<AdvertisingCallBack>.Instance.Initialized();
            Singleton<AudioManager>.Instance.Initialize();

       
            // The flag is set only after every step has returned, so if a step throws, the next
            // call to Run starts again from the beginning.
            _isLoaded = true;
           
            
            
        }
    }
}
