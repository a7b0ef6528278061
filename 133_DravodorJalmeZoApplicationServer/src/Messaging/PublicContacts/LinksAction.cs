/*
 * Delegate for batch link operations over parent OIDs, with jagged tag and OID arrays, returning
 * modification results.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.PublicContacts
{
    internal delegate ObjectModificationResult2 [] LinksAction( DS.OID [] parents, DS.TPropertyTag [][] tags, DS.OID [][][] oids );
}
