using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QuabeLix.Utils
{
	/// <summary>
	/// Folders and settings shared by the whole program.
	/// </summary>
	public class GlobalPrefs : UtilsPref
	{
		/// <summary>
		/// Folder of the user's data; created when missing.
		/// </summary>
		public static string UserDataFolder
		{
			get
			{
				string folder = getMachinePref("UserDataFolder", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QuabeLix")).ToString();
				Directory.CreateDirectory(folder);
				return folder;
			}

			set
			{
				setMachinePref("UserDataFolder", value);
			}
		}

		public static string QuabeLixTempFolder
		{
			get { return CreatedFolder("Temp"); }
		}

		public static string QuabeLixAnimFolder
		{
			get { return CreatedFolder("Anim"); }
		}

		private static string CreatedFolder(string name)
		{
			string folder = Path.Combine(UserDataFolder, name);
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// Saves made since the last local backup.
		/// </summary>
		public static int Backup_CurrentSaves
		{
			get { return int.Parse(getUserPref("Backup_CurrentSaves", 0).ToString()); }
			set { setUserPref("Backup_CurrentSaves", value); }
		}

		/// <summary>
		/// Saves made since the last cloud backup.
		/// </summary>
		public static int CldBackup_CurrentSaves
		{
			get { return int.Parse(getUserPref("CldBackup_CurrentSaves", 0).ToString()); }
			set { setUserPref("CldBackup_CurrentSaves", value); }
		}

		/// <summary>
		/// Puts a form back where it was when last saved.
		/// </summary>
		public static void setFormLocation(Form form)
		{
			object location = getUserPref(form.Name + ".Location", null);
			if (location != null)
			{
				form.StartPosition = FormStartPosition.Manual;
				form.Location = (Point)new PointConverter().ConvertFromInvariantString(location.ToString());
			}
		}

		/// <summary>
		/// Puts a form back where it was when last saved, with its size.
		/// </summary>
		public static void setFormConfig(Form form)
		{
			setFormLocation(form);
			object size = getUserPref(form.Name + ".Size", null);
			if (size != null)
				form.Size = (Size)new SizeConverter().ConvertFromInvariantString(size.ToString());
		}

		public static void saveFormConfig(Form form)
		{
			setUserPref(form.Name + ".Location", new PointConverter().ConvertToInvariantString(form.Location));
			setUserPref(form.Name + ".Size", new SizeConverter().ConvertToInvariantString(form.Size));
		}
	}
}
