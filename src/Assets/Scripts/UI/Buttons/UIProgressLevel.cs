/*
 * Shows, for the history, free and other level categories, the highest open level over the
 * category's level count. For example, 4 open of 12 gives "4/12". The text is set once in Init,
 * and Subscribe and Unsubscribe do nothing, so it does not refresh afterwards.
 */
using Assets.Scripts.Class;
using Assets.Scripts.Game.Manager;
using UnityEngine;

namespace Assets.Scripts.UI.Buttons
{
    public class UIProgressLevel : HelpSubscribe
    {
        public UILabel HystoryProgress;
        public UILabel FreeProgress;
        public UILabel OtherProgress;
        private LevelManager _levelManager;

        public override void Init()
        {
            _levelManager = Singleton<LevelManager>.Instance;
            SetContentView();
        }

        private void SetContentView()
        {
            HystoryProgress.text = _levelManager.MaxOpenLevelHistory + "/" + _levelManager.LevelListHistory.Count;
            FreeProgress.text = _levelManager.MaxOpenLevelFree + "/" + _levelManager.LevelListFree.Count;
            OtherProgress.text = _levelManager.MaxOpenLevelOther + "/" + _levelManager.LevelListOther.Count;
        }

        public override void Subscribe()
        {
        }

        public override void Unsubscribe()
        {
        }
    }
}
