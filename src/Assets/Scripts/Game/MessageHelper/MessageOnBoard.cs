using Assets.scripts.Constants;

namespace Assets.Scripts.Game.MessageHelper
{
    /// <summary>
    /// One move of the match as the move list shows it: its text, such as "e2-e4", and the piece moved.
    /// </summary>
    public class MessageOnBoard
    {
        public string Move { get; set; }

        public GameTypeEnum Piece { get; set; }
    }
}
