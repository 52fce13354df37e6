// Stand-in for Unity's Android Java bridge (UnityEngine.AndroidJavaClass / AndroidJavaObject /
// AndroidJavaException). There is no Java VM: every call is answered by the device stand-in,
// UnityEngine.AndroidDevice, which plays the game's Android activity.
using System;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject
	{
		readonly string _ClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			_ClassName = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)AndroidDevice.GetStatic(_ClassName, fieldName);
		}

		public void Call(string methodName, params object[] args)
		{
			AndroidDevice.Call(_ClassName, methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			object result = AndroidDevice.Call(_ClassName, methodName, args);
			if (result == null)
				throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName + " returns void, not " + typeof(T).Name);
			return (T)result;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
