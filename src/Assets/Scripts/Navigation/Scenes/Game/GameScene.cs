/*
 * Game scene hook that, on arrival, calls ConstantGame.SetStartCount, reports the game start to
 * analytics, picks a level, shows its title and description, then hands the level to GameManager.
 * On leaving it ends the match, asks AdvertisingCallBack to show a video and detaches its
 * back-button handler. The back button leads to the riddles screen.
 */
using Assets.Scripts.Advertising;
using Assets.Scripts.Constants;
using Assets.Scripts.Game.LevelData;
using Assets.Scripts.Game.Manager;
using Assets.Scripts.Navigation.Scenes.Riddles;
using UnityEngine;

namespace Assets.Scripts.Navigation.Scenes.Game
{
    internal class GameScene : BaseScene
    {
        [SerializeField] private UILabel Description;

        [SerializeField] private UILabel Title;

        private LevelData _level;

        public override SceneType SceneType
        {
            get { return SceneType.Game; }
        }

        public override void OnNavigatedTo(NavigationArgs args)
        {
            base.OnNavigatedTo(args);
            ConstantGame.SetStartCount();
            Singleton<AnalyticsManager>.Instance.StartGame();
            
            var levelData = args as GameNavigationArgs;
            // Level 0 is loaded as the default even when the args carry a level. A non-null
            // LevelData from GameNavigationArgs then replaces it.
            _level = LevelLoader.LoadLevel(0);
            if (levelData != null && levelData.LevelData != null)
            {
                _level = levelData.LevelData;
            }

            // The labels are filled before GameManager.Initialization, which receives the same
            // _level instance.
            SetMathInfo();
            GameManager.Instance.Initialization(_level);
        }

        public override void OnNavigatedFrom()
        {
            GameManager.Instance.OnMatchQuit();
            Singleton<AdvertisingCallBack>.Instance.ShowVideo();
            if (Singleton<BackButtonManager>.Instance.BackButtonAction != null)
                Singleton<BackButtonManager>.Instance.BackButtonAction -= BackButtonActions;
        }

        protected override void BackButtonActions()
        {
            NavigationService.Navigate(new RiddlesNavigationArgs());
        }

        private void SetMathInfo()
        {
            // A null level leaves both labels with their serialized text.
            if (_level == null)
                return;
            Title.text = _level.Title;
            Description.text = _level.Description;
        }
    }
}
