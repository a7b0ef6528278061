namespace DS
{
    /// <summary>
    /// Relational operators of a property restriction under the names the query builder uses; the values are the DS relop* constants (LIKE is relopRE).
    /// </summary>
    internal enum RelopTypes
    {
        RELOP_EQ = relopEQ.ConstVal,
        RELOP_NE = relopNE.ConstVal,
        RELOP_LIKE = relopRE.ConstVal
    }
}
