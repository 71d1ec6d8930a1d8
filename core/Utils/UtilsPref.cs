/*
 * Keeps preferences between runs as registry values under two subkeys of the current user's hive.
 * The four public methods differ only in which subkey they hand to getPref or setPref. Reading
 * never creates a key; writing creates the subkey when missing.
 */
using Microsoft.Win32;

namespace QuabeLix.Utils
{
	/// <summary>
	/// Preferences kept between runs in the registry: machine preferences are shared by the
	/// program's settings, user preferences follow the user's own choices.
	/// </summary>
	public class UtilsPref
	{
		private const string MACHINE_KEY = "Software\\QuabeLix\\Machine";
		private const string USER_KEY = "Software\\QuabeLix\\User";

		public static object getMachinePref(string name, object defaultValue)
		{
			return getPref(MACHINE_KEY, name, defaultValue);
		}

		public static void setMachinePref(string name, object value)
		{
			setPref(MACHINE_KEY, name, value);
		}

		public static object getUserPref(string name, object defaultValue)
		{
			return getPref(USER_KEY, name, defaultValue);
		}

		public static void setUserPref(string name, object value)
		{
			setPref(USER_KEY, name, value);
		}

		private static object getPref(string keyName, string name, object defaultValue)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName))
			{
				// A subkey never written yet gives the default instead of failing.
				if (key == null)
					return defaultValue;
				return key.GetValue(name, defaultValue);
			}
		}

		private static void setPref(string keyName, string name, object value)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyName))
			{
				// Every value is stored as its ToString text, so an int comes back as a string
				// that callers parse.
				key.SetValue(name, value.ToString());
			}
		}
	}
}
