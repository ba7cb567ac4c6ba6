// Stand-in for the engine (Unity): AndroidJavaClass/AndroidJavaObject. A Java class name is the full name
// of a C# class of the Android-side stand-in (stubs/Android); calls and static fields go to it by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal object mTarget;
		internal Type mType;

		internal AndroidJavaObject(object target, Type type) { mTarget = target; mType = type; }
		internal static Type FindClass(string className)
		{
			Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className, false)).FirstOrDefault(x => x != null);
			if (t == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
			return t;
		}
		object Invoke(string method, object[] args)
		{
			// Takes the first public method with this name and argument count, static ones
			// included, while Unity builds a JNI signature from the argument types.
			MethodInfo m = mType.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + method);
			object r = m.Invoke(m.IsStatic ? null : mTarget, args);
			return r != null && !(r is string) && !r.GetType().IsPrimitive ? new AndroidJavaObject(r, r.GetType()) : r;
		}
		public void Call(string method, params object[] args) { Invoke(method, args); }
		public T Call<T>(string method, params object[] args) { return (T)Invoke(method, args); }
		public T GetStatic<T>(string field)
		{
			object v = mType.GetField(field, BindingFlags.Public | BindingFlags.Static).GetValue(null);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(v, v.GetType()) : (T)v;
		}
		/// <summary>
		/// Does nothing here, while Unity's Dispose releases the Java reference.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(null, FindClass(className)) { }
	}
}
