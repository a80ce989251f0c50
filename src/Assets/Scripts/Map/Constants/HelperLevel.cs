using System.Linq;
using Assets.Scripts.Map.Constants;
using Assets.Scripts.Progress.User;
using UnityEngine;

namespace Assets.Scripts.Map.Constants
{
    /// <summary>
    /// Helper methods
    /// </summary>
    public class HelperLevel : ConstLevel
    {
        /// <summary>
        /// Загрузка текстуры аватарки
        /// </summary>
        public static Texture LoadTextureAvatar(PlayerGenderType type)
        {
            // Any value other than Male, including an out-of-range cast, gets the girl texture.
            // Resources.Load returns null for a missing asset.
            return (type == PlayerGenderType.Male) ?
                            Resources.Load<Texture>(TexturesPath + BoyTextureName) :
                            Resources.Load<Texture>(TexturesPath + GirlTextureName);
        }

        /// <summary>
        /// Создание аватарки
        /// </summary>
        /// <returns>Аватарка</returns>
        public static GameObject CreateAvatarObject(MapObject mapObject)
        {
            // Returns the prefab asset, not a scene instance, so callers instantiate it. An
            // unmapped key throws KeyNotFoundException.
            return Resources.Load(MapObjectName[mapObject]) as GameObject;
        }

        /// <summary>
        /// Instantiates the UI element.
        /// </summary>
        /// <param name="prefabName">Name of the prefab.</param>
        /// <returns>GameObject.</returns>
        public static GameObject InstantiateUiElement(TypeEffect prefabName)
        {
            switch (prefabName)
            {
                case TypeEffect.IconGlow:
                    // The glow is instantiated on the first call and then reused while it lives, so
                    // every caller gets the same object; a destroyed glow is made again.
                    return IconGlow != null ? IconGlow : (IconGlow = Object.Instantiate(Resources.Load(PathEffect[TypeEffect.IconGlow])) as GameObject);
            }
            // Effect types without a case return null.
            return null;
        }
        /// <summary>
        /// Получаем имя кнопки для загрузки текстуры
        /// </summary>
        /// <param name="type">Тип кнопки</param>
        /// <returns>Решурс имени для загрузки</returns>
        public static string GetButtonName(TypeButton type)
        {
            return ButtonName[type];
        }
        /// <summary>
        /// Получить реальный номер уровня из названия объекта (level.name)
        /// </summary>
        /// <param name="level">Transform level</param>
        /// <returns>Реальный номер уровня в индексированном формате (начинается с 0)</returns>
        public static int GetLevelNumber(Transform level)
        {
            try
            {
                // Trim strips only 'l', 't' and '_' from both ends. For example, "lt_12" becomes
                // "12" and then index 11.
                return int.Parse(level.name.Trim(LevelCharName)) - 1;
            }
            catch
            {
                Debug.Log("Problem parsing level number");
                // Any name that fails to parse gives NotFound (-1) instead of throwing.
                return NotFound;
            }
        }

        /// <summary>
        /// Получить компоненты по их типу, имени, которые находятся в целевом родитьеле
        /// </summary>
        /// <typeparam name="T">Тип?</typeparam>
        /// <param name="obj">Целевой родитель</param>
        /// <param name="namepart">Часть имени которую проверяем</param>
        /// <returns>Возвращабт компоненты</returns>
        public static T[] GetComponentsByTypeAndNamePart<T>(GameObject obj, string namepart) where T: Component
        {
            // This includes obj itself and skips inactive children. The name match is a
            // case-sensitive substring check.
            return obj.GetComponentsInChildren<T>().Where(s => s.name.Contains(namepart)).ToArray();
        }

        /// <summary>
        /// Получение масштаба для экрана
        /// </summary>
        /// <returns>float</returns>
        public static float GetScale()
        {
            // For example, 1920x1080 gives 1.78 / 0.75 ≈ 2.37, and 1080x1920 gives 0.5625 / 0.75 =
            // 0.75.
            float aspect = (float)Screen.width / Screen.height;
            return aspect / ScaleFactor;
        }
    }
}
