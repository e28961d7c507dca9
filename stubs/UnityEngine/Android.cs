// Stand-in for Unity's Java bridge: a Java class is routed by its full name to the C# static class of
// the same name in the stubs (the game's own Java plug-ins are stood in for in stubs/Java).
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal Type javaClass;

		public void CallStatic(string methodName, params object[] args)
		{
			Call(methodName, args);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return (ReturnType)Call(methodName, args);
		}

		object Call(string methodName, object[] args)
		{
			if (javaClass == null)
			{
				throw new Exception("java.lang.ClassNotFoundException");
			}
			foreach (MethodInfo m in javaClass.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				if (m.Name == methodName && m.GetParameters().Length == args.Length)
				{
					return m.Invoke(null, args);
				}
			}
			throw new Exception("java.lang.NoSuchMethodError: " + methodName);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			javaClass = typeof(AndroidJavaClass).Assembly.GetType(className);
		}
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread()
		{
			return 0;
		}
	}
}
