/*
 * Reads through the session the server library object's setting for the number of lines in a
 * multiline input field.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentsLibrary
{
    using Dravodor.JalmeZo.ObjectModel.Data;
    using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ServerLibraries;

    using LibraryObjects = global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Objects;

    public class DocumentsLibraryHelper
    {
        /// <summary>Возвращает количество строк-абзацев в мультистрочном поле ввода.</summary>
        public static int GetNumberOfLinesInMultilineField(IJalmeZoSession jalmeZoSession)
        {
            IPropertyValueHolder[][] hlds = jalmeZoSession.GetObjectsProperties(
                new DS.OID[] { LibraryObjects.LibraryOfTheServerOID },
                new DS.TPropertyTag[]{ Attributes.TheNumberOfLinesInMultilineField.Tag });

            // Returns 0 when nothing comes back, when the result is not exactly one row, or when
            // the property does not exist; otherwise returns the first property of that row as an
            // integer.
            if (hlds == null || hlds.Length != 1 || !hlds[0][0].Exists)
                return 0;

            return hlds[0][0].Property.GetlVal();
        }
    }
}
