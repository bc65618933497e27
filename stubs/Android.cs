// Stand-in for Unity's Android Java bridge (a device, not to be had): objects record the calls made on them,
// and starting an activity writes the intent's calls, so what would be shared shows.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className) => this.className = className;

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return this is T self ? self : default;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add($"{methodName}({string.Join(", ", args)})");
            if (methodName == "startActivity" && args.FirstOrDefault() is AndroidJavaObject intent)
                Debug.Log($"{className}.startActivity: {intent.className} {string.Join("; ", intent.calls)}");
        }

        public T GetStatic<T>(string fieldName) =>
            typeof(T) == typeof(string) ? (T)(object)(className + "." + fieldName) : (T)(object)new AndroidJavaObject(className + "." + fieldName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
