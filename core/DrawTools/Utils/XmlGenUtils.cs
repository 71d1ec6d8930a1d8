using System.Globalization;
using System.Text;

namespace QuabeLix.DrawTools.Utils
{
	/// <summary>
	/// Helpers shared by the XML writers and readers.
	/// </summary>
	public class XmlGenUtils
	{
		/// <summary>
		/// The culture dates and numbers are written in, the same on every machine.
		/// </summary>
		public static CultureInfo XMLCulture
		{
			get { return CultureInfo.InvariantCulture; }
		}

		/// <summary>
		/// Escapes a text to put it inside an XML element or attribute: &amp; &lt; &gt; &quot; &apos;.
		/// Null gives "".
		/// </summary>
		public static string NormalizeString(string text)
		{
			if(text == null)
				return "";

			StringBuilder sb = new StringBuilder(text.Length);
			foreach(char c in text)
			{
				switch(c)
				{
					case '&': sb.Append("&amp;"); break;
					case '<': sb.Append("&lt;"); break;
					case '>': sb.Append("&gt;"); break;
					case '"': sb.Append("&quot;"); break;
					case '\'': sb.Append("&apos;"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}
	}
}
