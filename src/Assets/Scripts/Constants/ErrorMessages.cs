/*
 * Exposes fixed error message texts through read-only static properties backed by private readonly
 * strings.
 */
using UnityEngine;

namespace Assets.scripts.Constants
{
    public static class ErrorMessages
    {
        /// <summary>
        /// These readonly fields are set once at type initialization, and the properties only
        /// return them.
        /// </summary>
        private static readonly string _errorNullBaseGameObject = "Null BaseGameObject, but it is important";
        private static readonly string _errorInitGameManager = "Null GameManager, but it is important";
        private static readonly string _errorInitObjectsStorage = "Null GameManager, but it is important";

        public static string ErrorNullBaseGameObject
        {
            get
            {
                return _errorNullBaseGameObject;
            }
        }

        public static string ErrorInitGameManager
        {
            get
            {
                return _errorInitGameManager;
            }
        }

        /// <summary>
        /// Unlike the other two properties, this one is typed object, so callers that need a string
        /// must cast it or call ToString on it.
        /// </summary>
        public static object ErrorInitObjectsStorage
        {
            get
            {
                return _errorInitObjectsStorage;
            }
        }
    }
}
