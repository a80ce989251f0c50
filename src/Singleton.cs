using UnityEngine;

/// <summary>
/// A MonoBehaviour kept once per game: Instance answers the live one, else the one found in the
/// scene, else a new object named after T.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Registration comes before Init, so Init may already use Instance.
    /// </summary>
    protected virtual void Awake()
    {
        LateAwake();
        Init();
    }

    /// <summary>
    /// Registers this object as the instance and keeps it across scene loads.
    /// </summary>
    protected virtual void LateAwake()
    {
        _instance = this as T;
        DontDestroyOnLoad(gameObject);
    }

    public virtual void Init()
    {
    }

    protected virtual void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }
}
