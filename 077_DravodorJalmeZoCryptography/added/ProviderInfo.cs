namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// Where a provider is implemented: its assembly (name or file) and class.
	/// </summary>
	internal class ProviderInfo
	{
		public ProviderInfo(string assemblyName, string typeName)
		{
			AssemblyName = assemblyName;
			TypeName = typeName;
		}

		public string AssemblyName { get; private set; }

		public string TypeName { get; private set; }
	}
}
