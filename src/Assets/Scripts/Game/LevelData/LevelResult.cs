/*
 * Grades a finished level once, in the constructor, from MatchManager's move counts and the
 * level's star thresholds; the getters only return the stored results. Stars and score do not
 * depend on isWin.
 */
namespace Assets.Scripts.Game.LevelData
{
    using Assets.Scripts.Game.LevelTarget;
    using Assets.Scripts.Game.Manager;
    using Assets.Scripts.Interface;

    internal class LevelResult : ILevelResult
    {
        private readonly bool _isWin;

        private readonly LevelData _levelData;

        private readonly int _movesLeft;

        private readonly int _score;

        private readonly int _stars;

        public LevelResult(bool isWin, LevelData levelData)
        {
            this._levelData = levelData;
            this._isWin = isWin;
            // Any LevelType other than these five leaves stars, moves and score at zero.
            switch (this._levelData.LevelType)
            {
                case LevelTargetEnum.Free:

                case LevelTargetEnum.Move:

                case LevelTargetEnum.TimeGame:

                case LevelTargetEnum.TimeStep:

                case LevelTargetEnum.History:
                    // Thresholds are percentages of PlayerMove, computed with integer division
                    // before becoming float, so fractions are dropped. For example, PlayerMove 30
                    // with Star3 50, Star2 70 and Star1 100 gives rank3 15, rank2 21 and rank1 30.
                    float rank3 = (this._levelData.PlayerMove * this._levelData.Stars[2]) / 100;
                    float rank2 = (this._levelData.PlayerMove * this._levelData.Stars[1]) / 100;
                    float rank1 = (this._levelData.PlayerMove * this._levelData.Stars[0]) / 100;

                    // With those ranks, 10 moves earn 3 stars, 18 earn 2, 25 earn 1, and 30 or
                    // more earn none; moves left for 2 stars is 30 * 2 = 60.
                    if (MatchManager.Instance.PlayerMove < rank3)
                    {
                        this._stars = 3;
                        this._movesLeft = this._levelData.PlayerMove * this._stars;
                    }
                    else if (MatchManager.Instance.PlayerMove >= rank3 && MatchManager.Instance.PlayerMove < rank2)
                    {
                        this._stars = 2;
                        this._movesLeft = this._levelData.PlayerMove * this._stars;
                    }
                    else if (MatchManager.Instance.PlayerMove >= rank2 && MatchManager.Instance.PlayerMove < rank1)
                    {
                        this._stars = 1;
                        this._movesLeft = this._levelData.PlayerMove * this._stars;
                    }
                    else
                    {
                        this._stars = 0;
                        this._movesLeft = 0;
                    }

                    if (this._stars > 0)
                    {
                        // Multiplication binds first: CountMove 12, PlayerMove 30 and
                        // ChessStrength 2 give 12 + 60 = 72, while zero stars give 12 * 2 = 24.
                        this._score = MatchManager.Instance.CountMove + this._levelData.PlayerMove * this._levelData.ChessStrength;
                    }
                    else
                    {
                        this._score = MatchManager.Instance.CountMove * this._levelData.ChessStrength;
                    }

                    break;
            }
        }

        public bool GetWin()
        {
            return this._isWin;
        }

        public int GetScore()
        {
            return this._score;
        }

        public int GetStars()
        {
            return this._stars;
        }

        public int GetMoves()
        {
            return this._movesLeft;
        }
    }
}
