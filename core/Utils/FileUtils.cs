using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;

namespace QuabeLix.Utils
{
	public class FileUtils
	{
		[DllImport("libc", SetLastError = true)]
		private static extern int chmod(string path, uint mode);

		/// <summary>
		/// Lets every user of the machine read and write the file, so that a bank kept on a shared
		/// folder stays writable by all.
		/// </summary>
		public static void SetUsersFullControl(string path)
		{
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				chmod(Path.GetFullPath(path.Replace('\\', '/')), Convert.ToUInt32("666", 8));
			}
			else
			{
				FileSecurity security = File.GetAccessControl(path);
				security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), FileSystemRights.FullControl, AccessControlType.Allow));
				File.SetAccessControl(path, security);
			}
		}
	}
}
