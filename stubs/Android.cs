// Stand-in for the phone reached through AndroidJavaClass and AndroidJavaObject (a device): the activity's
// addContact keeps the contacts and answers false for a name it has, call prints the number, and
// getSystemService("phone") gives the TelephonyManager, which has no constructor of its own, and whose
// getDeviceId answers this stand-in phone's id.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		const string DeviceId = "990000000000001";
		const string Telephony = "android.telephony.TelephonyManager";
		static readonly HashSet<string> sContacts = new HashSet<string>();
		readonly string mClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			if (className == Telephony) throw new AndroidJavaException("java.lang.NoSuchMethodError: no constructor of " + className);
			mClassName = className;
		}
		AndroidJavaObject() { mClassName = Telephony; }

		public T Call<T>(string methodName, params object[] args)
		{
			object result = null;
			if (methodName == "getSystemService" && (string)args[0] == "phone") result = new AndroidJavaObject();
			if (methodName == "getDeviceId" && mClassName == Telephony) result = DeviceId;
			if (methodName == "call") result = Dialled((string)args[0]);
			if (methodName == "addContact")
			{
				result = sContacts.Add((string)args[0]);
				byte[] photo = (byte[])args[4];
				if ((bool)result) Engine.Report("contact saved " + string.Join(" | ", (string)args[0], args[1], args[2], args[3]) + " | photo " + (photo == null ? 0 : photo.Length) + " bytes");
			}
			return (T)result;
		}

		static bool Dialled(string number)
		{
			Engine.Report("call " + number);
			return true;
		}
	}

	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject { return (T)new AndroidJavaObject(fieldName); }
	}
}
