/*
 * Fills a UI grid with one leaderboard row per GameSparks user, instantiating a stats-item prefab
 * and initialising it with that user's data. Start fills the grid once and subscribes to the
 * score-list event so later completions fill it again. OnDestroy removes that handler.
 */
using Assets.Scripts.Server;
using UnityEngine;

namespace Assets.Scripts.UI.Popups
{
    public class UIFriendList : MonoBehaviour
    {
        [SerializeField] private UIGrid _grid;
        [SerializeField] private GameObject ArrowUp;
        [SerializeField] private GameObject ArrowDown;

        private void Start()
        {
            GameSparkManager.Instance.CompleteScoreList += InstanceOnCompleteScoreList;
            InstanceOnCompleteScoreList();
            // The arrows and scrolling are enabled only when more than 8 rows exist, counted after
            // the fill.
            ArrowUp.SetActive(_grid.GetChildList().Count > 8);
            ArrowDown.SetActive(_grid.GetChildList().Count > 8);
            // For example, 9 rows turn both arrows and the parent scroll view on, while 8 or fewer
            // turn them off.
            GetComponentInParent<UIScrollView>().enabled = (_grid.GetChildList().Count > 8);
        }

        /// <summary>
        /// Each call appends rows for the whole leaderboard without removing earlier ones, then
        /// repositions the grid.
        /// </summary>
        private void InstanceOnCompleteScoreList()
        {
            foreach (var user in GameSparkManager.Instance.LeaderBoard)
            {
                var obj = Instantiate(Resources.Load(Strings.PathStatItem)) as GameObject;
                if (obj != null)
                {
                    var item = obj.GetComponent<UIStatsItem>();
                    item.Init(user);
                }
                _grid.AddChild(obj.transform);
                obj.transform.localScale = Vector3.one;
            }
            _grid.Reposition();
        }

        private void OnDestroy()
        {
            GameSparkManager.Instance.CompleteScoreList -= InstanceOnCompleteScoreList;
        }
    }
}
