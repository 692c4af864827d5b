// Stand-in for the Unity engine's bridge to Android's Java classes. There is no Java VM here: the objects are
// plain ones that print each Java call made on them, and a call answers an object that names the call, or no value.
using System;

namespace UnityEngine {

	public class AndroidJavaObject : IDisposable {
		readonly string javaName;

		public AndroidJavaObject(string className, params object[] args) : this(false, "new " + className + "(" + string.Join(", ", args) + ")") {
			Debug.Log("Java: " + javaName);
		}

		protected AndroidJavaObject(bool isClass, string javaName) {
			this.javaName = javaName;
		}

		public T Call<T>(string methodName, params object[] args) {
			return Answer<T>(javaName + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Call(string methodName, params object[] args) {
			Call<object>(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			return Call<T>(methodName, args);
		}

		public T GetStatic<T>(string fieldName) {
			return Answer<T>(javaName + "." + fieldName);
		}

		static T Answer<T>(string call) {
			Debug.Log("Java: " + call);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(false, call) : default(T);
		}

		/// <summary>No Java reference is held, so there is nothing to release.</summary>
		public void Dispose() { }

		public override string ToString() { return javaName; }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(true, className) { }
	}
}
