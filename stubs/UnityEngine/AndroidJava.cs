// Stand-in for UnityEngine.AndroidJavaClass and AndroidJavaObject: the Java class "a.b.Name" (or "a/b/Name")
// is the phone stand-in's class Android.Name in stubs/Android, and calls reach its members by reflection.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal object target;
		internal Type type;

		internal AndroidJavaObject(object target, Type type)
		{
			this.target = target;
			this.type = type;
		}

		public AndroidJavaObject(string className, params object[] args)
		{
			type = AndroidJavaClass.Resolve(className);
			target = Activator.CreateInstance(type, Unwrap(args));
		}

		static object[] Unwrap(object[] args)
		{
			if (args == null) return new object[0];
			object[] plain = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
				plain[i] = args[i] is AndroidJavaObject ? ((AndroidJavaObject)args[i]).target : args[i];
			return plain;
		}

		static T Wrap<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return value == null ? default(T) : (T)(object)new AndroidJavaObject(value, value.GetType());
			return value == null ? default(T) : (T)value;
		}

		object Invoke(string methodName, object[] args, bool isStatic)
		{
			object[] plain = Unwrap(args);
			BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
			// A method is picked by name and argument count alone, taking the first public match,
			// whereas Unity's matches the Java signature built from the argument types.
			foreach (MethodInfo m in type.GetMethods(flags))
				if (m.Name == methodName && m.GetParameters().Length == plain.Length)
				{
					try { return m.Invoke(isStatic ? null : target, plain); }
					catch (TargetInvocationException e) { throw e.InnerException; }
				}
			throw new MissingMethodException(type.Name, methodName);
		}

		object Field(string fieldName)
		{
			BindingFlags flags = BindingFlags.Public | BindingFlags.Static;
			PropertyInfo p = type.GetProperty(fieldName, flags);
			if (p != null) return p.GetValue(null);
			FieldInfo f = type.GetField(fieldName, flags);
			if (f != null) return f.GetValue(null);
			throw new MissingFieldException(type.Name, fieldName);
		}

		public void Call(string methodName, params object[] args) { Invoke(methodName, args, false); }
		public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(methodName, args, false)); }
		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args, true); }
		public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(methodName, args, true)); }
		public T GetStatic<T>(string fieldName) { return Wrap<T>(Field(fieldName)); }

		/// <summary>
		/// Does nothing here, whereas Unity's releases its reference to the Java object.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base((object)null, Resolve(className)) { }

		internal static Type Resolve(string className)
		{
			string name = className.Substring(Math.Max(className.LastIndexOf('.'), className.LastIndexOf('/')) + 1);
			Type t = typeof(AndroidJavaClass).Assembly.GetType("Android." + name);
			if (t == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
			return t;
		}
	}
}
