// Stand-in for the Unity engine's bridge to Android Java classes: there is no device here, so each
// call is logged and answers the type's default.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		protected static T Default<T>(string what)
		{
			Debug.Log("AndroidJava: " + what + " (no device)");
			return default(T);
		}

		public void Call(string methodName, params object[] args) { Default<object>(className + "." + methodName); }
		public T Call<T>(string methodName, params object[] args) { return Default<T>(className + "." + methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { return Default<T>(className + "." + methodName); }
		public T GetStatic<T>(string fieldName) { return Default<T>(className + "." + fieldName); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
