/*
 * Holds the identity of the XML document export category: a display name fixed at compile time,
 * and an OID parsed from a hex string when the nested Category type is first initialized.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.ExportImportDocumentXML;

using System;
using DSP = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.IO;
using String = System.String;

/// <summary> Export documents to XML </summary>
public static class ExportDocumentXML
{
    #region Category
    /// <summary> Category </summary>
    public static class Category
    {
        public const String Name = "JalmeZo.EDMS.XML document export";
        /// <summary>
        /// If FromString throws here, it fails as a TypeInitializationException the first time
        /// Category is touched.
        /// </summary>
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.
            FromString("00000004D827BA4F80884C83BD7FE082717B62EC");

    }   // class Category
    #endregion

}   // class ExportDocumentXML
