using System.Collections.Generic;
using Assets.Scripts.Progress.User;
using UnityEngine;

namespace Assets.Scripts.Map.Constants
{
    /// <summary>
    /// Const Variables
    /// </summary>
    public class ConstLevel
    {
        /// <summary>
        /// Explicit values keep each type's number fixed if members are reordered.
        /// </summary>
        public enum TypeLevel
        {
            Score = 0,
            /// <summary>
            /// Each playable type has its own level list below.
            /// </summary>
            Dropping = 1,
            Prison = 2,
            FreeDragons = 3,
            FillBar = 4,
            FeedDragonlings = 5,
            Digging = 6,
            Collapse = 7,
            Flood = 8,
            TreasureRoom = 9,
            Boss = 10,
            /// <summary>
            /// Locked is set apart at 100 from the playable types. PathMaterials maps it to the
            /// locked icon.
            /// </summary>
            Locked = 100,
        }

        public enum TypeButton
        {
            /// <summary>
            /// GetButtonName looks these up in ButtonName to get the texture name.
            /// </summary>
            ButtonFacebook,
            ButtonSettings,
            ButtonAdd,
            ButtonNoAds,
        }

        public enum TypeEffect
        {
            /// <summary>
            /// PathEffect maps this to the glow prefab. HelperLevel.InstantiateUiElement creates it
            /// once and caches it.
            /// </summary>
            IconGlow,
        }

        public enum MapObject
        {
            /// <summary>
            /// The user avatar loads the AvatarOffline prefab, and friend avatars load
            /// AvatarOnline.
            /// </summary>
            UserAvatar,
            FriendAvatar
        }

        /// <summary>
        /// Тестовый режим!
        /// </summary>
        public const bool TestMode = false;

        /// <summary>
        /// Not Found
        /// </summary>
        public const int NotFound = -1;

        /// <summary>
        /// Деление слов в XML
        /// </summary>
        public static readonly char[] LevelCharName = {'l', 't', '_'};

        /// <summary>
        /// Размер аватарки.
        /// </summary>
        public const float AvatarScale = 60f;

        /// <summary>
        /// Корректировка размера масштабирования
        /// </summary>
        protected const float ScaleFactor = 0.75f;

        /// <summary>
        /// Delay for start level.
        /// </summary>
        public const float DelayForStartLevel = 0.5f;

        /// <summary>
        /// Префикс имя аватарки.
        /// </summary>
        public const string AvatarName = "Av_";
        /// <summary>
        /// Префикс имя уровня.
        /// </summary>
        public const string LevelName = "lt_";
        /// <summary>
        /// Родительский объект для всех уровней.
        /// </summary>
        public const string LevelsName = "Levels";
        

        /// <summary>
        /// Массив позиция размещения аватарки и ее имя друга в зависимости от расположения левла. 
        /// </summary>
        protected static readonly Vector3[] AvatarFriendPositionRight = new[]
        {
            new Vector3(50f, -50, -50f),
            new Vector3(60f, -50f, -40f),
            new Vector3(70f, -50, -30f),
            new Vector3(80f, -50, -20f),
            new Vector3(90f, -50, -10f),
        };
        /// <summary>
        /// Левая относительная позиция.
        /// </summary>
        protected static readonly Vector3[] AvatarFriendPositionLeft = new[]
        {
            new Vector3(-50f, -50, -50f),
            new Vector3(-60f, -50, -40f),
            new Vector3(-70f, -50, -30f),
            new Vector3(-80f, -50, -20f),
            new Vector3(-90f, -50, -10f),
        };

        /// <summary>
        /// Five offsets step by 10 on x (80 to 120) and z (-50 to -10), like the other tables. Here
        /// y is 0 instead of -50.
        /// </summary>
        protected static readonly Vector3[] AvatarFriendPositionRightSpike = new[]
        {
            new Vector3(80f, 0f, -50f),
            new Vector3(90f, 0f, -40f),
            new Vector3(100f, 0f, -30f),
            new Vector3(110f, 0f, -20f),
            new Vector3(120f, 0f, -10f),
        };

        /// <summary>
        /// Звездами по очкам
        /// </summary>
        protected static readonly IList<int> GameLevelScore = new List<int>();

        /// <summary>
        /// Level Dropping
        /// </summary>
        protected static readonly IList<int> GameLevelDropping = new List<int>();

        /// <summary>
        /// Level Prison - to free dragons from cage
        /// </summary>
        protected static readonly IList<int> GameLevelPrison = new List<int>();

        /// <summary>
        /// Level Free Dragons - to free dragons from chains
        /// </summary>
        protected static readonly IList<int> GameLevelFreeDragons = new List<int>();

        /// <summary>
        /// Level Fill Bar
        /// </summary>
        protected static readonly IList<int> GameLevelFillBar = new List<int>();

        /// <summary>
        /// Level Feed Dragonlings
        /// </summary>
        protected static readonly IList<int> GameLevelFeedDragonlings = new List<int>();

        /// <summary>
        /// Level Digging
        /// </summary>
        protected static readonly IList<int> GameLevelDigging = new List<int>();

        /// <summary>
        /// Level Collapse
        /// </summary>
        protected static readonly IList<int> GameLevelCollapse = new List<int>();

        /// <summary>
        /// Level Flood
        /// </summary>
        protected static readonly IList<int> GameLevelFlood = new List<int>();

        /// <summary>
        /// Level Treasure Room
        /// </summary>
        protected static readonly IList<int> GameLevelTreasureRoom = new List<int>();

        /// <summary>
        /// Level Boos
        /// </summary>
        protected static readonly IList<int> GameLevelBoss = new List<int>();

        /// <summary>
        /// Расположение иконок для уровней в Resources
        /// </summary>
        protected static readonly IDictionary<TypeLevel, string> PathMaterials = new Dictionary<TypeLevel, string>
        {
            {TypeLevel.Score, Path + "_icon_level_score"},
            {TypeLevel.Dropping, Path + "_icon_level_dropping"},
            {TypeLevel.Prison, Path + "_icon_level_prison"},
            {TypeLevel.FreeDragons, Path + "_icon_level_freeing"},
            {TypeLevel.FillBar, Path + "_icon_level_fill_bar"},
            {TypeLevel.FeedDragonlings, Path + "_icon_level_feeding"},
            {TypeLevel.Digging, Path + "_icon_level_digging"},
            {TypeLevel.Flood, Path + "_icon_level_flood"},
            {TypeLevel.Boss, Path + "_icon_level_boss"},
            {TypeLevel.Locked, Path + "_icon_level_locked"},
        };

        /// <summary>
        /// Текстуры:
        /// </summary>
        protected static Material IconScore;
        /// <summary>
        /// These static materials are shared by all subclasses and stay null until assigned.
        /// </summary>
        protected static Material IconDropping;
        protected static Material IconFreeDragons;
        protected static Material IconFillBar;
        protected static Material IconFeedDragonlings;
        protected static Material IconDigging;
        protected static Material IconBoss;
        protected static Material IconFlood;
        protected static Material IconCollapse;
        protected static Material IconPrison;
        protected static Material IconLocked;

        /// <summary>
        /// Materials path folder
        /// </summary>
        private const string Path = "Materials/Map/Levels/";

        /// <summary>
        /// Textures Path
        /// </summary>
        protected const string TexturesPath = "Textures/UI/GameScene/HUD/";

        /// <summary>
        /// Название текстур для аватарок (мальчик и девочка) 
        /// </summary>
        protected const string BoyTextureName = "BoyAvatarCircle";
        /// <summary>
        /// Used for every gender other than Male, as HelperLevel.LoadTextureAvatar shows.
        /// </summary>
        protected const string GirlTextureName = "GirlAvatarCircle";

        /// <summary>
        /// Название текстур кнопок
        /// </summary>
        protected static readonly IDictionary<TypeButton, string> ButtonName = new Dictionary<TypeButton, string>
        {
            {TypeButton.ButtonFacebook, "ButtonFacebook"},
            {TypeButton.ButtonSettings, "ButtonSettings"},
            {TypeButton.ButtonAdd, "ButtonAdd"},
        };

        /// <summary>
        /// Icon Glow
        /// </summary>
        protected static GameObject IconGlow;

        /// <summary>
        /// Расположение iconGlow в Resources
        /// </summary>
        protected static readonly IDictionary<TypeEffect, string> PathEffect = new Dictionary<TypeEffect, string>
        {
            { TypeEffect.IconGlow, UIprefabsPath + "Icon_Glow" },
        };

        /// <summary>
        /// Папка префаба для материала
        /// </summary>
        private const string UIprefabsPath = "Prefabs/Map/";

        /// <summary>
        /// Префабы карты
        /// </summary>
        protected static readonly IDictionary<MapObject, string> MapObjectName = new Dictionary<MapObject, string>
        {
            {MapObject.UserAvatar, UIprefabsPath + "AvatarOffline" },
            {MapObject.FriendAvatar, UIprefabsPath + "AvatarOnline"},
        };


    }
}
