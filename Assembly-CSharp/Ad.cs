using UnityEngine;
using System;

[Serializable()]
public class Ad : MonoBehaviour

{

public static AndroidJavaClass adMobJavaClass;
private static Boolean visible;
private static float refreshTimer;

public virtual void Awake () {
    // Kept across scene loads so the plugin is set up once.
    DontDestroyOnLoad(transform.gameObject);
    
    adMobJavaClass = new AndroidJavaClass("com.selbeRex.SumatraAdActivity");
  
    adMobJavaClass.CallStatic("setupAdsStatic", 0,0, false);
    
    // Set to true so the HideAd call in Start passes its visible check and actually hides the
    // banner.
    visible = true;
    refreshTimer = 0;
}

public virtual void Update () {
    refreshTimer += Time.deltaTime;
}

public virtual void OnGUI () {
    
}

public virtual void Start () {
    HideAd();
}

public virtual void Main () {
}

// returns the width of the ad in pixels. 
public static int GetWidth() {
    // Before Awake has created the plugin class, size queries report zero.
    if(adMobJavaClass==null) return 0;
    return adMobJavaClass.CallStatic<int>("GetWidth");
}

// returns the height of the ad in pixels. 
public static int GetHeight() {
    if(adMobJavaClass==null) return 0;
    return adMobJavaClass.CallStatic<int>("GetHeight");
}

// hides the ad.
public static  void HideAd() {
    // The visible flag skips repeat plugin calls, so it must only change after a matching native
    // call.
    if(visible && adMobJavaClass!=null) {
        adMobJavaClass.CallStatic("HideAd");
	visible = false;
    }
}


// unhides the ad.
public static  void ShowAd() {
    if(!visible && adMobJavaClass!=null) {
        adMobJavaClass.CallStatic("ShowAd");
	    visible = true;
    }
    
}

// places the ad on the pixel position specified
public static  void SetPosition(int x, int y) {
    if(adMobJavaClass!=null) adMobJavaClass.CallStatic("SetPosition",x,y);
}



// forces the ad to refresh, at most once every 32 seconds.
public static  void RefreshAd() {
    // The 32-second gate uses refreshTimer, which Update advances by frame time; a call made early
    // returns without refreshing and leaves the timer running.
    if(adMobJavaClass!=null && refreshTimer > 32) {
        refreshTimer = 0;
        adMobJavaClass.CallStatic("RefreshAd");
    }
}

// returns true if an ad is available at the moment.
public static bool IsAdAvailable() {
    if(adMobJavaClass==null) return false;
    return adMobJavaClass.CallStatic<bool>("IsAdAvailable");
}

// returns true if the ad is visible at the moment.
public static bool IsVisible() {
   return visible;
}

// checks if the device has a big enough screen to show ads.
// returns true for pixel densities above 120 dpi.
public virtual bool HasBigScreen() {
    DisplayMetricsAndroid.FetchMetrics();
    return (DisplayMetricsAndroid.DensityDPI > 120);
}
}
