/*
 * Singleton<T> returns one shared T made by a nested class's static field.
 * SingletonMonoBehaviour<T> exposes whichever component ran Awake last as Instance.
 */
using UnityEngine;

public class Singleton<T> where T : new()
{
    class SingletonCreator
    {
        public SingletonCreator() { }
        internal static readonly T instance = new T();
    }
    public static T Get() { return SingletonCreator.instance; }
}

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = this as T;
    }
}
