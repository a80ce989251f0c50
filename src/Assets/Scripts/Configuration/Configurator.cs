/*
 * Builds a strategy configuration for a game object from its piece type and stores it on that
 * object. SetConfiguration is the only public entry point: a switch picks one of twelve per-piece
 * builders, and each builder starts from a fresh StrategyConfiguration and writes the matching
 * type and colour onto it. Any other type falls through to the base builder, which returns the
 * fresh instance untouched. The result then goes to SetConfigurationAndAddedParameters, which
 * assigns it to the object's Configuration property. Nothing is cached between calls, so each call
 * creates a new configuration instance.
 */
using Assets.scripts.Constants;
using Assets.Scripts.Game.GameObject;
using UnityEngine;

namespace Assets.scripts.Configuration
{
    /// <summary>
    /// Holds no state, so one instance can serve any number of objects of type T; T is limited to
    /// BaseGameObject because the result is written to its Configuration property.
    /// </summary>
    class Configurator<T> : Interface.IConfigurator<T> where T : BaseGameObject
    {
        public Configurator()
        {
        }

        /// <summary>
        /// Replaces whatever configuration baseObject had; for example, WhiteKnight yields a
        /// configuration with ObjectType WhiteKnight and ObjectColor White. baseObject is first
        /// dereferenced at the final assignment, so a null object fails only after the
        /// configuration has been built.
        /// </summary>
        public void SetConfiguration(T baseObject, GameTypeEnum objectType)
        {
            Interface.IStrategyConfiguration<T> configuration;

            // Each case's builder writes the same type it was chosen for, so the stored ObjectType
            // matches objectType for all twelve pieces, and colour and type are set together in
            // one place per piece.
            switch (objectType)
            {
                // WHITE
                case GameTypeEnum.WhiteBishop:
                    configuration = GetConfigurationWhiteBishop(baseObject);
                    break;
                case GameTypeEnum.WhiteKing:
                    configuration = GetConfigurationWhiteKing(baseObject);
                    break;
                case GameTypeEnum.WhiteKnight:
                    configuration = GetConfigurationWhiteKnight(baseObject);
                    break;
                case GameTypeEnum.WhitePawn:
                    configuration = GetConfigurationWhitePawn(baseObject);
                    break;
                case GameTypeEnum.WhiteQueen:
                    configuration = GetConfigurationWhiteQueen(baseObject);
                    break;
                case GameTypeEnum.WhiteRook:
                    configuration = GetConfigurationWhiteRook(baseObject);
                    break;

                // BLACK
                case GameTypeEnum.BlackBishop:
                    configuration = GetConfigurationBlackBishop(baseObject);
                    break;
                case GameTypeEnum.BlackKing:
                    configuration = GetConfigurationBlackKing(baseObject);
                    break;
                case GameTypeEnum.BlackKnight:
                    configuration = GetConfigurationBlackKnight(baseObject);
                    break;
                case GameTypeEnum.BlackPawn:
                    configuration = GetConfigurationBlackPawn(baseObject);
                    break;
                case GameTypeEnum.BlackQueen:
                    configuration = GetConfigurationBlackQueen(baseObject);
                    break;
                case GameTypeEnum.BlackRook:
                    configuration = GetConfigurationBlackRook(baseObject);
                    break;

                // Non-piece types such as ChessCell or ChessBoard, and None, land here: ObjectType
                // keeps the None set by the StrategyConfiguration constructor, and ObjectColor
                // keeps its enum default.
                default:
                    configuration = GetBaseConfiguration(baseObject);
                    break;

            }
            // Assignment happens only after the switch, so every branch, the default included,
            // ends with the object receiving a configuration.
            SetConfigurationAndAddedParameters(baseObject, configuration, objectType);
        }

        /// <summary>
        /// Создает конфигурацию по умолчанию.
        /// </summary>
        private Interface.IStrategyConfiguration<T> GetDefaultConfiguration(T baseObject)
        {
            // A new instance on every call means no two objects share one configuration, so
            // setting a property on one object's configuration does not change another's.
            return new StrategyConfiguration<T>();
        }

        /// <summary>
        /// Возвращает начальную конфигурацию.
        /// </summary>
        private Interface.IStrategyConfiguration<T> GetBaseConfiguration(T baseObject)
        {
            // The fallback returns the default configuration as is, with ObjectType None, unlike
            // the piece builders, which overwrite both type and colour.
            return GetDefaultConfiguration(baseObject);
        }

        /// <summary>
        /// Конфигурация для белых фигур
        /// </summary>
        private Interface.IStrategyConfiguration<T> GetConfigurationWhiteBishop(T baseObject)
        {
            // Each builder below follows the same steps: take a fresh default, then overwrite
            // ObjectType and ObjectColor. The colour has to agree with the White or Black prefix
            // of the type, since nothing else here checks the pair.
            var configuration = GetDefaultConfiguration(baseObject);

            configuration.ObjectType = GameTypeEnum.WhiteBishop;
            configuration.ObjectColor = GameTypeColor.White;

            return configuration;
        }
        private Interface.IStrategyConfiguration<T> GetConfigurationWhiteKing(T baseObject)
        {
            var configuration = GetDefaultConfiguration(baseObject);

            configuration.ObjectType = GameTypeEnum.WhiteKing;
           configuration.ObjectColor = GameTypeColor.White;

            return configuration;
        }
        private Interface.IStrategyConfiguration<T> GetConfigurationWhiteKnight(T baseObject)
        {
            var configuration = GetDefaultConfiguration(baseObject);

            configuration.ObjectType = GameTypeEnum.WhiteKnight;
            configuration.ObjectColor = GameTypeColor.White;

            return configuration;
        }
        private Interface.IStrategyConfiguration<T> GetConfigurationWhitePawn(T baseObject)
        {
            var configuration = GetDefaultConfiguration(baseObject);

            configuration.ObjectType = GameTypeEnum.WhitePawn;
            configuration.ObjectColor = GameTypeColor.White;

            return configuration;
        }
        private Interface.IStrategyConfiguration<T> GetConfigurationWhiteQueen(T baseObject)
        {
            var configuration = GetDefaultConfiguration(baseObject);

            configuration.ObjectType = GameTypeEnum.WhiteQueen;
            configuration.ObjectColor = GameTypeColor.White;

            return configuration;
        }
        private Interface.IStrategyConfiguration<T> GetConfigurationWhiteRook(T baseObject)
        {
            var configuration = GetDefaultConfiguration(baseObject);

            configuration.ObjectType = GameTypeEnum.WhiteRook;
            configuration.ObjectColor = GameTypeColor.White;

            return configuration;
        }


        /// <summary>
        /// Конфигурация для чёрных фигур
        /// </summary>
        private Interface.IStrategyConfiguration<T> GetConfigurationBlackBishop(T baseObject)
        {
            // The black builders mirror the white ones, differing only in the type value and in
            // setting ObjectColor to Black.
            var configuration = GetDefaultConfiguration(baseObject);

            configuration.ObjectType = GameTypeEnum.BlackBishop;
            configuration.ObjectColor = GameTypeColor.Black;

            return configuration;
        }
        private Interface.IStrategyConfiguration<T> GetConfigurationBlackKing(T baseObject)
        {
            var configuration = GetDefaultConfiguration(baseObject);

            configuration.ObjectType = GameTypeEnum.BlackKing;
            configuration.ObjectColor = GameTypeColor.Black;

            return configuration;
        }
        private Interface.IStrategyConfiguration<T> GetConfigurationBlackKnight(T baseObject)
        {
            var configuration = GetDefaultConfiguration(baseObject);

            configuration.ObjectType = GameTypeEnum.BlackKnight;
            configuration.ObjectColor = GameTypeColor.Black;

            return configuration;
        }
        private Interface.IStrategyConfiguration<T> GetConfigurationBlackPawn(T baseObject)
        {
            var configuration = GetDefaultConfiguration(baseObject);

            configuration.ObjectType = GameTypeEnum.BlackPawn;
            configuration.ObjectColor = GameTypeColor.Black;

            return configuration;
        }
        private Interface.IStrategyConfiguration<T> GetConfigurationBlackQueen(T baseObject)
        {
            var configuration = GetDefaultConfiguration(baseObject);

            configuration.ObjectType = GameTypeEnum.BlackQueen;
            configuration.ObjectColor = GameTypeColor.Black;

            return configuration;
        }
        private Interface.IStrategyConfiguration<T> GetConfigurationBlackRook(T baseObject)
        {
            var configuration = GetDefaultConfiguration(baseObject);

            configuration.ObjectType = GameTypeEnum.BlackRook;
            configuration.ObjectColor = GameTypeColor.Black;

            return configuration;
        }

        private void SetConfigurationAndAddedParameters(
                                    T baseObject,
                                    Interface.IStrategyConfiguration<T> configuration,
                                    GameTypeEnum objectType)
        {
            // The explicit cast is checked at run time: it succeeds only if the object behind
            // configuration also implements IStrategyConfiguration<BaseGameObject>, otherwise an
            // InvalidCastException is thrown here.
            baseObject.Configuration = (Interface.IStrategyConfiguration<BaseGameObject>)configuration;
        }
    }
}
