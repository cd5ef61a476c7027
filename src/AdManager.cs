using UnityEngine;
using UnityEngine.UI;

public class AdManager : Singleton<AdManager>
{
    AndroidJavaClass jc;
    AndroidJavaObject jo;
    Vector2 viewInitScreen;

    void Start()
    {
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

    }

    public void onBack()
    {
        #if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            jo.Call("onBack");
        }
        #endif
    }

    public void showInterstitial(string s)
    {
        #if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            jo.Call("showInterstitial",s);
        }
        #endif
    }

    public void showVideo(int index)
    {
        #if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            jo.Call("showVideo", index);
        }
        #endif
    }

    public bool hasVideo()
    {
        bool available = false;
        #if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            available = jo.Call<bool>("hasVideo");
        }
        #endif
        return available;
    }

    public void awardsVideo(string index)
    {
        MVC.SendEvent("EB_GetVideo" + index);
    }

    public void showIcon(float height, float x, float y)
    {
        #if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            float ratio = height / viewInitScreen.y;
            x = Mathf.Abs(x - height/2);
            y = Mathf.Abs(y - Screen.height + height/2);
            jo.Call("showIcon", ratio, x, y);
        }
        #endif
    }

    public void hideIcon()
    {
        #if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            jo.Call("hideIcon");
        }
        #endif
    }

    public void showNative(float y)
    {
        #if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            float ratio = Mathf.Abs(y) / viewInitScreen.y;
            jo.Call("showNative", ratio);
        }
        #endif
    }

    public void hideNative()
    {
        #if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            jo.Call("hideNative");
        }
        #endif
    }

    public void viewGet()
    {
        viewInitScreen = GameObject.FindGameObjectWithTag("UI").GetComponent<CanvasScaler>().referenceResolution;
        #if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            jo.Call("showBanner");
        }
        #endif
    }
}
