/*
 * Holds the type and colour chosen for a game object, starting as type None, and can copy itself
 * through Clone.
 */
using Assets.scripts.Constants;
using Assets.Scripts.Game.GameObject;

namespace Assets.scripts.Configuration
{
    internal class StrategyConfiguration<T>
                          : 
                            Interface.IStrategyConfiguration<T>
                          where T : BaseGameObject
    {
        public StrategyConfiguration()
        {
            this.ObjectType = GameTypeEnum.None;
        }

        public GameTypeEnum ObjectType { get; set; }
        
        public GameTypeColor ObjectColor { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, which is enough here because both properties are
        /// enum values; the copy can be changed without affecting the original.
        /// </summary>
        public Interface.IStrategyConfiguration<T> Clone()
        {
            //Создаем копию объекта
            return (StrategyConfiguration<T>)this.MemberwiseClone();
        }
    }
}
