using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL
{
    internal partial class Connection
    {
        /// <summary>
        /// One stream per object, in input order, read through UpdateBinaryProperties; an object
        /// whose property is not there gives null.
        /// </summary>
        public IEnumerable<Stream> UpdateBinaryStreams(OID[] objectOIDs, UserPropertyTag userPropertyTag, BinaryStreamAccessMode binaryStreamAccessMode)
        {
            if (UserPropertyTag.IsMultivalue(userPropertyTag))
                throw new ArgumentException(Resource.OperationNotSupportMultiProperties);

            var distinct = new HashSet<OID>(Converters.OID.EqualityComparer.Instance);
            foreach (OID objectOID in objectOIDs)
            {
                if (!distinct.Add(objectOID))
                    throw new ArgumentException(Resource.UpdateBinaryStreamsNotSupportDuplicates);
            }

            return new StreamEnumerable(this, objectOIDs, userPropertyTag, binaryStreamAccessMode == BinaryStreamAccessMode.CreateAndReadWrite, _UserOIDID);
        }

        /// <summary>
        /// Takes the properties out of the full-text index by clearing the VALUE_TYPE that
        /// UpdateFullDataIndex set on their blob rows.
        /// </summary>
        public ObjectModificationResult[] RemoveFullDataIndex(OID[] objectOIDs, UserPropertyTag[][] userPropertyTags)
        {
            if (objectOIDs == null)
                throw new ArgumentNullException("objectOIDs");

            Dictionary<OID, int> ids = new Dictionary<OID, int>(Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                ids[objectOIDs[i]] = -1;
                foreach (UserPropertyTag tag in userPropertyTags[i])
                    ids[tag.UserOID] = 0;
            }
            _ResolveOIDIDs(ids);

            var result = new ObjectModificationResult[objectOIDs.Length];
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                int objectId = ids[objectOIDs[i]];
                if (objectId < 0)
                {
                    result[i].ObjectResult = ObjectResult.NotExist;
                    continue;
                }

                UserPropertyTag[] tags = userPropertyTags[i];
                result[i].PropertyResults = new PropertyResult[tags.Length];
                using (SqlCommand command = new SqlCommand(string.Empty, _DatabaseConnection, _DatabaseTransaction))
                {
                    StringBuilder sql = new StringBuilder();
                    command.Parameters.AddWithValue("@objectId", objectId);
                    for (int j = 0; j < tags.Length; j++)
                    {
                        sql.AppendFormat("UPDATE {0} SET VALUE_TYPE = NULL WHERE OBJECTS_ID = @objectId AND TAGID = @tag{1} AND OBJECTS_USER_ID = @user{1};",
                            _Provider.BlobTableName, j);
                        command.Parameters.AddWithValue("@tag" + j, Converters.PropertyTag.ToInt32(tags[j].Tag));
                        command.Parameters.AddWithValue("@user" + j, ids[tags[j].UserOID]);
                    }
                    if (sql.Length == 0)
                        continue;
                    command.CommandText = sql.ToString();
                    PrepareCommand(command);
                    command.ExecuteNonQuery();
                }
            }
            return result;
        }
    }
}
