namespace Assets.Scripts.Game.LevelData
{
    using Assets.Scripts.Game.LevelTarget;
    using UnityEngine;

    /// <summary>
    /// Class for setup particular level.
    /// </summary>
    public abstract class BaseLevelTarget
    {
        /// <summary>
        /// Remaining number of player moves.
        /// </summary>
        private int _moves;

        /// <summary>
        /// Initializes a new instance of the <see cref="Assets.Scripts.Game.LevelData.BaseLevelTarget"/> class.
        /// </summary>
        protected BaseLevelTarget()
        {
        }

        /// <summary>
        /// Action which occurs when goal is reached.
        /// </summary>
        public System.Action OnTargetReached;

        /// <summary>
        /// Action which occurs when player fails.
        /// </summary>
        public System.Action OnFail;

        /// <summary>
        /// Level gets constraint on restriction type.
        /// </summary>
        /// <value>The level restriction.</value>
        public LevelRestrictionEnum LevelRestriction { get; protected set; }

        /// <summary>
        /// Time restriction for the level.
        /// </summary>
        /// <value>Time in seconds.</value>
        public int Seconds { get; protected set; }

        /// <summary>
        /// Remaining possible number of moves for player.
        /// </summary>
        /// <value>The remaining number of moves </value>
        public int MovesLeft { get; protected set; }

        /// <summary>
        /// The number of moves.
        /// </summary>
        public int Moves
        {
            get
            {
                return this._moves;
            }

            set
            {
                this._moves = value;
                // Negative values are clamped to 0, so IncreaseMoves(-5) with 3 moves left gives
                // 0.
                if (this._moves < 0)
                {
                    this._moves = 0;
                }
            }
        }

        /// <summary>
        /// Player energy.
        /// </summary>
        /// <value>The player energy.</value>
        public int PlayerEnergy { get; set; }

        /// <summary>
        /// Gets a reference to the HudController.
        /// </summary>
        /// <value>The controller for Hud.</value>
        public HudController HudController { get; protected set; }

        /// <summary>
        /// Initialize this level with the level data.
        /// </summary>
        /// <param name="data">Info about the level.</param>
        public virtual void Init(LevelData data)
        {
            this.InitHudController(data);
        }

        /// <summary>
        /// Initialization of Hud using provided data.
        /// </summary>
        /// <param name="data">Info about the level.</param>
        public void InitHudController(LevelData data)
        {
            // Takes the first active HudController in the loaded scenes. The scene must contain
            // one before Initialize is called on it.
            this.HudController = Object.FindObjectOfType<HudController>();
            this.HudController.Initialize(data);
            this.HudController.BlockButtons(true);

            this.InitHudControllerElements();
        }

        /// <summary>
        /// Initializes the elements on HUD.
        /// </summary>
        public virtual void InitHudControllerElements()
        {
            this.HudController.InitEnergyBar(this.PlayerEnergy);

            if (this.LevelRestriction == LevelRestrictionEnum.Time)
            {
                this.HudController.HideMovesContent();
                this.HudController.Timer.Init(this.Seconds);
                // Delegates are immutable, so this subscribes the value OnFail holds right now.
                // Assigning OnFail later does not reach the timer, and a null OnFail adds nothing.
                this.HudController.Timer.OnTimeOut += this.OnFail;
            }
            else
            {
                this.HudController.HideTimerContent();
                this.HudController.UpdateMoves(this.Moves);

            }
        }

        public void DecreaseMoves()
        {
            // At zero the count and the HUD are left untouched.
            if (this.Moves <= 0)
            {
                return;
            }
            this.Moves--;
            this.HudController.UpdateMoves(this.Moves);
        }

        public void IncreaseMoves(int value)
        {
            this.Moves += value;
            this.HudController.UpdateMoves(this.Moves);
        }

        /// <summary>
        /// Checks whether any moves are available.
        /// </summary>
        /// <returns><c>true</c>, if player has moves, <c>false</c> otherwise.</returns>
        public bool MovesAvailable()
        {
            return this.Moves > 0;
        }

        /// <summary>
        /// Updates the moves on powerbar.
        /// </summary>
        public void UpdateMoves()
        {
            // Only move-restricted levels spend a move here. Time-restricted levels are
            // unaffected.
            if (this.LevelRestriction == LevelRestrictionEnum.Moves)
            {
                this.DecreaseMoves();
            }
        }

        /// <summary>
        /// Determines whether target is reached this level's target is reached.
        /// </summary>
        /// <returns><c>true</c> if target is reached; otherwise, <c>false</c>.</returns>
        public virtual bool IsTargetReached()
        {
            return false;
        }

        /// <summary>
        /// Determines whether this level is failed.
        /// </summary>
        /// <returns><c>true</c> if this level is failed; otherwise, <c>false</c>.</returns>
        public virtual bool IsFail()
        {
            // Moves are checked for every restriction type, so a level counts as failed whenever
            // Moves is 0.
            return !this.MovesAvailable() || this.IsEnergyOver();
        }

        /// <summary>
        /// Determines whether this the player remaining energy is over.
        /// </summary>
        /// <returns><c>true</c> if player energy is over; otherwise, <c>false</c>.</returns>
        public bool IsEnergyOver()
        {
            // Zero or negative energy counts as over.
            return this.PlayerEnergy <= 0;
        }

        /// <summary>
        /// Gets the type of the fail.
        /// </summary>
        /// <returns>The fail type.</returns>
        public LevelFailEnum GetFailType()
        {
            // The checks run in this order. A time-out is reported before no moves, and no moves
            // before no energy when both hold.
            if (this.LevelRestriction == LevelRestrictionEnum.Time && this.HudController.Timer.TimeIsOver())
            {
                return LevelFailEnum.Time;
            }

            if (!this.MovesAvailable())
            {
                return LevelFailEnum.Moves;
            }

            if (this.IsEnergyOver())
            {
                return LevelFailEnum.Health;
            }

            return LevelFailEnum.None;
        }

        public void RestoreRunOutLimit(int additionalValue)
        {
            // additionalValue means moves, energy or seconds, depending on the fail type. With
            // LevelFailEnum.None nothing changes.
            var type = this.GetFailType();
            switch (type)
            {
                case LevelFailEnum.Moves:
                    this.Moves += additionalValue;
                    this.HudController.UpdateMoves(additionalValue);
                    break;
                case LevelFailEnum.Health:
                    this.PlayerEnergy += additionalValue;
                    this.HudController.UpdateEnergyBar(additionalValue);
                    break;
                case LevelFailEnum.Time:
                    // The timer is reset before it receives the new seconds and is started again.
                    this.HudController.Timer.Reset();
                    this.HudController.Timer.Init(additionalValue);
                    this.HudController.Timer.Launch();
                    break;
            }
        }
    }
}
