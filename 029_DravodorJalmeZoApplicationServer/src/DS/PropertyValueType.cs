namespace DS
{
    /// <summary>
    /// Value types of DS.PropertyValue (its discriminator and the type half of a property tag) under the names the query builder uses; the values are the DS pt* constants.
    /// </summary>
    internal enum PropertyValueType : short
    {
        typeInt16 = ptI2.ConstVal,
        typeInt32 = ptLong.ConstVal,
        typeReal32 = ptR4.ConstVal,
        typeReal64 = ptDouble.ConstVal,
        typeCurrency = ptCurrency.ConstVal,
        typeBool = ptBoolean.ConstVal,
        typeInt64 = ptI8.ConstVal,
        typeString = ptString8.ConstVal,
        typeWideString = ptUnicodeString.ConstVal,
        typeTime = ptTime.ConstVal,
        typeMessageAtachment = ptBinary.ConstVal,
        typeOID = ptOID.ConstVal,
        typeInt16MV = ptmvI2.ConstVal,
        typeInt32MV = ptmvLong.ConstVal,
        typeReal32MV = ptmvR4.ConstVal,
        typeReal64MV = ptmvDouble.ConstVal,
        typeCurrencyMV = ptmvCurrency.ConstVal,
        typeInt64MV = ptmvI8.ConstVal,
        typeStringMV = ptmvString8.ConstVal,
        typeWideStringMV = ptmvUnicodeString.ConstVal,
        typeTimeMV = ptmvTime.ConstVal,
        typeMessageAtachmentMV = ptmvBinary.ConstVal,
        typeOIDMV = ptmvOID.ConstVal
    }
}
