namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx
{
    /// <summary>
    /// How a stored column names its field (FieldAttributes.KindType): by the tag id in hex in
    /// Kind, or by the category attribute name.
    /// </summary>
    internal enum EKindType
    {
        kindtypeValue = 0,
        kindtypeNamed = 1
    }
}
