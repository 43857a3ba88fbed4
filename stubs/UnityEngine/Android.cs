// Stand-in of the Unity engine: Android's Java bridge (AndroidJavaClass/Object, AndroidJNI); there is no Java here, so calls answer default values (a plain AndroidJavaObject or an empty string where one is asked for).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		internal AndroidJavaObject() { }
		protected string className;

		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(); }
		public T Get<T>(string fieldName) { return Answer<T>(); }
		public void Set<T>(string fieldName, T val) { }
		public T GetStatic<T>(string fieldName) { return Answer<T>(); }
		// no Java answers here: a plain object where one is asked for, an empty text for a string, else the default value
		static T Answer<T>()
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject();
			if (typeof(T) == typeof(string)) return (T)(object)"";
			return default(T);
		}
		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public IntPtr GetRawClass() { return IntPtr.Zero; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { this.className = className; }
	}

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
	public struct jvalue
	{
		[System.Runtime.InteropServices.FieldOffset(0)] public bool z;
		[System.Runtime.InteropServices.FieldOffset(0)] public int i;
		[System.Runtime.InteropServices.FieldOffset(0)] public long j;
		[System.Runtime.InteropServices.FieldOffset(0)] public float f;
		[System.Runtime.InteropServices.FieldOffset(0)] public double d;
		[System.Runtime.InteropServices.FieldOffset(0)] public IntPtr l;
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
		public static int DetachCurrentThread() { return 0; }
		public static int PushLocalFrame(int capacity) { return 0; }
		public static IntPtr PopLocalFrame(IntPtr ptr) { return IntPtr.Zero; }
		public static IntPtr NewStringUTF(string bytes) { return IntPtr.Zero; }
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { return IntPtr.Zero; }
		public static byte[] ToByteArray(IntPtr array) { return new byte[0]; }
		public static IntPtr ToByteArray(byte[] array) { return IntPtr.Zero; }
	}

	public static class AndroidJNIHelper
	{
		public static bool debug { get; set; }
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName) { return IntPtr.Zero; }
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) { return IntPtr.Zero; }
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature, bool isStatic) { return IntPtr.Zero; }
		public static jvalue[] CreateJNIArgArray(object[] args) { return new jvalue[args == null ? 0 : args.Length]; }
	}
}
