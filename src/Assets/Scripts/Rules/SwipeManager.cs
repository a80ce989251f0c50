/*
 * Turns a press-drag-release into one of four directions and uses it to page the rules. Each
 * frame, Update reads the mouse, maps a right swipe to the next rules page and a left swipe to the
 * previous one, then clears the direction so that one gesture pages once. The touch reader shares
 * the same press positions and classifier and adds a minimum-length check.
 */
using UnityEngine;

namespace Assets.Scripts.Rules
{
    public class SwipeManager : MonoBehaviour
    {
        public enum Swipe
        {
            None,
            Up,
            Down,
            Left,
            Right
        };

        private Vector2 _firstPressPos;

        private Vector2 _secondPressPos;
        private Vector2 _currentSwipe;

        public Swipe swipeDirection;

        /// <summary>
        /// Distance in screen pixels below which a touch gesture counts as a tap and sets no
        /// direction.
        /// </summary>
        public float minSwipeLength = 20f;

        // Update is called once per frame
        private void Update()
        {
            SwipeMouse();
            // Up and Down are classified but cause no action here.
            switch (swipeDirection)
            {
                case Swipe.Right:
                    Singleton<RulesManager>.Instance.GetNextRules();
                    break;
                case Swipe.Left:
                    Singleton<RulesManager>.Instance.GetPreviousRules();
                    break;
            }
            // Cleared every frame, so a direction set by the classifier acts exactly once.
            swipeDirection = Swipe.None;
        }

        public void SwipeTouch()
        {
            //Detect touch swipe input
            if (Input.touches.Length > 0)
            {
                // Only the first touch is read; other fingers are ignored.
                var t = Input.GetTouch(0);
                if (t.phase == TouchPhase.Began)
                {
                    _firstPressPos = new Vector2(t.position.x, t.position.y);
                }
                if (t.phase == TouchPhase.Ended)
                {
                    _secondPressPos = new Vector2(t.position.x, t.position.y);
                    _currentSwipe = new Vector3(_secondPressPos.x - _firstPressPos.x, _secondPressPos.y - _firstPressPos.y);

                    //Make sure it was a legit swipe, not a tap
                    if (_currentSwipe.magnitude < minSwipeLength)
                    {
                        swipeDirection = Swipe.None;
                        return;
                    }

                    // After normalizing, the vector has unit length, so the ±0.5 bands in
                    // CurrentSwipe compare direction, not distance.
                    _currentSwipe.Normalize();
                    CurrentSwipe();
                }
            }
            else
            {
                swipeDirection = Swipe.None;
            }
        }

        public void SwipeMouse()
        {
            if (Input.GetMouseButtonDown(0))
            {
                _firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            }
            if (Input.GetMouseButtonUp(0))
            {
                _secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                _currentSwipe = new Vector2(_secondPressPos.x - _firstPressPos.x, _secondPressPos.y - _firstPressPos.y);

                // A click without movement gives a zero vector, and Unity's Normalize leaves it at
                // zero. Every test in CurrentSwipe needs a strictly nonzero axis, so no direction
                // is set.
                _currentSwipe.Normalize();
                CurrentSwipe();
            }
        }

        private void CurrentSwipe()
        {
            //Swipe up
            if (_currentSwipe.y > 0 && _currentSwipe.x > -0.5f && _currentSwipe.x < 0.5f)
            {
                swipeDirection = Swipe.Up;
            }
            //Swipe down
            else if (_currentSwipe.y < 0 && _currentSwipe.x > -0.5f && _currentSwipe.x < 0.5f)
            {
                swipeDirection = Swipe.Down;
            }
            //Swipe left
            else if (_currentSwipe.x < 0 && _currentSwipe.y > -0.5f && _currentSwipe.y < 0.5f)
            {
                swipeDirection = Swipe.Left;
            }
            //Swipe right
            else if (_currentSwipe.x > 0 && _currentSwipe.y > -0.5f && _currentSwipe.y < 0.5f)
            {
                swipeDirection = Swipe.Right;
            }
        }
    }
}
