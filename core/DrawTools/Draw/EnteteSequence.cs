namespace QuabeLix.DrawTools.Draw
{
	/// <summary>
	/// The header's sequence: key points like an exercise sequence, and two optional logos.
	/// </summary>
	public class EnteteSequence : ExerciceSequence
	{
		private EnteteLogo pLeftLogo;
		private EnteteLogo pRightLogo;

		/// <summary>
		/// Null unless the session has a left logo.
		/// </summary>
		public EnteteLogo leftLogo
		{
			get { return pLeftLogo; }
			set { pLeftLogo = value; }
		}

		/// <summary>
		/// Null unless the session has a right logo.
		/// </summary>
		public EnteteLogo rightLogo
		{
			get { return pRightLogo; }
			set { pRightLogo = value; }
		}
	}
}
