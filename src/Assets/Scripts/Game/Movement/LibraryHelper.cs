/*
 * Two value structs that wrap MoveStructs: one adds capture, castle, ep and fifty integers, and
 * the other adds an integer score.
 */
using Assets.Scripts.Game.Movement;

namespace Assets.Scripts.Game.Movement {
    internal struct HistoryMove {
        public MoveStructs move;
        public int capture;
        public int castle;
        public int ep;
        public int fifty;
    }

    internal struct ValuedMove {
        public MoveStructs move;
        public int score;
    }
}
