namespace QuabeLix.Utils.Enums
{
	/// <summary>
	/// What an export file holds.
	/// </summary>
	public enum ContentType
	{
		Practice,
		PracticeTemplate
	}
}
