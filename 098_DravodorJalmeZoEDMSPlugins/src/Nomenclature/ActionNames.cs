namespace Dravodor.JalmeZo.EDMS.Plugins.Nomenclature
{
    /// <summary>
    /// Constants with action names
    /// </summary>
    public static class ActionNames
    {
        /// <summary>
        /// Const with Name of action EntryInplacePhantomForm.ActionDeleteDocumentInFolder
        /// </summary>
        public static readonly string ActionDeleteDocumentInFolder = "EntryInplacePhantomForm.ActionDeleteDocumentInFolder";

        /// <summary>
        /// Const with Name of action NomenclatureInplaceForm.ChooseNomenclature
        /// </summary>
        public static readonly string ActionChooseNomenclature = "NomenclatureInplaceForm.ChooseNomenclature";

        /// <summary>
        /// Const with Name of action NomenclatureInplaceForm.CreateNomenclature
        /// </summary>
        public static readonly string ActionCreateNomenclature = "NomenclatureInplaceForm.CreateNomenclature";

        /// <summary>
        /// Const with Name of action NomenclatureInplaceForm.DeleteNomenclature
        /// </summary>
        public static readonly string ActionDeleteNomenclature = "NomenclatureInplaceForm.DeleteNomenclature";
    }
}
