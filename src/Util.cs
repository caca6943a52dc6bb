using UnityEngine;

namespace JalmeVan
{
	// Kind of like Python's os module. But Unity don't provide such module, we must do it ourselves

	public class Util
	{
		// false: Call failed. The second return value is string, containing error message description
		// true : Call succeeded. The second return value is the return value of the static Java method
		//
		// A convenient version of TryCallStaticJavaMethod()
		internal static object[] TryCallStaticJavaMethod<ReturnType>(
			string className, string methodName, params object[] args)
		{
			// AndroidJavaClass works only on Android. Elsewhere this returns false plus a message,
			// so callers must check element 0 before reading element 1.
			if (Application.platform == RuntimePlatform.Android) {

				var javaClass = new AndroidJavaClass (className);
				if (javaClass == null) {
					return new object[]{false, string.Format("Java class not found:{0}", className)};
				}

				// A null args array becomes an empty one, so the Java method is called with no
				// arguments.
				if (args == null)	args = new object[]{};
				// ReturnType must match the Java method's return type as Unity maps it. Element 1
				// then holds that value.
				var ret = javaClass.CallStatic<ReturnType> (methodName, args);
				javaClass.Dispose ();
				return new object[]{true, ret};

			} else {
				return new object[]{false, "this method can only be called on Android platform"};
			}
		}

		// This is a overloaded version of TryCallStaticJavaMethod, used when the Java returns void
		internal static object[] TryCallStaticJavaMethod(
			string className, string methodName, params object[] args)
		{
			if (Application.platform == RuntimePlatform.Android) {
				// Same platform rule as the generic version. On success the array has only one
				// element, since there is no return value.
				var javaClass = new AndroidJavaClass (className);
				if (javaClass == null) {
					return new object[]{false, string.Format("Java class not found:{0}", className)};
				}

				if (args == null)	args = new object[]{};
				javaClass.CallStatic (methodName, args);
				javaClass.Dispose ();
				return new object[]{true};
			} else {
				return new object[]{false, "this method can only be called on Android platform"};
			}
		}

		/// <summary>
		/// Both the standalone player and the editor on Windows count as Windows.
		/// </summary>
		public static bool IsPlatformWindows() {
			return Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor;
		}
	}
}
