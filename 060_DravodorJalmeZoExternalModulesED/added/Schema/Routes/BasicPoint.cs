namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes
{
    /// <summary>
    /// Base category of all route points: the "JalmeZo.EDMS.Routes.Base point" category of
    /// EDMS_Routes_BasePoint. Written here because no part defines it under this name.
    /// </summary>
    public static class BasicPoint
    {
        public static class Category
        {
            public readonly static DS.OID OID = EDMS_Routes_BasePoint.CategoryId;
        }
    }
}
