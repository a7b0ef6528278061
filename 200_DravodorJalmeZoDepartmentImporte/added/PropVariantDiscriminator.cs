namespace Dravodor.JalmeZo.DepartmentImporter.Plugin
{
	/// <summary>
	/// The discriminator of a string value as the server returns it, which DepartmentCreator checks before reading a parent's
	/// address prefix (0x6703001E, a string) with GetstrVal; no part held it.
	/// </summary>
	static class PropVariantDiscriminator
	{
		public const short LPCWSTR = DS.ptString8.ConstVal;
	}
}
