using QuabeLix.DrawTools.Enums;

namespace QuabeLix.DrawTools.Draw.Surface
{
	/// <summary>
	/// A drawing surface of an exercise; only its animation is kept here.
	/// </summary>
	public class DrawSurface
	{
		private AnimationType pAnimType = AnimationType.none;
		private string pFlashAnimfilename = "";

		public DrawSurface()
		{
		}

		public DrawSurface(AnimationType animType, string flashAnimfilename)
		{
			pAnimType = animType;
			FlashAnimfilename = flashAnimfilename;
		}

		public AnimationType AnimType
		{
			get { return pAnimType; }
			set { pAnimType = value; }
		}

		/// <summary>
		/// Path of the animation file; readPractice points it at the extracted copy.
		/// </summary>
		public string FlashAnimfilename
		{
			get { return pFlashAnimfilename; }
			set { pFlashAnimfilename = value == null ? "" : value; }
		}
	}
}
