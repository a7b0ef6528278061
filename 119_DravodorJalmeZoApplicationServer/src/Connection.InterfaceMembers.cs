using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using MySql.Data.MySqlClient;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL
{
    internal partial class Connection
    {
        /// <summary>
        /// Walks down from objectOID through the children whose ParentObjectOID points at their
        /// parent and that inherit the ACL from it. Result shape: parent OID, then the
        /// ParentObjectOID tag, then the child OIDs; every child is also marked in
        /// processedObjects when it is given.
        /// </summary>
        public Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> GetChildObjectsWithInheritedACL(OID objectOID, Dictionary<OID, Object> processedObjects)
        {
            TPropertyTag tag = ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID;
            TPropertyTag inheritTag = ObjectDataManagment.AccessControl.Schema.PropertyTags.InheritACLFromParent;
            var result = new Dictionary<OID, Dictionary<TPropertyTag, List<OID>>>(Converters.OID.EqualityComparer.Instance);

            // The value table of the inherit flag is the only part that is not a value, so it is
            // the only part formatted into the text.
            string query = string.Format(QueryChildObjectsWithInheritedACLString, TryMapPropertyTagTypeToProcedurePrefix(inheritTag.Type));
            using (var command = new MySqlCommand(query, _DatabaseConnection, _DatabaseTransaction))
            {
                command.Parameters.AddWithValue("@objectId", GetOIDIDs(new OID[] { objectOID })[0]);
                command.Parameters.AddWithValue("@userId", _UserOIDID);
                command.Parameters.AddWithValue("@parentTag", Converters.PropertyTag.ToInt32(tag));
                command.Parameters.AddWithValue("@inheritTag", Converters.PropertyTag.ToInt32(inheritTag));
                PrepareCommand(command);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        OID valueOID = reader.IsDBNull(0) ? Converters.OID.Unspecified : Converters.OID.FromString(reader.GetString(0));
                        OID childOID = reader.IsDBNull(1) ? Converters.OID.Unspecified : Converters.OID.FromString(reader.GetString(1));

                        Dictionary<TPropertyTag, List<OID>> tags;
                        if (!result.TryGetValue(valueOID, out tags))
                        {
                            result[valueOID] = tags = new Dictionary<TPropertyTag, List<OID>>(Converters.PropertyTag.EqualityComparer.Instance);
                        }
                        List<OID> list;
                        if (!tags.TryGetValue(tag, out list))
                        {
                            tags[tag] = list = new List<OID>();
                        }
                        list.Add(childOID);

                        if (processedObjects != null)
                        {
                            processedObjects[childOID] = null;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// One stream per object, in input order, each opened as UpdateBinaryStream opens it.
        /// </summary>
        public IEnumerable<System.IO.Stream> UpdateBinaryStreams(OID[] objectOIDs, UserPropertyTag userPropertyTag, BinaryStreamAccessMode binaryStreamAccessMode)
        {
            var result = new List<System.IO.Stream>(objectOIDs.Length);
            foreach (OID objectOID in objectOIDs)
            {
                System.IO.Stream stream = null;
                UpdateBinaryStream(objectOID, userPropertyTag, ref stream, StreamFetchKind.Detached, binaryStreamAccessMode);
                result.Add(stream);
            }
            return result;
        }

        /// <summary>
        /// The full data index is not supported by this provider (see Provider.FullTextIndexEnabled).
        /// </summary>
        public ObjectModificationResult[] UpdateFullDataIndex(OID[] objectOIDs, UserPropertyTag[][] userPropertyTags, string[][] contentTypes)
        {
            throw new NotSupportedException();
        }

        public ObjectModificationResult[] RemoveFullDataIndex(OID[] objectOIDs, UserPropertyTag[][] userPropertyTags)
        {
            throw new NotSupportedException();
        }
    }
}
