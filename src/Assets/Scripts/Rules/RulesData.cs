/*
 * Display data for one chess piece's rules page. The sprite name and description are looked up in
 * Strings by piece type, and the title is the enum member's name, so Knight gives "Knight".
 */
using Assets.scripts.Constants;

namespace Assets.Scripts.Rules
{
    public class RulesData
    {
        private readonly GameRulesType _type;

        public RulesData(GameRulesType type)
        {
            _type = type;

            ChessSprite = Strings.PieceWhiteSprite[type];
            ChessDescription = Strings.rulesPieceDescription[type];
            ChessTitle = type.ToString();
        }

        public string ChessSprite { get; private set; }

        public string ChessDescription { get; private set; }

        public string ChessTitle { get; private set; }
    }
}
