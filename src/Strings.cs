/*
 * Static lookup tables for the game: resource paths of piece prefabs and other board objects,
 * world positions of the 64 cells, rule texts and sprite names per piece, UI prefab paths, and
 * builders for HUD sprite names. All tables are filled at type initialization. Piece tables are
 * keyed by GameTypeEnum, while the rule and sprite tables are keyed by GameRulesType, which
 * carries no colour, so colour is chosen by picking the white or the black sprite table.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Constants;
using UnityEngine;

public static class Strings
{
    /// <summary>
    /// Covers exactly the twelve coloured piece types; ChessCell and ChessBoard sit in the next
    /// table, so a lookup must pick the table that holds the type.
    /// </summary>
    internal static readonly IDictionary<GameTypeEnum, string> UriResourceDictionaryPiece =
        new Dictionary<GameTypeEnum, string>
        {
            {GameTypeEnum.WhiteBishop,"Prefabs/White/Bishop_White"},
            {GameTypeEnum.WhiteKing,"Prefabs/White/King_White"},
            {GameTypeEnum.WhiteKnight,"Prefabs/White/Knight_White"},
            {GameTypeEnum.WhitePawn,"Prefabs/White/Pawn_White"},
            {GameTypeEnum.WhiteQueen,"Prefabs/White/Queen_White"},
            {GameTypeEnum.WhiteRook,"Prefabs/White/Rook_White"},
            {GameTypeEnum.BlackBishop,"Prefabs/Black/Bishop_Black"},
            {GameTypeEnum.BlackKing,"Prefabs/Black/King_Black"},
            {GameTypeEnum.BlackKnight,"Prefabs/Black/Knight_Black"},
            {GameTypeEnum.BlackPawn,"Prefabs/Black/Pawn_Black"},
            {GameTypeEnum.BlackQueen,"Prefabs/Black/Queen_Black"},
            {GameTypeEnum.BlackRook,"Prefabs/Black/Rook_Black"}
        };
    internal static readonly IDictionary<GameTypeEnum, string> UriResourceDictionaryOtherObject =
        new Dictionary<GameTypeEnum, string>
        {
            {GameTypeEnum.ChessCell,"Prefabs/Cell"},
            {GameTypeEnum.ChessBoard,"Prefabs/ChessBoard"},
        };

    /// <summary>
    /// Cell i gets x = i / 8 - 3.5 (integer division first) and z = i % 8 - 3.5 at height 0, giving
    /// an 8 by 8 grid of cells one unit apart, centred on the origin. For i = 10: 10 / 8 = 1 gives
    /// x = -2.5, and 10 % 8 = 2 gives z = -1.5. i = 0 maps to (-3.5, 0, -3.5) and i = 63 to (3.5,
    /// 0, 3.5). Keys are GameCells values cast from 0 through 63.
    /// </summary>
    internal static readonly Dictionary<GameCells, FloatPoint> UriResourceDictionaryCells =
        Enumerable.Range(0, 64).ToDictionary(i => (GameCells)i, i => new FloatPoint(i / 8 - 3.5f, 0f, i % 8 - 3.5f));

    /// <summary>
    /// Rule texts per piece kind, shared by both colours; the field is public and not readonly, so
    /// any caller can replace or change entries at run time.
    /// </summary>
    public static Dictionary<GameRulesType, string> rulesPieceDescription = new Dictionary<GameRulesType, string>()
    {
        {GameRulesType.Bishop, "There are two Bishops for each player on the chessboard, situated next to Queen and the King, respectively. These chess pieces move along the diagonals of the chessboard. You can see that this means that the Bishop is bound to the color square it starts on. One Bishop starts on a white square, and one starts on a black square. They can move any number of spaces on the diagonals as long as they are not obstructed by another chess piece(see the diagram). Of course, if that obstruction is an opposing chess piece, they are free to capture it"},
        {GameRulesType.King, "The King is the most important chess piece on the chessboard. If he is checkmated (see objectives, below) the game is over. The King can move one space in any direction (see the diagram). He can never move in to 'check' (where he is threatened by another piece). This means the king can never be in the space adjacent to the opposing King."},
        {GameRulesType.Knight, "There are two Knights for each player on the chessboard, situated between the Bishop and the Rook. These chess pieces have the unique trait of being able to 'leap' over other chess pieces. They move in an 'L' shape (see the diagram). If they land on an opposing chess piece, it is captured."},
        {GameRulesType.Pawn, "Each player has eight Pawns, providing the first line of defense for their King. The Pawn has several unique attributes. In their first move, each pawn has the option to move forward one space or two spaces. After this move, they can only move one space forward. However, they are also the only chess piece that captures in a method different from how they move. To capture, the Pawn moves diagonally one space (see the diagram). The Pawn can never move backwards."},
        {GameRulesType.Queen, "The Queen is often considered the most powerful chess piece on the chessboard. She is placed next to the king, on her own color. The game is not over when she is lost, but if your opponent has a Queen and you do not, you may find yourself at a considerable disadvantage Like the King, the Queen can move in any direction. However, she is not limited to just one space - she can move any number of spaces in any direction, as long as she is not obstructed by another chess piece (see the diagram) Of course, if that obstruction is an opposing chess piece, she is free to capture it!"},
        {GameRulesType.Rook, "There are two Rooks for each player on the chessboard, situated on the corners, next to the Knight. These chess pieces move up and down the rank and file of the chessboard, and can move any number of spaces as long as they are not obstructed by another chess piece (see the diagram). If the obstructing chess piece belong to their opponent, they are free to capture it."}
    };

    /// <summary>
    /// Sprite names for the white set; PieceBlackSprite has the same keys with a b- prefix, so both
    /// must be extended together when a piece kind is added.
    /// </summary>
    public static Dictionary<GameRulesType, string> PieceWhiteSprite = new Dictionary<GameRulesType, string>()
    {
        {GameRulesType.Bishop, "w-bishop"},
        {GameRulesType.King, "w-king"},
        {GameRulesType.Knight, "w-knight"},
        {GameRulesType.Pawn, "w-pawn"},
        {GameRulesType.Queen, "w-queen"},
        {GameRulesType.Rook, "w-rook"}
    };

    public static Dictionary<GameRulesType, string> PieceBlackSprite = new Dictionary<GameRulesType, string>()
    {
        {GameRulesType.Bishop, "b-bishop"},
        {GameRulesType.King, "b-king"},
        {GameRulesType.Knight, "b-knight"},
        {GameRulesType.Pawn, "b-pawn"},
        {GameRulesType.Queen, "b-queen"},
        {GameRulesType.Rook, "b-rook"}
    };



    public static string PathLevelItem = "Prefabs/UI/ListView/UITaskItemPlay";
    public static string PathStatItem = "Prefabs/UI/Stats/UIStatsItem";
    public static string PathMessItem = "Prefabs/UI/Game/UIMoveProgress";

    /// <summary>
    /// Auto-property with a public setter and no initial value, so it is null until some caller
    /// assigns it.
    /// </summary>
    public static string HudStarActiveName { get; set; }

    /// <summary>
    /// HUD sprite names: one background per location, one computer avatar per level, and the
    /// player's avatar by gender.
    /// </summary>
    public static string GetHudBackgroundSpriteName(int locationType)
    {
        // Appends the number as is, so location 3 gives hud_background_3; there is no range check,
        // so any int, negative included, yields a name.
        return "hud_background_" + locationType;
    }

    public static string GetHudAIAvatarSpriteName(int levelNumber)
    {
        return "hud_ai_avatar_" + levelNumber;
    }

    public static string GetHudPlayerAvatarSpriteName(Assets.Scripts.Progress.User.PlayerGenderType gender)
    {
        // Any value other than Male, not only a female one, selects the girl avatar.
        return gender == Assets.Scripts.Progress.User.PlayerGenderType.Male ? "hud_avatar_boy" : "hud_avatar_girl";
    }
}
