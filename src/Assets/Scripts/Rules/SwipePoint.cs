/*
 * Keeps the page-indicator dots in step with RulesManager. After Subscribe, each position change
 * marks the dot whose GameObject name parses to the current index as "page-active" and all the
 * others as "page-inactive".
 */
using Assets.Scripts.Class;
using UnityEngine;

namespace Assets.Scripts.Rules
{
    public class SwipePoint : HelpSubscribe
    {

        [SerializeField] private UISprite[] _points;

        public override void Init()
        {
        }

        public override void Subscribe()
        {
            Singleton<RulesManager>.Instance.ChangeCurrentPosition += changePoints;
        }

        private void changePoints()
        {
            foreach (var point in _points)
            {
                // int.Parse throws on a dot whose name is not an integer, so the names must be
                // "0", "1" and so on.
                point.spriteName = int.Parse(point.name) == Singleton<RulesManager>.Instance.GetCurrentPosition() ? "page-active" : "page-inactive";
            }
        }

        public override void Unsubscribe()
        {
            Singleton<RulesManager>.Instance.ChangeCurrentPosition -= changePoints;
        }
    }
}
