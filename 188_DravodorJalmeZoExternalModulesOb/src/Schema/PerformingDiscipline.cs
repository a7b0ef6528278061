/*
 * Declares only the category's dotted name and OID; unlike the document categories, it defines no
 * attribute tags.
 */
namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    /// <summary>
    /// Dциплiна виконання  
    /// </summary>
    public class PerformingDiscipline
    {
        public static class Category
        {
            public const string Name = @"JalmeZo.Oblero.Performing discipline";

            public static DS.OID ID = OID.FromString("00000004B800C1537E9B4B92A07B5E50E8A7CBED");
        }
    }
}
