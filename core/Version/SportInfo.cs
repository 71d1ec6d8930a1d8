using QuabeLix.Version.Enums;

namespace QuabeLix.Version
{
	/// <summary>
	/// The sport a session or the program is made for.
	/// </summary>
	public class SportInfo
	{
		private TypeSubSports pSubSport;

		public SportInfo(TypeSubSports subSport)
		{
			pSubSport = subSport;
		}

		public TypeSubSports SubSport { get { return pSubSport; } }
	}
}
