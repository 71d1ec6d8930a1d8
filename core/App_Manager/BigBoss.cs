using System;

namespace QuabeLix.App_Manager
{
	/// <summary>
	/// State of the running program shared by its modules.
	/// </summary>
	public class BigBoss
	{
		/// <summary>
		/// The practice bank in use; -1 until one is chosen.
		/// </summary>
		public static long CurrentPracticeBankID = -1;

		// Editions: they start unpaid and nothing in the program changes them.
		public static bool ProEdition = false;
		public static bool DemoMode = true;
		public static bool GoalieDrillAddIn = false;

		/// <summary>
		/// Raised when the program's sport changes.
		/// </summary>
		public static event EventHandler mainSportChangedEvent;

		internal static void MainSportChanged()
		{
			if (mainSportChangedEvent != null)
				mainSportChangedEvent(null, EventArgs.Empty);
		}
	}
}
