namespace Assets.Scripts.Game.LevelData
{
    using Assets.Scripts.Game.LevelTarget;

    /// <summary>
    /// Description about level.
    /// </summary>
    public class LevelData
    {     
        /// <summary>
        /// Initializes a new instance of the <see cref="Assets.Scripts.Game.LevelData.LevelData"/> class.
        /// </summary>
        public LevelData()
        {
            // The array is created here so the loader can fill it by index: Star1 goes to index 0,
            // Star2 to 1 and Star3 to 2. Each value is a percentage of PlayerMove. LevelResult
            // turns them into move limits and expects index 2 to hold the smallest. A star missing
            // from the file stays 0.
            this.Stars = new[] { 0, 0, 0 };
        }

        /// <summary>
        /// Gets or sets the level number.
        /// </summary>
        /// <value>The level number.</value>
        public int LevelNumber { get; set; }

        /// <summary>
        /// Gets or sets the player move.
        /// </summary>
        /// <value>The player move.</value>
        public int PlayerMove { get; set; }

        /// <summary>
        /// Gets or sets the time to step.
        /// </summary>
        /// <value>The time to step.</value>
        public int TimeToStep { get; set; }

        /// <summary>
        /// Gets or sets the time to game.
        /// </summary>
        /// <value>The time to game.</value>
        public int TimeToGame { get; set; }

        /// <summary>
        /// Gets or sets the color of the chess.
        /// </summary>
        /// <value>The color of the chess.</value>
        public int PieceColor { get; set; }
        
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }
        
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }
        
        /// <summary>
        /// Gets or sets the players.
        /// </summary>
        /// <value>The players.</value>
        public string Players { get; set; }

        /// <summary>
        /// Gets or sets the chess strength.
        /// </summary>
        /// <value>The chess strength.</value>
        public int ChessStrength { get; set; }

        /// <summary>
        /// Gets or sets the stars.
        /// </summary>
        /// <value>The stars.</value>
        public int[] Stars { get; set; }

        /// <summary>
        /// Gets or sets the type of the level.
        /// </summary>
        /// <value>The type of the level.</value>
        public LevelTargetEnum LevelType { get; set; }

        /// <summary>
        /// Gets or sets the FEN.
        /// </summary>
        /// <value>The FEN.</value>
        public string FEN { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Assets.Scripts.Game.LevelData.LevelData"/> wait move.
        /// </summary>
        /// <value><c>true</c> if wait move; otherwise, <c>false</c>.</value>
        public bool WaitMove { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is win.
        /// </summary>
        /// <value><c>true</c> if this instance is win; otherwise, <c>false</c>.</value>
        public bool isWin { get; set; }

        /// <summary>
        /// Gets or sets the score.
        /// </summary>
        /// <value>The score.</value>
        public int Score { get; set; }

        /// <summary>
        /// Gets or sets the star.
        /// </summary>
        /// <value>The star.</value>
        public int Star { get; set; }

        /// <summary>
        /// Gets or sets the current level number.
        /// </summary>
        /// <value>The current level number.</value>
        public int CurrentLevelNumber { get; set; }
    }
}
