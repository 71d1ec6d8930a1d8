namespace QuabeLix.Database.Events
{
	/// <summary>
	/// Raised by QuabeLixDB.Reset once curDataSet holds the data set loaded anew.
	/// </summary>
	public delegate void ResetHandler();
}
