/*
 * Covariant piece store: add a kind at a cell, read the piece at a cell, or list the cells that
 * hold a kind.
 */
using Assets.scripts.Constants;
using Assets.Scripts.Game.GameObject;

namespace Assets.Scripts.Interface
{
    public interface IChessStorage<out T> where T : BaseGameObject
    {
        void AddChess(GameTypeEnum type, GameCells position);

        T GetChessFigures(GameCells position);

        GameCells[] GetPositionsFigures(GameTypeEnum type);
    }
}
