// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaClass/AndroidJavaObject) and the two Java
// classes the scripts reach through it: a Java class name maps to the C# class of the same full name here.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly Type javaClass;

        public AndroidJavaObject(string className, params object[] args)
        {
            javaClass = typeof(AndroidJavaObject).Assembly.GetType(className);
        }

        object Member(string name, object[] args) => javaClass.GetMethod(name, BindingFlags.Public | BindingFlags.Static).Invoke(null, args);

        public void CallStatic(string methodName, params object[] args) => Member(methodName, args);
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => (ReturnType)Member(methodName, args);
        public FieldType GetStatic<FieldType>(string fieldName) => (FieldType)javaClass.GetField(fieldName).GetValue(null);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace com.unity3d.player
{
    /// <summary>The Unity player's Android activity holder.</summary>
    public static class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");
    }
}

namespace org.roid.sharp
{
    /// <summary>The ad-mediation bridge on the Android side: it logs each request and shows nothing.</summary>
    public static class ILBridge
    {
        public static int mediaFlag = 1;

        public static void exit(AndroidJavaObject activity)
        {
            Debug.Log("ILBridge exit");
            Application.Quit();
        }

        public static void mediaLoadInter() => Debug.Log("ILBridge mediaLoadInter");
        public static void mediaLoadBanner(bool isTop) => Debug.Log("ILBridge mediaLoadBanner " + isTop);
        public static void mediaLoadNative() => Debug.Log("ILBridge mediaLoadNative");
        public static void mediaLoadVideo() => Debug.Log("ILBridge mediaLoadVideo");
        public static void mediaLoadConfirmVideo() => Debug.Log("ILBridge mediaLoadConfirmVideo");
        public static int getMediaFlag() => mediaFlag;
    }
}
