/*
 * Writes batches of typed property values for a set of objects into MySQL tables, and can first
 * create object rows that do not exist yet. The main method works in fixed phases. It checks and
 * indexes the input OIDs, then resolves object OIDs and referenced OIDs to database IDs through
 * _ResolveOIDIDs, and inserts missing objects when asked. It then reads the rows that already hold
 * each property and builds one multi-statement command of INSERT, UPDATE and DELETE statements,
 * which it runs once. All three commands use _DatabaseConnection and _DatabaseTransaction and go
 * through PrepareCommand before running. Per-object and per-property outcomes are returned in an
 * array parallel to the input OIDs.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;
using DS;
using FDP = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using FOM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL
{
    internal partial class Connection : FDP.IConnection
    {
        /// <summary>
        /// Returns one ObjectModificationResult per entry of objectOIDs, in the same order.
        /// userPropertiesArray may be null, in which case only object lookup or creation happens.
        /// Otherwise it is indexed in step with objectOIDs, so it needs at least objectOIDs.Length
        /// entries and each entry must be a non-null array. Property result [i][j] belongs to
        /// userPropertiesArray[i][j]. Bad input throws ArgumentException while statements are being
        /// built. By then the object INSERT may already have run on the current transaction.
        /// </summary>
        private FOM.ObjectModificationResult[] _WriteObjectProperties(
            DS.OID[] objectOIDs,
            FOM.UserProperty[][] userPropertiesArray,
            Boolean createObjectIfNotExist)
        {
            // Elements are written in place through their index, with ObjectResult and
            // PropertyResults assigned by the branches below. An entry that no branch touches
            // keeps the contents it started with.
            FOM.ObjectModificationResult[] result = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[objectOIDs.Length];

            // Collects every OID that must be mapped to a database ID before the write phase: the
            // UserOID of each property, plus every OID stored as a value in ptOID and ptmvOID
            // properties. The stored numbers are placeholders until _ResolveOIDIDs rewrites them.
            // After that, the write phase treats a negative value as an OID that could not be
            // resolved and throws.
            Dictionary<DS.OID, Int32> userOIDs = new Dictionary<DS.OID, int>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            // Maps each target object OID to its database ID and starts at -1 for every object.
            // After resolution and optional creation, the write pass skips any object whose ID is
            // still negative.
            Dictionary<DS.OID, Int32> objectOIDsToID = new Dictionary<DS.OID, int>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            // Position of each OID inside objectOIDs. The loops below enumerate dictionaries
            // rather than the input array, so they use this map to write each outcome into the
            // right slot of result.
            Dictionary<DS.OID, Int32> indexByOID = new Dictionary<DS.OID, int>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            // First pass: indexes the objects, rejects duplicates and gathers every OID the
            // properties refer to. This lets each kind of lookup be resolved in one call instead
            // of once per property.
            for (Int32 i = 0; i < objectOIDs.Length; i++)
            {
                // A duplicate would collapse two input positions into one dictionary key, leaving
                // one result slot unwritten. The whole call is therefore refused before the
                // database is touched.
                if (indexByOID.ContainsKey(objectOIDs[i]))
                {
                    throw new ArgumentOutOfRangeException("objectOIDs contains duplicate OID!");
                }

                // Written before the property scan, so the index exists for every object even when
                // userPropertiesArray is null.
                indexByOID[objectOIDs[i]] = i;

                objectOIDsToID[objectOIDs[i]] = -1;

                // With properties present, entry i must exist and be non-null, because it is read
                // by index without a check.
                if (userPropertiesArray != null)
                {
                    for (Int32 j = 0; j < userPropertiesArray[i].Length; j++)
                    {
                        // Every property's user OID is added, whatever its type. If the same OID
                        // also appears as an OID value, the assignment that runs last decides
                        // which placeholder _ResolveOIDIDs receives.
                        userOIDs[userPropertiesArray[i][j].UserTag.UserOID] = 0;
                        // A single OID value points at another object, whose database ID is needed
                        // later as the stored value, so it is added with the marker -2.
                        if (userPropertiesArray[i][j].UserTag.Tag.Type == DS.ptOID.ConstVal)
                        {
                            userOIDs[userPropertiesArray[i][j].Value.GetoidVal()] = -2;
                        }
                        if (userPropertiesArray[i][j].UserTag.Tag.Type == DS.ptmvOID.ConstVal)
                        {
                            // A null multi-valued OID array is tolerated here and adds nothing.
                            // The write phase below iterates GetMVoidVal without this check.
                            DS.OID[] mvVals = userPropertiesArray[i][j].Value.GetMVoidVal();
                            if (mvVals != null)
                            {
                                foreach (DS.OID oid in mvVals)
                                {
                                    userOIDs[oid] = -2;
                                }
                            }
                        }
                    }
                }
            }


            // Resolves the target objects in one call. The code after this treats a value above
            // zero as a found database ID and anything else as not found.
            _ResolveOIDIDs(objectOIDsToID);

            // Decides each object's ObjectResult. With creation on, found objects and unspecified
            // OIDs get NoError and the rest are inserted. With creation off, missing objects are
            // marked NotExist and nothing is inserted.
            if (createObjectIfNotExist)
            {
                // Holds only the OIDs this call inserts. The second _ResolveOIDIDs call then looks
                // up just the new rows, and Created is set only for them.
                Dictionary<DS.OID, Int32> newOIDs = new Dictionary<DS.OID, Int32>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

                StringBuilder createObjectSQL = new StringBuilder();
                foreach (KeyValuePair<DS.OID, Int32> pair in objectOIDsToID)
                {
                    // Already-existing objects get NoError. Newly created ones get Created
                    // further down.
                    if (pair.Value > 0 || DS.OIDExtensions.IsUnspecified(pair.Key))
                    {
                        // An unspecified OID is never inserted as an object row. It is reported
                        // NoError and keeps whatever ID the first resolution gave it.
                        result[indexByOID[pair.Key]].ObjectResult = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectResult.NoError;
                    }
                    else
                    {
                        // Each missing object is queued with the marker -2 and becomes one row of
                        // a single multi-row VALUES list, with commas only between rows.
                        newOIDs[pair.Key] = -2;
                        if (createObjectSQL.Length != 0)
                        {
                            createObjectSQL.Append(",");
                        }
                        createObjectSQL.AppendFormat("('{0}')", pair.Key.ToStringRepresentation());
                    }
                }

                // The prefix and terminator are added only when at least one object is missing.
                // When all objects exist or are unspecified, the builder stays empty and no INSERT
                // is sent.
                if (createObjectSQL.Length != 0)
                {
                    createObjectSQL.Insert(0, "INSERT OBJECTS (OID) VALUES ");
                    createObjectSQL.Append(";");
                }

                if (createObjectSQL.Length != 0)
                {
                    
                    // Runs on _DatabaseTransaction, so the new object rows share one unit of work
                    // with the property writes below. If this method throws later, what happens to
                    // those rows is up to whoever controls the transaction.
                    using (MySqlCommand command = new MySqlCommand(createObjectSQL.ToString(), _DatabaseConnection, _DatabaseTransaction))
                    {
                        PrepareCommand(command);
                        // The non-query result is not used. Which objects were actually created is
                        // found out by resolving their OIDs again just below.
                        command.ExecuteNonQuery();
                    }
                    

                    // A second resolution is needed because the INSERT returns no IDs. The new
                    // OIDs are looked up again to get the database IDs that were just assigned.
                    _ResolveOIDIDs(newOIDs);

                    foreach (KeyValuePair<DS.OID, Int32> pair in newOIDs)
                    {
                        // Copies the new ID back so the property phase writes against the created
                        // object. An entry that did not come back positive gets no Created flag.
                        objectOIDsToID[pair.Key] = pair.Value;
                        if (pair.Value > 0)
                        {
                            result[indexByOID[pair.Key]].ObjectResult = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectResult.Created;
                        }
                    }

                }
            }
            else
            {
                // No object is inserted on this path. Found objects keep the ObjectResult their
                // entry started with, since only the missing ones are assigned below.
                foreach (KeyValuePair<DS.OID, Int32> pair in objectOIDsToID)
                {
                    // Without creation, objects not found are only flagged NotFound, and the
                    // write pass below skips them.
                    if (pair.Value <= 0)
                    {
                        result[indexByOID[pair.Key]].ObjectResult = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectResult.NotExist;
                    }
                }
            }

            // The property phase runs only when properties were supplied. It makes two round
            // trips: a batched SELECT for the rows already stored, then one batched write command.
            if (userPropertiesArray != null)
            {
                // Resolves user OIDs and referenced OIDs together in a single call. It runs after
                // the object INSERT, so rows created above already exist in the transaction when
                // these OIDs are looked up.
                _ResolveOIDIDs(userOIDs);

                // Builds one SELECT per property, each ending with a line break. Every property
                // therefore gets its own result set, which the reader loop below walks with
                // NextResult.
                StringBuilder sqlSelect = new StringBuilder();
                for (int i = 0; i < objectOIDs.Length; i++)
                {
                    // An object that was neither found nor created still carries its negative ID
                    // here. Its queries use that ID as it is, and the write pass later skips the
                    // object.
                    Int32 objectID = objectOIDsToID[objectOIDs[i]];
                    for (Int32 j = 0; j < userPropertiesArray[i].Length; j++)
                    {
                        // The full 32-bit tag is the TAGID value stored in the tables. Its low 16
                        // bits carry the type, which is how the reader below gets the type back
                        // from a returned row.
                        Int32 tagID = PropertyTag.ToInt32(userPropertiesArray[i][j].UserTag.Tag);

                        // A skipped tag produces neither a SELECT nor a write statement. The write
                        // pass calls the same predicate, so both passes agree on which properties
                        // take part.
                        if (_NeedToSkipTag(userPropertiesArray[i][j].UserTag.Tag))
                        {
                            continue;
                        }

                        Int16 type = userPropertiesArray[i][j].UserTag.Tag.Type;
                        // The returned name is spliced in as the table name of every statement for
                        // this property, so each value type is stored in its own table. A null or
                        // empty name means the type is not supported and aborts the call before
                        // any property SQL runs.
                        String procSuffix = TryMapPropertyTagTypeToProcedurePrefix(type);
                        if (String.IsNullOrEmpty(procSuffix))
                        {
                            throw new ArgumentException(String.Format("Invalid property tag. 0x{0:X8}. Property index: [{1}][{2}]", tagID, i, j));
                        }
                        // OID-valued properties are looked up without OBJECTS_USER_ID and return
                        // only three columns. The reader depends on that column count when it
                        // decides whether to read column 3.
                        if ((type == DS.ptOID.ConstVal) || (type == DS.ptmvOID.ConstVal))
                        {
                            sqlSelect.AppendFormat("SELECT ID, OBJECTS_ID, TAGID FROM {0} WHERE OBJECTS_ID = {1} AND TAGID = {2};", procSuffix, objectID, tagID);
                        }
                        else
                        {
                            // Example: object 7, tag T and resolved user ID 42 produce SELECT ID,
                            // OBJECTS_ID, TAGID, OBJECTS_USER_ID FROM <table> WHERE OBJECTS_ID = 7
                            // AND TAGID = T AND OBJECTS_USER_ID = 42; in the batch. A negative
                            // user ID throws here before any query is sent.
                            Int32 userOID = userOIDs[userPropertiesArray[i][j].UserTag.UserOID];
                            if (userOID < 0)
                            {
                                throw new ArgumentException(String.Format("Not existent UserOID in property at [{0}][{1}]. UserOID='{2}'", i, j, userPropertiesArray[i][j].UserTag.UserOID.ToStringRepresentation()));
                            }
                            sqlSelect.AppendFormat("SELECT ID, OBJECTS_ID, TAGID, OBJECTS_USER_ID FROM {0} WHERE OBJECTS_ID = {1} AND TAGID = {2} AND OBJECTS_USER_ID = {3};", procSuffix, objectID, tagID, userOID);
                        }
                        sqlSelect.AppendLine();
                    }
                }

                // Index of the rows already stored, keyed by object ID, then TAGID, then user ID
                // (0 for OID-typed rows), ending in the list of row IDs in the order the reader
                // returned them. A list with more than one entry means several stored rows share
                // one key. The write phase reuses, overwrites or deletes those rows.
                Dictionary<Int32, Dictionary<Int32, Dictionary<Int32, List<Int32>>>> dbProperties = new Dictionary<Int32, Dictionary<Int32, Dictionary<Int32, List<Int32>>>>();

                // The builder is empty only when every property was skipped. In that case no
                // SELECT runs and dbProperties stays empty, so every remaining property would be
                // treated as new.
                if (sqlSelect.Length != 0)
                {
                    using (MySqlCommand command = new MySqlCommand(sqlSelect.ToString(), _DatabaseConnection, _DatabaseTransaction))
                    {
                        PrepareCommand(command);

                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            // The do/while with NextResult is needed because the command holds one
                            // SELECT per property, and Read alone would only see the first result
                            // set. An empty result set adds nothing.
                            do
                            {
                                while (reader.Read())
                                {
                                    Int32 id = reader.GetInt32(0);

                                    Int32 objectID = reader.GetInt32(1);

                                    Int32 tagID = (Int32)reader.GetInt32(2);
                                    Int32 userOID = 0;
                                    // Takes the type from the low 16 bits of TAGID. When the
                                    // flag-stripped type is ptOID, that SELECT had no column 3, so
                                    // the user key is fixed at 0, matching the key the write phase
                                    // uses for OID rows.
                                    if (PropertyTag.TypeRemoveFlags((Int16)(tagID & 0xffff)) != DS.ptOID.ConstVal)
                                    {
                                        userOID = reader.GetInt32(3);
                                    }

                                    Dictionary<Int32, Dictionary<Int32, List<Int32>>> secondDictionary;
                                    // Dictionary levels are created on demand, so only keys that
                                    // actually have rows appear. A property whose rows are missing
                                    // at any level is treated as new.
                                    if (!dbProperties.TryGetValue(objectID, out secondDictionary))
                                    {
                                        secondDictionary = new Dictionary<Int32, Dictionary<Int32, List<Int32>>>();

                                        dbProperties.Add(objectID, secondDictionary);
                                    }

                                    Dictionary<Int32, List<Int32>> thirdDictionary;
                                    if (!secondDictionary.TryGetValue(tagID, out thirdDictionary))
                                    {
                                        thirdDictionary = new Dictionary<Int32, List<Int32>>();

                                        secondDictionary.Add(tagID, thirdDictionary);
                                    }

                                    List<Int32> foundIDs;
                                    if (!thirdDictionary.TryGetValue(userOID, out foundIDs))
                                    {
                                        foundIDs = new List<Int32>();

                                        thirdDictionary.Add(userOID, foundIDs);
                                    }

                                    // Example: rows with IDs 10 and 14 for object 7, tag T and
                                    // user 42 end up as dbProperties[7][T][42] = [10, 14], in
                                    // arrival order.
                                    foundIDs.Add(id);
                                }
                            }
                            while (reader.NextResult());
                        }
                    }
                }

                // Collects every write statement for every object into one text. The command
                // object is created first so parameters can be attached to it while the text
                // grows.
                StringBuilder sql = new StringBuilder();

                using (MySqlCommand command = new MySqlCommand("", _DatabaseConnection, _DatabaseTransaction))
                {
                    // One counter names all parameters across the whole command, including those
                    // made by _AddStringParameter, so every @VALUEn in the text is unique.
                    Int32 countParams = 0;

                    for (Int32 i = 0; i < objectOIDs.Length; i++)
                    {
                        Int32 objectID = objectOIDsToID[objectOIDs[i]];
                        // Objects that were neither found nor created are skipped here. Their
                        // PropertyResults stays as it was and no statement is written for them.
                        if (objectID < 0)
                        {
                            continue;
                        }

                        // Allocated with one slot per supplied property, parallel to
                        // userPropertiesArray[i]. It is filled only when an earlier step has not
                        // set it already.
                        if (result[i].PropertyResults == null)
                        {
                            result[i].PropertyResults = new FOM.PropertyResult[userPropertiesArray[i].Length];
                        }

                        for (Int32 j = 0; j < userPropertiesArray[i].Length; j++)
                        {
                            // Set before the skip check, so a skipped tag reports NoError even
                            // though no statement is generated for it.
                            result[i].PropertyResults[j] = FOM.PropertyResult.NoError;

                            Int32 tagID = PropertyTag.ToInt32(userPropertiesArray[i][j].UserTag.Tag);

                            // Uses the same predicate as the SELECT pass, so a skipped property
                            // never reaches the lookup in dbProperties.
                            if (_NeedToSkipTag(userPropertiesArray[i][j].UserTag.Tag))
                            {
                                continue;
                            }

                            // In this pass every property type, including OID-valued ones, needs a
                            // resolved user OID. The SELECT pass only checked it for non-OID
                            // types.
                            Int32 userOID = userOIDs[userPropertiesArray[i][j].UserTag.UserOID];
                            Int16 type = userPropertiesArray[i][j].UserTag.Tag.Type;

                            // Looked up and checked again here because this loop does not reuse
                            // anything from the SELECT loop except dbProperties.
                            String procSuffix = TryMapPropertyTagTypeToProcedurePrefix(type);
                            if (String.IsNullOrEmpty(procSuffix))
                            {
                                throw new ArgumentException(String.Format("Invalid property tag. 0x{0:X8}. Property index: [{1}][{2}]", tagID, i, j));
                            }
                            if (userOID < 0)
                            {
                                throw new ArgumentException(String.Format("Not existent UserOID in property at [{0}][{1}]. UserOID='{2}'", i, j, userPropertiesArray[i][j].UserTag.UserOID.ToStringRepresentation()));
                            }

                            // Stays null when there is no stored row, which selects the insert
                            // branch below.
                            List<Int32> foundIDs = null;

                            Dictionary<Int32, Dictionary<Int32, List<Int32>>> secondDictionary;
                            if (dbProperties.TryGetValue(objectID, out secondDictionary))
                            {
                                Dictionary<Int32, List<Int32>> thirdDictionary;
                                if (secondDictionary.TryGetValue(tagID, out thirdDictionary))
                                {
                                    // OID-typed rows were indexed under user key 0, so the lookup
                                    // uses 0 for them and the resolved user ID for everything
                                    // else. A miss at any level leaves foundIDs null.
                                    thirdDictionary.TryGetValue(PropertyTag.TypeRemoveFlags(type) == DS.ptOID.ConstVal ? 0 : userOID, out foundIDs);
                                }
                            }

                            // No stored row means the property is new: every value becomes an
                            // INSERT and the result is Inserted. Otherwise the existing rows are
                            // reused and the result is Updated.
                            if ((foundIDs == null) || (foundIDs.Count == 0))
                            {
                                result[i].PropertyResults[j] = FOM.PropertyResult.Inserted;
                                // Cases switch on the type with the MU flag removed, so the labels
                                // match the base ptXxx and ptmvXxx constants. Any type not listed
                                // throws in the default case.
                                Int16 mappedType = PropertyTag.TypeRemoveMUFlag(type);
                                switch (mappedType)
                                {
                                    case DS.ptBinary.ConstVal:
                                        {
                                            Byte[] bValue = userPropertiesArray[i][j].Value.GetbinVal();
                                            // A null or empty byte array is written as the empty
                                            // literal '' instead of a parameter. No LongBlob
                                            // parameter is added in that case and countParams does
                                            // not move.
                                            if ((bValue == null) || (bValue.Length == 0))
                                            {
                                                sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, '' );", procSuffix, objectID, tagID, userOID);
                                            }
                                            else
                                            {
                                                // A non-empty blob is bound as a LongBlob parameter
                                                // rather than written into the text. The name takes
                                                // countParams before it is incremented, so
                                                // successive blobs get @VALUE0, @VALUE1 and so on.
                                                String paramName = String.Format("@VALUE{0}", countParams++);
                                                sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, paramName);
                                                command.Parameters.Add(paramName, MySqlDbType.LongBlob).Value = bValue;
                                            }
                                            break;
                                        }
                                    case DS.ptBoolean.ConstVal:
                                        {
                                            // Booleans are stored as the integers 1 and 0.
                                            sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, userPropertiesArray[i][j].Value.GetbVal() ? 1 : 0);
                                            break;
                                        }
                                    case DS.ptCurrency.ConstVal:
                                        {
                                            // Currency values go straight into the text through
                                            // AppendFormat, like the time, I8, long and I2 cases
                                            // below.
                                            sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, userPropertiesArray[i][j].Value.GetcurVal());
                                            break;
                                        }
                                    case DS.ptDouble.ConstVal:
                                        {
                                            // Doubles and single floats go through _ToSqlString
                                            // instead of AppendFormat's own formatting of the
                                            // number.
                                            sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, _ToSqlString(userPropertiesArray[i][j].Value.GetdblVal()));
                                            break;
                                        }
                                    case DS.ptTime.ConstVal:
                                        {
                                            sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, userPropertiesArray[i][j].Value.GettVal());
                                            break;
                                        }
                                    case DS.ptR4.ConstVal:
                                        {
                                            sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, _ToSqlString(userPropertiesArray[i][j].Value.GetfVal()));
                                            break;
                                        }
                                    case DS.ptI8.ConstVal:
                                        {
                                            sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, userPropertiesArray[i][j].Value.GetliVal());
                                            break;
                                        }
                                    case DS.ptLong.ConstVal:
                                        {
                                            sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, userPropertiesArray[i][j].Value.GetlVal());
                                            break;
                                        }
                                    case DS.ptOID.ConstVal:
                                        {
                                            // The stored value is the referenced object's database
                                            // ID, taken from userOIDs as resolved above. OID rows
                                            // are inserted without OBJECTS_USER_ID, matching the
                                            // three-column SELECT, and a negative ID throws.
                                            Int32 oidID = userOIDs[userPropertiesArray[i][j].Value.GetoidVal()];
                                            if (oidID < 0)
                                            {
                                                throw new ArgumentException(String.Format("Not existent OID property at [{0}][{1}]. OID='{2}'", i, j, userPropertiesArray[i][j].Value.GetoidVal().ToStringRepresentation()));
                                            }
                                            sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, VALUE) VALUES({1}, {2}, {3});", procSuffix, objectID, tagID, oidID);
                                            break;
                                        }
                                    case DS.ptI2.ConstVal:
                                        {
                                            sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, userPropertiesArray[i][j].Value.GetiVal());
                                            break;
                                        }
                                    case DS.ptString8.ConstVal:
                                        {
                                            // Strings are bound as parameters through
                                            // _AddStringParameter, which returns the name to place
                                            // in the text and advances countParams.
                                            sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, _AddStringParameter(command, ref countParams, userPropertiesArray[i][j].Value.GetstrVal()));
                                            break;
                                        }
                                    case DS.ptUnicodeString.ConstVal:
                                        {
                                            sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, _AddStringParameter(command, ref countParams, userPropertiesArray[i][j].Value.GetwstrVal()));
                                            break;
                                        }
                                    case DS.ptmvBinary.ConstVal:
                                        {
                                            // Each multi-valued case inserts one row per element,
                                            // each statement on its own line. An empty array
                                            // inserts nothing, and the array itself must be
                                            // non-null for the foreach.
                                            Byte[][] binaryValues = userPropertiesArray[i][j].Value.GetMVbinVal();
                                            foreach (Byte[] mvValue in binaryValues)
                                            {
                                                if ((mvValue == null) || (mvValue.Length == 0))
                                                {
                                                    // Empty elements follow the same rule as a single
                                                    // empty blob: the literal '' and no parameter.
                                                    sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, '');", procSuffix, objectID, tagID, userOID);
                                                }
                                                else
                                                {
                                                    String paramName = String.Format("@VALUE{0}", countParams++);
                                                    sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, paramName);
                                                    command.Parameters.Add(paramName, MySqlDbType.LongBlob).Value = mvValue;
                                                }
                                                sql.AppendLine();
                                            }
                                            break;
                                        }
                                    case DS.ptmvCurrency.ConstVal:
                                        {
                                            Int64[] mvValues = userPropertiesArray[i][j].Value.GetMVcurVal();
                                            // Same one-row-per-element rule. The element order of
                                            // the array is the order in which the INSERT
                                            // statements appear.
                                            foreach (Int64 mvValue in mvValues)
                                            {
                                                sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, mvValue);
                                                sql.AppendLine();
                                            }
                                            break;
                                        }
                                    case DS.ptmvDouble.ConstVal:
                                        {
                                            Double[] mvValues = userPropertiesArray[i][j].Value.GetMVdblVal();
                                            foreach (Double mvValue in mvValues)
                                            {
                                                // Each element goes through _ToSqlString, as single
                                                // doubles do.
                                                sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, _ToSqlString(mvValue));
                                                sql.AppendLine();
                                            }
                                            break;
                                        }
                                    case DS.ptmvTime.ConstVal:
                                        {
                                            Int64[] mvValues = userPropertiesArray[i][j].Value.GetMVtVal();
                                            foreach (Int64 mvValue in mvValues)
                                            {
                                                sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, mvValue);
                                                sql.AppendLine();
                                            }
                                            break;
                                        }
                                    case DS.ptmvR4.ConstVal:
                                        {
                                            Single[] mvValues = userPropertiesArray[i][j].Value.GetMVfVal();
                                            foreach (Single mvValue in mvValues)
                                            {
                                                sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, _ToSqlString(mvValue));
                                                sql.AppendLine();
                                            }
                                            break;
                                        }
                                    case DS.ptmvI8.ConstVal:
                                        {
                                            Int64[] mvValues = userPropertiesArray[i][j].Value.GetMVliVal();
                                            foreach (Int64 mvValue in mvValues)
                                            {
                                                sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, mvValue);
                                                sql.AppendLine();
                                            }
                                            break;
                                        }
                                    case DS.ptmvLong.ConstVal:
                                        {
                                            Int32[] mvValues = userPropertiesArray[i][j].Value.GetMVlVal();
                                            foreach (Int32 mvValue in mvValues)
                                            {
                                                sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, mvValue);
                                                sql.AppendLine();
                                            }
                                            break;
                                        }
                                    case DS.ptmvOID.ConstVal:
                                        {
                                            // Every element was registered in userOIDs during the
                                            // first pass. Here GetMVoidVal is iterated directly,
                                            // so it must be non-null, and each element's ID is
                                            // checked before its INSERT.
                                            foreach (DS.OID oid in userPropertiesArray[i][j].Value.GetMVoidVal())
                                            {
                                                Int32 oidID = userOIDs[oid];
                                                if (oidID < 0)
                                                {
                                                    throw new ArgumentException(String.Format("Not existent mvOID property at [{0}][{1}]. OID='{2}'", i, j, oid.ToStringRepresentation()));
                                                }
                                                sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, VALUE) VALUES({1}, {2}, {3});", procSuffix, objectID, tagID, oidID);
                                                sql.AppendLine();
                                            }
                                            break;
                                        }
                                    case DS.ptmvI2.ConstVal:
                                        {
                                            Int16[] mvValues = userPropertiesArray[i][j].Value.GetMViVal();
                                            foreach (Int16 mvValue in mvValues)
                                            {
                                                sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, mvValue);
                                                sql.AppendLine();
                                            }
                                            break;
                                        }
                                    case DS.ptmvString8.ConstVal:
                                        {
                                            String[] mvValues = userPropertiesArray[i][j].Value.GetMVstrVal();
                                            foreach (String mvValue in mvValues)
                                            {
                                                // Each element binds its own parameter, so an array
                                                // of n strings advances countParams by n.
                                                sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, _AddStringParameter(command, ref countParams, mvValue));
                                                sql.AppendLine();
                                            }
                                            break;
                                        }
                                    case DS.ptmvUnicodeString.ConstVal:
                                        {
                                            String[] mvValues = userPropertiesArray[i][j].Value.GetMVwstrVal();
                                            foreach (String mvValue in mvValues)
                                            {
                                                sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, _AddStringParameter(command, ref countParams, mvValue));
                                                sql.AppendLine();
                                            }
                                            break;
                                        }
                                    default:
                                        {
                                            // Types that reach this case throw with a message from
                                            // Resource.UnknownPropertyType, filled with i, j and
                                            // the raw type.
                                            throw new ArgumentException(String.Format(Resource.UnknownPropertyType, i, j, type));
                                        }
                                }
                            }
                            else
                            {
                                // Existing rows are reused in place, and stored rows beyond what
                                // the new value needs are deleted.
                                result[i].PropertyResults[j] = FOM.PropertyResult.Updated;

                                Int16 mappedType = PropertyTag.TypeRemoveMUFlag(type);
                                switch (mappedType)
                                {
                                    case DS.ptBinary.ConstVal:
                                        {
                                            // Scalar pattern used by every single-valued case: the
                                            // first stored row is updated to the new value and
                                            // every further row with the same key is deleted.
                                            // Example: rows [10, 14] and new value 5 give UPDATE
                                            // <table> SET VALUE = 5 WHERE ID = 10; then DELETE
                                            // FROM <table> WHERE ID = 14;.
                                            Int32 i1 = 0;
                                            foreach (Int32 foundID in foundIDs)
                                            {
                                                if (i1 == 0)
                                                {
                                                    // Same blob rule as on insert: empty becomes '' and
                                                    // non-empty becomes a LongBlob parameter. Only the
                                                    // first row consumes a parameter name.
                                                    Byte[] bValue = userPropertiesArray[i][j].Value.GetbinVal();
                                                    if ((bValue == null) || (bValue.Length == 0))
                                                    {
                                                        sql.AppendFormat("UPDATE {0} SET VALUE = '' WHERE ID = {1};", procSuffix, foundID);
                                                    }
                                                    else
                                                    {
                                                        String paramName = String.Format("@VALUE{0}", countParams++);
                                                        sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, paramName, foundID);
                                                        command.Parameters.Add(paramName, MySqlDbType.LongBlob).Value = bValue;
                                                    }
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundID);
                                                }
                                                sql.AppendLine();
                                                i1++;
                                            }
                                            break;
                                        }
                                    case DS.ptBoolean.ConstVal:
                                        {
                                            Int32 i1 = 0;
                                            foreach (Int32 foundID in foundIDs)
                                            {
                                                if (i1 == 0)
                                                {
                                                    // Same first-row update, with the boolean written as
                                                    // 1 or 0; the duplicate rows after it are deleted.
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, userPropertiesArray[i][j].Value.GetbVal() ? 1 : 0, foundID);
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundID);
                                                }
                                                sql.AppendLine();
                                                i1++;
                                            }
                                            break;
                                        }
                                    case DS.ptCurrency.ConstVal:
                                        {
                                            Int32 i1 = 0;
                                            foreach (Int32 foundID in foundIDs)
                                            {
                                                if (i1 == 0)
                                                {
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, userPropertiesArray[i][j].Value.GetcurVal(), foundID);
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundID);
                                                }
                                                sql.AppendLine();
                                                i1++;
                                            }
                                            break;
                                        }
                                    case DS.ptDouble.ConstVal:
                                        {
                                            Int32 i1 = 0;
                                            foreach (Int32 foundID in foundIDs)
                                            {
                                                if (i1 == 0)
                                                {
                                                    // _ToSqlString formats the double once for the
                                                    // single row being updated.
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, _ToSqlString(userPropertiesArray[i][j].Value.GetdblVal()), foundID);
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundID);
                                                }
                                                sql.AppendLine();
                                                i1++;
                                            }
                                            break;
                                        }
                                    case DS.ptTime.ConstVal:
                                        {
                                            Int32 i1 = 0;
                                            foreach (Int32 foundID in foundIDs)
                                            {
                                                if (i1 == 0)
                                                {
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, userPropertiesArray[i][j].Value.GettVal(), foundID);
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundID);
                                                }
                                                sql.AppendLine();
                                                i1++;
                                            }
                                            break;
                                        }
                                    case DS.ptR4.ConstVal:
                                        {
                                            Int32 i1 = 0;
                                            foreach (Int32 foundID in foundIDs)
                                            {
                                                if (i1 == 0)
                                                {
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, _ToSqlString(userPropertiesArray[i][j].Value.GetfVal()), foundID);
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundID);
                                                }
                                                sql.AppendLine();
                                                i1++;
                                            }
                                            break;
                                        }
                                    case DS.ptI8.ConstVal:
                                        {
                                            Int32 i1 = 0;
                                            foreach (Int32 foundID in foundIDs)
                                            {
                                                if (i1 == 0)
                                                {
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, userPropertiesArray[i][j].Value.GetliVal(), foundID);
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundID);
                                                }
                                                sql.AppendLine();
                                                i1++;
                                            }
                                            break;
                                        }
                                    case DS.ptLong.ConstVal:
                                        {
                                            Int32 i1 = 0;
                                            foreach (Int32 foundID in foundIDs)
                                            {
                                                if (i1 == 0)
                                                {
                                                    // Same first-row pattern for 32-bit values; with a
                                                    // single stored row, only the UPDATE is produced.
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, userPropertiesArray[i][j].Value.GetlVal(), foundID);
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundID);
                                                }
                                                sql.AppendLine();
                                                i1++;
                                            }
                                            break;
                                        }
                                    case DS.ptOID.ConstVal:
                                        {
                                            Int32 i1 = 0;
                                            foreach (Int32 foundID in foundIDs)
                                            {
                                                if (i1 == 0)
                                                {
                                                    // The new OID is looked up only when the first row
                                                    // is reached. A negative ID throws before any
                                                    // statement for this property is appended.
                                                    Int32 oidID = userOIDs[userPropertiesArray[i][j].Value.GetoidVal()];
                                                    if (oidID < 0)
                                                    {
                                                        throw new ArgumentException(String.Format("Not existent OID property at [{0}][{1}]. OID='{2}'", i, j, userPropertiesArray[i][j].Value.GetoidVal().ToStringRepresentation()));
                                                    }
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, oidID, foundID);
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundID);
                                                }
                                                sql.AppendLine();
                                                i1++;
                                            }
                                            break;
                                        }
                                    case DS.ptI2.ConstVal:
                                        {
                                            Int32 i1 = 0;
                                            foreach (Int32 foundID in foundIDs)
                                            {
                                                if (i1 == 0)
                                                {
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, userPropertiesArray[i][j].Value.GetiVal(), foundID);
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundID);
                                                }
                                                sql.AppendLine();
                                                i1++;
                                            }
                                            break;
                                        }
                                    case DS.ptString8.ConstVal:
                                        {
                                            Int32 i1 = 0;
                                            foreach (Int32 foundID in foundIDs)
                                            {
                                                if (i1 == 0)
                                                {
                                                    // Only the first row gets a string parameter, so
                                                    // countParams advances once however many duplicate
                                                    // rows are deleted.
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, _AddStringParameter(command, ref countParams, userPropertiesArray[i][j].Value.GetstrVal()), foundID);
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundID);
                                                }
                                                sql.AppendLine();
                                                i1++;
                                            }
                                            break;
                                        }
                                    case DS.ptUnicodeString.ConstVal:
                                        {
                                            Int32 i1 = 0;
                                            foreach (Int32 foundID in foundIDs)
                                            {
                                                if (i1 == 0)
                                                {
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, _AddStringParameter(command, ref countParams, userPropertiesArray[i][j].Value.GetwstrVal()), foundID);
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundID);
                                                }
                                                sql.AppendLine();
                                                i1++;
                                            }
                                            break;
                                        }
                                    case DS.ptmvBinary.ConstVal:
                                        {
                                            // Multi-valued pattern: stored rows are paired with
                                            // new elements by position. Element t updates
                                            // foundIDs[t] while such a row exists, further
                                            // elements are inserted, and rows beyond the new
                                            // array's length are deleted. Example: rows [3, 4, 5]
                                            // and values {7, 8} update 3 and 4 and delete 5. Rows
                                            // [3] and values {1, 2, 3} update 3 and insert two
                                            // rows.
                                            Byte[][] newValues = userPropertiesArray[i][j].Value.GetMVbinVal();
                                            for (Int32 t = 0; t < newValues.Length; t++)
                                            {
                                                Byte[] newValue = newValues[t];
                                                // foundIDs.Count <= t means the stored rows are used
                                                // up, so this element needs a new row with the
                                                // object, tag and user columns.
                                                if (foundIDs.Count <= t)
                                                {
                                                    if ((newValue == null) || (newValue.Length == 0))
                                                    {
                                                        sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, '');", procSuffix, objectID, tagID, userOID);
                                                    }
                                                    else
                                                    {
                                                        String paramName = String.Format("@VALUE{0}", countParams++);
                                                        sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, paramName);
                                                        command.Parameters.Add(paramName, MySqlDbType.LongBlob).Value = newValue;
                                                    }
                                                }
                                                else
                                                {
                                                    // Updating an element to an empty blob writes ''
                                                    // without a parameter, just as inserting one does.
                                                    if ((newValue == null) || (newValue.Length == 0))
                                                    {
                                                        sql.AppendFormat("UPDATE {0} SET VALUE = '' WHERE ID = {1};", procSuffix, foundIDs[t]);
                                                    }
                                                    else
                                                    {
                                                        String paramName = String.Format("@VALUE{0}", countParams++);
                                                        sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, paramName, foundIDs[t]);
                                                        command.Parameters.Add(paramName, MySqlDbType.LongBlob).Value = newValue;
                                                    }
                                                }
                                                sql.AppendLine();
                                            }
                                            // Removes the stored rows left over. With an empty new
                                            // array every stored row for the key is deleted and
                                            // nothing is inserted.
                                            if (newValues.Length < foundIDs.Count)
                                            {
                                                for (Int32 t = newValues.Length; t < foundIDs.Count; t++)
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundIDs[t]);
                                                    sql.AppendLine();
                                                }
                                            }
                                            break;
                                        }
                                    case DS.ptmvCurrency.ConstVal:
                                        {
                                            // Same positional pairing for currency values; the row
                                            // ID at position t decides which stored value is
                                            // replaced.
                                            Int64[] newValues = userPropertiesArray[i][j].Value.GetMVcurVal();
                                            for (Int32 t = 0; t < newValues.Length; t++)
                                            {
                                                Int64 newValue = newValues[t];
                                                if (foundIDs.Count <= t)
                                                {
                                                    sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, newValue);
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, newValue, foundIDs[t]);
                                                }
                                                sql.AppendLine();
                                            }
                                            if (newValues.Length < foundIDs.Count)
                                            {
                                                for (Int32 t = newValues.Length; t < foundIDs.Count; t++)
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundIDs[t]);
                                                    sql.AppendLine();
                                                }
                                            }
                                            break;
                                        }
                                    case DS.ptmvDouble.ConstVal:
                                        {
                                            // Same positional pairing, with each element formatted
                                            // through _ToSqlString whether it is inserted or
                                            // updated.
                                            Double[] newValues = userPropertiesArray[i][j].Value.GetMVdblVal();
                                            for (Int32 t = 0; t < newValues.Length; t++)
                                            {
                                                Double newValue = newValues[t];
                                                if (foundIDs.Count <= t)
                                                {
                                                    sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, _ToSqlString(newValue));
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, _ToSqlString(newValue), foundIDs[t]);
                                                }
                                                sql.AppendLine();
                                            }
                                            if (newValues.Length < foundIDs.Count)
                                            {
                                                for (Int32 t = newValues.Length; t < foundIDs.Count; t++)
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundIDs[t]);
                                                    sql.AppendLine();
                                                }
                                            }
                                            break;
                                        }
                                    case DS.ptmvTime.ConstVal:
                                        {
                                            // Same positional pairing for time values written as
                                            // 64-bit integers.
                                            Int64[] newValues = userPropertiesArray[i][j].Value.GetMVtVal();
                                            for (Int32 t = 0; t < newValues.Length; t++)
                                            {
                                                Int64 newValue = newValues[t];
                                                if (foundIDs.Count <= t)
                                                {
                                                    sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, newValue);
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, newValue, foundIDs[t]);
                                                }
                                                sql.AppendLine();
                                            }
                                            if (newValues.Length < foundIDs.Count)
                                            {
                                                for (Int32 t = newValues.Length; t < foundIDs.Count; t++)
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundIDs[t]);
                                                    sql.AppendLine();
                                                }
                                            }
                                            break;
                                        }
                                    case DS.ptmvR4.ConstVal:
                                        {
                                            // Same positional pairing, with single floats
                                            // formatted through _ToSqlString.
                                            Single[] newValues = userPropertiesArray[i][j].Value.GetMVfVal();
                                            for (Int32 t = 0; t < newValues.Length; t++)
                                            {
                                                Single newValue = newValues[t];
                                                if (foundIDs.Count <= t)
                                                {
                                                    sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, _ToSqlString(newValue));
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, _ToSqlString(newValue), foundIDs[t]);
                                                }
                                                sql.AppendLine();
                                            }
                                            if (newValues.Length < foundIDs.Count)
                                            {
                                                for (Int32 t = newValues.Length; t < foundIDs.Count; t++)
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundIDs[t]);
                                                    sql.AppendLine();
                                                }
                                            }
                                            break;
                                        }
                                    case DS.ptmvI8.ConstVal:
                                        {
                                            // Same positional pairing for 64-bit integers.
                                            Int64[] newValues = userPropertiesArray[i][j].Value.GetMVliVal();
                                            for (Int32 t = 0; t < newValues.Length; t++)
                                            {
                                                Int64 newValue = newValues[t];
                                                if (foundIDs.Count <= t)
                                                {
                                                    sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, newValue);
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, newValue, foundIDs[t]);
                                                }
                                                sql.AppendLine();
                                            }
                                            if (newValues.Length < foundIDs.Count)
                                            {
                                                for (Int32 t = newValues.Length; t < foundIDs.Count; t++)
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundIDs[t]);
                                                    sql.AppendLine();
                                                }
                                            }
                                            break;
                                        }
                                    case DS.ptmvLong.ConstVal:
                                        {
                                            // Same positional pairing for 32-bit integers.
                                            // Example: rows [8, 9] and values {1} update row 8 and
                                            // delete row 9.
                                            Int32[] newValues = userPropertiesArray[i][j].Value.GetMVlVal();
                                            for (Int32 t = 0; t < newValues.Length; t++)
                                            {
                                                Int32 newValue = newValues[t];
                                                if (foundIDs.Count <= t)
                                                {
                                                    sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, newValue);
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, newValue, foundIDs[t]);
                                                }
                                                sql.AppendLine();
                                            }
                                            if (newValues.Length < foundIDs.Count)
                                            {
                                                for (Int32 t = newValues.Length; t < foundIDs.Count; t++)
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundIDs[t]);
                                                    sql.AppendLine();
                                                }
                                            }
                                            break;
                                        }
                                    case DS.ptmvOID.ConstVal:
                                        {
                                            // Unlike the other multi-valued cases, OID lists are
                                            // not paired by position. All stored rows are deleted
                                            // first and each element is inserted again, so the
                                            // stored rows end up holding exactly the new elements.
                                            // Each element's ID is checked before its INSERT and a
                                            // negative one throws.
                                            for (Int32 t = 0; t < foundIDs.Count; t++)
                                            {
                                                sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundIDs[t]);
                                                sql.AppendLine();
                                            }
                                            foreach (DS.OID oid in userPropertiesArray[i][j].Value.GetMVoidVal())
                                            {
                                                Int32 oidID = userOIDs[oid];
                                                if (oidID < 0)
                                                {
                                                    throw new ArgumentException(String.Format("Not existent mvOID property at [{0}][{1}]. OID='{2}'", i, j, oid.ToStringRepresentation()));
                                                }
                                                sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, VALUE) VALUES({1}, {2}, {3});", procSuffix, objectID, tagID, oidID);
                                                sql.AppendLine();
                                            }
                                            break;
                                        }
                                    case DS.ptmvI2.ConstVal:
                                        {
                                            // Same positional pairing for 16-bit integers.
                                            Int16[] newValues = userPropertiesArray[i][j].Value.GetMViVal();
                                            for (Int32 t = 0; t < newValues.Length; t++)
                                            {
                                                Int16 newValue = newValues[t];
                                                if (foundIDs.Count <= t)
                                                {
                                                    sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, newValue);
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, newValue, foundIDs[t]);
                                                }
                                                sql.AppendLine();
                                            }
                                            if (newValues.Length < foundIDs.Count)
                                            {
                                                for (Int32 t = newValues.Length; t < foundIDs.Count; t++)
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundIDs[t]);
                                                    sql.AppendLine();
                                                }
                                            }
                                            break;
                                        }
                                    case DS.ptmvString8.ConstVal:
                                        {
                                            // Same positional pairing for strings. Every inserted
                                            // or updated element binds a fresh parameter, and
                                            // deletes bind none.
                                            String[] newValues = userPropertiesArray[i][j].Value.GetMVstrVal();
                                            for (Int32 t = 0; t < newValues.Length; t++)
                                            {
                                                String newValue = newValues[t];
                                                if (foundIDs.Count <= t)
                                                {
                                                    sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, _AddStringParameter(command, ref countParams, newValue));
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, _AddStringParameter(command, ref countParams, newValue), foundIDs[t]);
                                                }
                                                sql.AppendLine();
                                            }
                                            if (newValues.Length < foundIDs.Count)
                                            {
                                                for (Int32 t = newValues.Length; t < foundIDs.Count; t++)
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundIDs[t]);
                                                    sql.AppendLine();
                                                }
                                            }
                                            break;
                                        }
                                    case DS.ptmvUnicodeString.ConstVal:
                                        {
                                            // Same positional pairing for Unicode strings, bound
                                            // through _AddStringParameter like the 8-bit case.
                                            String[] newValues = userPropertiesArray[i][j].Value.GetMVwstrVal();
                                            for (Int32 t = 0; t < newValues.Length; t++)
                                            {
                                                String newValue = newValues[t];
                                                if (foundIDs.Count <= t)
                                                {
                                                    sql.AppendFormat("INSERT {0} (OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({1}, {2}, {3}, {4});", procSuffix, objectID, tagID, userOID, _AddStringParameter(command, ref countParams, newValue));
                                                }
                                                else
                                                {
                                                    sql.AppendFormat("UPDATE {0} SET VALUE = {1} WHERE ID = {2};", procSuffix, _AddStringParameter(command, ref countParams, newValue), foundIDs[t]);
                                                }
                                                sql.AppendLine();
                                            }
                                            if (newValues.Length < foundIDs.Count)
                                            {
                                                for (Int32 t = newValues.Length; t < foundIDs.Count; t++)
                                                {
                                                    sql.AppendFormat("DELETE FROM {0} WHERE ID = {1};", procSuffix, foundIDs[t]);
                                                    sql.AppendLine();
                                                }
                                            }
                                            break;
                                        }
                                    default:
                                        {
                                            // Reached for a type with no case in the update
                                            // switch; it throws with the same message as the
                                            // insert switch.
                                            throw new ArgumentException(String.Format(Resource.UnknownPropertyType, i, j, type));
                                        }
                                }
                            }

                            // A blank line separates the statements of consecutive properties. It
                            // only changes the layout of the text and adds no statement.
                            if (sql.Length > 0)
                            {
                                sql.AppendLine();
                            }
                        }
                    }

                    // Every statement for every object goes to the server in one ExecuteNonQuery,
                    // together with all parameters collected while building. If no property
                    // produced SQL, nothing is sent.
                    if (sql.Length != 0)
                    {
                        // The text is assigned only now because statements and parameters were
                        // added to the same command step by step.
                        command.CommandText = sql.ToString();

                        PrepareCommand(command);
                        command.ExecuteNonQuery();
                    }
                }
            }

            // Property results exist only for objects that reached the write pass with a
            // non-negative ID. For the others, PropertyResults remains as it was at the start.
            return result;

        }

        private static String _AddStringParameter(MySqlCommand command, ref Int32 countParams, String value)
        {
            String paramName = String.Format("@VALUE{0}", countParams++);
            command.Parameters.AddWithValue(paramName, QueryBuilderSite.CheckSTRING_DATAValueLength(value ?? String.Empty));
            return paramName;
        }
    }
}
