// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass: there is no Java here, so every call returns at
// once; a string result is empty, a number 0, a flag false and an object result a new AndroidJavaObject. The
// one device fact the game asks for, the free storage (GetSdCardStorageSize), is the free space where the data
// folder is.
using System;
using System.IO;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            if (methodName == "GetSdCardStorageSize" && typeof(ReturnType) == typeof(long))
                return (ReturnType)(object)new DriveInfo(Application.persistentDataPath).AvailableFreeSpace;
            return Result<ReturnType>();
        }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Result<ReturnType>(); }
        public FieldType GetStatic<FieldType>(string fieldName) { return Result<FieldType>(); }
        public void Dispose() { }

        static T Result<T>()
        {
            if (typeof(T) == typeof(string)) return (T)(object)string.Empty;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(string.Empty);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
