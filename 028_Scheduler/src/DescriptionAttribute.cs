namespace Scheduler
{
	/// <summary>
	/// The description of a type shown to the user: a resource key and the id of the resource
	/// that holds it.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Interface)]
	public class DescriptionAttribute : System.Attribute
	{
		public DescriptionAttribute(string resource_key, string resource_id)
		{
			ResourceKey = resource_key;
			ResourceId = resource_id;
		}

		public string ResourceKey { get; private set; }
		public string ResourceId { get; private set; }
	}
}
