namespace DS
{
	/// <summary>
	/// A yes/no setting that may also be left unset (a barcode's "only one" setting).
	/// </summary>
	public enum OptionalBool
	{
		Unspecified,
		False,
		True
	}
}
