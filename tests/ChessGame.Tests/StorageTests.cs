/*
 * Checks that saved state survives a simulated restart. Each test writes through a storage
 * singleton, then flushes or reloads PlayerPrefs and clears the singleton's private static field,
 * so the next Instance access builds a new object that must read the data back. The tests cover
 * app settings and the new-version flag, best-of merging of level progress, capping and restore
 * timing of energy and moves, and the PlayerPrefs-backed user file.
 */
using System;
using System.Globalization;
using System.Reflection;
using Assets.scripts.Constants;
using Assets.Scripts.GameData.Progress.Levels;
using Assets.Scripts.Progress.Levels;
using Assets.Scripts.Progress.User;
using Assets.Scripts.Server;
using Assets.Scripts.UserFileSystem;
using UnityEngine;
using Xunit;

namespace ChessGame.Tests
{
    /// <summary>Saved settings, level progress and the user's energy and moves.</summary>
    public class StorageTests : TestWorld
    {
        /// <summary>
        /// Sets the private static _instance of the given type to null and leaves PlayerPrefs
        /// untouched, so only stored data carries over to the next Instance.
        /// </summary>
        private static void ForgetInstance(Type type)
        {
            type.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        [Fact]
        public void AppSettings_AreSavedAndLoaded_AndANewVersionIsNoticedOnce()
        {
            AppSettings.Instance.Initialize();
            // On an empty store no version has been saved yet, so the first start counts as a new
            // version.
            Assert.True(AppSettings.Instance.IsNewVersion);
            AppSettings.Instance.IsMusicOn = false;
            AppSettings.Instance.GameRulesType = GameRulesType.Rook;
            AppSettings.Instance.Save();
            PlayerPrefs.Save();

            PlayerPrefs.Reload();
            ForgetInstance(typeof(AppSettings));
            AppSettings.Instance.Initialize();
            Assert.False(AppSettings.Instance.IsMusicOn);
            Assert.Equal(GameRulesType.Rook, AppSettings.Instance.GameRulesType);
            Assert.False(AppSettings.Instance.IsNewVersion);

            // Any stored version other than the running one must raise the flag again, and
            // Initialize must then overwrite the stored value with Application.version.
            PlayerPrefs.SetString("version", "0.9");
            ForgetInstance(typeof(AppSettings));
            AppSettings.Instance.Initialize();
            Assert.True(AppSettings.Instance.IsNewVersion);
            Assert.Equal(Application.version, PlayerPrefs.GetString("version"));
        }

        [Fact]
        public void LevelProgress_MergesBestOf_SavesAndOpensTheNextLevel()
        {
            var storage = LevelsStorage.Instance;
            var signedIn = false;
            FaceBookManager.Instance.CompleteAuthorization += () => signedIn = true;
            FaceBookManager.Instance.Login();
            Assert.True(signedIn);
            var updates = 0;
            storage.UpdateLevel += () => updates++;
            // Each field keeps its best: after these three calls Score is max(0, 1500, 1200) =
            // 1500 and Stars is max(3, 1, 3) = 3. Only the call that raised the score returns
            // true, and the first call returns false even though it sets three stars.
            Assert.False(storage.UpdateLevelProgress(0, new LevelProgress { Score = 0, Stars = 3 }));
            Assert.True(storage.UpdateLevelProgress(0, new LevelProgress { Score = 1500, Stars = 1 }));
            Assert.False(storage.UpdateLevelProgress(0, new LevelProgress { Score = 1200, Stars = 3 }));
            Assert.Equal(1500, storage.LevelsProgress[0].Score);
            Assert.Equal(3, storage.LevelsProgress[0].Stars);
            Assert.Equal(1, storage.MaxOpenedLevel);
            // The third call improves neither field, so two UpdateLevel events are expected for
            // the three calls.
            Assert.Equal(2, updates);
            Assert.Equal(1500, PlayerPrefs.GetInt("UserScoreMax"));
            Assert.Contains("[GameSparks] Player posted score 1500", Output.ToString());

            PlayerPrefs.Reload();
            ForgetInstance(typeof(LevelsStorage));
            LevelsStorage.Instance.Initialize();
            Assert.Equal(1500, LevelsStorage.Instance.LevelsProgress[0].Score);
            Assert.Equal(1, LevelsStorage.Instance.MaxOpenedLevel);
        }

        [Fact]
        public void User_EnergyAndMovesAreCapped_AndSpendingStartsTheRestoreClock()
        {
            var user = UserStorage.Instance;
            user.Energy = 9;
            // The setters clamp, so 9 becomes MaxEnergy and 900 becomes MaxMoves.
            Assert.Equal(UserStorage.MaxEnergy, user.Energy);
            user.Moves = 900;
            Assert.Equal(UserStorage.MaxMoves, user.Moves);
            // With no running clock, lowering energy below the maximum must stamp the restore
            // start with the current time.
            user.EnergyRestoringStartTime = DateTime.MinValue;
            user.Energy = 3;
            Assert.True(DateTime.Now - user.EnergyRestoringStartTime < TimeSpan.FromMinutes(1));
            // Once a clock is running, spending moves must leave its start time unchanged.
            var started = user.EnergyRestoringStartTime = new DateTime(2026, 12, 13, 10, 0, 0);
            user.Moves = 5;
            user.Moves = 4;
            Assert.Equal(started, user.EnergyRestoringStartTime);
            user.RestoreEnergy(4);
            Assert.Equal(UserStorage.MaxEnergy, user.Energy);

            var culture = CultureInfo.CurrentCulture;
            try
            {
                // Saving under one culture's date format and loading under another checks that the
                // stored start time parses back to the same value whatever CurrentCulture is.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                user.EnergyRestoringStartTime = started;
                user.Save();
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                ForgetInstance(typeof(UserStorage));
                UserStorage.Instance.Initialize();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(started, UserStorage.Instance.EnergyRestoringStartTime);
        }

        [Fact]
        public void EnergyRestore_CatchesUpTheTimeAway_ThenCountsDown()
        {
            PlayerPrefs.SetInt("energy", 1);
            PlayerPrefs.SetString("energy_time", DateTime.Now.AddSeconds(-2000).ToString(NumberFormatInfo.InvariantInfo));
            UserStorage.Instance.Initialize();
            // Initialize must add the whole restore periods that passed while the game was closed:
            // two here, taking energy from 1 to 3.
            Assert.Equal(3, UserStorage.Instance.Energy);

            UserStorage.Instance.EnergyRestoringStartTime = DateTime.Now.AddSeconds(-UserStorage.EnergyRestoreSeconds - 1);
            World.Frame(0.1f);
            Assert.Equal(4, UserStorage.Instance.Energy);
            World.Frame(0.1f);
            // After the frame that granted a unit the timer has restarted, so the seconds left are
            // within 5 of a full period.
            Assert.InRange(EnergyRestoreTimer.Instance.SecondsForRestore, UserStorage.EnergyRestoreSeconds - 5, UserStorage.EnergyRestoreSeconds);
        }

        [Fact]
        public void UserFile_KeepsValuesAndJson_AndAnswersNullForAMissingKey()
        {
            IUserFile file = new UserFilePlayerPrefs();
            file.SetInt("coins", 7);
            file.SetJSONObject("profile", new JSONObject("{\"name\":\"Ann\",\"levels\":[1,2]}", -2, false, false));
            file.Save();
            PlayerPrefs.Reload();
            Assert.Equal(7, file.GetInt("coins"));
            Assert.Equal("{\"name\":\"Ann\",\"levels\":[1,2]}", file.GetJSONObject("profile").ToString());
            Assert.Null(file.GetJSONObject("missing"));
            file.Delete("coins");
            // After Delete the key is gone, so GetInt falls back to the given default of 3.
            Assert.Equal(3, file.GetInt("coins", 3));
        }
    }
}
