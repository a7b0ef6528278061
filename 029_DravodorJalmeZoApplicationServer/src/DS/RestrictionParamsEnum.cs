namespace DS
{
    /// <summary>
    /// Discriminators of DS.RestrictionParameters: the string kinds carry a fuzzy level, the time kinds a relative-time flag; the values are the property types they go with.
    /// </summary>
    internal enum RestrictionParamsEnum : short
    {
        typeString = ptString8.ConstVal,
        typeStringNocase = ptUnicodeString.ConstVal,
        typeStringMV = ptmvString8.ConstVal,
        typeStringMVNocase = ptmvUnicodeString.ConstVal,
        typeTime = ptTime.ConstVal,
        typeTimeMV = ptmvTime.ConstVal
    }
}
