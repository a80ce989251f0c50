/*
 * Board constants: GameCells numbers the 64 squares, GameRulesType the six piece kinds and
 * GameTypeColor the two sides, while a second block lists object kinds, message kinds and list
 * orientation.
 */
namespace Assets.scripts.Constants {
    /// <summary>
    /// Each value is the letter's index times eight plus the digit minus one, so squares sharing a
    /// letter are contiguous; for example C5 is 2*8+4 = 20, and H8 is 63, the last.
    /// </summary>
    public enum GameCells {
        A1 = 0,
        A2 = 1,
        A3 = 2,
        A4 = 3,
        A5 = 4,
        A6 = 5,
        A7 = 6,
        A8 = 7,
        B1 = 8,
        B2 = 9,
        B3 = 10,
        B4 = 11,
        B5 = 12,
        B6 = 13,
        B7 = 14,
        B8 = 15,
        C1 = 16,
        C2 = 17,
        C3 = 18,
        C4 = 19,
        C5 = 20,
        C6 = 21,
        C7 = 22,
        C8 = 23,
        D1 = 24,
        D2 = 25,
        D3 = 26,
        D4 = 27,
        D5 = 28,
        D6 = 29,
        D7 = 30,
        D8 = 31,
        E1 = 32,
        E2 = 33,
        E3 = 34,
        E4 = 35,
        E5 = 36,
        E6 = 37,
        E7 = 38,
        E8 = 39,
        F1 = 40,
        F2 = 41,
        F3 = 42,
        F4 = 43,
        F5 = 44,
        F6 = 45,
        F7 = 46,
        F8 = 47,
        G1 = 48,
        G2 = 49,
        G3 = 50,
        G4 = 51,
        G5 = 52,
        G6 = 53,
        G7 = 54,
        G8 = 55,
        H1 = 56,
        H2 = 57,
        H3 = 58,
        H4 = 59,
        H5 = 60,
        H6 = 61,
        H7 = 62,
        H8 = 63
    }

    /// <summary>
    /// Values run 0 to 5 in the order pawn, knight, rook, bishop, queen, king, which is not the
    /// order the same pieces take in GameTypeEnum.
    /// </summary>
    public enum GameRulesType {
        Pawn = 0,
        Knight = 1,
        Rook = 2,
        Bishop = 3,
        Queen = 4,
        King = 5
    }

    /// <summary>
    /// Black is listed first, so it is value 0 and the default for an unset field.
    /// </summary>
    public enum GameTypeColor {
        Black,
        White
    }
}

namespace Assets.scripts.Constants {
    /// <summary>
    /// The kind of a board object: the twelve pieces, a cell or the board.
    /// </summary>
    public enum GameTypeEnum {
        None,
        Undefined,
        WhiteBishop,
        WhiteKing,
        WhiteKnight,
        WhitePawn,
        WhiteQueen,
        WhiteRook,
        BlackBishop,
        BlackKing,
        BlackKnight,
        BlackPawn,
        BlackQueen,
        BlackRook,
        ChessCell,
        ChessBoard
    }

    /// <summary>
    /// The messages shown over the board.
    /// </summary>
    public enum MessType {
        Check,
        CheckmateWin,
        CheckmateLose,
        Pat
    }

    /// <summary>
    /// The direction a list scrolls in.
    /// </summary>
    public enum Orientation {
        Horizontal,
        Vertical
    }
}
