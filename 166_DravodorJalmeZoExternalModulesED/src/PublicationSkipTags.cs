/*
 * Holds one shared list of property tags, built once when the class is first used. It is filled by
 * converting fixed numbers with Converters.PropertyTag.FromUInt32 and by reading the Tag fields of
 * the versions-management and document-execution schema classes. Reading those fields runs their
 * static initializers before this array is filled.
 */
using System;
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments
{
    /// <summary>
    /// The readonly modifier fixes only the array reference, not its elements. Any element written
    /// through this field is seen by every reader of the list, so code that needs a different set
    /// should copy the array first.
    /// </summary>
    public static class PublicationSkipTags
    {
        #region Public constants

        /// Теги, которые мы не хотим, чтобы уходили на сервер и изменяли документ (из-за конфликтов)
        /// при вызове метода reculcRecursiveOwnership
        public static readonly DS.TPropertyTag[] SKIP_TAGS_FOR_RECURSIVE_CHANGE_OWNER = new DS.TPropertyTag[] {
			
            Converters.PropertyTag.FromUInt32(2235703040U),
			
            Converters.PropertyTag.FromUInt32(2148536064U),
			Converters.PropertyTag.FromUInt32(1174540032U),
			Converters.PropertyTag.FromUInt32(2148601600U),
			Converters.PropertyTag.FromUInt32(2179796736U),
			Converters.PropertyTag.FromUInt32(1627397888U),
			Converters.PropertyTag.FromUInt32(2217156352U),
			Converters.PropertyTag.FromUInt32(1378098944U),
			Converters.PropertyTag.FromUInt32(1353391872U),

            JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.VersionsJournal.Tag,
            JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.VersionAuthor.Tag,

            Schema.Executions.DocumentWithTasksPanel.Attributes.EDMS_FIELD_DOCUMENT_EXECUTION.Tag,

			Converters.PropertyTag.FromUInt32(2179866368U),
			Converters.PropertyTag.FromUInt32(1846550272U),
			Converters.PropertyTag.FromUInt32(1345130240U),
			Converters.PropertyTag.FromUInt32(1719213824U),
			Converters.PropertyTag.FromUInt32(1431637760U),
			Converters.PropertyTag.FromUInt32(1157701376U),
			Converters.PropertyTag.FromUInt32(2217086720U),
			Converters.PropertyTag.FromUInt32(2154893056U),
			Converters.PropertyTag.FromUInt32(2155286272U),
			Converters.PropertyTag.FromUInt32(2156007168U),
			Converters.PropertyTag.FromUInt32(2165509888U),
			Converters.PropertyTag.FromUInt32(2180583168U),
			Converters.PropertyTag.FromUInt32(1351028480U),
			Converters.PropertyTag.FromUInt32(2175409920U),
			Converters.PropertyTag.FromUInt32(1311772416U),
			Converters.PropertyTag.FromUInt32(1287327488U),

            Converters.PropertyTag.FromUInt32(2233540352U)
		};

        #endregion
    }
}
