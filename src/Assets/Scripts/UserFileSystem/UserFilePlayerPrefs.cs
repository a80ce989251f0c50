/*
 * Implements IUserFile on Unity PlayerPrefs, using each fileName as a PlayerPrefs key. The Set
 * methods write values, and Save writes them to disk. JSON objects are stored as their string form
 * under the same kind of string keys, so every kind of value shares one key space.
 */
using UnityEngine;

namespace Assets.Scripts.UserFileSystem {
    class UserFilePlayerPrefs : IUserFile {
        #region String I/O

        public void SetString(string fileName, string data) {
            PlayerPrefs.SetString(fileName, data);
        }

        /// <summary>
        /// With no default, PlayerPrefs returns an empty string for a missing key; the float and
        /// int getters below return 0 in the same case.
        /// </summary>
        public string GetString(string fileName) {
            return PlayerPrefs.GetString(fileName);
        }

        public string GetString(string fileName, string defaultData) {
            return PlayerPrefs.GetString(fileName, defaultData);
        }
        #endregion

        #region Float I/O

        public void SetFloat(string fileName, float data) {
            PlayerPrefs.SetFloat(fileName, data);
        }

        public float GetFloat(string fileName) {
            return PlayerPrefs.GetFloat(fileName);
        }

        public float GetFloat(string fileName, float defaultData) {
            return PlayerPrefs.GetFloat(fileName, defaultData);
        }
        #endregion

        #region Int I/O

        public void SetInt(string fileName, int data) {
            PlayerPrefs.SetInt(fileName, data);
        }

        public int GetInt(string fileName) {
            return PlayerPrefs.GetInt(fileName);
        }

        public int GetInt(string fileName, int defaultData) {
            return PlayerPrefs.GetInt(fileName, defaultData);
        }

        #endregion

        #region Working with all data

        public void DeleteAll() {
            PlayerPrefs.DeleteAll();
        }

        #endregion

        #region Json I/O

        /// <summary>
        /// Stores data.ToString(); null data throws NullReferenceException before anything is
        /// written.
        /// </summary>
        public void SetJSONObject(string fileName, JSONObject data) {
            SetString(fileName, data.ToString());
        }

        /// <summary>
        /// GetString is given the same marker as its default, so a missing key and a stored value
        /// equal to that marker both return null. Any other text is parsed into a new JSONObject.
        /// </summary>
        public JSONObject GetJSONObject(string fileName) {
            string valueNull = string.Empty;
            string tempData = GetString(fileName, valueNull);
            if (tempData != valueNull) {
                return new JSONObject(tempData, -2, false, false);
            } else {
                return null;
            }
        }

        #endregion


        /// <summary>
        /// Writes every pending change, from all Set and Delete calls, to disk.
        /// </summary>
        public void Save() {
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Removes the key fileName; the removal also reaches disk only through Save.
        /// </summary>
        public void Delete(string fileName) {
            PlayerPrefs.DeleteKey(fileName);
        }
    }
}
