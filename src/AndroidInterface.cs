/*
 * Bridges Unity to the current Android activity. Each public method forwards a call by name to
 * that activity, and PlayAd stores a callback that OnAdPlayed later runs.
 */
using UnityEngine;
using UnityEngine.Events;

public class AndroidInterface : SingletonMonoBehaviour<AndroidInterface>
{
    AndroidJavaClass jc;
    AndroidJavaObject jo;

    System.Action onAdPlayed;

    protected override void Awake()
    {
        base.Awake();
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {

        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
        }

    }

    public void GameStart()
    {
        jo.Call("GameStart");
    }

    public void Quit()
    {
        jo.Call("Quit");
    }
    
    public void PlayAd(System.Action onAdPlayed)
    {
        // Only one callback is held, so calling PlayAd again before OnAdPlayed replaces the
        // pending one.
        this.onAdPlayed = onAdPlayed;
        jo.Call("PlayAd");
    }

    public void OnAdPlayed()
    {
        onAdPlayed();
    }
}
