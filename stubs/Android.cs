// Stand-in for the Unity engine's Android bridge (AndroidJavaClass, AndroidJavaObject), a plain
// stand-in of the device: objects keep what is set on them, a class's statics are named after
// the class, and startActivity on an activity prints the intent it got.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (args.Length > 0)
            {
                values["value"] = string.Join(", ", args);
            }
        }

        /// <summary>
        /// A setter keeps its argument and returns the object, as the intent's setters do.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName.StartsWith("set"))
            {
                values[methodName.Substring(3).ToLowerInvariant()] = args[0];
            }
            else if (methodName == "startActivity")
            {
                Debug.Log(className + " startActivity: " + args[0]);
            }
        }

        public override string ToString()
        {
            return className + (values.Count == 0 ? "" : " (" + string.Join(", ", values.Select(v => v.Key + " " + v.Value)) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private static readonly Dictionary<string, object> statics = new Dictionary<string, object>();

        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            string key = className + "." + fieldName;
            if (!statics.ContainsKey(key))
            {
                statics[key] = typeof(T) == typeof(string) ? key : new AndroidJavaObject(key);
            }
            return (T)statics[key];
        }

        /// <summary>
        /// A static factory such as Uri.parse makes an object of this class from its arguments.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(className, args);
        }
    }
}
