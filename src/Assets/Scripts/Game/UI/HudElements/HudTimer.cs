/*
 * Countdown timer driven by Unity's Update that writes the remaining minutes and seconds into a
 * UILabel. Init sets the seconds and draws them, Launch starts the count, and Pause and Resume
 * hold and release it. Reset stops the count and clears the time accumulated toward the next step,
 * but it leaves the remaining time as it is. The remaining time drops in chunks of at least 0.9
 * seconds; after each chunk OnTick fires and the label is redrawn, and once the time reaches zero
 * OnTimeOut fires and Reset runs.
 */
using System;

using UnityEngine;

namespace Assets.Scripts.Game.UI.HudElements
{
    public class HudTimer : MonoBehaviour
    {

        #region Constants

        /// <summary>
        /// Minimum accumulated frame time before the countdown drops; the whole accumulated amount
        /// is then subtracted, not exactly this value.
        /// </summary>
        private const float _updateFrequency = 0.9f;
        private const string textPattern = "{0} : {1}";

        #endregion

        #region Fields

        private float _currentTimeElapsed;
        private float _commonTimeElapsed;
        private float _time;
        private bool _isEnable;
        private bool _isPaused;
        [SerializeField]
        private UILabel _timeView;

        public Action OnTick;
        public Action OnTimeOut;

        #endregion

        #region Properties

        /// <summary>
        /// Whole minutes left; the cast truncates first, so 125.7 seconds gives 125 / 60 = 2.
        /// </summary>
        public int Mins
        {
            get
            {
                return (int)_time / 60;
            }
        }

        /// <summary>
        /// Leftover seconds: 125.7 gives 125 % 60 = 5, shown as "2 : 5" because the pattern adds no
        /// zero padding.
        /// </summary>
        public int Secs
        {
            get
            {
                return (int)_time % 60;
            }
        }
        #endregion

        #region Functions

        public void Init(float sec)
        {
            _time = sec;
            UpdateTimerView();
        }

        public void Launch()
        {
            _isEnable = true;
        }

        /// <summary>
        /// Leaves _time and _isPaused unchanged, so a timer that was paused stays paused after the
        /// next Launch until Resume is called.
        /// </summary>
        public void Reset()
        {
            _isEnable = false;
            _currentTimeElapsed = 0;
            _commonTimeElapsed = 0;
        }

        public void Pause()
        {
            _isPaused = true;
        }

        public void Resume()
        {
            _isPaused = false;
        }

        private void Update()
        {
            if (_isEnable == false || _isPaused == true)
            {
                return;
            }

            _currentTimeElapsed += Time.deltaTime;

            // Example: two frames of 0.5 s add up to 1.0, so 1.0 is subtracted at once and the
            // accumulator restarts at zero.
            if (_currentTimeElapsed >= _updateFrequency)
            {
                _time -= _currentTimeElapsed;
                _currentTimeElapsed = 0f;
                if (OnTick != null)
                {
                    OnTick();
                }
                UpdateTimerView();
                if (_time <= 0)
                {
                    if (OnTimeOut != null)
                    {
                        OnTimeOut();
                    }
                    // Reset turns the timer off, so OnTimeOut fires once per Launch; TimeIsOver
                    // keeps returning true because _time stays at or below zero.
                    Reset();
                }
            }
        }
        
        private void UpdateTimerView()
        {
            _timeView.text = string.Format(textPattern, Mins, Secs);
        }

        public bool TimeIsOver()
        {
            return _time <= 0;
        }
        #endregion
    }
}
