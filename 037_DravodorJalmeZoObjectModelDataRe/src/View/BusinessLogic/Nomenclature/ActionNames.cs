namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Nomenclature
{
    /// <summary>
    /// Unique names of this group's actions; the forms look their actions up by them.
    /// </summary>
    public static class ActionNames
    {
        public const string ActionChooseNomenclature = "ActionChooseNomenclature";
        public const string ActionCreateNomenclature = "ActionCreateNomenclature";
        public const string ActionDeleteNomenclature = "ActionDeleteNomenclature";
    }
}
