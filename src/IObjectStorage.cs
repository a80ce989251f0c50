/*
 * Stores BaseGameObject subtypes: add a Unity GameObject directly, or add by kind with optional
 * position and Transform, returning the object through an out parameter.
 */
using UnityEngine;
using Assets.scripts.Constants;
using Assets.Scripts.Game.GameObject;

public interface IObjectStorage<T> where T : BaseGameObject {
    void AddGameObject(UnityEngine.GameObject gameObject);

    void AddGameObject(GameTypeEnum objectType, out T baseGameObject);

    void AddGameObject(GameTypeEnum objectType, Vector3 position, out T baseGameObject);

    void AddGameObject(GameTypeEnum objectType, Vector3 position,UnityEngine.Transform gameObject, out T baseGameObject);
}
