/*
 * Gives each subclass T a static Instance: the object registered in Awake, else the first T found
 * in the scene, else a fresh T on a new hidden GameObject that is not saved with the scene.
 */
using UnityEngine;
public class SingletonForScripts<T> : MonoBehaviour where T : Component
{
    private static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    _instance =
                      new GameObject { hideFlags = HideFlags.HideAndDontSave }.AddComponent(typeof(T)) as T;
                }
            }

            return _instance;
        }
    }

    public virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
    }
}
