namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// A provider as the server's providers dictionary lists it.
	/// </summary>
	public class ProviderDescription
	{
		public ProviderDescription(DS.OID id, string displayName, string description)
		{
			Id = id;
			DisplayName = displayName;
			Description = description;
		}

		public DS.OID Id { get; private set; }

		public string DisplayName { get; private set; }

		public string Description { get; private set; }
	}
}
