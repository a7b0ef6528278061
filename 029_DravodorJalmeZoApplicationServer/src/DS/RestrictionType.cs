namespace DS
{
    /// <summary>
    /// Restriction kinds of DS.TableRestriction.RestrictionType under the names the query builder uses; the values are the DS res* constants.
    /// </summary>
    internal enum RestrictionType
    {
        restrictionAND = resAND.ConstVal,
        restrictionOR = resOR.ConstVal,
        restrictionNOT = resNOT.ConstVal,
        restrictionContent = resContent.ConstVal,
        restrictionProperty = resProperty.ConstVal,
        restrictionCompareProperties = resCompareProperties.ConstVal,
        restrictionBitMask = resBitMask.ConstVal,
        restrictionSize = resSize.ConstVal,
        restrictionExist = resExist.ConstVal,
        restrictionSubRestriction = resSubRestriction.ConstVal,
        restrictionCommentV2 = resComment.ConstVal
    }
}
