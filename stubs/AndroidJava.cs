// Stand-in for Unity's Android bridge: there is no JVM. Each object keeps its Java class name and
// its fields, each class its statics; every construction and call is printed with its arguments,
// and a runnable handed to runOnUiThread is run at once.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		static readonly Dictionary<string, Dictionary<string, object>> statics = new Dictionary<string, Dictionary<string, object>>();
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) : this(className)
		{
			Print("new " + className, args);
		}

		protected AndroidJavaObject(string className) { this.className = className; }

		static void Print(string what, object[] args)
		{
			Console.WriteLine("java: {0}({1})", what, string.Join(", ", args));
		}

		public void Call(string methodName, params object[] args)
		{
			Print(className + "." + methodName, args);
			if (methodName == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Print(className + "::" + methodName, args);
		}

		public void Set<T>(string fieldName, T val)
		{
			Print(className + "." + fieldName + " =", new object[] { val });
			fields[fieldName] = val;
		}

		public T Get<T>(string fieldName) { return (T)fields[fieldName]; }

		Dictionary<string, object> Statics()
		{
			if (!statics.ContainsKey(className)) statics[className] = new Dictionary<string, object>();
			return statics[className];
		}

		public T GetStatic<T>(string fieldName) { return (T)Statics()[fieldName]; }
		public void SetStatic<T>(string fieldName, T val) { Statics()[fieldName] = val; }
		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
