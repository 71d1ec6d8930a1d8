namespace QuabeLix.Exceptions
{
	/// <summary>
	/// Raised when an ID is missing from a collection that needs it, or taken in one that must not
	/// hold it yet.
	/// </summary>
	public class InvalidIDException : System.Exception
	{
		public InvalidIDException()
		{
		}

		public InvalidIDException(string message) : base(message)
		{
		}
	}
}
