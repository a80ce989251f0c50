/*
 * Keeps one persistent timer that restores energy for UserStorage. Initialize first credits energy
 * earned while the game was closed, then subscribes to EnergyChanged, which turns the per-frame
 * countdown on below MaxEnergy and off at it. Update recomputes SecondsForRestore and restores one
 * unit when it hits zero. UserStorage calls Initialize after loading, so the saved start time is
 * used.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Progress.User
{
    public class EnergyRestoreTimer : MonoBehaviour
    {
        #region SINGLETON

        ///<summary>
        ///Private field that links to the EnergyRestoreTimer instance
        ///</summary>
        private static EnergyRestoreTimer _instance;

        private static readonly object _lockObject = new object();

        ///<summary>
        ///Creates/returns a single instance of the EnergyRestoreTimer class
        ///</summary>
        public static EnergyRestoreTimer Instance
        {
            // AddComponent runs Awake before the assignment below, so Awake registers this
            // instance and marks it DontDestroyOnLoad.
            get
            {
                if (_instance == null)
                {
                    lock (_lockObject)
                    {
                        if (_instance == null)
                        {
                            GameObject obj = new GameObject("Singleton: " + typeof(EnergyRestoreTimer));
                            _instance = obj.AddComponent<EnergyRestoreTimer>();
                        }
                    }
                }
                return _instance;
            }
        }

        #endregion

        public float SecondsForRestore { get; private set; }

        private bool _flagUpdateEnergyTime;



        #region OVERRIDED METHODS

        private void Awake()
        {
            // Any second copy, such as one placed in a scene, is destroyed at once so only one
            // timer counts.
            if (_instance)
            {
                DestroyImmediate(gameObject);
            }
            else
            {
                _instance = GetComponent<EnergyRestoreTimer>();
                DontDestroyOnLoad(gameObject);
            }
        }

        #endregion

        #region INTERFACE

        public void Initialize()
        {
            Refresh();

            UserStorage.Instance.EnergyChanged += UserStorage_EnergyChanged;
        }

        #endregion

        #region static EVENT HANDLERS

        private void UserStorage_EnergyChanged()
        {
            if (UserStorage.Instance.Energy < UserStorage.MaxEnergy)
            {
                _flagUpdateEnergyTime = true;
            }
            else
            {
                _flagUpdateEnergyTime = false;
            }                      
        }

        #endregion

        #region PRIVATE METHODS

        private void Refresh()
        {
            if (UserStorage.Instance.Energy >= UserStorage.MaxEnergy)
            {
                return;
            }

            // test mode
            Debug.Log("Refresh Energy Timer Script");

            _flagUpdateEnergyTime = true;

            // Without a saved start time, no offline energy is credited, though the countdown flag
            // stays set.
            if (!PlayerPrefs.HasKey("energy_time"))
            {
                return;
            }

            DateTime timeStart = UserStorage.Instance.EnergyRestoringStartTime;

            TimeSpan elapsedTime = DateTime.Now - timeStart;

            // The cast truncates. For example, 2,000 elapsed seconds / 900 = 2.22 gives 2 units.
            // RestoreEnergy then resets the start time to now, so the leftover 200 seconds are
            // lost.
            int energyForRestore = (int)((float)elapsedTime.TotalSeconds / UserStorage.EnergyRestoreSeconds);
            if (energyForRestore <= 0)
            {
                return;
            }

            // test mode
            Debug.Log("Restored energy: " + energyForRestore);

            UserStorage.Instance.RestoreEnergy(energyForRestore);
        }

        #endregion

        #region OVERRIDED METHODS

        private void Update()
        {
            if (_flagUpdateEnergyTime)
            {
                DateTime timeStart = UserStorage.Instance.EnergyRestoringStartTime;

                TimeSpan elapsedTime = DateTime.Now - timeStart;

                // For example, 300 seconds elapsed leaves 900 - 300 = 600. Past 900 seconds the
                // value clamps at 0.
                SecondsForRestore = Math.Max(UserStorage.EnergyRestoreSeconds - (int)elapsedTime.TotalSeconds, 0);

                if (SecondsForRestore <= 0)
                {
                    // test mode
                    Debug.Log("Restored energy: " + 1);

                    // RestoreEnergy resets the start time, so the next frame counts down from 900
                    // again. Reaching MaxEnergy fires EnergyChanged, which clears the flag.
                    UserStorage.Instance.RestoreEnergy(1);
                }
            }            
        }

        #endregion
    }
}
