namespace QuabeLix.DrawTools.Draw
{
	/// <summary>
	/// A key point of a sequence, kept as plain text.
	/// </summary>
	public class TextField
	{
		private string pStraightText = "";

		public TextField()
		{
		}

		public TextField(string text)
		{
			StraightText = text;
		}

		public string StraightText
		{
			get { return pStraightText; }
			set { pStraightText = value == null ? "" : value; }
		}
	}
}
