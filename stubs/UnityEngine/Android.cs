// Stand-in for the Unity engine: the Java bridge (AndroidJavaClass/AndroidJavaObject). No Java runs; java.util.Locale
// answers as an en_US device, any other call gives the default value.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal string className;

		internal AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Answer<T>(className + "." + methodName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Answer<T>(className + "." + methodName);
		}

		static T Answer<T>(string method)
		{
			object answer = null;
			switch (method)
			{
				case "java.util.Locale.getDefault": answer = new AndroidJavaObject("java.util.Locale"); break;
				case "java.util.Locale.getLanguage": answer = "en"; break;
				case "java.util.Locale.getISO3Language": answer = "eng"; break;
				case "java.util.Locale.getISO3Country": answer = "USA"; break;
			}
			return answer is T ? (T)answer : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
