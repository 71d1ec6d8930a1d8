// Stand-in for the Chilkat zip component: the members the practices module calls, with the
// work handed to SharpZipLib.
using System;
using System.Collections.Generic;
using System.IO;
using SharpZip = ICSharpCode.SharpZipLib.Zip;

namespace Chilkat
{
	/// <summary>
	/// A zip archive kept in memory between NewZip or OpenZip and WriteZip.
	/// </summary>
	public class Zip : IDisposable
	{
		private string password;
		private string zipPath;
		private List<ZipEntry> entries = new List<ZipEntry>();

		/// <summary>
		/// When true, WriteZip encrypts the entries with the password.
		/// </summary>
		public bool PasswordProtect { get; set; }

		public int NumEntries { get { return entries.Count; } }

		public void SetPassword(string pwd)
		{
			password = pwd;
		}

		public bool NewZip(string path)
		{
			zipPath = path;
			entries.Clear();
			return true;
		}

		/// <summary>
		/// Reads every entry of the archive, decrypting it with the password.
		/// </summary>
		public bool OpenZip(string path)
		{
			NewZip(path);
			using (SharpZip.ZipFile zip = new SharpZip.ZipFile(path))
			{
				zip.Password = password;
				foreach (SharpZip.ZipEntry entry in zip)
				{
					if (!entry.IsFile)
						continue;
					using (Stream input = zip.GetInputStream(entry))
					using (MemoryStream data = new MemoryStream())
					{
						input.CopyTo(data);
						entries.Add(new ZipEntry(entry.Name, data.ToArray()));
					}
				}
			}
			return true;
		}

		public ZipEntry AppendData(string fileName, byte[] data)
		{
			ZipEntry entry = new ZipEntry(fileName, data);
			entries.Add(entry);
			return entry;
		}

		/// <summary>
		/// Adds the files matching the pattern (a path whose file name may hold wildcards), each
		/// under its file name alone.
		/// </summary>
		public bool AppendFiles(string filePattern, bool recurse)
		{
			string folder = Path.GetDirectoryName(filePattern);
			SearchOption option = recurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
			foreach (string file in Directory.GetFiles(folder == "" ? "." : folder, Path.GetFileName(filePattern), option))
				AppendOneFileOrDir(file, false);
			return true;
		}

		public bool AppendOneFileOrDir(string path, bool saveExtraPath)
		{
			entries.Add(new ZipEntry(path.Substring(path.LastIndexOfAny(new char[] { '/', '\\' }) + 1), File.ReadAllBytes(path)));
			return true;
		}

		public bool WriteZip()
		{
			using (SharpZip.ZipOutputStream output = new SharpZip.ZipOutputStream(File.Create(zipPath)))
			{
				if (PasswordProtect)
					output.Password = password;
				foreach (ZipEntry entry in entries)
				{
					SharpZip.ZipEntry zipEntry = new SharpZip.ZipEntry(entry.FileName);
					zipEntry.Size = entry.Data.Length;
					output.PutNextEntry(zipEntry);
					output.Write(entry.Data, 0, entry.Data.Length);
					output.CloseEntry();
				}
			}
			return true;
		}

		public void CloseZip()
		{
			entries.Clear();
			zipPath = null;
		}

		public void Dispose()
		{
			CloseZip();
		}

		public ZipEntry FirstEntry()
		{
			return entries.Count > 0 ? entries[0] : null;
		}

		public ZipEntry GetEntryByName(string name)
		{
			return entries.Find(e => e.FileName == name);
		}
	}
}
