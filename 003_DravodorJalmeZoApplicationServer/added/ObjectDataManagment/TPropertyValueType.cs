namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
	/// <summary>
	/// The value types of a property (the type half of a property tag and the discriminator of
	/// DS.PropertyValue); the numbers are those of the DS pt* constants.
	/// </summary>
	public enum TPropertyValueType : short
	{
		PROP_TYPE_INT_16 = DS.ptI2.ConstVal,
		PROP_TYPE_INT_32 = DS.ptLong.ConstVal,
		PROP_TYPE_FLOAT = DS.ptR4.ConstVal,
		PROP_TYPE_DOUBLE = DS.ptDouble.ConstVal,
		PROP_TYPE_CURRENCY = DS.ptCurrency.ConstVal,
		PROP_TYPE_ERROR = DS.ptError.ConstVal,
		PROP_TYPE_BOOLEAN = DS.ptBoolean.ConstVal,
		PROP_TYPE_INT_64 = DS.ptI8.ConstVal,
		PROP_TYPE_STRING8 = DS.ptString8.ConstVal,
		PROP_TYPE_UNICODE = DS.ptUnicodeString.ConstVal,
		PROP_TYPE_TIME = DS.ptTime.ConstVal,
		PROP_TYPE_BINARY = DS.ptBinary.ConstVal,
		PROP_TYPE_OID = DS.ptOID.ConstVal,
		PROP_TYPE_MV_INT_16 = DS.ptmvI2.ConstVal,
		PROP_TYPE_MV_INT_32 = DS.ptmvLong.ConstVal,
		PROP_TYPE_MV_FLOAT = DS.ptmvR4.ConstVal,
		PROP_TYPE_MV_DOUBLE = DS.ptmvDouble.ConstVal,
		PROP_TYPE_MV_CURRENCY = DS.ptmvCurrency.ConstVal,
		PROP_TYPE_MV_INT_64 = DS.ptmvI8.ConstVal,
		PROP_TYPE_MV_STRING8 = DS.ptmvString8.ConstVal,
		PROP_TYPE_MV_UNICODE = DS.ptmvUnicodeString.ConstVal,
		PROP_TYPE_MV_TIME = DS.ptmvTime.ConstVal,
		PROP_TYPE_MV_BINARY = DS.ptmvBinary.ConstVal,
		PROP_TYPE_MV_OID = DS.ptmvOID.ConstVal
	}
}
