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
