using System;
using System.Globalization;
using Assets.Scripts.Game.LevelData;
using UnityEngine;

namespace Assets.Scripts.Progress.User
{
    /// <summary>
    /// Класс для создания и хранения настроек игры
    /// </summary>
    internal class UserStorage
    {
        /// <summary>
        /// Время (секунд) для восстановления одной жизни.
        /// </summary>
        public const float EnergyRestoreSeconds = 60 * 15;
        /// <summary>
        /// Максимальное количество энергии.
        /// </summary>
        public const int MaxEnergy = 5;
        /// <summary>
        /// Максимально возможное количество ходов.
        /// </summary>
        public const int MaxMoves = 500;
        /// <summary>
        /// Количество ходов, начальное.
        /// </summary>
        public const int StartMoves = 20;
        /// <summary>
        /// This name is used until Load finds a saved NickName.
        /// </summary>
        private const string DefaultUserName = "Your name";

        #region Fields

        /// <summary>
        /// Load writes these fields directly, bypassing the caps, restore-time tracking and change
        /// events.
        /// </summary>
        private int _energy;
        private int _moves;
        private PlayerGenderType _gender;
        private string _userName;

        /// <summary>
        /// This is the start of the current restore period, in local time from DateTime.Now.
        /// </summary>
        private DateTime _energyRestoringStartTime;

        private static UserStorage _instance;

        #endregion
        #region Self Instance (Singleton)

        /// <summary>
        /// Создает/возвращает единственный класс UserStorage
        /// </summary>
        public static UserStorage Instance
        {
            // First access runs the constructor defaults: full energy, 20 moves, Male and the
            // default name.
            get { return _instance ?? (_instance = new UserStorage()); }
        }

        #endregion

        #region Events
        /// <summary>
        /// Вызывается при изменении количества ходов
        /// </summary>
        public event Action MovesChanged;
        /// <summary>
        /// Вызывается при изменении количества энергии
        /// </summary>
        public event Action EnergyChanged;

        public event Action GenderChanged;

        public event Action UserNameChanged;

        #endregion
        #region Properties

        /// <summary>
        /// Получить или установить количество ходов
        /// </summary>
        public int Moves
        {
            get
            {
                return _moves;
            }
            // Values above 500 are stored as 500. There is no lower bound.
            set
            {
                // break if value greater than max moves and set max value
                value = Math.Min(value, MaxMoves);

                _moves = value;
                OnMovesChanged();
            }
        }
        /// <summary>
        /// Получить или установить количество энергии
        /// </summary>
        public int Energy
        {
            get
            {
                return _energy;
            }
            // Values above MaxEnergy are stored as 5. There is no lower bound.
            set
            {
                // break if value greater than max energy and set max value
                value = Math.Min(value, MaxEnergy);

                // This must run before _energy is overwritten, because it compares against the old
                // value.
                UpdateEnergyRestoringTime(_energy, value);

                _energy = value;
                // The event fires on every set, even when the value is unchanged.
                OnEnergyChanged();
            }
        }
        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        /// <value>The gender.</value>
        public PlayerGenderType Gender
        {
            get { return _gender; }
            set
            {
                _gender = value;
                OnGenderChanged();
            }
        }

        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                OnUserNameChanged();
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Modify user energy count
        /// </summary>
        /// <param name="energyCount">Energy count for user</param>
        /// <param name="useLimitCheck">
        /// If passed parameter "true" then will check player's energy limit. 
        /// If passed "false" then the energy point will be added.
        /// </param>
        public void ModifyEnergy(int energyCount, bool useLimitCheck = true)
        {
            int newEnergy = Energy + energyCount;

            if (useLimitCheck && newEnergy > MaxEnergy)
            {
                Energy = MaxEnergy;
            }

            Energy = newEnergy;
            OnEnergyChanged();

            Save();
        }
        /// <summary>
        /// EnergyRestoreTimer reads this value every frame while energy is below the maximum.
        /// </summary>
        public DateTime EnergyRestoringStartTime
        {
            get { return _energyRestoringStartTime; }
            set { _energyRestoringStartTime = value; }
        }

        #endregion
        #region Event Invokers


        /// <summary>
        /// Handles event "MovesChanged"
        /// </summary>
        protected virtual void OnMovesChanged()
        {
            Action handler = MovesChanged;
            if (handler != null) handler();
        }
        /// <summary>
        /// Handles event "EnergyChanged"
        /// </summary>
        protected virtual void OnEnergyChanged()
        {
            Action handler = EnergyChanged;
            if (handler != null) handler();
        }

        protected virtual void OnGenderChanged()
        {
            Action handler = GenderChanged;
            if (handler != null) handler();
        }

        protected virtual void OnUserNameChanged()
        {
            Action handler = UserNameChanged;
            if (handler != null) handler();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Energy is set while _energy is still 0, so the old value is not MaxEnergy and the
        /// restore clock is not started.
        /// </summary>
        private UserStorage()
        {
            // default user params
            Energy = MaxEnergy;
            // Set through the property so the cap applies and MovesChanged fires.
            Moves = StartMoves;
            Gender = PlayerGenderType.Male;
            UserName = DefaultUserName;
        }

        #endregion

        /// <summary>
        /// Инициализация хранилища с загрузкой сохраненных параметров.
        /// </summary>
        public void Initialize()
        {
            // Load runs first so the timer's catch-up sees the saved energy and start time.
            Load();
            EnergyRestoreTimer.Instance.Initialize();

            // Load wrote the fields without events, so listeners are told once here.
            OnEnergyChanged();
        }

        #region FILE

        private void Load()
        {
            if (PlayerPrefs.HasKey("energy"))
            {
                // The loaded value is taken as stored, without the MaxEnergy cap.
                _energy = PlayerPrefs.GetInt("energy");
            }
            if (PlayerPrefs.HasKey("movies"))
            {
                _moves = PlayerPrefs.GetInt("movies");
            }
            if (PlayerPrefs.HasKey("Gender"))
            {
                _gender = (PlayerGenderType)PlayerPrefs.GetInt("Gender");
            }
            if (PlayerPrefs.HasKey("NickName"))
            {
                _userName = PlayerPrefs.GetString("NickName");
            }
            if (PlayerPrefs.HasKey("energy_time"))
            {
                // This uses the same invariant format as Save. A malformed string throws
                // FormatException.
                _energyRestoringStartTime = DateTime.Parse(
                    PlayerPrefs.GetString("energy_time"),
                    CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// This only sets PlayerPrefs values. They reach disk on the next PlayerPrefs.Save or when
        /// the application quits.
        /// </summary>
        public void Save()
        {
            PlayerPrefs.SetInt("energy", Energy);
            PlayerPrefs.SetInt("movies", Moves);
            PlayerPrefs.SetInt("Gender", Convert.ToInt32(Gender));
            PlayerPrefs.SetString("NickName", UserName);
            // The time is written in invariant format so Load parses it the same way in any device
            // locale.
            PlayerPrefs.SetString("energy_time", EnergyRestoringStartTime.ToString(CultureInfo.InvariantCulture));
        }

        #endregion

        /// <summary>
        /// Only going from full to below full restarts the clock. Spending more while already below
        /// full keeps the running period.
        /// </summary>
        private void UpdateEnergyRestoringTime(int oldValue, int newValue)
        {
            //если энергия только что потрачена, то отчет времени начинается заново
            if (oldValue == MaxEnergy && newValue < MaxEnergy)
            {
                EnergyRestoringStartTime = DateTime.Now;
            }
        }

        #region Restoring Energy

        // Восстановление указанного количества энергии
        public void RestoreEnergy(int energyCount)
        {
            // The setter caps the result, so 4 + 3 gives 5.
            Energy += energyCount;
            // The next restore period counts from now.
            EnergyRestoringStartTime = DateTime.Now;
            Save();
        }

        /// <summary>
        /// Восстановление одной единицы энергии.
        /// </summary>
        public void RestoreEnergy()
        {
            if (Instance.Energy > MaxEnergy)
            {
                Instance.ModifyEnergy(1, false);
            }
            else
            {
                Instance.ModifyEnergy(1);
            }
        }

        #endregion

        #region User Progress

        /// <summary>
        /// Function that updates user when he wins the level with some best result
        /// </summary>
        /// <param name="result">Level result</param>
        public void UpdateUserProgress(LevelResult result)
        {
            // A lost level grants nothing.
            if (!result.GetWin())
                return;

            RestoreEnergy();

            // Level moves are added to the pool, which the setter caps at 500.
            Moves += result.GetMoves();
            Save();
        }

        #endregion
    }
}
