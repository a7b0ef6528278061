/*
 * Content type analyzer over object properties. Analyze takes OIDs, per-object tag arrays and
 * content-type hints and returns a jagged string array. Tag correlation is optional, and
 * DataPropertyTagsCorrelationSupported tells callers whether it is available.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.FullDataSearch.ContentTypeAnalysis
{
    internal interface IAnalyzer
    {
        String[] [] Analyze( Dravodor.JalmeZo.ApplicationServer.ISession session, IUserConnection databaseProviderUserConnection, DS.OID[] oids, UserPropertyTag[][] tags, String[][] contentTypeHints );
        bool DataPropertyTagsCorrelationSupported { get; }
        DS.TPropertyTag[][] GetDataPropertyTagsCorrelation( Dravodor.JalmeZo.ApplicationServer.ISession session, IUserConnection databaseProviderUserConnection, DS.OID[] oids, DS.TPropertyTag[][] tags );
    }
}
