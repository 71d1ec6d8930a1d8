namespace QuabeLix.Exceptions
{
	/// <summary>
	/// Raised when a task on a collection of practices or drills cannot be carried out.
	/// </summary>
	public class InvalidCollectionTaskException : System.Exception
	{
	}
}
