// Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject): there is no Java here,
// so an object only holds the name it was made or reached by.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T GetStatic<T>(string fieldName) { return Member<T>(fieldName); }
        public T CallStatic<T>(string methodName, params object[] args) { return Member<T>(methodName); }
        T Member<T>(string name)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + name) : default(T);
        }
    }
}
