using QuabeLix.Version.Enums;

namespace QuabeLix.Utils
{
	/// <summary>
	/// Display names of the sports.
	/// </summary>
	public class SportStrings : RessourceMng
	{
		private static SportStrings instance = new SportStrings();

		public static string GetSubSportString(TypeSubSports subSport)
		{
			return GetSubSportString(subSport.ToString());
		}

		/// <summary>
		/// The name of a sub-sport or of a group such as "AllSports"; an unknown key is shown as
		/// it is.
		/// </summary>
		public static string GetSubSportString(string subSport)
		{
			string text = instance.getString(subSport);
			return text == null ? subSport : text;
		}
	}
}
