/*
 * Holds a level's score and star count, set either through the setters or from an ILevelResult. A
 * level counts as finished only when its score is above zero, whatever its stars are.
 */
using Assets.Scripts.Interface;

namespace Assets.Scripts.GameData.Progress.Levels
{
    class LevelProgress
    {
        #region Properties

        public int Score { get; set; }
        public int Stars { get; set; }
        public bool IsFinished { get { return Score > 0; } }

        #endregion
         
        #region Constructors

        public LevelProgress()
        {
        }

        /// <summary>
        /// Reads both values once from result and stores them; a null result throws
        /// NullReferenceException.
        /// </summary>
        public LevelProgress(ILevelResult result)
        {
            this.Score = result.GetScore();
            this.Stars = result.GetStars();
        }

        #endregion
    }
}
