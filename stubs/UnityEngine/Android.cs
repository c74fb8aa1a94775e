// Stand-in for Unity's Android JNI bridge. There is no Java VM here: the Google Play Games stand-in
// never hands calls to it, so these only let the game's native helper compile.
using System;

namespace UnityEngine {
	public struct jvalue { }

	public class AndroidJavaObject : IDisposable {
		public AndroidJavaObject() { }

		public void Call(string methodName, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public IntPtr GetRawClass() { return IntPtr.Zero; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) { }
	}

	public class AndroidJNI {
		public static IntPtr GetMethodID(IntPtr clazz, string name, string sig) { return IntPtr.Zero; }
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { return IntPtr.Zero; }
		public static void DeleteLocalRef(IntPtr obj) { }
	}

	public class AndroidJNIHelper {
		public static jvalue[] CreateJNIArgArray(object[] args) { return new jvalue[0]; }
		public static void DeleteJNIArgArray(object[] args, jvalue[] jniArgs) { }
	}
}
