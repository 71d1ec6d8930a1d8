using System;
using QuabeLix.App_Manager;
using QuabeLix.Utils;
using QuabeLix.Version.Enums;

namespace QuabeLix.Version
{
	public class QuabelixVersion : UtilsPref
	{
		/// <summary>
		/// The program's sport, kept as a machine preference; a change is told to the whole
		/// program.
		/// </summary>
		public static SportInfo progSport
		{
			get
			{
				return new SportInfo((TypeSubSports)Enum.Parse(typeof(TypeSubSports), getMachinePref("progSport", TypeSubSports.BASKETBALL).ToString()));
			}

			set
			{
				setMachinePref("progSport", value.SubSport.ToString());
				BigBoss.MainSportChanged();
			}
		}
	}
}
