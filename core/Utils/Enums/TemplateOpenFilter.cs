namespace QuabeLix.Utils.Enums
{
	/// <summary>
	/// Which templates the template list shows.
	/// </summary>
	public enum TemplateOpenFilter
	{
		ALL,
		CurSport
	}
}
