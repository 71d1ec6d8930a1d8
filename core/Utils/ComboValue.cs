namespace QuabeLix.Utils
{
	/// <summary>
	/// An item of a list control: the key kept and the text shown.
	/// </summary>
	public class ComboValue
	{
		private string pKey;
		private string pValueText;

		public ComboValue(string key, string valueText)
		{
			pKey = key;
			pValueText = valueText;
		}

		public string Key { get { return pKey; } }

		public string ValueText { get { return pValueText; } }
	}
}
