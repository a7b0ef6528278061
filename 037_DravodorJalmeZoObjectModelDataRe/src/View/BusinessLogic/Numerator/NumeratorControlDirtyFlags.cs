namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
    /// <summary>
    /// Values of a NumeratorEditorControl that the user changed since it was loaded or last saved;
    /// NumeratorEditorInplaceForm writes only the flagged ones onto the numerator.
    /// </summary>
    [System.Flags]
    public enum NumeratorControlDirtyFlags
    {
        None = 0,
        Active = 0x1,
        Name = 0x2,
        Number = 0x4,
        NumberFormat = 0x8,
        UseForAutomatickRegistration = 0x10,
        UseScript = 0x20,
        DocumentType = 0x40,
        UniqueName = 0x80
    }
}
