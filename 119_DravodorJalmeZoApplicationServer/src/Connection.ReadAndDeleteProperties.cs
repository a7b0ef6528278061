/*
 * Reads and deletes per-object property values stored in MySQL tables chosen by property type, on
 * the connection's current transaction. Each public method first maps caller OIDs to database row
 * IDs through _ResolveOIDIDs by seeding a dictionary whose values, after resolution, decide
 * whether an object exists. It then appends one SQL statement per object, tag or type to a
 * StringBuilder and runs the whole batch as a single MySqlCommand after PrepareCommand. Deletes
 * report per-tag results without reading back affected row counts. Reads send one SELECT per
 * property type, group the returned rows by object ID and tag ID, and hand each group to
 * _FillObjectProperties, which converts the raw values into the typed slots of the result arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;

using MySql.Data.MySqlClient;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL
{
    internal partial class Connection : IConnection, IDisposable, IDataAccess, Transactions.IControl, FullDataIndex.IFullDataIndexProvider, FullDataIndex.IFullDataIndexProvider2, FullDataIndex.IFullDataIndex
    {
        #region publicly available interface methods

        #region IObjectDataManagment + IMultiUserObjectDataManagment

        /// <summary>
        /// Deletes multi-user property values for each object, matching rows by object ID and tag
        /// ID only, with no OBJECTS_USER_ID condition. Results are index-aligned with objectOIDs.
        /// Each processed tag is reported as Deleted whether or not a row existed, and skipped tags
        /// keep the default PropertyResult.
        /// </summary>
        public ApplicationServer.ObjectDataManagment.ObjectModificationResult[] DeleteObjectUserProperties(DS.OID[] objectOIDs, ApplicationServer.ObjectDataManagment.UserPropertyTag[][] userPropertyTags)
        {
            // Both arrays are required and must be parallel: userPropertyTags[i] lists the tags to
            // delete from objectOIDs[i].
            if (userPropertyTags == null || objectOIDs == null) { throw new ArgumentNullException(); }
            if (userPropertyTags.Length != objectOIDs.Length) { throw new ArgumentException("userPropertyTags.Length != objectOIDs.Length"); }

            // Keys use the OID comparer, so repeated OIDs collapse into one lookup entry; each
            // occurrence still gets its own result slot and its own DELETE statements.
            Dictionary<DS.OID, Int32> objectOIDIDs = new Dictionary<DS.OID, Int32>(global::Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            // Every object is seeded with 0 before resolution; afterwards a negative value marks
            // an object that could not be found.
            for (Int32 lcv = 0; lcv < objectOIDs.Length; lcv += 1) { objectOIDIDs[objectOIDs[lcv]] = 0; }

            _ResolveOIDIDs(objectOIDIDs);

            StringBuilder checkCommand = new StringBuilder();
            ApplicationServer.ObjectDataManagment.ObjectModificationResult[] results = new ApplicationServer.ObjectDataManagment.ObjectModificationResult[objectOIDs.Length];
            for (Int32 lcv = 0; lcv < objectOIDs.Length; lcv += 1)
            {
                // Unknown objects get NotExist and no PropertyResults array, and none of
                // their tags are checked or deleted.
                if (objectOIDIDs[objectOIDs[lcv]] < 0)
                {// object has to be invalid!
                    results[lcv].ObjectResult = ApplicationServer.ObjectDataManagment.ObjectResult.NotExist;
                    continue;
                }
                results[lcv].ObjectResult = ApplicationServer.ObjectDataManagment.ObjectResult.NoError;
                // Allocated before the tag loop so that skipped tags leave their slot at the
                // default value.
                results[lcv].PropertyResults = new ApplicationServer.ObjectDataManagment.PropertyResult[userPropertyTags[lcv].Length];

                for (Int32 lcv2 = 0; lcv2 < userPropertyTags[lcv].Length; lcv2 += 1)
                {
                    // Tags for which _NeedToSkipTag returns true produce no statement and no
                    // result.
                    if (_NeedToSkipTag(userPropertyTags[lcv][lcv2].Tag))
                    {
                        continue;
                    }

                    Int16 propType = userPropertyTags[lcv][lcv2].Tag.Type;

                    // A non-multi-user tag aborts the whole call by throwing. The batch is only
                    // executed after both loops, so statements already built for earlier objects
                    // are never run.
                    if (!ApplicationServer.Converters.PropertyTag.IsMUFlagSet(propType))
                    {
                        throw new ArgumentException("Invalid property tag type. It must be multiuser!");
                    }

                    String prefix = TryMapPropertyTagTypeToProcedurePrefix(propType);

                    // One DELETE per tag, e.g. object ID 17 and tag ID 42 of a ptLong type give
                    // DELETE FROM INT_DATA WHERE OBJECTS_ID = 17 AND TAGID = 42; every statement
                    // is added to the same batch.
                    checkCommand.AppendFormat("DELETE FROM {0} WHERE OBJECTS_ID = {1} AND TAGID = {2};", prefix, objectOIDIDs[objectOIDs[lcv]], PropertyTag.ToInt32(userPropertyTags[lcv][lcv2].Tag)); checkCommand.AppendLine();
                    if (results[lcv].PropertyResults != null) { results[lcv].PropertyResults[lcv2] = ApplicationServer.ObjectDataManagment.PropertyResult.Deleted; }
                }
            }

            // Nothing to delete, e.g. every object unknown or every tag skipped, so the database
            // is not contacted.
            if (checkCommand.Length == 0)
            {
                return results;
            }
            // All statements run in one round trip on this._DatabaseConnection, enlisted in
            // this._DatabaseTransaction.
            using (MySqlCommand mySqlCommand = new MySqlCommand(checkCommand.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
            {
                PrepareCommand(mySqlCommand);
                mySqlCommand.ExecuteNonQuery();
            }
            return results;
        }

        /// <summary>
        /// Deletes property values per object, where each UserPropertyTag also names the user whose
        /// value is removed. Multi-user tags need a resolvable user, other tags fall back to user
        /// ID 0, and ptOID tags are deleted regardless of user. Results are index-aligned with
        /// objectOIDs.
        /// </summary>
        public ApplicationServer.ObjectDataManagment.ObjectModificationResult[] DeleteObjectProperties(DS.OID[] objectOIDs, ApplicationServer.ObjectDataManagment.UserPropertyTag[][] userPropertyTags)
        {
            if (userPropertyTags == null || objectOIDs == null) { throw new ArgumentNullException(); }
            if (userPropertyTags.Length != objectOIDs.Length) { throw new ArgumentException("userPropertyTags.Length != objectOIDs.Length"); }

            Dictionary<DS.OID, Int32> objectOIDIDs = new Dictionary<DS.OID, Int32>(global::Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            for (Int32 lcv = 0; lcv < objectOIDs.Length; lcv += 1)
            {
                ApplicationServer.ObjectDataManagment.UserPropertyTag[] tags = userPropertyTags[lcv];
                // A null tag array leaves the object out of the lookup, so the indexer further
                // down raises KeyNotFoundException unless the same OID also appears elsewhere with
                // a non-null array.
                if (tags == null)
                {// default behavior is to have the call fail...
                    continue;
                }

                // Objects and the user OIDs named by their tags share one dictionary, each seeded
                // with -2, so a single _ResolveOIDIDs call resolves both.
                objectOIDIDs[objectOIDs[lcv]] = -2;
                for (Int32 tagLcv = 0; tagLcv < tags.Length; tagLcv += 1)
                {
                    objectOIDIDs[tags[tagLcv].UserOID] = -2;
                }
            }

            _ResolveOIDIDs(objectOIDIDs);

            ApplicationServer.ObjectDataManagment.ObjectModificationResult[] results = new ApplicationServer.ObjectDataManagment.ObjectModificationResult[objectOIDs.Length];

            StringBuilder checkCommand = new StringBuilder();
            for (Int32 lcv = 0; lcv < objectOIDs.Length; lcv += 1)
            {
                Int32 objectID = objectOIDIDs[objectOIDs[lcv]];
                // A negative value after resolution means the object was not found; it gets
                // NotExist and PropertyResults stays null. Found objects keep the default
                // ObjectResult, because nothing below assigns it.
                if (objectID < 0)
                {
                    results[lcv].ObjectResult = ApplicationServer.ObjectDataManagment.ObjectResult.NotExist;
                    continue;
                }

                ApplicationServer.ObjectDataManagment.UserPropertyTag[] tags = userPropertyTags[lcv];
                // An occurrence whose own tag array is null, but whose OID was resolved through
                // another occurrence, gets no PropertyResults and no statements.
                if (tags != null)
                {
                    ApplicationServer.ObjectDataManagment.PropertyResult[] propertyResults = results[lcv].PropertyResults = new ApplicationServer.ObjectDataManagment.PropertyResult[tags.Length];
                    for (Int32 tagLcv = 0; tagLcv < tags.Length; tagLcv += 1)
                    {
                        ApplicationServer.ObjectDataManagment.UserPropertyTag tag = tags[tagLcv];

                        Int32 tagID = PropertyTag.ToInt32(tag.Tag);
                        Int32 userID = objectOIDIDs[tag.UserOID];

                        if (PropertyTag.IsMUFlagSet(tag.Tag.Type))
                        {
                            // Multi-user tags without a resolved user get the result code -2 and
                            // no statement.
                            if (userID < 0)
                            {
                                propertyResults[tagLcv] = unchecked((ApplicationServer.ObjectDataManagment.PropertyResult)(-2));
                                continue;
                            }
                        }
                        else
                        {
                            if (userID < 0)
                            {
                                // Tags that are not multi-user and whose user OID is unknown are
                                // deleted under user ID 0, e.g. DELETE FROM INT_DATA WHERE
                                // OBJECTS_ID = 17 AND TAGID = 42 AND OBJECTS_USER_ID = 0.
                                userID = 0;
                            }
                        }

                        String prefix = TryMapPropertyTagTypeToProcedurePrefix(tag.Tag.Type);
                        // ptOID properties, once their flags are removed, are matched by object
                        // and tag only; every other type also filters on OBJECTS_USER_ID.
                        Boolean noUser = PropertyTag.TypeRemoveFlags(tag.Tag.Type) == DS.ptOID.ConstVal;

                        checkCommand.AppendFormat(noUser ? "DELETE FROM {0} WHERE OBJECTS_ID = {1} AND TAGID = {2};" : "DELETE FROM {0} WHERE OBJECTS_ID = {1} AND TAGID = {2} AND OBJECTS_USER_ID = {3};", prefix, objectID, tagID, userID); checkCommand.AppendLine();

                        // Reported as Deleted as soon as the statement is queued; the batch runs
                        // later and affected row counts are not checked.
                        results[lcv].PropertyResults[tagLcv] = ApplicationServer.ObjectDataManagment.PropertyResult.Deleted;
                    }
                }
            }

            // No statement was queued, e.g. every object missing or every multi-user user
            // unresolved, so no command is sent.
            if (checkCommand.Length == 0)
            {
                return results;
            }
            using (MySqlCommand mySqlCommand = new MySqlCommand(checkCommand.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
            {
                PrepareCommand(mySqlCommand);
                mySqlCommand.ExecuteNonQuery();
            }
            return results;
        }


        /// <summary>
        /// Reads the same tag list for every object. Requests with more than MAX_CHUNK objects are
        /// split, so that each batch's OBJECTS_ID IN list holds at most 500 IDs. The rows of all
        /// chunks are copied into one result array aligned with objectOIDs.
        /// </summary>
        public DS.ObjectProperty[][] GetObjectProperties(DS.OID[] objectOIDs, params ApplicationServer.ObjectDataManagment.UserPropertyTag[] userPropertyTags)
        {
            const Int32 MAX_CHUNK = 500;

            // With no tags every object gets a null entry and no query runs.
            if (userPropertyTags.Length == 0)
            {// nothing to do...
                return new DS.ObjectProperty[objectOIDs.Length][];
            }

            Int32 cnt = objectOIDs.Length;
            if (cnt <= MAX_CHUNK)
            {// quick pass!
                return _InternalGetObjectProperties(objectOIDs, userPropertyTags);
            }

            Int32 count2use = MAX_CHUNK;
            DS.OID[] t = new DS.OID[count2use];
            DS.ObjectProperty[][] final = new DS.ObjectProperty[cnt][];
            for (Int32 offset = 0; offset < cnt;)
            {
                // Example: 1200 objects give chunks of 500, 500 and 200. The buffer is reallocated
                // for the last chunk because _InternalGetObjectProperties sizes its result by the
                // length of the array it is given.
                count2use = Math.Min(cnt - offset, count2use);
                if (t.Length != count2use)
                {
                    t = new DS.OID[count2use];
                }

                Array.Copy(objectOIDs, offset, t, 0, count2use);
                // Copies the chunk's per-object inner arrays into the final result at the chunk's
                // offset.
                Array.Copy(_InternalGetObjectProperties(t, userPropertyTags), 0, final, offset, count2use);

                offset += count2use;
            }
            return final;
        }

        /// <summary>
        /// Queries all requested tags for all objects with one SELECT per tag type over the
        /// distinct object IDs. Each found object's entry holds one slot per element of
        /// userPropertyTags, in the same order; objects that were not found stay null.
        /// </summary>
        private DS.ObjectProperty[][] _InternalGetObjectProperties(DS.OID[] objectOIDs, params ApplicationServer.ObjectDataManagment.UserPropertyTag[] userPropertyTags)
        {
            Dictionary<Int32, List<Int32>> oid2Indexes = new Dictionary<Int32, List<Int32>>();
            Dictionary<Int32, List<Int32>> tagid2Indexes = new Dictionary<Int32, List<Int32>>();
            Dictionary<DS.OID, Int32> foundOIDs = new Dictionary<DS.OID, Int32>(global::Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            Dictionary<Int16, StringBuilder> ids4Types = new Dictionary<Int16, StringBuilder>();
            for (Int32 lcv = 0; lcv < userPropertyTags.Length; lcv += 1)
            {
                StringBuilder sbSearch;
                // Distinct tag IDs are grouped by their full type, flags included, because each
                // type gets its own SELECT against its own table.
                if (!ids4Types.TryGetValue(userPropertyTags[lcv].Tag.Type, out sbSearch))
                {
                    sbSearch = new StringBuilder();
                    ids4Types.Add(userPropertyTags[lcv].Tag.Type, sbSearch);
                }

                Int32 tagid = PropertyTag.ToInt32(userPropertyTags[lcv].Tag);
                List<Int32> tagIndexes;
                // A tag requested twice enters the IN list once but records both positions, so
                // both slots are filled from the same rows.
                if (!tagid2Indexes.TryGetValue(tagid, out tagIndexes))
                {
                    if (sbSearch.Length != 0) { sbSearch.Append(","); }
                    sbSearch.Append(tagid);

                    tagIndexes = new List<Int32>();
                    tagid2Indexes.Add(tagid, tagIndexes);
                }
                tagIndexes.Add(lcv);
            }

            for (Int32 lcv = 0; lcv < objectOIDs.Length; lcv += 1)
            {
                // Seeded with -1; after resolution the values -1 and -2 are treated as missing
                // objects.
                foundOIDs[objectOIDs[lcv]] = -1;
            }

            _ResolveOIDIDs(foundOIDs);

            DS.ObjectProperty[][] result = new DS.ObjectProperty[objectOIDs.Length][];
            // first find the valid object ids which we could be actually finding...
            StringBuilder sbOIDSearch = new StringBuilder();
            for (Int32 lcv = 0; lcv < objectOIDs.Length; lcv += 1)
            {
                Int32 tmp = foundOIDs[objectOIDs[lcv]];

                if (tmp == -1 || tmp == -2)
                {
                    continue;
                }

                // Every slot starts as a ptError property carrying ecNotFound, so tags without a
                // matching row are reported as not found.
                result[lcv] = new DS.ObjectProperty[userPropertyTags.Length];
                for (Int32 lcv2 = 0; lcv2 < result[lcv].Length; lcv2 += 1)
                {
                    result[lcv][lcv2].PropertyTag = userPropertyTags[lcv2].Tag;
                    result[lcv][lcv2].PropertyTag.Type = DS.ptError.ConstVal;
                    result[lcv][lcv2].Value.SetlErr(ErrorCode.ecNotFound);
                }

                List<Int32> objIndexes;
                // Repeated OIDs resolve to the same database ID, which enters the IN list once and
                // collects every position that must receive its values.
                if (!oid2Indexes.TryGetValue(tmp, out objIndexes))
                {
                    if (sbOIDSearch.Length != 0) { sbOIDSearch.Append(","); }
                    sbOIDSearch.Append(tmp);

                    objIndexes = new List<Int32>();
                    oid2Indexes.Add(tmp, objIndexes);
                }
                objIndexes.Add(lcv);
            }

            // No object was found, so nothing is queried.
            if (sbOIDSearch.Length == 0)
            {
                return result;
            }

            // all constant information for the datalayout can be create once...
            // all constant parts which are independent of the statement form an dced order in the results
            const String FMT = @"SELECT TDATA.OBJECTS_ID, TDATA.TAGID, {0} FROM {1} TDATA WHERE TDATA.OBJECTS_ID IN ({2}) AND TDATA.TAGID IN ({3}) {4} ;";
            // Fills in only the object ID list and renumbers the remaining placeholders. For
            // example, IDs 5,9 give ...OBJECTS_ID IN (5,9) AND TDATA.TAGID IN ({2}) {3} ;, which
            // leaves {0} and {1} for the column and the table.
            String cmdFormat = String.Format(FMT, "{0}", "{1}", sbOIDSearch.ToString(), "{2}", "{3}");

            FillObjectPropertiesSiteSimple site = new FillObjectPropertiesSiteSimple(userPropertyTags.Length);
            StringBuilder sbCmd = new StringBuilder();
            foreach (KeyValuePair<Int16, StringBuilder> kvp in ids4Types)
            {
                String column = @"TDATA.VALUE";
                // Relation values are stored as object IDs and turned back into OID strings by a
                // subquery; an ID with no OBJECTS row yields NULL.
                if (kvp.Key == DS.ptOID.ConstVal || kvp.Key == DS.ptmvOID.ConstVal)
                {
                    column = "(SELECT OID FROM OBJECTS WHERE ID = TDATA.VALUE) VALUE";
                }
                if (kvp.Key == DS.ptBinary.ConstVal)
                {// newer versions of MySQL Connector/NET for whatever reasons also load the data on read() calls into memory.  This however takes waaayy longer.  Therefore we limit the length of blobs read. (added for Azure, but to all systems)
                    // Blobs longer than 4 MiB (4,194,304 bytes) come back as NULL, which
                    // _FillObjectProperties reports as ecTooBig.
                    column = @"(CASE WHEN OCTET_LENGTH(TDATA.VALUE) > 1024 * 1024 * 4 THEN NULL ELSE TDATA.VALUE END) VALUE";
                }

                String prefix = TryMapPropertyTagTypeToProcedurePrefix(kvp.Key);
                // Types without a table produce no statement, so their slots keep the ecNotFound
                // error.
                if (!string.IsNullOrEmpty(prefix))
                {
                    String extraMU = String.Empty;
                    // Multi-user types only return the rows stored for this connection's
                    // _UserOIDID.
                    if ((kvp.Key & DS.ptfMultiUser.ConstVal) != 0)
                    {
                        extraMU = String.Format(" AND OBJECTS_USER_ID = {0}", _UserOIDID);
                    }

                    // One SELECT per type; all of them go into a single command that yields one
                    // result set each.
                    sbCmd.AppendLine(String.Format(cmdFormat, column, prefix, kvp.Value.ToString(), extraMU));
                }
            }

            if (sbCmd.Length == 0)
            {
                return result;
            }

            using (MySqlCommand mySqlCommand = new MySqlCommand(sbCmd.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
            {
                PrepareCommand(mySqlCommand);

                using (MySqlDataReader reader = mySqlCommand.ExecuteReader())
                {
                    // Each result set is grouped before filling, so the several rows of a
                    // multi-value property, which come from one type's SELECT, end up in one list.
                    do
                    {
                        Dictionary<Int32, Dictionary<Int32, List<Object>>> readResults = new Dictionary<Int32, Dictionary<Int32, List<Object>>>();
                        while (reader.Read())
                        {
                            // Columns 0 and 1 are the object and tag IDs common to every SELECT;
                            // column 2 is the value in whatever CLR type the provider returns.
                            Int32 objID = reader.GetInt32(0);
                            Int32 tagID = reader.GetInt32(1);
                            Object value = reader.GetValue(2); // this is done because GetValues is uslesss, and we cant 'guarantee' order.

                            Dictionary<int, List<object>> tagid2Values;
                            if (!readResults.TryGetValue(objID, out tagid2Values))
                            {
                                tagid2Values = new Dictionary<int, List<object>>();
                                readResults.Add(objID, tagid2Values);
                            }

                            List<object> values;
                            if (!tagid2Values.TryGetValue(tagID, out values))
                            {
                                values = new List<object>();
                                tagid2Values.Add(tagID, values);
                            }

                            // Values keep the reader's row order; single-value types later use
                            // only the first one.
                            values.Add(value);
                        }

                        foreach (KeyValuePair<Int32, Dictionary<Int32, List<Object>>> kvp1 in readResults)
                        {
                            foreach (KeyValuePair<Int32, List<Object>> kvp2 in kvp1.Value)
                            {
                                // The row's object ID was one of the IDs in the IN list, so this
                                // lookup finds the positions to fill.
                                List<Int32> oids = oid2Indexes[kvp1.Key];
                                List<Int32> tags = tagid2Indexes[kvp2.Key];

                                _FillObjectProperties(oids, tags, kvp2.Key, site, kvp2.Value, ref result);
                            }
                        }
                    }
                    while (reader.NextResult());
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the grouped values of one tag into every requested tag position of every object
        /// position that shares the same database ID. The tag, including its type, is rebuilt from
        /// tagID and overwrites any placeholder. site only supplies the row length when an object's
        /// array has not been created yet.
        /// </summary>
        private void _FillObjectProperties(List<Int32> objectIndexes, List<Int32> tagsIndexes, Int32 tagID, IFillObjectPropertiesSite site, List<Object> values, ref DS.ObjectProperty[][] result)
        {
            DS.TPropertyTag pTag = PropertyTag.FromInt32(tagID);
            for (Int32 lcv = 0; lcv < objectIndexes.Count; lcv += 1)
            {
                Int32 index = objectIndexes[lcv];
                if (result[index] == null)
                {
                    result[index] = new DS.ObjectProperty[site.GetTagsCount(index)];
                }

                foreach (Int32 lcv2 in tagsIndexes)
                {
                    result[index][lcv2].PropertyTag = pTag;
                    // Only the multi-user flag is stripped, so single-value and multi-value types
                    // reach different cases.
                    Int16 prop_type = PropertyTag.TypeRemoveMUFlag(pTag.Type);

                    switch (prop_type)
                    {
                    case DS.ptBinary.ConstVal:
                        // A NULL here comes from the 4 MiB cap in the query, not from a stored
                        // empty value.
                        if (values[0] is DBNull)
                        {
                            result[index][lcv2].PropertyTag.Type = DS.ptError.ConstVal;
                            result[index][lcv2].Value.SetlErr(ErrorCode.ecTooBig);
                        }
                        else
                        {
                            result[index][lcv2].Value.SetbinVal((Byte[])values[0]);
                        }
                        break;
                    case DS.ptBoolean.ConstVal:
                        // These casts unbox, so the provider must return exactly this CLR type for
                        // the column; any other type throws InvalidCastException.
                        result[index][lcv2].Value.SetbVal((Boolean)values[0]);
                        break;
                    case DS.ptCurrency.ConstVal:
                        result[index][lcv2].Value.SetcurVal((Int64)values[0]);
                        break;
                    case DS.ptDouble.ConstVal:
                        result[index][lcv2].Value.SetdblVal((Double)values[0]);
                        break;
                    case DS.ptTime.ConstVal:
                        result[index][lcv2].Value.SettVal((Int64)values[0]);
                        break;
                    case DS.ptR4.ConstVal:
                        result[index][lcv2].Value.SetfVal((Single)values[0]);
                        break;
                    case DS.ptI8.ConstVal:
                        result[index][lcv2].Value.SetliVal((Int64)values[0]);
                        break;
                    case DS.ptLong.ConstVal:
                        result[index][lcv2].Value.SetlVal((Int32)values[0]);
                        break;
                    case DS.ptOID.ConstVal:
                        // A NULL from the OID subquery turns the slot into a ptError property
                        // without setting any value.
                        if (values[0] is String)
                        {
                            result[index][lcv2].Value.SetoidVal(global::Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString((String)values[0]));
                        }
                        else
                        {
                            result[index][lcv2].PropertyTag.Type = DS.ptError.ConstVal;
                        }
                        break;
                    case DS.ptI2.ConstVal:
                        result[index][lcv2].Value.SetiVal((Int16)values[0]);
                        break;
                    case DS.ptString8.ConstVal:
                        if (values[0] is String)
                        {
                            result[index][lcv2].Value.SetstrVal((String)values[0]);
                        }
                        else
                        {
                            result[index][lcv2].PropertyTag.Type = DS.ptError.ConstVal;
                        }
                        break;
                    case DS.ptUnicodeString.ConstVal:
                        if (values[0] is String)
                        {
                            result[index][lcv2].Value.SetwstrVal((String)values[0]);
                        }
                        else
                        {
                            result[index][lcv2].PropertyTag.Type = DS.ptError.ConstVal;
                        }
                        break;
                    case DS.ptmvBinary.ConstVal:
                        Byte[][] bins = new Byte[values.Count][];
                        for (Int32 lcv3 = 0; lcv3 < values.Count; lcv3 += 1)
                        {
                            // In multi-value blobs a NULL becomes an empty array rather than an
                            // error, which keeps the element count equal to the row count.
                            if (values[lcv3] is DBNull)
                            {
                                bins[lcv3] = new Byte[0];
                            }
                            else
                            {
                                bins[lcv3] = (Byte[])values[lcv3];
                            }
                        }
                        result[index][lcv2].Value.SetMVbinVal(bins);
                        break;
                    case DS.ptmvCurrency.ConstVal:
                        Int64[] currArr = new Int64[values.Count];
                        for (Int32 lcv3 = 0; lcv3 < values.Count; lcv3 += 1)
                        {
                            currArr[lcv3] = (Int64)values[lcv3];
                        }
                        result[index][lcv2].Value.SetMVcurVal(currArr);
                        break;
                    case DS.ptmvDouble.ConstVal:
                        Double[] dblArr = new Double[values.Count];
                        for (Int32 lcv3 = 0; lcv3 < values.Count; lcv3 += 1)
                        {
                            dblArr[lcv3] = (Double)values[lcv3];
                        }
                        result[index][lcv2].Value.SetMVdblVal(dblArr);
                        break;
                    case DS.ptmvTime.ConstVal:
                        Int64[] filtimeArr = new Int64[values.Count];
                        for (Int32 lcv3 = 0; lcv3 < values.Count; lcv3 += 1)
                        {
                            filtimeArr[lcv3] = (Int64)values[lcv3];
                        }
                        result[index][lcv2].Value.SetMVtVal(filtimeArr);
                        break;
                    case DS.ptmvR4.ConstVal:
                        Single[] fArr = new Single[values.Count];
                        for (Int32 lcv3 = 0; lcv3 < values.Count; lcv3 += 1)
                        {
                            fArr[lcv3] = (Single)values[lcv3];
                        }
                        result[index][lcv2].Value.SetMVfVal(fArr);
                        break;
                    case DS.ptmvI8.ConstVal:
                        Int64[] li = new Int64[values.Count];
                        for (Int32 lcv3 = 0; lcv3 < values.Count; lcv3 += 1)
                        {
                            li[lcv3] = (Int64)values[lcv3];
                        }
                        result[index][lcv2].Value.SetMVliVal(li);
                        break;
                    case DS.ptmvLong.ConstVal:
                        Int32[] l = new Int32[values.Count];
                        for (Int32 lcv3 = 0; lcv3 < values.Count; lcv3 += 1)
                        {
                            l[lcv3] = (Int32)values[lcv3];
                        }
                        result[index][lcv2].Value.SetMVlVal(l);
                        break;
                    case DS.ptmvOID.ConstVal:
                        {
                            // Non-string entries are dropped, so the array can be shorter than the
                            // number of rows; the two string cases below do the same.
                            List<DS.OID> oids = new List<DS.OID>();
                            for (Int32 lcv3 = 0; lcv3 < values.Count; lcv3 += 1)
                            {
                                if (values[lcv3] is String)
                                {
                                    oids.Add(global::Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString((String)values[lcv3]));
                                }
                            }
                            result[index][lcv2].Value.SetMVoidVal(oids.ToArray());
                        }
                        break;
                    case DS.ptmvI2.ConstVal:
                        Int16[] si = new Int16[values.Count];
                        for (Int32 lcv3 = 0; lcv3 < values.Count; lcv3 += 1)
                        {
                            si[lcv3] = (Int16)values[lcv3];
                        }
                        result[index][lcv2].Value.SetMViVal(si);
                        break;
                    case DS.ptmvString8.ConstVal:
                        {
                            List<String> strings = new List<string>();
                            for (Int32 lcv3 = 0; lcv3 < values.Count; lcv3 += 1)
                            {
                                if (values[lcv3] is String)
                                {
                                    strings.Add((String)values[lcv3]);
                                }
                            }
                            result[index][lcv2].Value.SetMVstrVal(strings.ToArray());
                        }
                        break;
                    case DS.ptmvUnicodeString.ConstVal:
                        {
                            List<String> wstrings = new List<string>();
                            for (Int32 lcv3 = 0; lcv3 < values.Count; lcv3 += 1)
                            {
                                if (values[lcv3] is String)
                                {
                                    wstrings.Add((String)values[lcv3]);
                                }
                            }
                            result[index][lcv2].Value.SetMVwstrVal(wstrings.ToArray());
                        }
                        break;
                    // Types not listed above raise ArgumentException, which aborts the whole read.
                    default:
                        throw new ArgumentException();
                    }
                }
            }
        }


        /// <summary>
        /// Reads a separate tag list for each object. Each distinct database ID gets its own SELECT
        /// per tag type, so the batch grows with the number of objects. Unlike the shared-tag
        /// overload, slots of tags without a row keep the default ObjectProperty rather than an
        /// ecNotFound error.
        /// </summary>
        public DS.ObjectProperty[][] GetObjectProperties(DS.OID[] objectOIDs, ApplicationServer.ObjectDataManagment.UserPropertyTag[][] userPropertyTags)
        {
            Dictionary<Int32, List<Int32>> oid2Indexes = new Dictionary<Int32, List<int>>();
            Dictionary<Int32, Dictionary<Int32, List<int>>> tagid2Indexes = new Dictionary<Int32, Dictionary<int, List<int>>>();

            Dictionary<DS.OID, Int32> foundOIDs = new Dictionary<DS.OID, Int32>(global::Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            for (Int32 lcv = 0; lcv < objectOIDs.Length; lcv += 1)
            {
                // Seeded with -1; after resolution the values -1 and -2 are treated as missing
                // objects, which keep a null entry.
                foundOIDs[objectOIDs[lcv]] = -1;
            }

            _ResolveOIDIDs(foundOIDs);

            StringBuilder sbCmd = new StringBuilder();
            DS.ObjectProperty[][] result = new DS.ObjectProperty[objectOIDs.Length][];
            for (Int32 lcv = 0; lcv < objectOIDs.Length; lcv += 1)
            {
                Int32 tmp = foundOIDs[objectOIDs[lcv]];
                if (tmp == -1 || tmp == -2)
                {
                    continue;
                }

                // A null or empty tag list yields an empty array and no query.
                if (userPropertyTags[lcv] == null || userPropertyTags[lcv].Length == 0)
                {
                    result[lcv] = new DS.ObjectProperty[0];
                    continue;
                }

                result[lcv] = new DS.ObjectProperty[userPropertyTags[lcv].Length];

                List<Int32> objs;
                // Only the first occurrence of a database ID builds tag positions and statements.
                // Later occurrences of the same OID reuse them and are filled at the first
                // occurrence's tag positions, whatever their own tag lists contain.
                if (!oid2Indexes.TryGetValue(tmp, out objs))
                {
                    Dictionary<Int32, List<Int32>> tagid2Indexes4ObjID;
                    if (!tagid2Indexes.TryGetValue(tmp, out tagid2Indexes4ObjID))
                    {
                        tagid2Indexes4ObjID = new Dictionary<int, List<int>>();
                        tagid2Indexes.Add(tmp, tagid2Indexes4ObjID);
                    }

                    // search from the OID's table
                    Dictionary<Int16, StringBuilder> ids4Types = new Dictionary<Int16, StringBuilder>();
                    for (Int32 lcv2 = 0; lcv2 < userPropertyTags[lcv].Length; lcv2 += 1)
                    {
                        StringBuilder sbSearch;
                        if (!ids4Types.TryGetValue(userPropertyTags[lcv][lcv2].Tag.Type, out sbSearch))
                        {
                            sbSearch = new StringBuilder();
                            ids4Types.Add(userPropertyTags[lcv][lcv2].Tag.Type, sbSearch);
                        }

                        Int32 tagid = PropertyTag.ToInt32(userPropertyTags[lcv][lcv2].Tag);
                        List<Int32> tagIndexes;
                        if (!tagid2Indexes4ObjID.TryGetValue(tagid, out tagIndexes))
                        {
                            if (sbSearch.Length != 0) { sbSearch.Append(","); }
                            sbSearch.Append(tagid);

                            tagIndexes = new List<Int32>();
                            tagid2Indexes4ObjID.Add(tagid, tagIndexes);
                        }
                        tagIndexes.Add(lcv2);
                    }

                    // all constant information for the datalayout can be create once...
                    // all constant parts which are independent of the statement form an dced order in the results
                    const String FMT = @"SELECT TDATA.OBJECTS_ID, TDATA.TAGID, {0} FROM {1} TDATA WHERE TDATA.OBJECTS_ID IN ({2}) AND TDATA.TAGID IN ({3}) {4} ;";


                    foreach (KeyValuePair<Int16, StringBuilder> kvp in ids4Types)
                    {
                        String column = @"TDATA.VALUE";
                        if (kvp.Key == DS.ptOID.ConstVal || kvp.Key == DS.ptmvOID.ConstVal)
                        {
                            column = "(SELECT OID FROM OBJECTS WHERE ID = TDATA.VALUE) VALUE";
                        }
                        else if (kvp.Key == DS.ptBinary.ConstVal)
                        {// newer versions of MySQL Connector/NET for whatever reasons also load the data on read() calls into memory.  This however takes waaayy longer.  Therefore we limit the length of blobs read. (added for Azure, but to all systems)
                            column = @"(CASE WHEN OCTET_LENGTH(TDATA.VALUE) > 1024 * 1024 * 4 THEN NULL ELSE TDATA.VALUE END) VALUE";
                        }

                        String prefix = TryMapPropertyTagTypeToProcedurePrefix(kvp.Key);
                        if (string.IsNullOrEmpty(prefix)) { continue; }
                        String extraMU = String.Empty;
                        if ((kvp.Key & DS.ptfMultiUser.ConstVal) != 0)
                        {
                            extraMU = String.Format(" AND OBJECTS_USER_ID = {0}", _UserOIDID);
                        }

                        // Here {2} is a single database ID, e.g. ...OBJECTS_ID IN (17)...; the IN
                        // form is kept so both overloads share one statement shape.
                        sbCmd.AppendLine(String.Format(FMT, column, prefix, tmp, kvp.Value.ToString(), extraMU));
                    }

                    objs = new List<Int32>();
                    oid2Indexes.Add(tmp, objs);
                }

                objs.Add(lcv);
            }

            if (sbCmd.Length == 0)
            {
                return result;
            }

            // Gives _FillObjectProperties the tag count of each object position from that object's
            // own tag list.
            FillObjectPropertiesSiteComplex site = new FillObjectPropertiesSiteComplex(userPropertyTags);

            using (MySqlCommand mySqlCommand = new MySqlCommand(sbCmd.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
            {
                PrepareCommand(mySqlCommand);

                using (MySqlDataReader reader = mySqlCommand.ExecuteReader())
                {
                    do
                    {
                        Dictionary<Int32, Dictionary<Int32, List<Object>>> readResults = new Dictionary<Int32, Dictionary<Int32, List<Object>>>();
                        while (reader.Read())
                        {
                            Int32 objID = reader.GetInt32(0);
                            Int32 tagID = reader.GetInt32(1);
                            Object value = reader.GetValue(2); // this is done because GetValues is uslesss, and we cant 'guarantee' order.

                            Dictionary<int, List<object>> tagid2Values;
                            if (!readResults.TryGetValue(objID, out tagid2Values))
                            {
                                tagid2Values = new Dictionary<int, List<object>>();
                                readResults.Add(objID, tagid2Values);
                            }

                            List<object> values;
                            if (!tagid2Values.TryGetValue(tagID, out values))
                            {
                                values = new List<object>();
                                tagid2Values.Add(tagID, values);
                            }

                            values.Add(value);
                        }

                        foreach (KeyValuePair<Int32, Dictionary<Int32, List<Object>>> kvp1 in readResults)
                        {
                            foreach (KeyValuePair<Int32, List<Object>> kvp2 in kvp1.Value)
                            {
                                List<Int32> oids = oid2Indexes[kvp1.Key];
                                // Tag positions are looked up per object ID, because each object
                                // has its own tag list.
                                List<Int32> tags = tagid2Indexes[kvp1.Key][kvp2.Key];

                                _FillObjectProperties(oids, tags, kvp2.Key, site, kvp2.Value, ref result);
                            }
                        }
                    }
                    while (reader.NextResult());
                }
            }
            return result;
        }

        #endregion

        #region IDataLayerUtilities/ mapper functions

        /// <summary>
        /// Maps a property type, with its flags removed, to the table name that is placed in the
        /// FROM clause. ptString8 and ptUnicodeString share STRING_DATA. Any other type gives null,
        /// and the read methods skip such types without a statement.
        /// </summary>
        public static String TryMapPropertyTagTypeToProcedurePrefix(Int16 type)
        {
            switch (ApplicationServer.Converters.PropertyTag.TypeRemoveFlags(type))
            {
            case DS.ptBinary.ConstVal: { return "BLOB_DATA"; }
            case DS.ptOID.ConstVal: { return "RELATION_DATA"; }
            case DS.ptBoolean.ConstVal: { return "BOOL_DATA"; }
            case DS.ptString8.ConstVal: { return "STRING_DATA"; }
            case DS.ptUnicodeString.ConstVal: { return "STRING_DATA"; }
            case DS.ptI2.ConstVal: { return "SHORT_DATA"; }
            case DS.ptLong.ConstVal: { return "INT_DATA"; }
            case DS.ptI8.ConstVal: { return "INT64_DATA"; }
            case DS.ptR4.ConstVal: { return "FLOAT_DATA"; }
            case DS.ptDouble.ConstVal: { return "DOUBLE_DATA"; }
            case DS.ptTime.ConstVal: { return "FILETIME_DATA"; }
            case DS.ptCurrency.ConstVal: { return "CURRENCY_DATA"; }
            default:
                { // unknown does not have an associated type!  Can also be a error!
                    return null;
                }
            }
        }

        #endregion

        #endregion

        #region internal worker methods

        /// <summary>
        /// Seeds one lookup with every parent OID (0) and every referenced OID (-2), resolves all
        /// of them in one _ResolveOIDIDs call and returns the dictionary. It also shapes
        /// resultToAllcoate so that PropertyResultsArray[i][j] has one slot per OID in
        /// referenceOIDs[i][j]. resultToAllcoate and referenceOIDs must have at least
        /// parentOIDs.Length entries.
        /// </summary>
        private Dictionary<DS.OID, Int32> ResolveReferenceOIDs(DS.OID[] parentOIDs, DS.OID[][][] referenceOIDs, ApplicationServer.ObjectDataManagment.ObjectModificationResult2[] resultToAllcoate)
        {
            Dictionary<DS.OID, Int32> toFindOIDs = new Dictionary<DS.OID, int>(global::Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            for (Int32 lcv = 0; lcv < parentOIDs.Length; lcv += 1)
            {
                toFindOIDs[parentOIDs[lcv]] = 0;

                resultToAllcoate[lcv].PropertyResultsArray = new ApplicationServer.ObjectDataManagment.PropertyResult[referenceOIDs[lcv].Length][];
                for (Int32 lcv2 = 0; lcv2 < referenceOIDs[lcv].Length; lcv2 += 1)
                {
                    for (Int32 lcv3 = 0; lcv3 < referenceOIDs[lcv][lcv2].Length; lcv3 += 1)
                    {
                        // An OID that appears both as a parent and as a reference keeps the seed
                        // from whichever assignment ran last.
                        toFindOIDs[referenceOIDs[lcv][lcv2][lcv3]] = -2;
                    }
                    resultToAllcoate[lcv].PropertyResultsArray[lcv2] = new ApplicationServer.ObjectDataManagment.PropertyResult[referenceOIDs[lcv][lcv2].Length];
                }
            }

            _ResolveOIDIDs(toFindOIDs);

            return toFindOIDs;
        }
        #endregion
    }
}
