// Stand-in of the Unity engine: Android's Java bridge (AndroidJavaClass/Object, AndroidJNI); there is no Java here: a Java class with a C#-side stand-in ([AndroidJavaStandIn]) takes the calls, any other class answers default values (a plain AndroidJavaObject or an empty string where one is asked for).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// marks a C# class as the stand-in of a Java class: `new AndroidJavaObject(name, args)` builds it, CallStatic reaches its public static methods, Call its public instance methods (same names)
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AndroidJavaStandInAttribute : Attribute
	{
		public AndroidJavaStandInAttribute(string className) { ClassName = className; }
		public string ClassName { get; private set; }
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			standIn = JavaStandIns.Find(className);
			if (standIn != null) instance = JavaStandIns.New(standIn, args);
		}
		internal AndroidJavaObject() { }
		internal AndroidJavaObject(object instance) { this.instance = instance; className = instance.GetType().FullName; }
		protected string className;
		protected Type standIn;
		internal object instance;
		IntPtr handle;

		public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }
		public T Call<T>(string methodName, params object[] args)
		{
			if (instance == null) return Answer<T>();
			return JavaStandIns.Result<T>(JavaStandIns.Invoke(instance.GetType(), instance, methodName, args));
		}
		public void CallStatic(string methodName, params object[] args) { CallStatic<object>(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (standIn == null) return Answer<T>();
			return JavaStandIns.Result<T>(JavaStandIns.Invoke(standIn, null, methodName, args));
		}
		public T Get<T>(string fieldName) { return Answer<T>(); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(); }
		// no Java answers here: a plain object where one is asked for, an empty text for a string, else the default value
		static T Answer<T>()
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject();
			if (typeof(T) == typeof(string)) return (T)(object)"";
			return default(T);
		}
		// the object's reference for AndroidJNI calls, held until Dispose (none for a class without stand-in)
		public IntPtr GetRawObject()
		{
			if (instance != null && handle == IntPtr.Zero) handle = JavaStandIns.NewRef(instance, false);
			return handle;
		}
		public IntPtr GetRawClass() { return IntPtr.Zero; }
		public void Dispose()
		{
			if (handle != IntPtr.Zero) JavaStandIns.DeleteRef(handle);
			handle = IntPtr.Zero;
		}
		~AndroidJavaObject() { Dispose(); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { this.className = className; standIn = JavaStandIns.Find(className); }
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
		public static int PushLocalFrame(int capacity) { JavaStandIns.PushFrame(); return 0; }
		public static IntPtr PopLocalFrame(IntPtr ptr) { JavaStandIns.PopFrame(); return IntPtr.Zero; }
		public static IntPtr NewStringUTF(string bytes) { return JavaStandIns.NewRef(bytes, true); }
		// calls the named method of the object behind obj with the objects behind args[].l; answers a local reference to the result
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			object target = JavaStandIns.Target(obj);
			if (target == null) return IntPtr.Zero;
			object[] values = args.Select(a => JavaStandIns.Target(a.l)).ToArray();
			return JavaStandIns.NewRef(JavaStandIns.Invoke(target.GetType(), target, (string)JavaStandIns.Target(methodID), values), true);
		}
		public static IntPtr ToByteArray(byte[] array) { return JavaStandIns.NewRef(array, true); }
	}

	public static class AndroidJNIHelper
	{
		public static bool debug { get; set; }
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) { return JavaStandIns.MethodID(methodName); }
		// objects go as references in .l (an AndroidJavaObject as its own, any other object as a new local one)
		public static jvalue[] CreateJNIArgArray(object[] args)
		{
			jvalue[] values = new jvalue[args == null ? 0 : args.Length];
			for (int n = 0; n < values.Length; n++)
			{
				AndroidJavaObject o = args[n] as AndroidJavaObject;
				values[n].l = o != null ? o.GetRawObject() : JavaStandIns.NewRef(args[n], true);
			}
			return values;
		}
	}

	// java.util.ArrayList / java.util.HashMap, as the calls made through AndroidJNI use them
	[AndroidJavaStandIn("java.util.ArrayList")]
	public class JavaArrayList : List<object>
	{
		public bool add(object value) { Add(value); return true; }
	}

	[AndroidJavaStandIn("java.util.HashMap")]
	public class JavaHashMap : Dictionary<object, object>
	{
		public object put(object key, object value)
		{
			object old;
			TryGetValue(key, out old);
			this[key] = value;
			return old;
		}
	}

	// the registry of stand-ins by Java class name, and the references (IntPtr handles) AndroidJNI passes around
	static class JavaStandIns
	{
		static Dictionary<string, Type> classes;
		static readonly Dictionary<IntPtr, object> refs = new Dictionary<IntPtr, object>();
		static readonly Dictionary<string, IntPtr> methodIDs = new Dictionary<string, IntPtr>();
		[ThreadStatic] static Stack<List<IntPtr>> frames;	// local frames are per thread, as in JNI
		static long lastRef;

		// the classes marked [AndroidJavaStandIn] in the loaded assemblies that see this one (Plugins loaded first), searched on first use
		internal static Type Find(string className)
		{
			lock (refs)
			{
				if (classes == null)
				{
					classes = new Dictionary<string, Type> { { "java.lang.String", typeof(string) } };
					try { Assembly.Load("Plugins"); } catch (Exception) { }
					string engine = typeof(JavaStandIns).Assembly.GetName().Name;
					foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
					{
						if (assembly.GetName().Name != engine && !assembly.GetReferencedAssemblies().Any(a => a.Name == engine)) continue;
						Type[] types;
						try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
						foreach (Type type in types)
							foreach (AndroidJavaStandInAttribute mark in type.GetCustomAttributes(typeof(AndroidJavaStandInAttribute), false))
								classes[mark.ClassName] = type;
					}
				}
				Type found;
				return className != null && classes.TryGetValue(className, out found) ? found : null;
			}
		}

		internal static object New(Type type, object[] args)
		{
			object[] values = Unwrap(args);
			if (type == typeof(string)) return values.Length > 0 ? Convert.ToString(values[0]) : "";
			return Activator.CreateInstance(type, values);
		}

		// the public method of that name and argument count whose parameters take the arguments; a missing one throws, as Java does
		internal static object Invoke(Type type, object target, string methodName, object[] args)
		{
			object[] values = Unwrap(args);
			BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			foreach (MethodInfo method in type.GetMethods(flags))
			{
				ParameterInfo[] parameters = method.GetParameters();
				if (method.Name != methodName || parameters.Length != values.Length) continue;
				object[] call = new object[values.Length];
				bool fits = true;
				for (int n = 0; n < values.Length && fits; n++)
				{
					Type wanted = parameters[n].ParameterType;
					if (values[n] == null || wanted.IsInstanceOfType(values[n])) call[n] = values[n];
					else if (wanted.IsPrimitive && values[n].GetType().IsPrimitive) call[n] = Convert.ChangeType(values[n], wanted);
					else fits = false;
				}
				if (!fits) continue;
				try { return method.Invoke(target, call); }
				catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
			throw new MissingMethodException(type.FullName, methodName);
		}

		static object[] Unwrap(object[] args)
		{
			if (args == null) return new object[] { null };
			return args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).instance : a).ToArray();
		}

		// a Java answer as the T asked for: objects come wrapped in an AndroidJavaObject (null stays null)
		internal static T Result<T>(object value)
		{
			if (value == null) return default(T);
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value);
			if (typeof(T).IsPrimitive) return (T)Convert.ChangeType(value, typeof(T));
			return (T)value;
		}

		internal static IntPtr MethodID(string methodName)
		{
			lock (refs)
			{
				IntPtr id;
				if (!methodIDs.TryGetValue(methodName, out id)) methodIDs[methodName] = id = NewRef(methodName, false);
				return id;
			}
		}

		// a reference to the object; a local one is dropped when the current local frame is popped
		internal static IntPtr NewRef(object value, bool local)
		{
			if (value == null) return IntPtr.Zero;
			lock (refs)
			{
				IntPtr id = new IntPtr(++lastRef);
				refs[id] = value;
				if (local && frames != null && frames.Count > 0) frames.Peek().Add(id);
				return id;
			}
		}

		internal static object Target(IntPtr id)
		{
			lock (refs)
			{
				object value;
				return refs.TryGetValue(id, out value) ? value : null;
			}
		}

		internal static void DeleteRef(IntPtr id) { lock (refs) refs.Remove(id); }
		internal static void PushFrame() { (frames ?? (frames = new Stack<List<IntPtr>>())).Push(new List<IntPtr>()); }
		internal static void PopFrame()
		{
			lock (refs)
			{
				if (frames == null || frames.Count == 0) return;
				foreach (IntPtr id in frames.Pop()) refs.Remove(id);
			}
		}
	}
}
