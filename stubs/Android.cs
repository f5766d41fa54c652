// Stand-in for the Android activity that hosts the game and its ads (UnityEngine.AndroidJavaClass and
// AndroidJavaObject): each call prints "activity: METHOD" and does nothing more. The activity's answers
// come back as UnitySendMessage, which is the example's "send" command.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
        public void Call(string methodName, params object[] args) => Console.WriteLine("activity: " + methodName);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
