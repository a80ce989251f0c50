using Assets.Scripts.UserFileSystem;

namespace Assets.Scripts.UserFileSystem {

    /// <summary>
    /// A key-value store for user data. Every value is addressed by a key string.
    /// </summary>
    interface IUserFile {
        /// <summary>
        ///     Сохранение файла
        /// </summary>
        void Save();

        /// <summary>
        ///     Удаление пользовательского файла
        /// </summary>
        void Delete(string fileName);
        
        /// <summary>
        ///  Записать строковое значение
        /// </summary>
        void SetString(string fileName, string data);
        
        /// <summary>
        ///  Получить строковое значение
        /// </summary>
        string GetString(string fileName);

        /// <summary>
        ///  Получить строковое значение в случае ошибки получим значение по умолчанию
        /// </summary>
        string GetString(string fileName, string defaultData);

        /// <summary>
        ///  Записать значение с плавающей запятой
        /// </summary>
        void SetFloat(string fileName, float data);

        /// <summary>
        ///  Получить значение с плавающей запятой
        /// </summary>
        float GetFloat(string fileName);

        /// <summary>
        ///  Получить значение с плавающей запятой в случае ошибки получим значение по умолчанию
        /// </summary>
        float GetFloat(string fileName, float defaultData);

        /// <summary>
        ///  Записать int значение
        /// </summary>
        void SetInt(string fileName, int data);

        /// <summary>
        ///  Получить int значение
        /// </summary>
        int GetInt(string fileName);

        /// <summary>
        ///  Получить int значение в случае ошибки получим значение по умолчанию
        /// </summary>
        int GetInt(string fileName, int defaultData);

        /// <summary>
        /// This clears all stored values.
        /// </summary>
        void DeleteAll();        

        /// <summary>
        /// The object is stored as its string form, which GetJSONObject parses back.
        /// </summary>
        void SetJSONObject(string fileName, JSONObject data);

        /// <summary>
        /// Returns null when nothing is stored under the key.
        /// </summary>
        JSONObject GetJSONObject(string fileName);
    }
}
