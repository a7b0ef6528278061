/*
 * Writes property values for a set of objects into SQL Server tables, optionally creating missing
 * object rows first, and reports per object and per property what happened. _WriteObjectProperties
 * first maps object OIDs, UserOIDs and OID-typed values to database IDs through _ResolveOIDIDs. It
 * then runs one batch that inserts missing objects and reads back their new IDs. A second batch of
 * SELECTs, one per property, collects the IDs of rows already stored for each object, tag and
 * user. A third batch then inserts, updates or deletes those rows, with blob values bound as
 * numbered parameters on a single command. All three commands run on _DatabaseConnection inside
 * _DatabaseTransaction.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Sql;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Transactions;

using FDAP = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using FDAPFDSI = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex;


namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL
{
    internal partial class Connection: IConnection
    {
        /// <summary>
        /// Returns one ObjectModificationResult per entry of objectOIDs, in the same order. When
        /// userPropertiesArray is null only the object stage runs. Otherwise userPropertiesArray[i]
        /// holds the properties for objectOIDs[i], so both arrays must be the same length and no
        /// inner array may be null. An ArgumentException thrown while the property batch is being
        /// built stops the method before that batch runs. Objects already created by the first
        /// batch stay in the current transaction.
        /// </summary>
        private ApplicationServer.ObjectDataManagment.ObjectModificationResult[] _WriteObjectProperties(DS.OID[] objectOIDs, ApplicationServer.ObjectDataManagment.UserProperty[][] userPropertiesArray, bool createObjectIfNotExist)
        {
            // Entries are written in place by index. The object stage sets ObjectResult, and
            // PropertyResults is allocated later only for objects that end up with a usable
            // database ID.
            ApplicationServer.ObjectDataManagment.ObjectModificationResult[] res = new ApplicationServer.ObjectDataManagment.ObjectModificationResult[objectOIDs.Length];
            // Collects every UserOID and every OID carried as a property value, so that all of
            // them are resolved to database IDs in one _ResolveOIDIDs call before any property SQL
            // is built.
            Dictionary<DS.OID, int> userOIDsDict = new Dictionary<DS.OID, int>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
            // Maps each object OID to its database ID. It starts at -1 and is filled first by
            // _ResolveOIDIDs and then by the IDs read back after new objects are inserted. All
            // three dictionaries use the same OID equality comparer, so OIDs parsed back from the
            // database match the caller's keys.
            Dictionary<DS.OID, int> objectOIDsDict = new Dictionary<DS.OID, int>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
            // Gives the input position of each OID. Rows read back from the database are keyed by
            // OID, and this is how they find their slot in res.
            Dictionary<DS.OID, int> documentOIDPositionDict = new Dictionary<DS.OID, int>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < objectOIDs.Length; i++) 
            {
                // Duplicates are rejected before any database work, because each OID must own
                // exactly one slot in res and one key in each dictionary.
                if (objectOIDsDict.ContainsKey(objectOIDs[i]))
                {
                    throw new ArgumentOutOfRangeException("objectOIDs contains duplicate OID!");
                }
                documentOIDPositionDict[objectOIDs[i]] = i;
                // -1 marks an object with no ID yet. The code below treats a positive value as an
                // existing row and a value of zero or less as missing.
                objectOIDsDict[objectOIDs[i]] = -1;
                // Registration only happens when properties were passed. The inner array at index
                // i belongs to the object at index i.
                if (userPropertiesArray != null)
                {
                    for (int j = 0; j < userPropertiesArray[i].Length; j++)
                    {
                        // Every property's UserOID is registered with marker 0, so the later
                        // lookups by UserOID have a key to find.
                        userOIDsDict[userPropertiesArray[i][j].UserTag.UserOID] = 0;
                        // For PT_OID properties the referenced object OID is registered too, with
                        // marker -2. If the same OID also appears as a UserOID, the assignment
                        // that comes later in loop order decides its starting marker.
                        if (userPropertiesArray[i][j].UserTag.Tag.Type == 3840/*PT_OID*/)
                        {
                            userOIDsDict[userPropertiesArray[i][j].Value.GetoidVal()] = -2;
                        }
                        if (userPropertiesArray[i][j].UserTag.Tag.Type == 7936/*PT_MV_OID*/)
                        {
                            // A null PT_MV_OID list contributes nothing. Each element of a
                            // non-null list is registered the same way as a single PT_OID value.
                            DS.OID[] oids = userPropertiesArray[i][j].Value.GetMVoidVal();
                            if (oids != null)
                            {
                                foreach (DS.OID oid in oids)
                                {
                                    userOIDsDict[oid] = -2;
                                }
                            }
                        }
                    }
                }
            }
            // After this call, only objects that already exist hold a positive value in
            // objectOIDsDict, and both branches below rely on that.
            _ResolveOIDIDs(objectOIDsDict);
            if (createObjectIfNotExist)
            {
                // insertSql gathers one INSERT per missing object. selectSql gathers the quoted
                // OID list used to read the new IDs back in the same round trip.
                StringBuilder insertSql = new StringBuilder();
                StringBuilder selectSql = new StringBuilder();

                foreach (KeyValuePair<DS.OID, int> kvp in objectOIDsDict)
                {
                    // Objects that already have an ID are reported as AlreadyExist and never
                    // inserted. Unspecified OIDs are reported and skipped the same way.
                    if (kvp.Value > 0 || DS.OIDExtensions.IsUnspecified(kvp.Key))
                    {
                        res[documentOIDPositionDict[kvp.Key]].ObjectResult = ApplicationServer.ObjectDataManagment.ObjectResult.AlreadyExist;
                        continue;
                    }
                    // The same string form goes into the INSERT and into the IN list. It is parsed
                    // back with Converters.OID.FromString when the new rows are read.
                    String stringRepresentation = DS.OIDExtensions.ToStringRepresentation(kvp.Key);
                    insertSql.AppendFormat("INSERT OBJECTS (OID) VALUES ('{0}')", stringRepresentation);
                    insertSql.AppendLine();
                    // Commas go only between items, so two OIDs A and B give the list 'A', 'B'.
                    if (selectSql.Length != 0) { selectSql.Append(", "); }
                    selectSql.AppendFormat("'{0}'", stringRepresentation);
                }
                // An empty insertSql means every object already existed or was unspecified, so no
                // command is sent.
                if (insertSql.Length != 0)
                {
                    // The batch becomes the INSERTs followed by one SELECT. For new objects A and
                    // B the text is two INSERT lines, then SELECT OID, ID FROM OBJECTS
                    // WITH(NOLOCK) WHERE OID IN ('A', 'B'). The INSERTs produce no result set, so
                    // the reader's first and only result set is that SELECT.
                    selectSql.Insert(0, "SELECT OID, ID FROM OBJECTS WITH(NOLOCK) WHERE OID IN (");
                    selectSql.Append(")");
                    insertSql.Append(selectSql.ToString());
                    String sqlCmdStr = insertSql.ToString();
                    try
                    {
                        using (SqlCommand sqlCmd = new SqlCommand(sqlCmdStr, this._DatabaseConnection, this._DatabaseTransaction))
                        {
                            PrepareCommand(sqlCmd);
                            using (SqlDataReader sqlReader = sqlCmd.ExecuteReader())
                            {
                                // Each returned row carries a newly inserted object's ID. Storing
                                // it in objectOIDsDict lets the property stage write against
                                // objects created in this same call.
                                while (sqlReader.Read())
                                {
                                    DS.OID oid = ApplicationServer.Converters.OID.FromString(sqlReader.GetString(0));
                                    objectOIDsDict[oid] = sqlReader.GetInt32(1);
                                    res[documentOIDPositionDict[oid]].ObjectResult = ApplicationServer.ObjectDataManagment.ObjectResult.Created;
                                }
                            }
                        }
                    }
                    catch (System.Data.SqlClient.SqlException sqlEx)
                    {
                        // Only syntax errors, recognised by the _INCORRECT_SYNTAX text in the
                        // message, are traced together with the full SQL. Every SqlException is
                        // then rethrown with throw, which keeps its original stack.
                        if (sqlEx.Message.Contains(_INCORRECT_SYNTAX))
                        {
                            ApplicationServer.DatabaseProvider.MSSQL.TraceSources.Main.Instance.TraceError("INCORRECT SQL SYNTAX:");
                            ApplicationServer.DatabaseProvider.MSSQL.TraceSources.Main.Instance.TraceError(sqlCmdStr + System.Environment.NewLine + sqlEx.ToString());
                        }
                        throw;
                    }
                }
            }
            else
            {
                // Without creation, missing objects are only flagged as NotExist, and the
                // property writes further down skip them.
                foreach (KeyValuePair<DS.OID, int> kvp in objectOIDsDict)
                {
                    // Objects with a positive ID keep the default ObjectResult in this branch,
                    // since nothing here writes to their slot.
                    if (kvp.Value <= 0)
                    {
                        res[documentOIDPositionDict[kvp.Key]].ObjectResult = ApplicationServer.ObjectDataManagment.ObjectResult.NotExist;
                    }
                }
            }
            // With no properties there is nothing more to do, and PropertyResults stays null for
            // every entry.
            if (userPropertiesArray == null)
            {
                return res;
            }
            // This resolution runs after the creation batch, so objects inserted above already
            // have rows when the UserOIDs and OID values are looked up. From here on, a negative
            // value in userOIDsDict makes the write code throw.
            _ResolveOIDIDs(userOIDsDict);
            // Builds one SELECT per written property to learn which rows already hold that object,
            // tag and user combination. All of them go to the server in a single command.
            StringBuilder sqlSelectAllProps = new StringBuilder();
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                // For an object that was neither found nor created, its dictionary value is used
                // as is. The write loop below skips every object whose ID is negative.
                int objectID = objectOIDsDict[objectOIDs[i]];
                for (int j = 0; j < userPropertiesArray[i].Length; j++)
                {
                    // tagInt is the integer form of the tag. It is the TAGID column value and also
                    // appears, in hex, in the error messages.
                    int tagInt = ApplicationServer.Converters.PropertyTag.ToInt32(userPropertiesArray[i][j].UserTag.Tag);
                    // A skipped tag gets no SELECT here and no statement in the write loop, which
                    // applies the same test.
                    if (_NeedToSkipTag(userPropertiesArray[i][j].UserTag.Tag))
                    {
                        continue;
                    }
                    short tagType = userPropertiesArray[i][j].UserTag.Tag.Type;
                    String tableName = String.Empty;
                    // Binary properties, with flags removed, live in a table chosen per tag by
                    // _Provider.GetBlobTableName. Every other type maps to a table name through
                    // TryMapPropertyTagTypeToProcedurePrefix.
                    if (ApplicationServer.Converters.PropertyTag.TypeRemoveFlags(tagType) == 258/*PT_BINARY*/)
                    {
                        tableName = _Provider.GetBlobTableName(userPropertiesArray[i][j].UserTag.Tag);
                    }
                    else
                    {
                        tableName = TryMapPropertyTagTypeToProcedurePrefix(tagType);
                    }
                    // Neither lookup returned a name, so the tag cannot be stored. The message
                    // shows the tag as eight hex digits plus its position, such as Property index:
                    // [0][2].
                    if (String.IsNullOrEmpty(tableName))
                    {
                        throw new ArgumentException(String.Format("Invalid property tag. 0x{0:X8}. Property index: [{1}][{2}]", tagInt, i, j));
                    }
                    // Tables for OID-typed properties have no OBJECTS_USER_ID column, so their
                    // SELECT returns three columns and does not filter by user. This test compares
                    // the raw type, flags included.
                    if (tagType == 3840/*PT_OID*/ || tagType == 7936/*PT_MV_OID*/)
                    {
                        sqlSelectAllProps.AppendFormat("SELECT ID, OBJECTS_ID, TAGID FROM {0} WITH(NOLOCK) WHERE OBJECTS_ID = {1} AND TAGID = {2}", tableName, objectID, tagInt);
                    }
                    else
                    {
                        // Other types are stored per user, so the UserOID must have resolved. A
                        // negative ID fails the whole call before any property SQL runs.
                        int userID = userOIDsDict[userPropertiesArray[i][j].UserTag.UserOID];
                        if (userID < 0)
                        {
                            throw new ArgumentException(String.Format("Not existent UserOID in property at [{0}][{1}]. UserOID='{2}'",
                                i, j, DS.OIDExtensions.ToStringRepresentation(userPropertiesArray[i][j].UserTag.UserOID)));
                        }
                        sqlSelectAllProps.AppendFormat("SELECT ID, OBJECTS_ID, TAGID, OBJECTS_USER_ID FROM {0} WITH(NOLOCK) WHERE OBJECTS_ID = {1} AND TAGID = {2} AND OBJECTS_USER_ID = {3}",
                            tableName, objectID, tagInt, userID);
                    }
                    // Each SELECT sits on its own line and returns its own result set, which the
                    // reader walks with NextResult.
                    sqlSelectAllProps.AppendLine();
                }
            }

            //Dictionary for existing properties<ObjectID, <TagID, <UserOID, List<PropertyID>>>>
            Dictionary<int, Dictionary<int, Dictionary<int, List<int>>>> existingProperties = new Dictionary<int, Dictionary<int, Dictionary<int, List<int>>>>();
            // When every property was skipped, the SELECT batch is empty and existingProperties
            // stays empty. Every remaining property then takes the insert path.
            if (sqlSelectAllProps.Length != 0)
            {
                using (SqlCommand sqlCmd = new SqlCommand(sqlSelectAllProps.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
                {
                    PrepareCommand(sqlCmd);
                    using (SqlDataReader sqlReader = sqlCmd.ExecuteReader())
                    {
                        // The outer loop moves through one result set per SELECT. An empty result
                        // set just contributes no rows.
                        do
                        {
                            while (sqlReader.Read())
                            {
                                int id = sqlReader.GetInt32(0);
                                int object_id = sqlReader.GetInt32(1);
                                int tag_id = sqlReader.GetInt32(2);
                                int user_id = 0;
                                // The low 16 bits of TAGID are taken as the tag type. OID-typed
                                // SELECTs return only three columns, so rows whose type with flags
                                // removed is PT_OID keep user_id 0 and do not read column 3.
                                if (ApplicationServer.Converters.PropertyTag.TypeRemoveFlags((short)(tag_id & 0xFFFF)) != 3840/*PT_OID*/)
                                {
                                    user_id = sqlReader.GetInt32(3);
                                }
                                // Rows are grouped by object ID, then TAGID, then user ID, and the
                                // row IDs are collected in the order the reader returns them.
                                Dictionary<int, Dictionary<int, List<int>>> tagsDict;
                                if (!existingProperties.TryGetValue(object_id, out tagsDict))
                                {
                                    tagsDict = new Dictionary<int, Dictionary<int, List<int>>>();
                                    existingProperties.Add(object_id, tagsDict);
                                }
                                Dictionary<int, List<int>> usersDict;
                                if (!tagsDict.TryGetValue(tag_id, out usersDict))
                                {
                                    usersDict = new Dictionary<int, List<int>>();
                                    tagsDict.Add(tag_id, usersDict);
                                }
                                List<int> ids;
                                if (!usersDict.TryGetValue(user_id, out ids))
                                {
                                    ids = new List<int>();
                                    usersDict.Add(user_id, ids);
                                }
                                // A single-valued property normally has one row here. When several
                                // rows match, the update path keeps the first and deletes the
                                // rest.
                                ids.Add(id);
                            }
                        }
                        while (sqlReader.NextResult());
                    }
                }
            }
            // sqlCmd2Str holds every INSERT, UPDATE and DELETE for all objects. It is executed
            // once at the end as the text of sqlUpsertProps.
            StringBuilder sqlCmd2Str = new StringBuilder();
            // One command is used so that blob parameters added while the text is built belong to
            // the command that runs it. Its text is set only after the loop.
            using (SqlCommand sqlUpsertProps = new SqlCommand(String.Empty, this._DatabaseConnection, this._DatabaseTransaction))
            {
                // Numbers blob parameters across the whole batch so every name is unique. The
                // first non-empty blob becomes @VALUE0, the next @VALUE1, and so on, whichever
                // object or property it belongs to.
                int cntBlobs = 0;
                for (int i = 0; i < objectOIDs.Length; i++)
                {
                    int objectID = objectOIDsDict[objectOIDs[i]];
                    // A negative ID means the object was not found and not created. Its
                    // PropertyResults stays null and none of its properties are written.
                    if (objectID < 0)
                    {
                        continue;
                    }
                    // One result slot per input property, indexed like userPropertiesArray[i].
                    if(res[i].PropertyResults == null)
                    {
                        res[i].PropertyResults = new ApplicationServer.ObjectDataManagment.PropertyResult[userPropertiesArray[i].Length];
                    }
                    for (int j = 0; j < userPropertiesArray[i].Length; j++)
                    {
                        // Set before the skip test, so skipped properties report NoError.
                        res[i].PropertyResults[j] = ApplicationServer.ObjectDataManagment.PropertyResult.NoError;
                        int tagInt = ApplicationServer.Converters.PropertyTag.ToInt32(userPropertiesArray[i][j].UserTag.Tag);
                        if (_NeedToSkipTag(userPropertiesArray[i][j].UserTag.Tag))
                        {
                            continue;
                        }
                        // Every property's UserOID was put into userOIDsDict by the first loop,
                        // before _ResolveOIDIDs ran. The check below requires it to have resolved,
                        // even for OID-typed properties whose rows do not store it.
                        int userID = userOIDsDict[userPropertiesArray[i][j].UserTag.UserOID];
                        short tagType = userPropertiesArray[i][j].UserTag.Tag.Type;
                        String tableName = String.Empty;
                        // The table is chosen exactly as in the SELECT pass, so the rows found
                        // there are the rows written here.
                        if (ApplicationServer.Converters.PropertyTag.TypeRemoveFlags(tagType) == 258/*PT_BINARY*/)
                        {
                            tableName = _Provider.GetBlobTableName(userPropertiesArray[i][j].UserTag.Tag);
                        }
                        else
                        {
                            tableName = TryMapPropertyTagTypeToProcedurePrefix(tagType);
                        }
                        if (String.IsNullOrEmpty(tableName))
                        {
                            throw new ArgumentException(String.Format("Invalid property tag. 0x{0:X8}. Property index: [{1}][{2}]", tagInt, i, j));
                        }
                        if (userID < 0)
                        {
                            throw new ArgumentException(String.Format("Not existent UserOID in property at [{0}][{1}]. UserOID='{2}'",
                                i, j, DS.OIDExtensions.ToStringRepresentation(userPropertiesArray[i][j].UserTag.UserOID)));
                        }

                        //List of IDs the current property
                        List<int> propsIDs = null;

                        //Get list of properties with PS_OID, PS_USER_OID
                        Dictionary<int, Dictionary<int, List<int>>> existingPropertiesTag;
                        Dictionary<int, List<int>> existingPropertiesIDs;
                        // Row IDs are looked up by object ID, then TAGID, then user. A missing
                        // level at any depth leaves propsIDs null.
                        if (existingProperties.TryGetValue(objectID, out existingPropertiesTag) &&
                            existingPropertiesTag.TryGetValue(tagInt, out existingPropertiesIDs))
                        {
                            // PT_OID rows were grouped under user 0 when read, so the same key is
                            // used here. Other types use the resolved user ID.
                            existingPropertiesIDs.TryGetValue(ApplicationServer.Converters.PropertyTag.TypeRemoveFlags(tagType) == 3840/*PT_OID*/ ? 0 : userID, out propsIDs);
                        }
                        // No stored rows means every value of the property is inserted fresh.
                        // Otherwise the update path below reuses the stored rows.
                        if (propsIDs == null || propsIDs.Count == 0)
                        {
                            //This is a new property. Insert it!
                            res[i].PropertyResults[j] = ApplicationServer.ObjectDataManagment.PropertyResult.Inserted;
                            // The cases list both single and multi-valued types, so the
                            // multi-value bit survives TypeRemoveMUFlag. Any type not listed
                            // throws through default.
                            switch (ApplicationServer.Converters.PropertyTag.TypeRemoveMUFlag(tagType))
                            {
                                case 0x0102/*PT_BINARY*/:
                                    {
                                        byte[] b = userPropertiesArray[i][j].Value.GetbinVal();
                                        // A null or empty blob is written as the literal 0x, an
                                        // empty binary. It needs no parameter, so cntBlobs is not
                                        // advanced.
                                        if (b == null || b.Length == 0)
                                        {
                                            // The Loger calls record each blob write while it is
                                            // appended to the batch, before the batch runs.
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, 0x )", tableName, objectID, tagInt, userID); Loger.WriteInsert(objectID, userPropertiesArray[i][j].UserTag.Tag);
                                            break;
                                        }
                                        // A non-empty blob is passed as a parameter rather than
                                        // inline. If it is the third such blob in the batch, its
                                        // name is @VALUE2.
                                        String val = String.Format("@VALUE{0}", cntBlobs++);
                                        sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, val); Loger.WriteInsert(objectID, userPropertiesArray[i][j].UserTag.Tag);
                                        // The parameter is added to sqlUpsertProps, the command
                                        // that will later run this text. It is typed
                                        // SqlDbType.Binary and holds an SqlBinary value.
                                        SqlParameter parm = sqlUpsertProps.Parameters.Add(val, SqlDbType.Binary);
                                        parm.Value = new SqlBinary(b);
                                    }
                                    break;
                                // Booleans are stored as 1 or 0.
                                case 0x000B/*PT_BOOLEAN*/: sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, userPropertiesArray[i][j].Value.GetbVal() ? 1 : 0); break;
                                case 0x0006/*PT_CURRENCY*/: sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, userPropertiesArray[i][j].Value.GetcurVal()); break;
                                // Doubles and floats are formatted through _ToSqlString. Integer,
                                // currency and time values are formatted by AppendFormat directly.
                                case 0x0005/*PT_DOUBLE*/: sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, _ToSqlString(userPropertiesArray[i][j].Value.GetdblVal())); break;
                                case 0x0040/*PT_SYSTIME*/: sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, userPropertiesArray[i][j].Value.GettVal()); break;
                                case 0x0004/*PT_FLOAT*/: sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, _ToSqlString(userPropertiesArray[i][j].Value.GetfVal())); break;
                                case 0x0014/*PT_I8*/: sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, userPropertiesArray[i][j].Value.GetliVal()); break;
                                case 0x0003/*PT_LONG*/: sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, userPropertiesArray[i][j].Value.GetlVal()); break;
                                case 0x0F00/*PT_OID*/:
                                    {
                                        // The referenced OID was registered in userOIDsDict by the
                                        // first loop. It must have resolved to an ID, and that ID,
                                        // not the OID, is stored as VALUE.
                                        int oidI = userOIDsDict[userPropertiesArray[i][j].Value.GetoidVal()];
                                        if (oidI < 0)
                                        {
                                            throw new ArgumentException(String.Format("Not existent OID property at [{0}][{1}]. OID='{2}'",
                                                i, j, DS.OIDExtensions.ToStringRepresentation(userPropertiesArray[i][j].Value.GetoidVal())));
                                        }
                                        //No OBJECTS_USER_ID field in this temporary property. Use from original OID.
                                        sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, VALUE) VALUES({1}, {2}, {3})", tableName, objectID, tagInt, oidI);
                                    }
                                    break;
                                case 0x0002/*PT_SHORT*/: sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, userPropertiesArray[i][j].Value.GetiVal()); break;
                                // String values pass through NormalizeQuoteStringStatic and then
                                // CheckSTRING_DATAValueLength before being placed inside an N'...'
                                // literal. PT_STRING8 and PT_UNICODE differ only in the getter
                                // used.
                                case 0x001E/*PT_STRING8*/: sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, N'{4}')", tableName, objectID, tagInt, userID,
                                    QueryBuilderSite.CheckSTRING_DATAValueLength(QueryBuilderSite.NormalizeQuoteStringStatic(userPropertiesArray[i][j].Value.GetstrVal()))); break;
                                case 0x001F/*PT_UNICODE*/: sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, N'{4}')", tableName, objectID, tagInt, userID,
                                    QueryBuilderSite.CheckSTRING_DATAValueLength(QueryBuilderSite.NormalizeQuoteStringStatic(userPropertiesArray[i][j].Value.GetwstrVal()))); break;
                                case 0x1102/*PT_MV_BINARY*/:
                                    {
                                        // Each element becomes its own row with the same object,
                                        // tag and user. An empty or null element gets a 0x
                                        // literal, and the others get a numbered parameter, as for
                                        // a single blob.
                                        foreach (byte[] b in userPropertiesArray[i][j].Value.GetMVbinVal())
                                        {
                                            if (b == null || b.Length == 0)
                                            {
                                                sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, 0x)", tableName, objectID, tagInt, userID); Loger.WriteInsert(objectID, userPropertiesArray[i][j].UserTag.Tag);
                                            }
                                            else
                                            {
                                                String val = String.Format("@VALUE{0}", cntBlobs++);
                                                sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, val); Loger.WriteInsert(objectID, userPropertiesArray[i][j].UserTag.Tag);
                                                SqlParameter parm = sqlUpsertProps.Parameters.Add(val, SqlDbType.Binary);
                                                parm.Value = new SqlBinary(b);
                                            }
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                case 0x1006/*PT_MV_CURRENCY*/:
                                    {
                                        // Multi-valued numbers insert one row per element in array
                                        // order. An empty array inserts nothing, so the property
                                        // is left with no rows.
                                        foreach (long l in userPropertiesArray[i][j].Value.GetMVcurVal())
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, l);
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                case 0x1005/*PT_MV_DOUBLE*/:
                                    {
                                        foreach (double l in userPropertiesArray[i][j].Value.GetMVdblVal())
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, _ToSqlString(l));
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                case 0x1040/*PT_MV_SYSTIME*/:
                                    {
                                        foreach (long l in userPropertiesArray[i][j].Value.GetMVtVal())
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, l);
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                case 0x1004/*PT_MV_FLOAT*/:
                                    {
                                        foreach (float l in userPropertiesArray[i][j].Value.GetMVfVal())
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, _ToSqlString(l));
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                case 0x1014/*PT_MV_I8*/:
                                    {
                                        foreach (long l in userPropertiesArray[i][j].Value.GetMVliVal())
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, l);
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                case 0x1003/*PT_MV_LONG*/:
                                    {
                                        foreach (int l in userPropertiesArray[i][j].Value.GetMVlVal())
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, l);
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                case 0x1F00/*PT_MV_OID*/:
                                    {
                                        //No OBJECTS_USER_ID field in this temporary property. Use from original OID.
                                        foreach (DS.OID oid in userPropertiesArray[i][j].Value.GetMVoidVal())
                                        {
                                            // Every OID in the list must resolve. The first one
                                            // that does not throws, and nothing from this batch is
                                            // executed.
                                            int oidI = userOIDsDict[oid];
                                            if (oidI < 0)
                                            {
                                                throw new ArgumentException(String.Format("Not existent mvOID property at [{0}][{1}]. OID='{2}'",
                                                    i, j, DS.OIDExtensions.ToStringRepresentation(oid)));
                                            }
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, VALUE) VALUES({1}, {2}, {3})", tableName, objectID, tagInt, oidI);
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                case 0x1002/*PT_MV_SHORT*/:
                                    {
                                        foreach (short l in userPropertiesArray[i][j].Value.GetMViVal())
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, l);
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                case 0x101E/*PT_MV_STRING8*/:
                                    {
                                        foreach (String l in userPropertiesArray[i][j].Value.GetMVstrVal())
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, N'{4}')", tableName, objectID, tagInt, userID,
                                                QueryBuilderSite.CheckSTRING_DATAValueLength(QueryBuilderSite.NormalizeQuoteStringStatic(l)));
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                case 0x101F/*PT_MV_UNICODE*/:
                                    {
                                        foreach (String l in userPropertiesArray[i][j].Value.GetMVwstrVal())
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, N'{4}')", tableName, objectID, tagInt, userID,
                                                QueryBuilderSite.CheckSTRING_DATAValueLength(QueryBuilderSite.NormalizeQuoteStringStatic(l)));
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                default:
                                    // The message comes from Resource.UnknownPropertyType, filled
                                    // with i, j and the type.
                                    throw new ArgumentException(String.Format(Resource.UnknownPropertyType, i, j, tagType));
                            }
                            // A blank line ends each property's statements, and T-SQL ignores it.
                            sqlCmd2Str.AppendLine();
                            // Skips the update code, since a newly inserted property needs nothing
                            // more.
                            continue;
                        }
                        //Update existent property
                        res[i].PropertyResults[j] = ApplicationServer.ObjectDataManagment.PropertyResult.Updated;
                        // Single-valued types update the first stored row with the new value and
                        // delete every further row, so the property ends with one row. For
                        // propsIDs [17, 23] the batch gets UPDATE ... WHERE ID = 17 and DELETE ...
                        // WHERE ID = 23. Multi-valued types pair values with stored rows by
                        // position instead.
                        switch (ApplicationServer.Converters.PropertyTag.TypeRemoveMUFlag(tagType))
                        {
                            case 0x0102/*PT_BINARY*/:
                                {
                                    int cnt = 0;
                                    foreach (int id in propsIDs)
                                    {
                                        // Only the first stored row receives the value. cnt counts
                                        // the rows seen, so every later row is deleted.
                                        if (cnt == 0)
                                        {
                                            byte[] b = userPropertiesArray[i][j].Value.GetbinVal();
                                            if (b == null || b.Length == 0)
                                            {
                                                // An empty or null blob overwrites the row with 0x,
                                                // without a parameter.
                                                sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = 0x WHERE ID = {1}", tableName, id); Loger.WriteUpdate(objectID, userPropertiesArray[i][j].UserTag.Tag);
                                            }
                                            else
                                            {
                                                String val = String.Format("@VALUE{0}", cntBlobs++);
                                                sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, val, id); Loger.WriteUpdate(objectID, userPropertiesArray[i][j].UserTag.Tag);
                                                SqlParameter parm = sqlUpsertProps.Parameters.Add(val, SqlDbType.Binary);
                                                parm.Value = new SqlBinary(b);
                                            }
                                        }
                                        else { sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, id); Loger.WriteDelete(objectID); }
                                        sqlCmd2Str.AppendLine();
                                        cnt++;
                                    }
                                    break;
                                }
                            case 0x000B/*PT_BOOLEAN*/:
                                {
                                    int cnt = 0;
                                    foreach (int id in propsIDs)
                                    {
                                        // Same keep-first, delete-rest pattern, with the boolean
                                        // stored as 1 or 0.
                                        if (cnt == 0) { sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, userPropertiesArray[i][j].Value.GetbVal() ? 1 : 0, id); }
                                        else { sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, id); }
                                        sqlCmd2Str.AppendLine();
                                        cnt++;
                                    }
                                    break;
                                }
                            case 0x0006/*PT_CURRENCY*/:
                                {
                                    int cnt = 0;
                                    foreach (int id in propsIDs)
                                    {
                                        if (cnt == 0) { sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, userPropertiesArray[i][j].Value.GetcurVal(), id); }
                                        else { sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, id); }
                                        sqlCmd2Str.AppendLine();
                                        cnt++;
                                    }
                                    break;
                                }
                            case 0x0005/*PT_DOUBLE*/:
                                {
                                    int cnt = 0;
                                    foreach (int id in propsIDs)
                                    {
                                        // The double goes through _ToSqlString here as in the
                                        // insert path, so both paths format it the same way.
                                        if (cnt == 0) { sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, _ToSqlString(userPropertiesArray[i][j].Value.GetdblVal()), id); }
                                        else { sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, id); }
                                        sqlCmd2Str.AppendLine();
                                        cnt++;
                                    }
                                    break;
                                }
                            case 0x0040/*PT_SYSTIME*/:
                                {
                                    int cnt = 0;
                                    foreach (int id in propsIDs)
                                    {
                                        if (cnt == 0) { sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, userPropertiesArray[i][j].Value.GettVal(), id); }
                                        else { sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, id); }
                                        sqlCmd2Str.AppendLine();
                                        cnt++;
                                    }
                                    break;
                                }
                            case 0x0004/*PT_FLOAT*/:
                                {
                                    int cnt = 0;
                                    foreach (int id in propsIDs)
                                    {
                                        if (cnt == 0) { sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, _ToSqlString(userPropertiesArray[i][j].Value.GetfVal()), id); }
                                        else { sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, id); }
                                        sqlCmd2Str.AppendLine();
                                        cnt++;
                                    }
                                    break;
                                }
                            case 0x0014/*PT_I8*/:
                                {
                                    int cnt = 0;
                                    foreach (int id in propsIDs)
                                    {
                                        if (cnt == 0) { sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, userPropertiesArray[i][j].Value.GetliVal(), id); }
                                        else { sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, id); }
                                        sqlCmd2Str.AppendLine();
                                        cnt++;
                                    }
                                    break;
                                }
                            case 0x0003/*PT_LONG*/:
                                {
                                    int cnt = 0;
                                    foreach (int id in propsIDs)
                                    {
                                        if (cnt == 0) { sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, userPropertiesArray[i][j].Value.GetlVal(), id); }
                                        else { sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, id); }
                                        sqlCmd2Str.AppendLine();
                                        cnt++;
                                    }
                                    break;
                                }
                            case 0x0F00/*PT_OID*/:
                                {
                                    //No OBJECTS_USER_ID field in this temporary property. Use from original OID.
                                    int cnt = 0;
                                    foreach (int id in propsIDs)
                                    {
                                        if (cnt == 0)
                                        {
                                            // The OID value is resolved only for the first row. It
                                            // must map to an ID before the UPDATE is appended.
                                            int oidI = userOIDsDict[userPropertiesArray[i][j].Value.GetoidVal()];
                                            if (oidI < 0)
                                            {
                                                throw new ArgumentException(String.Format("Not existent OID property at [{0}][{1}]. OID='{2}'",
                                                    i, j, DS.OIDExtensions.ToStringRepresentation(userPropertiesArray[i][j].Value.GetoidVal())));
                                            }
                                            sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, oidI, id);
                                        }
                                        else { sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, id); }
                                        sqlCmd2Str.AppendLine();
                                        cnt++;
                                    }
                                    break;
                                }
                            case 0x0002/*PT_SHORT*/:
                                {
                                    int cnt = 0;
                                    foreach (int id in propsIDs)
                                    {
                                        if (cnt == 0) { sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, userPropertiesArray[i][j].Value.GetiVal(), id); }
                                        else { sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, id); }
                                        sqlCmd2Str.AppendLine();
                                        cnt++;
                                    }
                                    break;
                                }
                            case 0x001E/*PT_STRING8*/:
                                {
                                    int cnt = 0;
                                    foreach (int id in propsIDs)
                                    {
                                        if (cnt == 0)
                                        {
                                            // The string is prepared by the same two helpers as in
                                            // the insert path before going inside N'...'.
                                            sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = N'{1}' WHERE ID = {2}", tableName,
                                            QueryBuilderSite.CheckSTRING_DATAValueLength(QueryBuilderSite.NormalizeQuoteStringStatic(userPropertiesArray[i][j].Value.GetstrVal())), id);
                                        }
                                        else { sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, id); }
                                        sqlCmd2Str.AppendLine();
                                        cnt++;
                                    }
                                    break;
                                }
                            case 0x001F/*PT_UNICODE*/:
                                {
                                    int cnt = 0;
                                    foreach (int id in propsIDs)
                                    {
                                        if (cnt == 0)
                                        {
                                            sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = N'{1}' WHERE ID = {2}", tableName,
                                            QueryBuilderSite.CheckSTRING_DATAValueLength(QueryBuilderSite.NormalizeQuoteStringStatic(userPropertiesArray[i][j].Value.GetwstrVal())), id);
                                        }
                                        else { sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, id); }
                                        sqlCmd2Str.AppendLine();
                                        cnt++;
                                    }
                                    break;
                                }
                            case 0x1102/*PT_MV_BINARY*/:
                                {
                                    // Values and stored rows are paired by index. With stored rows
                                    // [5, 6] and three blobs, rows 5 and 6 are updated and the
                                    // third blob is inserted. Each blob uses 0x or a parameter as
                                    // in the insert path.
                                    byte[][] bins = userPropertiesArray[i][j].Value.GetMVbinVal();
                                    for (int k = 0; k < bins.Length; k++)
                                    {
                                        byte[] b = bins[k];
                                        // propsIDs.Count <= k means no stored row is left at
                                        // position k, so this value needs a new row.
                                        if (propsIDs.Count <= k)
                                        {
                                            if (b == null || b.Length == 0)
                                            {
                                                sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, 0x)", tableName, objectID, tagInt, userID); Loger.WriteInsert(objectID, userPropertiesArray[i][j].UserTag.Tag);
                                            }
                                            else
                                            {
                                                String val = String.Format("@VALUE{0}", cntBlobs++);
                                                sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, val); Loger.WriteInsert(objectID, userPropertiesArray[i][j].UserTag.Tag);
                                                SqlParameter parm = sqlUpsertProps.Parameters.Add(val, SqlDbType.Binary);
                                                parm.Value = new SqlBinary(b);
                                            }
                                        }
                                        else
                                        {
                                            if (b == null || b.Length == 0)
                                            {
                                                sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = 0x WHERE ID = {1}", tableName, propsIDs[k]); Loger.WriteUpdate(objectID, userPropertiesArray[i][j].UserTag.Tag);
                                            }
                                            else
                                            {
                                                String val = String.Format("@VALUE{0}", cntBlobs++);
                                                sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, val, propsIDs[k]); Loger.WriteUpdate(objectID, userPropertiesArray[i][j].UserTag.Tag);
                                                SqlParameter parm = sqlUpsertProps.Parameters.Add(val, SqlDbType.Binary);
                                                parm.Value = new SqlBinary(b);
                                            }
                                        }
                                        sqlCmd2Str.AppendLine();
                                    }
                                    // Stored rows beyond the new value count are deleted. With
                                    // stored rows [5, 6, 7] and two blobs, row 7 is deleted.
                                    if (bins.Length < propsIDs.Count)
                                    {
                                        for (int k = bins.Length; k < propsIDs.Count; k++)
                                        {
                                            sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, propsIDs[k]); Loger.WriteDelete(objectID);
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                }
                            case 0x1006/*PT_MV_CURRENCY*/:
                                {
                                    // Same pairing as for blobs. With stored rows [5, 6, 7] and
                                    // values {10, 20}, rows 5 and 6 are updated to 10 and 20 and
                                    // row 7 is deleted. With values {10, 20, 30, 40} and rows [5,
                                    // 6], both rows are updated and 30 and 40 are inserted.
                                    long[] curs = userPropertiesArray[i][j].Value.GetMVcurVal();
                                    for (int k = 0; k < curs.Length; k++)
                                    {
                                        long l = curs[k];
                                        if (propsIDs.Count <= k)
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, l);
                                        }
                                        else { sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, l, propsIDs[k]); }
                                        sqlCmd2Str.AppendLine();
                                    }
                                    if (curs.Length < propsIDs.Count)
                                    {
                                        for (int k = curs.Length; k < propsIDs.Count; k++)
                                        {
                                            sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, propsIDs[k]);
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                }
                            case 0x1005/*PT_MV_DOUBLE*/:
                                {
                                    // Each double is formatted with _ToSqlString in both the
                                    // INSERT and the UPDATE form.
                                    double[] dbls = userPropertiesArray[i][j].Value.GetMVdblVal();
                                    for (int k = 0; k < dbls.Length; k++)
                                    {
                                        double l = dbls[k];
                                        if (propsIDs.Count <= k)
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, _ToSqlString(l));
                                        }
                                        else { sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, _ToSqlString(l), propsIDs[k]); }
                                        sqlCmd2Str.AppendLine();
                                    }
                                    if (dbls.Length < propsIDs.Count)
                                    {
                                        for (int k = dbls.Length; k < propsIDs.Count; k++)
                                        {
                                            sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, propsIDs[k]);
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                }
                            case 0x1040/*PT_MV_SYSTIME*/:
                                {
                                    // Times follow the same by-index pairing, with surplus values
                                    // inserted and surplus rows deleted.
                                    long[] times = userPropertiesArray[i][j].Value.GetMVtVal();
                                    for (int k = 0; k < times.Length; k++)
                                    {
                                        long l = times[k];
                                        if (propsIDs.Count <= k)
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, l);
                                        }
                                        else { sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, l, propsIDs[k]); }
                                        sqlCmd2Str.AppendLine();
                                    }
                                    if (times.Length < propsIDs.Count)
                                    {
                                        for (int k = times.Length; k < propsIDs.Count; k++)
                                        {
                                            sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, propsIDs[k]);
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                }
                            case 0x1004/*PT_MV_FLOAT*/:
                                {
                                    // Floats follow the same pairing and use _ToSqlString like the
                                    // single PT_FLOAT case.
                                    float[] flts = userPropertiesArray[i][j].Value.GetMVfVal();
                                    for (int k = 0; k < flts.Length; k++)
                                    {
                                        float l = flts[k];
                                        if (propsIDs.Count <= k)
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, _ToSqlString(l));
                                        }
                                        else { sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, _ToSqlString(l), propsIDs[k]); }
                                        sqlCmd2Str.AppendLine();
                                    }
                                    if (flts.Length < propsIDs.Count)
                                    {
                                        for (int k = flts.Length; k < propsIDs.Count; k++)
                                        {
                                            sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, propsIDs[k]);
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                }
                            case 0x1014/*PT_MV_I8*/:
                                {
                                    long[] times = userPropertiesArray[i][j].Value.GetMVliVal();
                                    for (int k = 0; k < times.Length; k++)
                                    {
                                        long l = times[k];
                                        if (propsIDs.Count <= k)
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, l);
                                        }
                                        else { sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, l, propsIDs[k]); }
                                        sqlCmd2Str.AppendLine();
                                    }
                                    if (times.Length < propsIDs.Count)
                                    {
                                        for (int k = times.Length; k < propsIDs.Count; k++)
                                        {
                                            sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, propsIDs[k]);
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                }
                            case 0x1003/*PT_MV_LONG*/:
                                {
                                    // An empty array updates nothing and falls through to the
                                    // delete loop, which removes every stored row.
                                    int[] times = userPropertiesArray[i][j].Value.GetMVlVal();
                                    for (int k = 0; k < times.Length; k++)
                                    {
                                        int l = times[k];
                                        if (propsIDs.Count <= k)
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, l);
                                        }
                                        else { sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, l, propsIDs[k]); }
                                        sqlCmd2Str.AppendLine();
                                    }
                                    if (times.Length < propsIDs.Count)
                                    {
                                        for (int k = times.Length; k < propsIDs.Count; k++)
                                        {
                                            sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, propsIDs[k]);
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                }
                            case 0x1F00/*PT_MV_OID*/:
                                {
                                    // Multi-valued OIDs are not paired by position. Every stored
                                    // row is deleted and each OID is inserted again, so stored
                                    // rows [5, 6] and three OIDs give two DELETEs followed by
                                    // three INSERTs.
                                    for (int k = 0; k < propsIDs.Count; k++)
                                    {
                                        sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, propsIDs[k]);
                                        sqlCmd2Str.AppendLine();
                                    }
                                    //No OBJECTS_USER_ID field in this temporary property. Use from original OID.
                                    foreach (DS.OID oid in userPropertiesArray[i][j].Value.GetMVoidVal())
                                    {
                                        // An OID that did not resolve throws while the batch is
                                        // being built, so the DELETEs already appended never run.
                                        int oidI = userOIDsDict[oid];
                                        if (oidI < 0)
                                        {
                                            throw new ArgumentException(String.Format("Not existent mvOID property at [{0}][{1}]. OID='{2}'",
                                                i, j, DS.OIDExtensions.ToStringRepresentation(oid)));
                                        }
                                        sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, VALUE) VALUES({1}, {2}, {3})", tableName, objectID, tagInt, oidI);
                                        sqlCmd2Str.AppendLine();
                                    }
                                    break;
                                }
                            case 0x1002/*PT_MV_SHORT*/:
                                {
                                    short[] shts = userPropertiesArray[i][j].Value.GetMViVal();
                                    for (int k = 0; k < shts.Length; k++)
                                    {
                                        short l = shts[k];
                                        if (propsIDs.Count <= k)
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4})", tableName, objectID, tagInt, userID, l);
                                        }
                                        else { sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2}", tableName, l, propsIDs[k]); }
                                        sqlCmd2Str.AppendLine();
                                    }
                                    if (shts.Length < propsIDs.Count)
                                    {
                                        for (int k = shts.Length; k < propsIDs.Count; k++)
                                        {
                                            sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, propsIDs[k]);
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                }
                            case 0x101E/*PT_MV_STRING8*/:
                                {
                                    // Strings are paired with stored rows by index and pass
                                    // through the same two helpers as single strings.
                                    String[] strs = userPropertiesArray[i][j].Value.GetMVstrVal();
                                    for (int k = 0; k < strs.Length; k++)
                                    {
                                        String l = strs[k];
                                        if (propsIDs.Count <= k)
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, N'{4}')", tableName, objectID, tagInt, userID,
                                                QueryBuilderSite.CheckSTRING_DATAValueLength(QueryBuilderSite.NormalizeQuoteStringStatic(l)));
                                        }
                                        else
                                        {
                                            sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = N'{1}' WHERE ID = {2}", tableName,
                                                QueryBuilderSite.CheckSTRING_DATAValueLength(QueryBuilderSite.NormalizeQuoteStringStatic(l)), propsIDs[k]);
                                        }
                                        sqlCmd2Str.AppendLine();
                                    }
                                    if (strs.Length < propsIDs.Count)
                                    {
                                        for (int k = strs.Length; k < propsIDs.Count; k++)
                                        {
                                            sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, propsIDs[k]);
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                }
                            case 0x101F/*PT_MV_UNICODE*/:
                                {
                                    String[] strs = userPropertiesArray[i][j].Value.GetMVwstrVal();
                                    for (int k = 0; k < strs.Length; k++)
                                    {
                                        String l = strs[k];
                                        if (propsIDs.Count <= k)
                                        {
                                            sqlCmd2Str.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, N'{4}')", tableName, objectID, tagInt, userID,
                                                QueryBuilderSite.CheckSTRING_DATAValueLength(QueryBuilderSite.NormalizeQuoteStringStatic(l)));
                                        }
                                        else
                                        {
                                            sqlCmd2Str.AppendFormat("UPDATE {0} SET VALUE = N'{1}' WHERE ID = {2}", tableName,
                                                QueryBuilderSite.CheckSTRING_DATAValueLength(QueryBuilderSite.NormalizeQuoteStringStatic(l)), propsIDs[k]);
                                        }
                                        sqlCmd2Str.AppendLine();
                                    }
                                    if (strs.Length < propsIDs.Count)
                                    {
                                        for (int k = strs.Length; k < propsIDs.Count; k++)
                                        {
                                            sqlCmd2Str.AppendFormat("DELETE {0} WHERE ID = {1}", tableName, propsIDs[k]);
                                            sqlCmd2Str.AppendLine();
                                        }
                                    }
                                    break;
                                }
                            default:
                                // Reached only for a type that matches none of the cases. The
                                // message format is the same one used in the insert path.
                                throw new ArgumentException(String.Format(Resource.UnknownPropertyType, i, j, tagType));
                        }
                        // Separates this property's statements from the next property's.
                        sqlCmd2Str.AppendLine();
                    }
                }
                // Nothing is sent when every object was skipped or every tag was skipped.
                if (sqlCmd2Str.Length != 0)
                {
                    String sqlCmdStr;
                    // The text is kept in sqlCmdStr as well, so the error handler can trace
                    // exactly what was sent.
                    sqlUpsertProps.CommandText = sqlCmdStr = sqlCmd2Str.ToString();
                    try
                    {
                        PrepareCommand(sqlUpsertProps);
                        // All statements and every @VALUEn parameter go to the server in one
                        // ExecuteNonQuery inside the current transaction.
                        sqlUpsertProps.ExecuteNonQuery();
                    }
                    catch (System.Data.SqlClient.SqlException sqlEx)
                    {
                        // Same handling as for the object batch: syntax errors are traced with the
                        // full SQL, and every SqlException is rethrown.
                        if (sqlEx.Message.Contains(_INCORRECT_SYNTAX))
                        {
                            ApplicationServer.DatabaseProvider.MSSQL.TraceSources.Main.Instance.TraceError("INCORRECT SQL SYNTAX:");
                            ApplicationServer.DatabaseProvider.MSSQL.TraceSources.Main.Instance.TraceError(sqlCmdStr + System.Environment.NewLine + sqlEx.ToString());
                        }
                        throw;
                    }
                }
            }
            // For each object with a usable ID, res holds one PropertyResult per property. Skipped
            // tags show NoError, and written ones show Inserted or Updated.
            return res;
        }
    }
}
