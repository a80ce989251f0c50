/*
 * Board queries: may a move between two square indexes castle long or short?
 */
using Assets.Scripts.Game.GameObject.Board;

namespace Assets.Scripts.Interface {
    public interface IKing {
        bool CanCastleLong(Board board, int from, int to);
        
        bool CanCastleShort(Board board, int from, int to);
    }
}
