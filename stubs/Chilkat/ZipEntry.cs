// Stand-in for the Chilkat zip component: one entry of a Zip, held in memory.
using System;
using System.IO;
using System.Text;

namespace Chilkat
{
	public class ZipEntry : IDisposable
	{
		private string fileName;
		private byte[] data;

		internal ZipEntry(string name, byte[] content)
		{
			fileName = name;
			data = content;
		}

		public string FileName { get { return fileName; } }

		internal byte[] Data { get { return data; } }

		/// <summary>
		/// The entry's text decoded with the named charset.
		/// </summary>
		public string UnzipToString(int lineEndingBehavior, string srcCharset)
		{
			return Encoding.GetEncoding(srcCharset).GetString(data);
		}

		/// <summary>
		/// Writes the entry into the folder under its name.
		/// </summary>
		public bool Extract(string dirPath)
		{
			File.WriteAllBytes(Path.Combine(dirPath, fileName), data);
			return true;
		}

		public void Dispose()
		{
		}
	}
}
