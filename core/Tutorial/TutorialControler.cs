using System.Reflection;

namespace QuabeLix.Tutorial
{
	/// <summary>
	/// Lets the dialogs follow a running tutorial. While none runs, every method may be called.
	/// </summary>
	public class TutorialControler
	{
		/// <summary>
		/// True while a tutorial runs.
		/// </summary>
		public static bool OnProcess { get; set; }

		/// <summary>
		/// Tells the tutorial that a method of a window ran.
		/// </summary>
		public static void MethodCalled(object sender, MethodBase method)
		{
		}

		/// <summary>
		/// A running tutorial decides which methods may go on; without one, all may.
		/// </summary>
		public static bool CanCallMethod(object sender, MethodBase method)
		{
			return !OnProcess;
		}
	}
}
