/*
 * Singleton per closed type T that creates or adopts game objects, configures them through a
 * Configurator<T>, and records them in a list that can be counted or filtered by GameTypeEnum.
 * Creation instantiates a copy of the prefab cached by PoolManager, takes its T component, applies
 * the configuration for the type and then records it. Chess-piece types are configured but not
 * recorded, so GetCount and GetListOfObjectsByType see only other types. Nothing here removes
 * objects from the list.
 */
using System.Collections.Generic;

using Assets.scripts.Configuration.Interface;
using Assets.scripts.Constants;

using UnityEngine;

using Assets.Scripts.Game.GameObject;
using Assets.scripts.Configuration;

public class ObjectsStorage<T> : IObjectStorage<T>
    where T: BaseGameObject
{

    #region Instance

    /// <summary>
    /// Static inside a generic class, so every closed ObjectsStorage&lt;T&gt; has its own instance.
    /// </summary>
    static ObjectsStorage<T> _instance = null;

    public static IObjectStorage<T> Instance
    {
        get
        {
            return _instance ?? (_instance = new ObjectsStorage<T>());
        }
    }

    #endregion

    #region Fields

    readonly IConfigurator<T> _configurator;

    #region Private Fields

    /// <summary>
    /// Receives only the objects that pass the piece filter in AddToStorageListWithFiltering.
    /// </summary>
    readonly List<T> _objectsStorageList;

    #endregion

    #endregion

    #region Constructor

    private ObjectsStorage()
    {
        _configurator = new Assets.scripts.Configuration.Configurator<T>();
        _objectsStorageList = new List<T>();
    }

    #endregion

    #region Interface Methods

    /// <summary>
    /// Records an existing object with no configuration step; if it has no T component, the filter
    /// fails when it reads ObjectType.
    /// </summary>
    public void AddGameObject(GameObject gameObject)
    {
        var newObject = gameObject.GetComponent<T>();
        AddToStorageListWithFiltering(newObject);
    }

    /// <summary>
    /// Instantiates a copy of the cached prefab, configures it for objectType and records it; the
    /// component comes back through the out parameter whether or not it was recorded.
    /// </summary>
    public void AddGameObject(GameTypeEnum objectType, out T baseGameObject)
    {
        var poolManager = Assets.Scripts.Game.PoolManager.Instance;
        var go = Object.Instantiate(poolManager.GetInstanceByType(objectType));
        baseGameObject = go.GetComponent<T>();
        SetStrategyConfiguration(baseGameObject, objectType);
        AddToStorageListWithFiltering(baseGameObject);
    }

    /// <summary>
    /// localPosition is set while the copy has no parent, so here it equals the world position.
    /// Throws a UnityException naming the type when the copy has no T component.
    /// </summary>
    public void AddGameObject(GameTypeEnum objectType, Vector3 position, out T baseGameObject)
    {
        var poolManager = Assets.Scripts.Game.PoolManager.Instance;
        var go = Object.Instantiate(poolManager.GetInstanceByType(objectType));
        go.transform.localPosition = position;
        baseGameObject = go.GetComponent<T>();
        if (baseGameObject == null)
        {
            throw new UnityException(objectType + ErrorMessages.ErrorNullBaseGameObject);
        }
        SetStrategyConfiguration(baseGameObject, objectType);
        AddToStorageListWithFiltering(baseGameObject);
    }

    public void AddGameObject(GameTypeEnum objectType, Vector3 position, Transform parents, out T baseGameObject)
    {
        // Assigning transform.parent afterwards keeps the world position, so position is not
        // relative to parents.
        AddGameObject(objectType, position, out baseGameObject);
        baseGameObject.transform.parent = parents;
    }

    /// <summary>
    /// For an object already in the scene: checks for the T component, configures it for the given
    /// type and records it, without instantiating anything.
    /// </summary>
    public void InitBaseGameObject(GameObject obj, GameTypeEnum objectType)
    {
        var baseGameObject = obj.GetComponent<T>();
        if (baseGameObject == null)
        {
            throw new UnityException(objectType + ErrorMessages.ErrorNullBaseGameObject);
        } 
        SetStrategyConfiguration(baseGameObject, objectType);  
        AddToStorageListWithFiltering(baseGameObject);
    }

    public int GetCount()
    {
       return _objectsStorageList.Count;
    }

    /// <summary>
    /// Builds a new list on each call by matching each stored object's ObjectType; the list can be
    /// changed freely, but its elements are the stored objects.
    /// </summary>
    public List<T> GetListOfObjectsByType(GameTypeEnum requiredType)
    {
        return _objectsStorageList.FindAll(o => o.ObjectType == requiredType);
    }

    #endregion

    #region Private Methods

    private void AddToStorageListWithFiltering(T baseObject)
    {
        // The twelve piece types, six black and six white, are left out; every other object is
        // added, and the same object can be added more than once.
        if ((baseObject.ObjectType != GameTypeEnum.BlackBishop) &&
            (baseObject.ObjectType != GameTypeEnum.BlackKing) &&
            (baseObject.ObjectType != GameTypeEnum.BlackKnight) &&
            (baseObject.ObjectType != GameTypeEnum.BlackPawn) &&
            (baseObject.ObjectType != GameTypeEnum.BlackQueen) &&
            (baseObject.ObjectType != GameTypeEnum.BlackRook) &&
            (baseObject.ObjectType != GameTypeEnum.WhiteBishop) &&
            (baseObject.ObjectType != GameTypeEnum.WhiteKing) &&
            (baseObject.ObjectType != GameTypeEnum.WhiteKnight) &&
            (baseObject.ObjectType != GameTypeEnum.WhitePawn) &&
            (baseObject.ObjectType != GameTypeEnum.WhiteQueen) &&
            (baseObject.ObjectType != GameTypeEnum.WhiteRook)
            )
        {
            _objectsStorageList.Add(baseObject); 
        }
    }

    /// <summary>
    /// Delegates to the configurator; every creating path calls this before recording the object.
    /// </summary>
    private void SetStrategyConfiguration(T baseGameObject, GameTypeEnum objectType)
    {
        _configurator.SetConfiguration(baseGameObject, objectType);
    }

    #endregion
}
