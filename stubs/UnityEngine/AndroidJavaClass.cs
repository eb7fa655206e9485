// Stand-in for the AdMob plugin's Java side, reached through the Unity engine's
// AndroidJavaClass. Each call prints one line; it answers as a plugin with no ad loaded
// (no size, no ad available).
using System;

namespace UnityEngine
{
	public class AndroidJavaClass
	{
		readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
			Console.WriteLine("AndroidJavaClass: " + className);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
			return default(T);
		}
	}
}
