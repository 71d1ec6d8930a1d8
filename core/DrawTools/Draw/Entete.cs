namespace QuabeLix.DrawTools.Draw
{
	/// <summary>
	/// The header of a training session.
	/// </summary>
	public class Entete
	{
		private EnteteSequence pSequence = new EnteteSequence();

		public EnteteSequence Sequence
		{
			get { return pSequence; }
		}
	}
}
