/*
 * Opens the app's page in a store app through an Android intent. A VIEW intent is built with a URI
 * made from the app ID, limited to the given store package and started from Unity's current
 * activity.
 */
using UnityEngine;

public class StarApp : MonoBehaviour
{
    public void OnRateToHuawei()
    {
        RateToOther("YOUR_TAPTAP_APP_ID", "com.taptap");
    }

    public static void RateToOther(string appPkg, string marketPkg)
    {
        // Skipped in the editor, where the Android Java classes can't be called.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            // The appPkg argument is appended directly after the query marker of a fixed URI.
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "taptap://taptap.com/app?" + appPkg);

            intentObject.Call<AndroidJavaObject>("setData", uriObject);
            // setPackage sends the intent only to marketPkg and doesn't let other apps take it.
            intentObject.Call<AndroidJavaObject>("setPackage", marketPkg);
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // startActivity is called on Unity's current Android activity.
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
    }
}
