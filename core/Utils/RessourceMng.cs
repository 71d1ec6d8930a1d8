using System.Resources;

namespace QuabeLix.Utils
{
	/// <summary>
	/// Texts of a module: each derived class reads the resources named after it in its own
	/// assembly.
	/// </summary>
	public class RessourceMng
	{
		private ResourceManager manager;

		public string getString(string name)
		{
			if (manager == null)
				manager = new ResourceManager(GetType().FullName, GetType().Assembly);
			return manager.GetString(name);
		}
	}
}
