/*
 * Loads every level file, sorts each into the History list, the Free list or the list for all
 * other types, numbers it by its place in that list, and copies the saved win, score and stars
 * onto it. ApplyProgress runs at load and again whenever LevelsStorage raises UpdateLevel.
 * GetLevel searches all three lists by the level's own number and keeps the result as the level in
 * play, which GetCurrentPlayLevel returns and ClearCurrentPlayLevel resets. The MaxOpen properties
 * give the highest list position already won in each list.
 */
namespace Assets.Scripts.Game.Manager
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Assets.Scripts.Constants;
    using Assets.Scripts.Game.LevelData;
    using Assets.Scripts.Game.LevelTarget;
    using Assets.Scripts.Progress.Levels;

    /// <summary>
    /// Holds every level sorted into the three lists of the puzzle screen, with the saved progress
    /// applied, and the level chosen for play.
    /// </summary>
    public class LevelManager : Singleton<LevelManager>
    {
        /// <summary>
        /// Set by GetLevel, and null after ClearCurrentPlayLevel or when GetLevel finds no match.
        /// </summary>
        private LevelData _currentPlayLevel;

        public LevelManager()
        {
            this.LevelListHistory = new List<LevelData>();
            this.LevelListFree = new List<LevelData>();
            this.LevelListOther = new List<LevelData>();
        }

        /// <summary>
        /// Raised whenever SetNewLevelTarget chooses a list.
        /// </summary>
        public event Action ChangeLevelTarget;

        public LevelTargetEnum CurrentLevelType { get; private set; }

        public List<LevelData> LevelListHistory { get; private set; }

        public List<LevelData> LevelListFree { get; private set; }

        /// <summary>
        /// Every level that is neither History nor Free.
        /// </summary>
        public List<LevelData> LevelListOther { get; private set; }

        public int MaxOpenLevelHistory
        {
            get { return GetMaxWonLevel(this.LevelListHistory); }
        }

        public int MaxOpenLevelFree
        {
            get { return GetMaxWonLevel(this.LevelListFree); }
        }

        public int MaxOpenLevelOther
        {
            get { return GetMaxWonLevel(this.LevelListOther); }
        }

        /// <summary>
        /// Loads the level files, numbers each list from 1 and applies the saved progress, now and
        /// after every level update.
        /// </summary>
        public void Initialized()
        {
            // Clearing first keeps a repeated call from adding the levels twice, and it restarts
            // each list's numbering at 1.
            this.LevelListHistory.Clear();
            this.LevelListFree.Clear();
            this.LevelListOther.Clear();
            for (int i = 0; i < ConstantGame.LevelCount; i++)
            {
                LevelData level = LevelLoader.LoadLevel(i);
                switch (level.LevelType)
                {
                    case LevelTargetEnum.History:
                        this.AddToList(this.LevelListHistory, level);
                        break;
                    case LevelTargetEnum.Free:
                        this.AddToList(this.LevelListFree, level);
                        break;
                    default:
                        this.AddToList(this.LevelListOther, level);
                        break;
                }
            }

            this.ApplyProgress();
            // Removing the handler before adding it keeps a single subscription when Initialized
            // runs more than once; removing a handler that was never added does nothing.
            LevelsStorage.Instance.UpdateLevel -= this.ApplyProgress;
            LevelsStorage.Instance.UpdateLevel += this.ApplyProgress;
        }

        public void SetNewLevelTarget(LevelTargetEnum levelTarget)
        {
            this.CurrentLevelType = levelTarget;
            Action handler = this.ChangeLevelTarget;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Chooses the level whose file is "lt_" + (levelNumber + 1), as LevelLoader numbers them.
        /// </summary>
        public LevelData GetLevel(int levelNumber)
        {
            // FirstOrDefault returns null when no level has that number, which also clears the
            // level in play.
            this._currentPlayLevel = this.AllLevels().FirstOrDefault(l => l.LevelNumber == levelNumber);
            return this._currentPlayLevel;
        }

        public LevelData GetCurrentPlayLevel()
        {
            return this._currentPlayLevel;
        }

        public void ClearCurrentPlayLevel()
        {
            this._currentPlayLevel = null;
        }

        private void AddToList(List<LevelData> list, LevelData level)
        {
            list.Add(level);
            // The number comes from the list count after the add, so the first level in each list
            // gets 1 and the third gets 3.
            level.CurrentLevelNumber = list.Count;
        }

        private IEnumerable<LevelData> AllLevels()
        {
            return this.LevelListHistory.Concat(this.LevelListFree).Concat(this.LevelListOther);
        }

        private void ApplyProgress()
        {
            foreach (LevelData level in this.AllLevels())
            {
                // Progress is looked up by LevelNumber, not by the list position in
                // CurrentLevelNumber.
                var progress = LevelsStorage.Instance.LevelsProgress[level.LevelNumber];
                level.isWin = progress.IsFinished;
                level.Score = progress.Score;
                level.Star = progress.Stars;
            }
        }

        private static int GetMaxWonLevel(List<LevelData> list)
        {
            // Wins at positions 1, 2 and 4 give 4. With no win, DefaultIfEmpty supplies 0, because
            // Max throws on an empty sequence.
            return list.Where(l => l.isWin).Select(l => l.CurrentLevelNumber).DefaultIfEmpty(0).Max();
        }
    }
}
