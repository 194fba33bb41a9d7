// Stand-in for the phone reached through AndroidJavaClass and AndroidJavaObject (a device): the activity's
// addContact keeps the contacts and answers false for a name it has, call prints the number, and
// TelephonyManager's getDeviceId answers this stand-in phone's id.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		const string DeviceId = "990000000000001";
		static readonly HashSet<string> sContacts = new HashSet<string>();

		public AndroidJavaObject(string className, params object[] args) { }

		public T Call<T>(string methodName, params object[] args)
		{
			object result = null;
			if (methodName == "getDeviceId") result = DeviceId;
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

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject { return (T)new AndroidJavaObject(fieldName); }
	}
}
