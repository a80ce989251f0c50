/*
 * Lazily created singleton that caches prefab GameObjects loaded from Unity Resources, keyed by
 * GameTypeEnum, with asset paths taken from Strings.UriResourceDictionaryPiece. Building the
 * instance preloads every chess-piece type that has an entry in that path table. Any other type is
 * loaded the first time GetInstanceByType asks for it. The cached objects are loaded assets, not
 * scene objects; ObjectsStorage passes them to Object.Instantiate to make the copies it places.
 */
using System;
using System.Collections.Generic;

using Assets.scripts.Constants;
using Assets.scripts.Interface;

using UnityEngine;

namespace Assets.Scripts.Game
{
    public class PoolManager : IDestroyable
    {
        #region Instance

        /// <summary>
        /// Backing field for Instance; it stays null until the first access creates the manager.
        /// </summary>
        private static PoolManager _instance;

        #endregion

        #region Fields

        private Dictionary<GameTypeEnum, UnityEngine.GameObject> _storageOfBlackInstances;

        #region Private Fields

        /// <summary>
        /// Type-to-prefab cache that LoadResource fills and GetInstanceByType reads.
        /// </summary>
        private Dictionary<GameTypeEnum, UnityEngine.GameObject> _storageOfInstances;

        private Dictionary<GameTypeEnum, UnityEngine.GameObject> _storageOfWhiteInstances;

        #endregion

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Private, so Instance is the only way to create the manager; the preload runs before that
        /// first access returns.
        /// </summary>
        private PoolManager()
        {
            InitStorageDictionary();
        }

        #endregion

        #region Properties

        public static PoolManager Instance
        {
            get
            {
                return _instance ?? (_instance = new PoolManager());
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the live cache rather than a copy, so a caller's edits change what later
        /// GetInstanceByType calls return.
        /// </summary>
        public Dictionary<GameTypeEnum, UnityEngine.GameObject> GetStorageOfInstances()
        {
            return _storageOfInstances;
        }

        public void DestroyInstance()
        {
        }

        #endregion

        #region Functions

        private void InitStorageDictionary()
        {
            _storageOfWhiteInstances = new Dictionary<GameTypeEnum, UnityEngine.GameObject>();
            _storageOfBlackInstances = new Dictionary<GameTypeEnum, UnityEngine.GameObject>();
            _storageOfInstances = new Dictionary<GameTypeEnum, UnityEngine.GameObject>();

            // Copies the path-table keys into an array so Array.FindAll can filter them; the array
            // is sized from the table's count.
            var whiteAndBlackColors = new GameTypeEnum[Strings.UriResourceDictionaryPiece.Count];
            Strings.UriResourceDictionaryPiece.Keys.CopyTo(whiteAndBlackColors, 0);

            // Keeps only the twelve piece types, six white and six black, and only those that have
            // a path entry, so a piece missing from the table is not preloaded.
            var filtered = Array.FindAll(whiteAndBlackColors, o => o == GameTypeEnum.WhiteBishop ||
                o == GameTypeEnum.WhiteKing ||
                o == GameTypeEnum.WhiteKnight ||
                o == GameTypeEnum.WhitePawn ||
                o == GameTypeEnum.WhiteQueen ||
                o == GameTypeEnum.WhiteRook ||
                o == GameTypeEnum.BlackBishop ||
                o == GameTypeEnum.BlackKing ||
                o == GameTypeEnum.BlackKnight ||
                o == GameTypeEnum.BlackPawn ||
                o == GameTypeEnum.BlackQueen ||
                o == GameTypeEnum.BlackRook);

            foreach (var item in filtered)
            {
                LoadResource(item);
            }
        }

        /// <summary>
        /// Cache-or-load lookup: on a miss it calls LoadResource and then reads the entry just
        /// stored. A type with no path entry makes the dictionary indexer in LoadResource throw
        /// KeyNotFoundException.
        /// </summary>
        public UnityEngine.GameObject GetInstanceByType(GameTypeEnum objectTypeEnum)
        {
            if (_storageOfInstances.ContainsKey(objectTypeEnum))
            {
                return _storageOfInstances[objectTypeEnum];
            }

            LoadResource(objectTypeEnum);
            return _storageOfInstances[objectTypeEnum];
        }

        private void LoadResource(GameTypeEnum objectTypeEnum)
        {
            // Resources.Load returns null when no asset is at the path, and the as-cast gives null
            // for a non-GameObject asset; that null is cached, and later lookups treat the key as
            // present.
            _storageOfInstances[objectTypeEnum] = Resources.Load(Strings.UriResourceDictionaryPiece[objectTypeEnum]) as UnityEngine.GameObject;
        }

        #endregion
    }
}
