namespace QuabeLix.DrawTools.Enums
{
	/// <summary>
	/// Kind of animation a drawing surface plays.
	/// </summary>
	public enum AnimationType
	{
		none,
		flash
	}
}
