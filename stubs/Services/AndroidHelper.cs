// Stand-in for the Android helper that hands out the store plug-in's Java object; its statics
// (e.g. "platformCode") are whatever a test set through AndroidJavaObject.SetStatic.
using UnityEngine;

public class AndroidHelper
{
    public static AndroidJavaObject getIapManagerAndroidObject() { return new AndroidJavaObject("iap"); }
}
