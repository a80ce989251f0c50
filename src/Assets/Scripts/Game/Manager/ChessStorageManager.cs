/*
 * Keeps a lazily created single instance that records which game object stands on each board cell.
 * AddChess asks the shared object storage to create a figure at the cell's point and files it
 * under that cell, and the lookup methods read the cell map back.
 */
namespace Assets.Scripts.Game.Manager
{
    using System.Collections.Generic;
    using System.Linq;

    using Assets.scripts.Constants;
    using Assets.Scripts.Game.GameObject;
    using Assets.Scripts.Interface;

    /// <summary>
    /// The ChessStorageManager class provides references to chess figures from gameplay objects.
    /// </summary>
    public class ChessStorageManager : IChessStorage<BaseGameObject>
    {
        private static ChessStorageManager _instance;

        private static ObjectsStorage<BaseGameObject> _storage;

        private static Dictionary<GameCells, BaseGameObject> GameChessFigures;

        private ChessStorageManager()
        {
           // The static fields are set only here, so they hold values once Instance has been read,
           // which every instance method call requires.
           _storage = ObjectsStorage<BaseGameObject>.Instance as ObjectsStorage<BaseGameObject>;
            GameChessFigures = new Dictionary<GameCells, BaseGameObject>();
        }

        /// <summary>
        /// Інкапсуляція нашого об'єкту.
        /// </summary>
        public static ChessStorageManager Instance
        {
            get
            {
                return _instance ?? ( _instance = new ChessStorageManager() );
            }
        }

        public void AddChess(GameTypeEnum type, GameCells position)
        {
            BaseGameObject figure;
            _storage.AddGameObject(type, Strings.UriResourceDictionaryCells[position].GetVector3Point(), out figure);
            AddToDictionary(position, figure);
        }

        /// <summary>
        /// The cells where a figure of the type stands.
        /// </summary>
        public GameCells[] GetPositionsFigures(GameTypeEnum type)
        {
            // Cells holding null are skipped, and the order of the result follows dictionary
            // enumeration.
            return GameChessFigures.Where(f => f.Value != null && f.Value.ObjectType == type).Select(f => f.Key).ToArray();
        }

        public BaseGameObject GetChessFigures(GameCells position)
        {
            // The indexer throws KeyNotFoundException for a cell where nothing was added.
            return GameChessFigures[position];
        }

        private static void AddToDictionary(GameCells position, BaseGameObject gameObject)
        {
            // Adding to a taken cell replaces the entry, so each cell maps to its latest figure;
            // the replaced object is dropped only from this map.
            if (!GameChessFigures.ContainsKey(position))
            {
                GameChessFigures.Add(position, gameObject);
            }
            else
            {
                GameChessFigures.Remove(position);
                GameChessFigures.Add(position, gameObject);
            }
        }
    }
}
