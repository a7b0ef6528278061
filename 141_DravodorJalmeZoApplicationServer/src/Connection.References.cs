/*
 * Reads object properties and edits reference lists stored in SQL Server tables, working on
 * integer object IDs resolved from OIDs before any query is built. GetObjectProperties batches one
 * SELECT per object and table type into a single command, reads every result set and copies the
 * values into the slots of each request that asked for that tag. AddObjectReferences and
 * RemoveObjectReferences resolve parent and reference OIDs together, then send INSERT or DELETE
 * statements against RELATION_DATA and report a result for each reference in arrays shaped like
 * the input. MoveObjectReferences adds the references to the destinations through
 * AddObjectReferences first, and deletes from a source only the references whose add did not fail.
 * Every command runs on _DatabaseConnection and _DatabaseTransaction and goes through
 * PrepareCommand before it executes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL
{
    internal partial class Connection : IConnection
	{
		//Obtaining property for specified objects.
		public  DS.ObjectProperty[][] GetObjectProperties(DS.OID[] objectOIDs, UserPropertyTag[][] userPropertyTags)
		{
            //Group OID IDs into sets of object OID IDs with a property tag we would like to load.
            Dictionary<int, List<int>> objectOIDIDsToRequestedIndexes = new Dictionary<int, List<int>>();
            // Maps object ID to tag integer to request slot positions. Because it is shared by
            // every request for the same object ID, it is used to tell whether a tag was already
            // queried for that object, so repeated requests add no duplicate SELECT terms.
            Dictionary<int, /*objectOIDID*/ Dictionary<int, /*propertyTag*/ List<int>>> objectOIDIDToPropertyToRequestedIndexes = new Dictionary<int, Dictionary<int, List<int>>>();
		    // Uses the OID comparer, so equal OIDs given at several positions collapse into one
		    // key and are resolved once.
		    Dictionary<DS.OID, int> objectOIDToObjectOIDID = new Dictionary<DS.OID, int>(Converters.OID.EqualityComparer.Instance);
		    for (int i = 0; i < objectOIDs.Length; ++i)
		    {
		        // -1 marks an OID that has not been resolved yet. Any entry still -1 after
		        // resolution is treated as an unknown object, and its result slot is left null.
		        objectOIDToObjectOIDID[objectOIDs[i]] = -1;
		    }
		    // Resolution must finish before the loop below, because every request is looked up
		    // here by its object ID.
		    _ResolveOIDIDs(objectOIDToObjectOIDID);

		    StringBuilder sbCommand = new StringBuilder();
		    // Runs parallel to objectOIDs: null for an unresolved object, an empty array when no
		    // tags were asked for, otherwise one slot per requested tag. A slot whose tag returns
		    // no rows keeps its default value.
		    DS.ObjectProperty[][] result = new DS.ObjectProperty[objectOIDs.Length][];
		    bool hasValueQueries = false;
            // 4 * 1024 * 1024 = 4,194,304 bytes. The same limit appears in the CASE expression of
            // the binary SELECT, so the server returns only values that fit inside the TEXTSIZE
            // set below.
            const int bigBinaryTextSizeThreshold = 4 * 1024 * 1024/*4Mb*/;
		    int newTextSize = bigBinaryTextSizeThreshold;
            // Builds the SQL text only. Nothing runs until every request has been turned into
            // SELECT statements.
            for (int iReqObj = 0; iReqObj < objectOIDs.Length; ++iReqObj)
            {
                int objectOIDID = objectOIDToObjectOIDID[objectOIDs[iReqObj]];
                if (objectOIDID == -1)
                {
                    continue;
                }

                // A null or empty tag list still gets a non-null empty array, so callers can tell
                // it apart from an unknown object, which stays null.
                if (userPropertyTags[iReqObj] == null || userPropertyTags[iReqObj].Length == 0)
                {
                    result[iReqObj] = new DS.ObjectProperty[0];
                    continue;
                }
                result[iReqObj] = new DS.ObjectProperty[userPropertyTags[iReqObj].Length];

                // Holds the positions in objectOIDs that share this object ID. It is created only
                // on the object's first request, further down, and every position is added to it.
                List<int> requestedIndexes;
                // Queries for an object ID cover the tags of all its requests, and a tag already
                // queried is not repeated. Each request position is recorded, and returned rows
                // fill the slots of every position that asked for that tag.
                bool isFirstRequestForObject = !objectOIDIDsToRequestedIndexes.TryGetValue(objectOIDID, out requestedIndexes);
                {
                    Dictionary<int, List<int>> objectOIDIDPropertyToRequestedIndexes;
                    if (!objectOIDIDToPropertyToRequestedIndexes.TryGetValue(objectOIDID, out objectOIDIDPropertyToRequestedIndexes))
                    {
                        objectOIDIDPropertyToRequestedIndexes = new Dictionary<int, List<int>>();
                        objectOIDIDToPropertyToRequestedIndexes.Add(objectOIDID, objectOIDIDPropertyToRequestedIndexes);
                    }

                    // One builder per effective table type. Each holds a comma-separated list of
                    // tag integers for the IN clause of that type's SELECT.
                    Dictionary<short, StringBuilder> sbPerTableType = new Dictionary<short, StringBuilder>();
                    for (int updex = 0; updex < userPropertyTags[iReqObj].Length; ++updex)
                    {
                        StringBuilder sbPropertyTagIDs;
                        // Starts as the tag's own type. It is replaced only for binary tags that
                        // the provider lists as large, so those are read from the blob table.
                        short actualTagType = userPropertyTags[iReqObj][updex].Tag.Type;
                        if (PropertyTag.TypeRemoveFlags(userPropertyTags[iReqObj][updex].Tag.Type) == PropertyTag.PT_BINARY &&
                            _Provider.IsInLargeBinaryPropertyTagSet(userPropertyTags[iReqObj][updex].Tag))
                        {
                            actualTagType = ptBigBinary;
                            if (PropertyTag.IsMUFlagSet(userPropertyTags[iReqObj][updex].Tag.Type))
                            {
                                // -32768 is the short value with only the high bit set. Carrying
                                // it over keeps the per-user filter test further down working for
                                // the remapped type.
                                actualTagType |= -32768;
                            }
                            if (PropertyTag.IsMVFlagSet(userPropertyTags[iReqObj][updex].Tag.Type))
                            {
                                // Carries the 0x1000 flag bit over to the remapped type, so
                                // multi-value and single-value large binaries fall into separate
                                // groups.
                                actualTagType |= 0x1000;
                            }
                        }
                        if (!sbPerTableType.TryGetValue(actualTagType, out sbPropertyTagIDs))
                        {
                            sbPropertyTagIDs = new StringBuilder();
                            sbPerTableType.Add(actualTagType, sbPropertyTagIDs);
                        }
                        // This integer form is what the TAGID column holds, and it is the key used
                        // when result rows are matched back to slots.
                        Int32 ptAsInt32 = PropertyTag.ToInt32(userPropertyTags[iReqObj][updex].Tag);

                        List<int> indexes;
                        // A tag already queried for this object ID, in this request or an earlier
                        // one, is only recorded again and not added to the IN list a second time.
                        if (!objectOIDIDPropertyToRequestedIndexes.TryGetValue(ptAsInt32, out indexes))
                        {
                            if (sbPropertyTagIDs.Length != 0) sbPropertyTagIDs.Append(",");
                            sbPropertyTagIDs.Append(ptAsInt32);
                            indexes = new List<int>();
                            objectOIDIDPropertyToRequestedIndexes.Add(ptAsInt32, indexes);
                        }
                        indexes.Add(updex);
                    }

                    // Emits at most one SELECT per table type for this object ID. Each one becomes
                    // its own result set in the reader.
                    foreach (var kvp in sbPerTableType)
                    {
                        string objectsColumn = "TDATA.VALUE";
                        // Reference columns store internal object IDs, so the sub-select turns
                        // each ID back into its OID before it reaches the caller.
                        if (kvp.Key == DS.ptOID.ConstVal || kvp.Key == DS.ptmvOID.ConstVal)
                        {
                            objectsColumn = "(SELECT OID FROM OBJECTS WITH(NOLOCK) WHERE ID = TDATA.VALUE) VALUE";
                        }
                        // The test uses the whole key, flags included, so only unflagged binary
                        // groups set hasValueQueries and use the size-capped column.
                        if (kvp.Key == PropertyTag.PT_BINARY || kvp.Key == ptBigBinary)
                        {
                            hasValueQueries = true;
                            // Values of 4,194,304 bytes or more come back as NULL instead of being
                            // sent.
                            objectsColumn = "(CASE WHEN DATALENGTH(TDATA.VALUE) < 1024 * 1024 * 4 THEN TDATA.VALUE ELSE NULL END) VALUE";
                        }
                        string table = string.Empty;
                        // The flags are removed before this comparison, so flagged large-binary
                        // groups are also read from the provider's blob table.
                        if (PropertyTag.TypeRemoveFlags(kvp.Key) == ptBigBinary)
                        {
                            table = _Provider.BlobTableName;
                        }
                        else
                        {
                            // Returns null for a type with no table. The group is then skipped,
                            // and the slots for its tags keep their default values.
                            table = TryMapPropertyTagTypeToProcedurePrefix(kvp.Key);
                        }
                        if (!string.IsNullOrEmpty(table) && kvp.Value.Length != 0)
                        {
                            string filterByUser = string.Empty;
                            // For a short key with the high bit set, the value is sign-extended to
                            // a negative int, so this AND is non-zero. Such rows are limited to
                            // the current user's ID.
                            if ((kvp.Key & -0x8000) != 0)
                            {
                                filterByUser = string.Format(" AND OBJECTS_USER_ID = {0}", _UserOIDID);
                            }
                            // Only integers and fixed column and table names are formatted into
                            // the text, and each statement ends with a newline so that several
                            // statements can form one batch.
                            sbCommand.AppendLine(string.Format(@"SELECT TDATA.OBJECTS_ID, TDATA.TAGID, {0} FROM {1} TDATA WITH(NOLOCK) WHERE TDATA.OBJECTS_ID IN ({2}) AND TDATA.TAGID IN ({3}) {4} ", new Object[] { objectsColumn, table, objectOIDID, kvp.Value.ToString(), filterByUser }));
                        }
                    }
                    // The first request for an object ID creates the list of its request
                    // positions, which the read loop uses to fill every request for that object.
                    if (isFirstRequestForObject)
                    {
                        requestedIndexes = new List<int>();
                        objectOIDIDsToRequestedIndexes.Add(objectOIDID, requestedIndexes);
                    }
                }
                requestedIndexes.Add(iReqObj);

            }

            if (hasValueQueries)
            {
                // Prepended as the first statement of the batch, so it applies to all the SELECTs
                // after it in the same command.
                sbCommand.Insert(0, string.Format(CultureInfo.InvariantCulture, "SET TEXTSIZE {0}{1}", newTextSize, Environment.NewLine));
            }

            // No SELECT was built, for example when every OID is unknown or every tag list is
            // empty, so no command is sent.
            if (sbCommand.Length == 0)
            {
                return result;
            }

            // Built once from the full request set and passed to every fill call below.
            var siteComplex = new FillObjectPropertiesSiteComplex(userPropertyTags);
            using (SqlCommand cmd = new SqlCommand(sbCommand.ToString(), this._DatabaseConnection, this._DatabaseTransaction))
            {
                PrepareCommand(cmd);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    // Each SELECT in the batch gives its own result set. Values are grouped per
                    // object ID and tag inside one set, so multi-value rows arrive at the fill
                    // call as a single list.
                    do
                    {
                        Dictionary<int, Dictionary<int, List<object>>> objectOIDIDToPropertyIDToValues = new Dictionary<int, Dictionary<int, List<object>>>();
                        while (reader.Read())
                        {
                            // Columns follow the SELECT order: object ID, tag integer, then the
                            // value.
                            int objectID = reader.GetInt32(0);
                            int tagID = reader.GetInt32(1);
                            object value = reader.GetValue(2);
                            Dictionary<int, List<object>> propertyIDToValues;
                            if (!objectOIDIDToPropertyIDToValues.TryGetValue(objectID, out propertyIDToValues))
                            {
                                propertyIDToValues = new Dictionary<int, List<object>>();
                                objectOIDIDToPropertyIDToValues.Add(objectID, propertyIDToValues);
                            }
                            List<object> values;
                            if (!propertyIDToValues.TryGetValue(tagID, out values))
                            {
                                values = new List<object>();
                                propertyIDToValues.Add(tagID, values);
                            }
                            values.Add(value);
                        }
                        foreach (KeyValuePair<int, Dictionary<int, List<object>>> kvpObjectOIDToProperties in objectOIDIDToPropertyIDToValues)
                        {
                            foreach (KeyValuePair<int, List<object>> kvpPropertyToValue in kvpObjectOIDToProperties.Value)
                            {
                                // The same object ID can appear at several request positions. Each
                                // one is filled on its own, using the slots of its own tag list.
                                foreach (int iReq in objectOIDIDsToRequestedIndexes[kvpObjectOIDToProperties.Key])
                                {
                                    List<int> requestedIndexes = new List<int>();
                                    // Finds every slot in this request that asked for the tag. For
                                    // example, with tags [A, B, A] and rows for A, slots 0 and 2
                                    // are both filled.
                                    for (int slot = 0; slot < userPropertyTags[iReq].Length; ++slot)
                                    {
                                        if (PropertyTag.ToInt32(userPropertyTags[iReq][slot].Tag) == kvpPropertyToValue.Key)
                                        {
                                            requestedIndexes.Add(slot);
                                        }
                                    }
                                    if (requestedIndexes.Count != 0)
                                    {
                                        // Passes just this request position and its matching
                                        // slots. The result array is passed by ref, so the callee
                                        // can write into it.
                                        _FillObjectProperties(new List<int> { iReq }, requestedIndexes, kvpPropertyToValue.Key, siteComplex, kvpPropertyToValue.Value, ref result);
                                    }
                                }
                            }
                        }
                    } while (reader.NextResult());
                }
            }

		    return result;
		}

		/// <summary>
		/// Allocates properties for filling them out by client in complete solution. Ensures that result array is not null.
		/// </summary>
		private  void AllocateProperties(ref DS.ObjectProperty[] properties, UserPropertyTag[] tags)
		{
			// Allocates only when properties is null, so an array that already exists is left as
			// it is. Each new slot gets the Id of the tag at the same position, so tags must have
			// at least as many entries as the array.
			if (properties == null)
			{
				properties = new DS.ObjectProperty[tags.Length];
				for (int i = 0; i < properties.Length; ++i)
				{
					properties[i].PropertyTag.Id = tags[i].Tag.Id;
				}
			}
		}

		//Binary data-type will be mapped to BLOB_DATA table.
		public string TryMapPropertyTagTypeToProcedurePrefix(short type)
		{
			// Flags are removed first, so flagged and unflagged forms of a type map to the same
			// table name.
			short flaglessType = PropertyTag.TypeRemoveFlags(type);
			switch (flaglessType)
			{
				case PropertyTag.PT_BINARY:
					return "BLOB_DATA";
				case DS.ptOID.ConstVal:
					return "RELATION_DATA";
				case PropertyTag.PT_BOOLEAN:
					return "BOOL_DATA";
				case PropertyTag.PT_UNICODE:
				// Unicode and 8-bit strings share one table and are told apart only by their tag.
				case PropertyTag.PT_STRING8:
					return "STRING_DATA";
				case PropertyTag.PT_SHORT:
					return "SHORT_DATA";
				case PropertyTag.PT_LONG:
					return "INT_DATA";
				case PropertyTag.PT_I8:
					return "INT64_DATA";
				case PropertyTag.PT_R4:
					return "FLOAT_DATA";
				case PropertyTag.PT_DOUBLE:
					return "DOUBLE_DATA";
				case PropertyTag.PT_SYSTIME:
					return "FILETIME_DATA";
				case PropertyTag.PT_CURRENCY:
					return "CURRENCY_DATA";
				default:
					// Returns null for any other type, including the large-binary type, which
					// callers map to the blob table separately.
					return null;
			}
		}


        /// <summary>
        /// Parents are seeded with 0 and references with -2 before resolution. Callers treat any
        /// value still negative after resolution as not found. The method also allocates each
        /// parent's PropertyResultsArray as [property][reference], so results can later be written
        /// by position.
        /// </summary>
        private Dictionary<DS.OID, int> ResolveReferenceOIDs(DS.OID[] parentOIDs, DS.OID[][][] referenceOIDs, ObjectModificationResult2[] resultToAllcoate)
        {
            Dictionary<DS.OID, int> oidToID = new Dictionary<DS.OID, int>(Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < parentOIDs.Length; ++i)
            {
                // If the same OID is both a parent and a reference, the later assignment only
                // changes the seed value. Resolution decides the final ID either way.
                oidToID[parentOIDs[i]] = 0;
                resultToAllcoate[i].PropertyResultsArray = new PropertyResult[referenceOIDs[i].Length][];
                for (int j = 0; j < referenceOIDs[i].Length; ++j)
                {
                    for (int k = 0; k < referenceOIDs[i][j].Length; ++k)
                    {
                        oidToID[referenceOIDs[i][j][k]] = -2;
                    }
                    // The result array has the same shape as the reference list, so index (i, j,
                    // k) always names one input reference.
                    resultToAllcoate[i].PropertyResultsArray[j] = new PropertyResult[referenceOIDs[i][j].Length];
                }
            }
            _ResolveOIDIDs(oidToID);
            return oidToID;
        }

        public ObjectModificationResult2[] AddObjectReferences(DS.OID[] objectOIDs, DS.TPropertyTag[][] containerPropertyTags, DS.OID[][][] objectOIDsToAdd)
        {
            ObjectModificationResult2[] result = new ObjectModificationResult2[objectOIDs.Length];
            // The returned map covers both the parents and every reference OID, so later lookups
            // by OID always find a key.
            Dictionary<DS.OID, int> objectOIDToID = ResolveReferenceOIDs(objectOIDs, objectOIDsToAdd, result);

		    //Index 1
		    //Indexes to each requested property.
		    StringBuilder sbObjectTagsToPresentCheckQueries = new StringBuilder();
		    // Indexes all requested references as object ID, tag integer, reference ID and then
		    // ReferenceInfo. Input repeats of the same triple share one ReferenceInfo, so they get
		    // one result and at most one INSERT.
		    Dictionary<int/*Object OID ID */, Dictionary<int /*Property tag */, Dictionary<int /*Referenced Object OID id*/, ReferenceInfo>>>
		        objectOIDIDToPropertyToRefOIDIDToResultIndexes = new Dictionary<int, Dictionary<int, Dictionary<int, ReferenceInfo>>>();
		    for (int i = 0; i < objectOIDs.Length; ++i)
		    {
		        int objectOIDID = objectOIDToID[objectOIDs[i]];
		        // An unknown parent is reported as NotExist. Its property results keep their
		        // default values and its references are not checked.
		        if (objectOIDID < 0)
		        {
		            result[i].ObjectResult = ObjectResult.NotExist;
                    continue;
		        }

		        //Index 2
		        Dictionary < int /*Property tag */, Dictionary<int /*Referenced Object OID id*/, ReferenceInfo>> propertyToRefOIDIDToResultIndexes;
		        if (!objectOIDIDToPropertyToRefOIDIDToResultIndexes.TryGetValue(objectOIDID, out propertyToRefOIDIDToResultIndexes))
		        {
		            propertyToRefOIDIDToResultIndexes =
		                new Dictionary<int, Dictionary<int, ReferenceInfo>>();
		            objectOIDIDToPropertyToRefOIDIDToResultIndexes.Add(objectOIDID, propertyToRefOIDIDToResultIndexes);
		        }

                DS.OID[][] collValueOIDs = objectOIDsToAdd[i];
                DS.TPropertyTag[] propsTypes = containerPropertyTags[i];
                for (int j = 0; j < collValueOIDs.Length; ++j)
                {
                    int propTag = PropertyTag.ToInt32(propsTypes[j]);
                    DS.OID[] refOIDs = collValueOIDs[j];

                    //Index 3
                    Dictionary<int /*Referenced Object OID id*/, ReferenceInfo> refOIDIDToResultIndexes;
                    if (!propertyToRefOIDIDToResultIndexes.TryGetValue(propTag, out refOIDIDToResultIndexes))
                    {
                        refOIDIDToResultIndexes =
                            new Dictionary<int, ReferenceInfo>();
                        propertyToRefOIDIDToResultIndexes.Add(propTag, refOIDIDToResultIndexes);
                    }
                    for (int k = 0; k < refOIDs.Length; ++k)
                    {
                        int refOIDID = objectOIDToID[refOIDs[k]];
                        // An unknown reference is reported as ObjectNotExist right away and is
                        // never indexed, so it gets no INSERT.
                        if (refOIDID < 0)
                        {
                            result[i].PropertyResultsArray[j][k] = PropertyResult.ObjectNotExist;
                            continue;
                        }

                        //Index 4
                        ReferenceInfo refInfo;
                        if (!refOIDIDToResultIndexes.TryGetValue(refOIDID, out refInfo))
                        {
                            refInfo = new ReferenceInfo();
                            refOIDIDToResultIndexes.Add(refOIDID, refInfo);
                        }

                        // Records every input position of this triple, so the shared result can be
                        // copied back to all of them.
                        refInfo.Indexes.Add(new ThreeDimensionIndex(i, j, k));

                        // The full type with its flags is compared, so only exact single-object
                        // and multi-object reference types are accepted. Any other type makes the
                        // reference InvalidArgument.
                        switch (propsTypes[j].Type)
                        {
                            //Object
                            case DS.ptOID.ConstVal:
                                // A single-object property accepts a list of exactly one
                                // reference. With 2 references, both are rejected as InvalidArgument.
                                refInfo.Result = refOIDs.Length == 1 ? PropertyResult.NoError : PropertyResult.InvalidArgument;
                                break;

                            //MO
                            case DS.ptmvOID.ConstVal:
                                // A multi-object property accepts any number of references.
                                refInfo.Result = PropertyResult.NoError;
                                break;

                            default:
                                refInfo.Result = PropertyResult.InvalidArgument;
                                break;
                        }
                    }
                }

                //This doesn't cause SQL Injection ONLY IF all parameters are integers.
                sbObjectTagsToPresentCheckQueries.AppendFormat("SELECT OBJECTS_ID, TAGID, VALUE FROM RELATION_DATA WITH(NOLOCK) WHERE OBJECTS_ID = {0} AND TAGID IN ({1});", objectOIDID, _TagsToString(propsTypes));
                // Each parent adds one statement covering all of its tags, so one batch checks
                // every parent at once.
                sbObjectTagsToPresentCheckQueries.AppendLine();
            }

            // Any stored row that matches an indexed triple replaces that triple's result with
            // AlreadyExist, including a result set to InvalidArgument above.
            if (sbObjectTagsToPresentCheckQueries.Length != 0)
            {
                using (SqlCommand command = new SqlCommand(sbObjectTagsToPresentCheckQueries.ToString(), _DatabaseConnection, _DatabaseTransaction))
                {
                    PrepareCommand(command);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        do
                        {
                            while (reader.Read())
                            {
                                // The SELECT returns object ID, tag and referenced ID, which are
                                // the three keys of the index built above.
                                int objectOIDID = reader.GetInt32(0);
                                int propertyTag = reader.GetInt32(1);
                                int childOIDID = reader.GetInt32(2);
                                Dictionary<int, Dictionary<int, ReferenceInfo>> propertyToRefOIDIDToResultIndexes;
                                if (objectOIDIDToPropertyToRefOIDIDToResultIndexes.TryGetValue(objectOIDID, out propertyToRefOIDIDToResultIndexes))
                                {
                                    Dictionary<int, ReferenceInfo> refOIDIDToResultIndexes;
                                    if (propertyToRefOIDIDToResultIndexes.TryGetValue(propertyTag, out refOIDIDToResultIndexes))
                                    {
                                        ReferenceInfo refInfo;
                                        if (refOIDIDToResultIndexes.TryGetValue(childOIDID, out refInfo))
                                        {
                                            // A reference that is already stored is marked
                                            // AlreadyExist and therefore gets no
                                            // INSERT below.
                                            refInfo.Result = PropertyResult.AlreadyExist;
                                        }
                                    }
                                }
                            }
                        } while (reader.NextResult());
                    }
                }
            }

            //Id 3
            Dictionary<int /*Object OID ID*/, Dictionary<int /*Property tag*/, HashSet<int/*Reference OID ID*/>>> objectOIDIDToProperyToRefOIDIDs =
                new Dictionary<int, Dictionary<int, HashSet<int>>>();
            // The builder is reused, now for the INSERT statements.
            sbObjectTagsToPresentCheckQueries = new StringBuilder();
            // Walks the input again in its original order. It copies each final result to every
            // position recorded for the triple, and collects an INSERT for each distinct NoError
            // triple.
            for (int i = 0; i < objectOIDs.Length; ++i)
            {
                int objectOIDID = objectOIDToID[objectOIDs[i]];
                if (objectOIDID >= 0)
                {
                    //Id 2
                    Dictionary<int, Dictionary<int, ReferenceInfo>> propertyToRefOIDIDToResultIndexes;
                    if (objectOIDIDToPropertyToRefOIDIDToResultIndexes.TryGetValue(objectOIDID, out propertyToRefOIDIDToResultIndexes))
                    {
                        DS.OID[][] collValueOIDs = objectOIDsToAdd[i];
                        DS.TPropertyTag[] propsTypes = containerPropertyTags[i];
                        for (int j = 0; j < collValueOIDs.Length; ++j)
                        {
                            int propTag = PropertyTag.ToInt32(propsTypes[j]);
                            DS.OID[] refOIDs = collValueOIDs[j];

                            //Id 3
                            Dictionary<int, ReferenceInfo> refOIDIDToResultIndexes;
                            if (propertyToRefOIDIDToResultIndexes.TryGetValue(propTag, out refOIDIDToResultIndexes))
                            {
                                for (int k = 0; k < refOIDs.Length; ++k)
                                {
                                    int refOIDID = objectOIDToID[refOIDs[k]];
                                    ReferenceInfo refInfo;
                                    if (refOIDID >= 0 && refOIDIDToResultIndexes.TryGetValue(refOIDID, out refInfo))
                                    {
                                        foreach (ThreeDimensionIndex index in refInfo.Indexes)
                                        {
                                            // A repeated triple is reached once per occurrence, so
                                            // this writes the same values again. That does no
                                            // harm, because the result is shared.
                                            result[index.X].PropertyResultsArray[index.Y][index.Z] = refInfo.Result;
                                        }

                                        if (refInfo.Result == PropertyResult.NoError)
                                        {
                                            Dictionary<int /*Reference OID ID*/, HashSet<int>> refOIDIDSet;
                                            if (!objectOIDIDToProperyToRefOIDIDs.TryGetValue(objectOIDID, out refOIDIDSet))
                                            {
                                                refOIDIDSet = new Dictionary<int, HashSet<int>>();
                                                objectOIDIDToProperyToRefOIDIDs.Add(objectOIDID, refOIDIDSet);
                                            }

                                            HashSet<int> refOIDIDHS;
                                            if (!refOIDIDSet.TryGetValue(propTag, out refOIDIDHS))
                                            {
                                                refOIDIDHS = new HashSet<int>();
                                                refOIDIDSet.Add(propTag, refOIDIDHS);
                                            }

                                            // The HashSet makes sure a triple that appears several
                                            // times in the input is inserted only once.
                                            if (!refOIDIDHS.Contains(refOIDID))
                                            {
                                                refOIDIDHS.Add(refOIDID);
                                                sbObjectTagsToPresentCheckQueries.AppendFormat("INSERT INTO RELATION_DATA(OBJECTS_ID, TAGID, VALUE) VALUES({0}, {1}, {2});", objectOIDID, propTag, refOIDID);
                                                sbObjectTagsToPresentCheckQueries.AppendLine();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
		   
            // All INSERTs go to the server as one batch inside the current transaction.
            if (sbObjectTagsToPresentCheckQueries.Length != 0)
            {
                using (SqlCommand command = new SqlCommand(sbObjectTagsToPresentCheckQueries.ToString(), _DatabaseConnection, _DatabaseTransaction))
                {
                    PrepareCommand(command);
                    command.ExecuteNonQuery();
                }
            }

			return result;
        }

        public ObjectModificationResult2[] RemoveObjectReferences(DS.OID[] objectOIDs, DS.TPropertyTag[][] containerPropertyTags, DS.OID[][][] objectOIDsToRemove)
        {
            // Results have the same shape as objectOIDsToRemove and are allocated by
            // ResolveReferenceOIDs.
            ObjectModificationResult2[] result = new ObjectModificationResult2[objectOIDs.Length];
            Dictionary<DS.OID, int> objectOIDToID = ResolveReferenceOIDs(objectOIDs, objectOIDsToRemove, result);

            StringBuilder sbRemoveQueries = new StringBuilder();
            for (int iObj = 0; iObj < objectOIDs.Length; ++iObj)
            {
                int objectOIDID = objectOIDToID[objectOIDs[iObj]];
                // An unknown parent is reported as NotExist and none of its references are
                // touched.
                if (objectOIDID < 0)
                {
                    result[iObj].ObjectResult = ObjectResult.NotExist;
                    continue;
                }

                DS.TPropertyTag[] containerPTags = containerPropertyTags[iObj];
                DS.OID[][] containedOIDs = objectOIDsToRemove[iObj];
                for (int iColl = 0; iColl < containedOIDs.Length; ++iColl)
                {
                    int containerIntTag = PropertyTag.ToInt32(containerPTags[iColl]);
                    DS.OID[] oidsToRemove = containedOIDs[iColl];
                    for (int iRemove = 0; iRemove < oidsToRemove.Length; ++iRemove)
                    {
                        int refOIDID = objectOIDToID[oidsToRemove[iRemove]];
                        if (refOIDID < 0)
                        {
                            result[iObj].PropertyResultsArray[iColl][iRemove] = PropertyResult.ObjectNotExist;
                            continue;
                        }
                        // Any resolved reference is reported as NoError. The DELETE does not check
                        // whether the row existed, so removing a reference that is not stored also
                        // gives NoError.
                        result[iObj].PropertyResultsArray[iColl][iRemove] = PropertyResult.NoError;
                        sbRemoveQueries.AppendFormat("DELETE FROM RELATION_DATA WHERE OBJECTS_ID = {0} AND TAGID = {1} AND VALUE = {2};",
                            objectOIDID, containerIntTag, refOIDID
                        );
                        sbRemoveQueries.AppendLine();
                        if (iColl % 100 == 0 && sbRemoveQueries.Length != 0)
                        {
                            using (SqlCommand command = new SqlCommand(sbRemoveQueries.ToString(), _DatabaseConnection, _DatabaseTransaction))
                            {
                                PrepareCommand(command);
                                command.ExecuteNonQuery();
                            }
                            // Clearing the builder after sending stops the same DELETEs from being
                            // sent again in the final batch.
                            sbRemoveQueries.Length = 0;
                        }
                    }
                }
            }

            // Sends whatever statements remain after the last early send.
            if (sbRemoveQueries.Length != 0)
            {
                using (SqlCommand command = new SqlCommand(sbRemoveQueries.ToString(), _DatabaseConnection, _DatabaseTransaction))
                {
                    PrepareCommand(command);
                    command.ExecuteNonQuery();
                }
            }
			
			return result;
        }

        /// <summary>
        /// Applies one tag list and one set of reference lists to every object. The built jagged
        /// arrays all point to the same inner arrays, and these are only read.
        /// </summary>
        public ObjectModificationResult2[] RemoveObjectReferences(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, DS.OID[][] objectOIDsToRemove)
        {
            DS.OID[][][] objectOIDsToRemoveArr = new DS.OID[objectOIDs.Length][][];
            DS.TPropertyTag[][] containerPTagsArr = new DS.TPropertyTag[objectOIDs.Length][];
            for (int i = 0; i < containerPTagsArr.Length; ++i)
            {
                objectOIDsToRemoveArr[i] = objectOIDsToRemove;
                containerPTagsArr[i] = containerPropertyTags;
            }
            return RemoveObjectReferences(objectOIDs, containerPTagsArr, objectOIDsToRemoveArr);
        }


        public ObjectModificationResult[] MoveObjectReferences(DS.OID[] sourceParentObjects, DS.TPropertyTag[] sourceContainerTags, DS.OID[] destinationParentObjects, DS.TPropertyTag[] destinationContainerTags, DS.OID[][] objectsToMoveArray)
        {
            ObjectModificationResult[] result = new ObjectModificationResult[sourceParentObjects.Length];
            // Puts the move lists, the source parents and the destination parents into one array,
            // so all OIDs are resolved in a single call. The two parent arrays take the last two
            // positions.
            DS.OID[][] allOIDs = new DS.OID[objectsToMoveArray.Length + 2][];
		    for (int i = 0; i < objectsToMoveArray.Length; ++i)
			{
				allOIDs[i] = objectsToMoveArray[i];
			}
            allOIDs[allOIDs.Length - 2] = sourceParentObjects;
            allOIDs[allOIDs.Length - 1] = destinationParentObjects;
            Dictionary<DS.OID, int> oidToID = ResolveOIDs(allOIDs);

		    StringBuilder sb = new StringBuilder();
		    // Holds, per source position, the set of reference IDs to delete from the source. It
		    // stays null when none of the references resolved or the entry was skipped.
		    Dictionary<int, object>[] sourceOIDIDsToRemove = new Dictionary<int, object>[sourceParentObjects.Length];
		    //TSkip 2
		    Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> refOIDsWithTagToPresents = new Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>>(Converters.OID.EqualityComparer.Instance);
		    for (int i = 0; i < sourceParentObjects.Length; ++i)
		    {
                result[i] = new ObjectModificationResult();
                // Each entry starts as NoError and is only changed when the source or
                // destination parent does not exist.
                result[i].ObjectResult = ObjectResult.NoError;
                //TSkip 3
                int oidID = oidToID[sourceParentObjects[i]];
                int destinationOIDID = oidToID[destinationParentObjects[i]];
                // If either parent is unknown, the entry is reported as NotExist and
                // PropertyResults is left unallocated.
                if (oidID < 0 ||
                    destinationOIDID < 0)
                {
                    result[i].ObjectResult = ObjectResult.NotExist;
                    continue;
                }

                int tag = Converters.PropertyTag.ToInt32(sourceContainerTags[i]);
                //TBackTag
                Converters.PropertyTag.ToInt32(destinationContainerTags[i]);
                DS.OID[] currOIDClaims = objectsToMoveArray[i];
                Dictionary<int, object> oidIDsInSourceToReRemove = new Dictionary<int, object>();
                // Only positions whose object is unknown, or whose add fails later, are written
                // explicitly. The others keep the array's default value.
                result[i].PropertyResults = new PropertyResult[currOIDClaims.Length];
                for (int j = 0; j < currOIDClaims.Length; ++j)
                {
                    int refOIDID = oidToID[currOIDClaims[j]];
                    if (refOIDID < 0)
                    {
                        result[i].PropertyResults[j] = PropertyResult.ObjectNotExist;
                        continue;
                    }
                    // A reference listed twice in one move is handled once, so the destination and
                    // the delete set each hold it a single time.
                    if (!oidIDsInSourceToReRemove.ContainsKey(refOIDID))//TSkip 5
                    {
                        //TSkip 6
                        oidIDsInSourceToReRemove[refOIDID] = null;

                        Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>> refGroup;
                        if (!refOIDsWithTagToPresents.TryGetValue(destinationParentObjects[i], out refGroup))
                        {
                            refGroup = new Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>(Converters.PropertyTag.EqualityComparer.Instance);
                            refOIDsWithTagToPresents.Add(destinationParentObjects[i], refGroup);
                        }

                        Dictionary<DS.OID, object> refOIDs;
                        if (!refGroup.TryGetValue(destinationContainerTags[i], out refOIDs))
                        {
                            refOIDs = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
                            refGroup.Add(destinationContainerTags[i], refOIDs);
                        }
                        // Keyed by OID rather than ID, using the OID comparer, because the
                        // destination lists passed to AddObjectReferences are OID arrays.
                        refOIDs[objectsToMoveArray[i][j]] = null;
                    }
                }

                if (oidIDsInSourceToReRemove.Count != 0)
                {
                    sourceOIDIDsToRemove[i] = oidIDsInSourceToReRemove;
                }
            }

            List<DS.OID> refDestinationOidsToAdd = new List<DS.OID>();
            List<DS.TPropertyTag[]> refDestinationToPropsToAdd = new List<DS.TPropertyTag[]>();
            List<DS.OID[][]> refOidsAccosicatedWitDestTagsToAdd = new List<DS.OID[][]>();
            // Flattens the nested map into three parallel lists: each destination once, its tags,
            // and for each tag the array of OIDs to add. These lists are the input that
            // AddObjectReferences expects.
            foreach (KeyValuePair<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> kvp in refOIDsWithTagToPresents)
            {
                refDestinationOidsToAdd.Add(kvp.Key);
                //TSkip 7
                List<DS.TPropertyTag> propTags = new List<DS.TPropertyTag>();
                //TSkip 8
                List<DS.OID[]> refOidsAssociatedWithDestTag = new List<DS.OID[]>();
                foreach (KeyValuePair<DS.TPropertyTag, Dictionary<DS.OID, object>> kvp2 in kvp.Value)
                {
                    propTags.Add(kvp2.Key);
                    refOidsAssociatedWithDestTag.Add(Sets.GetKeyArray(kvp2.Value));
                }
                refDestinationToPropsToAdd.Add(propTags.ToArray());
                refOidsAccosicatedWitDestTagsToAdd.Add(refOidsAssociatedWithDestTag.ToArray());
            }
            if (refDestinationOidsToAdd.Count != 0)
            {
                // The add goes through the normal add path. References that are already stored
                // come back as AlreadyExist and still count as moved.
                ObjectModificationResult2[] addResults = AddObjectReferences(refDestinationOidsToAdd.ToArray(), refDestinationToPropsToAdd.ToArray(), refOidsAccosicatedWitDestTagsToAdd.ToArray());
                for (int d = 0; d < addResults.Length; ++d)
                {
                    DS.TPropertyTag[] addedTags = refDestinationToPropsToAdd[d];
                    for (int t = 0; t < addedTags.Length; ++t)
                    {
                        // Reads the same arrays that were passed to the add, so index r here
                        // matches index r of the add result.
                        DS.OID[] addedOIDs = refOidsAccosicatedWitDestTagsToAdd[d][t];
                        for (int r = 0; r < addedOIDs.Length; ++r)
                        {
                            PropertyResult addResult = addResults[d].PropertyResultsArray[t][r];
                            // A rejected reference keeps its add result as the value, so its
                            // source reference is not deleted.
                            if (addResult != PropertyResult.NoError && addResult != PropertyResult.AlreadyExist)
                            {
                                // Stores the failure as a boxed PropertyResult. The map itself is
                                // not being enumerated at this point, so setting the value is
                                // allowed.
                                refOIDsWithTagToPresents[refDestinationOidsToAdd[d]][addedTags[t]][addedOIDs[r]] = addResult;
                            }
                        }
                    }
                }
            }
            // Turns each failed add into the result of the matching moved object and drops it from
            // the delete set. If several sources move the same object to the same destination and
            // tag, one failure affects all of them.
            for (int i = 0; i < sourceParentObjects.Length; ++i)
            {
                Dictionary<int, object> oidIDsInSourceToReRemove = sourceOIDIDsToRemove[i];
                if (oidIDsInSourceToReRemove == null)
                {
                    continue;
                }
                // This lookup always finds its entry, because a non-null delete set means at least
                // one OID was registered under this destination and tag.
                Dictionary<DS.OID, object> destinationRefs = refOIDsWithTagToPresents[destinationParentObjects[i]][destinationContainerTags[i]];
                for (int j = 0; j < objectsToMoveArray[i].Length; ++j)
                {
                    object addFailure;
                    if (destinationRefs.TryGetValue(objectsToMoveArray[i][j], out addFailure) && addFailure != null)
                    {
                        result[i].PropertyResults[j] = (PropertyResult)addFailure;
                        oidIDsInSourceToReRemove.Remove(oidToID[objectsToMoveArray[i][j]]);
                    }
                }
                if (oidIDsInSourceToReRemove.Count != 0)
                {
                    int oidID = oidToID[sourceParentObjects[i]];
                    int tag = Converters.PropertyTag.ToInt32(sourceContainerTags[i]);
                    // All remaining references of one source go into a single DELETE with an IN
                    // list of integer IDs.
                    string deleteSet = _IntsToString(Sets.GetKeyArray(oidIDsInSourceToReRemove));
                    //This doesn't cause SQL Injection ONLY IF all parameters are integers.
                    sb.AppendFormat("DELETE FROM RELATION_DATA WHERE OBJECTS_ID = {0} AND TAGID = {1} AND VALUE IN ({2});", oidID, tag, deleteSet);
                    sb.AppendLine();
                }
            }
            // Deletes run only after the adds have finished, so a reference is never removed from
            // its source before it is present at the destination.
            if (sb.Length != 0)
            {
                using (SqlCommand command = new SqlCommand(sb.ToString(), _DatabaseConnection, _DatabaseTransaction))
                {
                    PrepareCommand(command);
                    command.ExecuteNonQuery();
                }
            }

            return result;
        }
    

	    private SqlDataReader _PrepareReaderForCollectObjects(int[] objectOIDIDs, DS.TPropertyTag[] containerTags, bool collectParent, bool inculdeTags)
		{
            using (SqlCommand command = new SqlCommand(string.Empty, _DatabaseConnection, _DatabaseTransaction))
		    {

		        if (containerTags == null)
		        {
                    // Without container tags the query is not filtered by tag, and no @strTags
                    // parameter is added.
                    command.CommandText = collectParent ? string.Format(GetParentObjectsQueryTemplate, GetParentObjectsHeader) : string.Format(GetChildObjectsQueryTemplate, GetChildObjectsHeader);
		        }
		        else
		        {
		            if (inculdeTags)
		            {
		                command.CommandText = collectParent ? string.Format(GetParentObjectsByIncludeTagsQueryTemplate, GetParentObjectsHeader) : string.Format(GetChildObjectsByIncludeTagsQueryTemplate, GetChildObjectsHeader);
		            }
		            else
		            {
		                command.CommandText = collectParent ? string.Format(GetParentObjectsByExcludeTagsQueryTemplate, GetParentObjectsHeader) : string.Format(GetChildObjectsByExcludeTagsQueryTemplate, GetChildObjectsHeader);
		            }
                    // The parameter is added only on the paths whose templates filter by tag.
                    AddTagsParameter(command, "@strTags", containerTags);
                }
                // The replacement happens after the template has been formatted. Because it is
                // plain text substitution, objectOIDIDs must be integers, which the int[] type
                // guarantees.
                command.CommandText = command.CommandText.Replace("@strOIDs", _IntsToString(objectOIDIDs));

                PrepareCommand(command);
                // Disposing the command when the using block ends does not close the reader it
                // returned, so the reader stays usable by the caller.
                return command.ExecuteReader();
		    }
		}
    }
}
