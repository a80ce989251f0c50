using Assets.scripts.Configuration.Interface;
using Assets.scripts.Constants;
using UnityEngine;

namespace Assets.Scripts.Game.GameObject
{
    /// <summary>
    /// A board object (piece, cell or board) whose kind and colour come from its configuration.
    /// </summary>
    public class BaseGameObject : MonoBehaviour
    {
        internal IStrategyConfiguration<BaseGameObject> Configuration { get; set; }

        /// <summary>
        /// None until the Configurator has given the object a configuration.
        /// </summary>
        public GameTypeEnum ObjectType
        {
            get { return Configuration == null ? GameTypeEnum.None : Configuration.ObjectType; }
        }
    }
}
