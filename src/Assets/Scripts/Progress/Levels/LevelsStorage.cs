using Assets.Scripts.Constants;
using Assets.Scripts.GameData.Progress.Levels;
using Assets.Scripts.Server;
using UnityEngine;
using System;

namespace Assets.Scripts.Progress.Levels
{
    /// <summary>
    /// Класс для создания и хранения настроек игры
    /// </summary>
    internal class LevelsStorage
    {       
        // Задаем количество зезд для уровней
        private const int LevelStarsCount = 3;

        /// <summary>
        /// Private field that links to the Singleton class
        /// </summary>
        private static LevelsStorage _instance;

        /// <summary>
        /// Прогресс по всем уровням
        /// </summary>
        public LevelProgress[] LevelsProgress { get; private set; }

        /// <summary>
        /// Максимально открытый уровень
        /// </summary>
        public int MaxOpenedLevel { get; private set; }

        /// <summary>
        /// Raised once a finished level has been merged, saved and the new total posted, so
        /// handlers see the stored state.
        /// </summary>
        public event Action UpdateLevel;

        /// <summary>
        /// Количество набранных уровнем звезд
        /// </summary>
        public int Stars
        {
            get
            {
                int stars = 0;

                // Summed on every read, not cached. Levels never finished count zero stars.
                foreach (LevelProgress levelProgress in LevelsProgress)
                {
                    stars += levelProgress.Stars;
                }

                return stars;
            }
        }

        /// <summary>
        /// Общее количество звезд
        /// </summary>
        public int TotalStars { get { return ConstantGame.LevelCount * LevelStarsCount; } }

        #region Singleton

        /// <summary>
        /// Создает/возвращает единственный класс LevelsStorage
        /// </summary>
        public static LevelsStorage Instance
        {
            // Created on first access. The constructor only builds empty progress, and saved data
            // is read only when Initialize is called.
            get { return _instance ?? (_instance = new LevelsStorage()); }
        }

        private LevelsStorage()
        {            
            // 1. Создаем массив LevelProgress для всех уровней
            LevelsProgress = new LevelProgress[ConstantGame.LevelCount];
            // Holds one entry per level, so indexes 0 to LevelCount - 1 are valid even before Load
            // runs.
            for (int i = 0; i < ConstantGame.LevelCount; i++)
            {
                LevelsProgress[i] = new LevelProgress();
            }

            // 2. Переназначаем максимальная очков пользователя

            FaceBookManager.Instance.CompleteAuthorization += SetNewAllScore;

            // Level index 0 is the only open level until saved progress is loaded.
            MaxOpenedLevel = 0;

            #endregion
        }

        // Инициализация (загрузка) сохраненных данных
        public void Initialize()
        {
            Load();
        }

        /// <summary>
        /// Function that loads the levels progress
        /// </summary>
        private void Load()
        {
            // Загружаем максимально возможный открытый уровень
            if (PlayerPrefs.HasKey("lnumber"))
            {
                // Если значение указанного ключа вышел за границы массива, то ставим максимальное значение ключа
                MaxOpenedLevel = PlayerPrefs.GetInt("lnumber");

                // A saved value past the last level is clamped to the last index. With 100 levels,
                // a stored 100 becomes 99.
                if (MaxOpenedLevel >= ConstantGame.LevelCount)
                {
                    MaxOpenedLevel = ConstantGame.LevelCount - 1;
                }
            }

            // Со всех пройденных ключей каждого уровня получаем очки и количество заработанных звезд
            for (int i = 1; i <= LevelsProgress.Length; i++)
            {
                // keys to save levels progress
                string keyScore = string.Format("lt_points_{0}", i);
                // Keys are 1-based: level index 0 is stored under lt_points_1 and lt_stars_1.
                string keyStars = string.Format("lt_stars_{0}", i);

                // A level is read only when both of its keys exist. Otherwise it keeps the default
                // progress from the constructor.
                if (!PlayerPrefs.HasKey(keyScore) || !PlayerPrefs.HasKey(keyStars)) continue;

                LevelsProgress[i - 1].Score = PlayerPrefs.GetInt(keyScore);
                LevelsProgress[i - 1].Stars = PlayerPrefs.GetInt(keyStars);
            }
        }

        /// <summary>
        /// Function that saves the levels progress (number, score, stars)
        /// </summary>
        public void Save()
        {
            // write to the file
            PlayerPrefs.SetInt("lnumber", MaxOpenedLevel);

            // Заносим в ключи у каждого уровня очки и собранные звезды
            for (int lvl = 0; lvl < LevelsProgress.Length; lvl++)
            {
                // Unfinished levels are not written, so any keys they already have stay as they
                // are.
                if (LevelsProgress[lvl].IsFinished) // if there is the progress
                {
                    string keyScore = string.Format("lt_points_{0}", lvl + 1);
                    string keyStars = string.Format("lt_stars_{0}", lvl + 1);

                    PlayerPrefs.SetInt(keyScore, LevelsProgress[lvl].Score);
                    PlayerPrefs.SetInt(keyStars, LevelsProgress[lvl].Stars);
                }
            }

            PlayerPrefs.Save();
        }

        /// <summary>
        /// Обновляет уровень пользователя. Возвращает уровень был открыт или нет.
        /// </summary>
        /// <param name="levelNumber">Номер проходимого уровня</param>
        /// <param name="levelProgress">Результат пройденного уровня</param>
        public bool UpdateLevelProgress(int levelNumber, LevelProgress levelProgress)
        {           
            // An unfinished result changes nothing and reports that no level was opened.
            if (!levelProgress.IsFinished)
            {
                return false;
            }

            // Score and stars are merged separately as best-of. Scoring 1200 after 1500 keeps
            // 1500, and the best stars may come from a different attempt.
            LevelsProgress[levelNumber].Score = Math.Max(LevelsProgress[levelNumber].Score, levelProgress.Score);
            LevelsProgress[levelNumber].Stars = Math.Max(LevelsProgress[levelNumber].Stars, levelProgress.Stars);

            string keyScore = string.Format("lt_points_{0}", levelNumber + 1);
            string keyStars = string.Format("lt_stars_{0}", levelNumber + 1);

            PlayerPrefs.SetInt(keyScore, LevelsProgress[levelNumber].Score);
            PlayerPrefs.SetInt(keyStars, LevelsProgress[levelNumber].Stars);

            bool isOpened = false;
            // увеличиваем номер максимально открытого уровня
            if (levelNumber >= MaxOpenedLevel)
            {
                // Finishing the highest open level opens the next. Finishing index 4 while 4 is
                // the maximum sets it to 5. Replaying an earlier level returns false.
                MaxOpenedLevel = levelNumber + 1;
                isOpened = true;

                PlayerPrefs.SetInt("lnumber", MaxOpenedLevel);
            }

            // The keys above are flushed together in one save.
            PlayerPrefs.Save();

            // The total is recomputed from the merged scores before listeners are notified.
            SetNewAllScore();

            OnUpdateLevel();

            return isOpened;
        }

        // Очистка всех сохраненных настроек
        private void ClearProgress()
        {
            _instance = new LevelsStorage();
            PlayerPrefs.SetInt("lnumber", MaxOpenedLevel);

            for (int lvl = 0; lvl < LevelsProgress.Length; lvl++)
            {
                string keyScore = string.Format("lt_points_{0}", lvl + 1);
                string keyStars = string.Format("lt_stars_{0}", lvl + 1);

                PlayerPrefs.SetInt(keyScore, LevelsProgress[lvl].Score);
                PlayerPrefs.SetInt(keyStars, LevelsProgress[lvl].Stars);
            }

            PlayerPrefs.Save();
        }

        /// <summary>
        /// Новая сумма очков
        /// </summary>
        private void SetNewAllScore()
        {
            // The total is the sum of each level's best score. For example, 1500 + 800 + 0 gives
            // 2300.
            int newUserScore = 0;

            foreach (LevelProgress levelProgress in LevelsProgress)
            {
                newUserScore += levelProgress.Score;
            }

            // The total is posted online only when signed in, but it is always stored locally
            // under UserScoreMax.
            if (FaceBookManager.Instance.IsLogin())
            {
                GameSparkManager.Instance.PostScore(newUserScore);
            }

            PlayerPrefs.SetInt("UserScoreMax", newUserScore);
            PlayerPrefs.Save();
        }

        private void OnUpdateLevel()
        {
            // The local copy keeps an unsubscribe between the null check and the call from leaving
            // a null delegate.
            Action handler = UpdateLevel;
            if (handler != null) handler();
        }

        private void OnDestroy()
        {
            FaceBookManager.Instance.CompleteAuthorization -= SetNewAllScore;
        }
    }
}
