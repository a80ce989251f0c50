/*
 * Loads a level description from an XML text resource and turns it into a LevelData object.
 * LoadLevel builds the resource path from the level number. ReadXmlAndCreateLevelData then walks
 * one forward-only XmlReader through the Level, Stars, FEN and MathInfo elements in that order,
 * and each reader method copies the attributes it knows into the same LevelData. Attributes that
 * are absent or not recognised keep the defaults from the LevelData constructor, such as zero
 * stars and a null FEN.
 */
namespace Assets.Scripts.Game.LevelData
{
    using System.IO;
    using System.Xml;

    using Assets.Scripts.Game.LevelTarget;

    using UnityEngine;

    /// <summary>
    /// Class for loading level info.
    /// </summary>
    public static class LevelLoader
    {
        /// <summary>
        /// Local level paths template.
        /// </summary>
        private const string LocalLevelPathTemplate = "LevelsXML/lt_{0}";

        /// <summary>
        /// Loads the level.
        /// </summary>
        /// <param name="levelNumber">Level number.</param>
        /// <returns>Loaded level data.</returns>
        public static LevelData LoadLevel(int levelNumber)
        {
            // Resource files are numbered from one while levelNumber starts at zero, so level 0
            // loads "LevelsXML/lt_1". The asset must exist: Resources.Load returns null when
            // nothing is at the path, and the ToString call on it below would then throw.
            string path = string.Format(LocalLevelPathTemplate, levelNumber + 1);
            TextAsset info = Resources.Load<TextAsset>(path);

            // For a TextAsset, ToString returns its text, which is the XML passed on; the
            // zero-based level number is what gets stored, not the file number.
            return ReadXmlAndCreateLevelData(info.ToString(), levelNumber);
        }

        /// <summary>
        /// Parses the xml saved in string and parses level info.
        /// </summary>
        /// <param name="text">Xml as string.</param>
        /// <param name="levelNumber">Level number.</param>
        /// <returns>Loaded level data.</returns>
        private static LevelData ReadXmlAndCreateLevelData(string text, int levelNumber)
        {
            LevelData levelData = new LevelData();
            XmlReader xmlReader = XmlReader.Create(new StringReader(text));
            levelData.LevelNumber = levelNumber;
            // Order matters here: each reader calls ReadToFollowing, which only moves forward, so
            // the file must place Level, Stars, FEN and MathInfo in this order. An element that
            // comes before the one just read is passed over, and its fields keep their defaults.
            ReadLevel(ref levelData, ref xmlReader);
            ReadLevelStars(ref levelData, ref xmlReader);
            ReadFEN(ref levelData, ref xmlReader);
            ReadInfo(ref levelData, ref xmlReader);
            ReadBoost(ref levelData, ref xmlReader);
            xmlReader.Close();
            return levelData;
        }

        /// <summary>
        /// Parses level info and adds it to LevelData class.
        /// </summary>
        /// <param name="levelData">Level data.</param>
        /// <param name="xmlReader">Xml reader.</param>
        private static void ReadLevel(ref LevelData levelData, ref XmlReader xmlReader)
        {
            // If no Level element follows, ReadToFollowing leaves the reader at the end with no
            // attributes, so the loop below does not run. Otherwise the loop steps through the
            // attributes one per pass; the counter only bounds the passes, while Name and Value
            // come from the reader's current attribute.
            xmlReader.ReadToFollowing("Level");
            xmlReader.MoveToFirstAttribute();
            for (int i = 0; i < xmlReader.AttributeCount; i++)
            {
                switch (xmlReader.Name)
                {
                    case "PlayerMove":
                        // XmlConvert.ToInt32 throws a FormatException for a value that is not an
                        // integer, which stops the whole load.
                        levelData.PlayerMove = XmlConvert.ToInt32(xmlReader.Value);
                        break;
                    case "TimeToStep":
                        levelData.TimeToStep = XmlConvert.ToInt32(xmlReader.Value);
                        break;
                    case "TimeToGame":
                        levelData.TimeToGame = XmlConvert.ToInt32(xmlReader.Value);
                        break;
                    // The TimeToStrength attribute fills ChessStrength.
                    case "TimeToStrength":
                        levelData.ChessStrength = XmlConvert.ToInt32(xmlReader.Value);
                        break;
                    case "PieceColor":
                        levelData.PieceColor = XmlConvert.ToInt32(xmlReader.Value);
                        break;
                    case "WaitMove":
                        // Only the value 1 turns waiting on; 0 or any other integer gives false.
                        levelData.WaitMove = XmlConvert.ToInt32(xmlReader.Value) == 1;
                        break;
                    case "LevelType":
                        string levelType = xmlReader.Value;
                        // Names match case-sensitively; any other string leaves LevelType at its
                        // default value.
                        switch (levelType)
                        {
                            case "Free":
                                levelData.LevelType = LevelTargetEnum.Free;
                                break;
                            case "Move":
                                levelData.LevelType = LevelTargetEnum.Move;
                                break;
                            case "TimeGame":
                                levelData.LevelType = LevelTargetEnum.TimeGame;
                                break;
                            case "TimeStep":
                                levelData.LevelType = LevelTargetEnum.TimeStep;
                                break;
                            case "History":
                                levelData.LevelType = LevelTargetEnum.History;
                                break;
                        }

                        break;
                }
                xmlReader.MoveToNextAttribute();
            }
        }

        /// <summary>
        /// Parses level stars info and adds it to LevelData class.
        /// </summary>
        /// <param name="levelData">Level data.</param>
        /// <param name="xmlReader">Xml reader.</param>
        private static void ReadLevelStars(ref LevelData levelData, ref XmlReader xmlReader)
        {
            // Star1, Star2 and Star3 fill Stars[0], Stars[1] and Stars[2]; a missing attribute
            // keeps the 0 set in the LevelData constructor, which also sizes the array to three.
            xmlReader.ReadToFollowing("Stars");
            xmlReader.MoveToFirstAttribute();

            for (int i = 0; i < xmlReader.AttributeCount; i++)
            {
                switch (xmlReader.Name)
                {
                    case "Star3":
                        levelData.Stars[2] = XmlConvert.ToInt32(xmlReader.Value);
                        break;
                    case "Star2":
                        levelData.Stars[1] = XmlConvert.ToInt32(xmlReader.Value);
                        break;
                    case "Star1":
                        levelData.Stars[0] = XmlConvert.ToInt32(xmlReader.Value);
                        break;
                }
                xmlReader.MoveToNextAttribute();
            }
        }

        /// <summary>
        /// Parses FEN info and adds it to LevelData class.
        /// </summary>
        /// <param name="levelData">Level data.</param>
        /// <param name="xmlReader">Xml reader.</param>
        private static void ReadFEN(ref LevelData levelData, ref XmlReader xmlReader)
        {
            // Only StartPosition is read, as the starting board string; without it FEN stays null.
            xmlReader.ReadToFollowing("FEN");
            xmlReader.MoveToFirstAttribute();

            for (int i = 0; i < xmlReader.AttributeCount; i++)
            {
                switch (xmlReader.Name)
                {
                    case "StartPosition":
                        levelData.FEN = xmlReader.Value;
                        break;
                }
                xmlReader.MoveToNextAttribute();
            }
        }

        /// <summary>
        /// Parses info about level and adds it to LevelData class.
        /// </summary>
        /// <param name="levelData">Level data.</param>
        /// <param name="xmlReader">Xml reader.</param>
        private static void ReadInfo(ref LevelData levelData, ref XmlReader xmlReader)
        {
            // The info element is named MathInfo; Title, Description and Players are copied as raw
            // strings, and other attributes are ignored.
            xmlReader.ReadToFollowing("MathInfo");
            xmlReader.MoveToFirstAttribute();

            for (int i = 0; i < xmlReader.AttributeCount; i++)
            {
                switch (xmlReader.Name)
                {
                    case "Title":
                        levelData.Title = xmlReader.Value;
                        break;
                    case "Description":
                        levelData.Description = xmlReader.Value;
                        break;
                    case "Players":
                        levelData.Players = xmlReader.Value;
                        break;
                }
                xmlReader.MoveToNextAttribute();
            }
        }

        private static void ReadBoost(ref LevelData levelData, ref XmlReader xmlReader)
        {
        }
    }
}
