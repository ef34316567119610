// Stand-in for the engine's bridge to Android and for the game's Android activity with its
// rewarded-ad service, neither of which runs here. The activity prints every call it gets and keeps
// it in Calls; when asked for an ad it answers as it does once the ad has played, by sending
// OnAdPlayed to the object "AndroidInterface"; when asked to quit it asks the host to quit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public virtual void Call(string methodName, params object[] args) =>
            throw new InvalidOperationException("No Java method " + methodName + " here");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaClass(string className) => this.className = className;

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (T)(AndroidJavaObject)GameActivity.Current;
            throw new InvalidOperationException("No Java field " + className + "." + fieldName + " here");
        }
    }

    public class GameActivity : AndroidJavaObject
    {
        public static readonly GameActivity Current = new GameActivity();
        public static readonly List<string> Calls = new List<string>();

        public override void Call(string methodName, params object[] args)
        {
            Console.WriteLine("Activity: " + methodName);
            Calls.Add(methodName);
            if (methodName == "PlayAd")
                GameObject.Find("AndroidInterface").SendMessage("OnAdPlayed");
            else if (methodName == "Quit")
                Host.QuitRequested = true;
        }
    }
}
