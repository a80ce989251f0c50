/*
 * Rebuilds the grid of LevelItem rows for the LevelManager's current category. Init must run first
 * to find the UIGrid. Initialize then runs again on every ChangeLevelTarget while subscribed. Each
 * rebuild destroys the old rows, creates one prefab per LevelData entry and shows the scroll
 * arrows only when there are more than 5 rows.
 */
using System.Collections.Generic;
using Assets.Scripts.Class;
using Assets.Scripts.Game.LevelData;
using Assets.Scripts.Game.LevelTarget;
using Assets.Scripts.Game.Manager;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Managers;
using UnityEngine;

namespace Assets.Scripts.UI.LevelList
{
    public class LevelList : HelpSubscribe
    {
        private UIGrid _grid;
        [SerializeField]
        private GameObject ArrowUp;
        [SerializeField]
        private GameObject ArrowDown;

        public override void Init()
        {
            _grid = GetComponent<UIGrid>();
        }

        public void Initialize()
        {
            // Old rows are removed before new ones are added, so switching category never mixes
            // rows from two lists.
            foreach (var child in _grid.GetChildList())
            {
                NGUITools.Destroy(child.gameObject);
            }
            _grid.Reposition();

            List<LevelData> levelData = null;
            // Keep this grouping in sync with LevelItem.GetMaxOpenLevel. A type not listed leaves
            // levelData null, and the list stays empty.
            switch (Singleton<LevelManager>.Instance.CurrentLevelType)
            {
                case LevelTargetEnum.Free:
                    levelData = Singleton<LevelManager>.Instance.LevelListFree;
                    break;
                case LevelTargetEnum.History:
                    levelData = Singleton<LevelManager>.Instance.LevelListHistory;
                    break;
                case LevelTargetEnum.Undefined:
                case LevelTargetEnum.Move:
                case LevelTargetEnum.TimeGame:
                case LevelTargetEnum.TimeStep:
                    levelData = Singleton<LevelManager>.Instance.LevelListOther;
                    break;
            }

            if (levelData != null)
                foreach (var data in levelData)
                {
                    // The prefab at Strings.PathLevelItem must carry a LevelItem component for its
                    // row to be filled.
                    var levelItem = Instantiate(Resources.Load(Strings.PathLevelItem)) as GameObject;
                    if (levelItem != null)
                    {
                        var item = levelItem.GetComponent<LevelItem>();
                        item.Initialize(data);
                    }
                    // Scale is reset to one after the row is parented to the grid.
                    _grid.AddChild(levelItem.transform);
                    levelItem.transform.localScale = Vector3.one;
                }

            _grid.Reposition();
            // With 6 rows both arrows show. With 5 or fewer both are hidden.
            ArrowUp.SetActive(_grid.GetChildList().Count > 5);
            ArrowDown.SetActive(_grid.GetChildList().Count > 5);
        }

        public override void Subscribe()
        {
            Singleton<LevelManager>.Instance.ChangeLevelTarget += Initialize;
        }

        public override void Unsubscribe()
        {
            Singleton<LevelManager>.Instance.ChangeLevelTarget -= Initialize;
        }
    }
}
