namespace ValueRemoteSource.Client.Model
{
	/// <summary>
	/// NotChanged is the last member, so a default value is Inserted rather than NotChanged.
	/// </summary>
	public enum NodeState
	{
		Inserted,
		Updated,
		Deleted,
		NotChanged,

		// The spellings the service (016) uses
		Added = Inserted,
		Modified = Updated,
		Removed = Deleted,
		Unmodified = NotChanged
	}
}
