namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes
{
    /// <summary>
    /// Route point category for execution closed by hand (TaskTypes.ExecutionManualClose): the
    /// "JalmeZo.EDMS.Routes.Execution point" category of EDMS_Routes_ExecutionPoint.
    /// Written here because no part defines it under this name.
    /// </summary>
    public static class ExecutionPoint
    {
        public static class Category
        {
            public readonly static DS.OID OID = EDMS_Routes_ExecutionPoint.CategoryId;
        }
    }
}
