// Stand-in for Unity's device bridges: Handheld (the activity indicator), AndroidJavaObject (prints its calls) and
// WWW.EscapeURL.
using System.Net;

namespace UnityEngine
{
	public enum AndroidActivityIndicatorStyle
	{
		Small = 2
	}

	// The native spinner does nothing here.
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
		{
		}

		public static void StartActivityIndicator()
		{
		}

		public static void StopActivityIndicator()
		{
		}
	}

	public class AndroidJavaObject
	{
		string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Engine.Output("[Android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class WWW
	{
		// UTF-8 percent-encoding with spaces as '+'.
		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}
}
