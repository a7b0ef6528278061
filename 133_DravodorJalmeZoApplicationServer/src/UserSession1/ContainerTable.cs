/*
 * Presents a list of object OIDs as a table with a cursor, loading the OIDs from the session's
 * object data manager only when first needed, according to the data provider type, the restriction
 * and the sort order. _ValidateTable fills _TableOIDs through _GetTable. Restrict and SetSortOrder
 * clear the OIDs, the bookmarks and the cached count through _InvalidateTable when their argument
 * changes. SeekRow, SeekRowApprox, FindRow and the bookmarks move one shared _TablePosition, and
 * QueryRows reads column properties for rows counted from that position, optionally replacing OID
 * columns with a property of the referenced objects as the object rules direct. Most public
 * members are marked Synchronized, so calls on one instance take turns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ch.Elca.Iiop.Idl;

namespace Dravodor.JalmeZo.ApplicationServer.UserSession1
{

    internal class ContainerTable : Implementation.XInterface, DS.IContainerTable
    {
        /// <summary>
        /// The parent OIDs, container tags and provider type stay fixed for the table's life. The
        /// restriction and sort order start at their default values, and nothing is loaded here.
        /// The default column set holds only the object OID tag, so QueryRows returns one OID
        /// property per row until Columns is replaced.
        /// </summary>
        public ContainerTable(UserSession1 userSession1, DS.OID[] objects, DS.TPropertyTag[] containerTags, DataProviderType dataProviderType)
        {
            _UserSession1 = userSession1;
            _ParentOIDs = objects;
            _ContainerTags = containerTags;
            _DataProviderType = dataProviderType;

            _Columns = new DS.TPropertyTag[]
            {
                ObjectDataManagment.Schema.PropertyTags.ObjectOID
            };
        }


        public void Advise(DS.IContainerTableEvents TableEvents)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(DS.IContainerTableEvents TableEvents)
        {
            throw new NotImplementedException();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public int CreateBookmark()
        {
            _ValidateTable();

            if (_Bookmarks == null)
            {
                _Bookmarks = new Dictionary<int, DS.OID>();
            }

            // The first candidate key is the bookmark count plus 3, so an empty dictionary yields
            // 3. Example: after creating 3 and 4 and deleting 3, the count is 1, so 4 is tried,
            // found taken, and 5 is returned.
            int bookmark = _Bookmarks.Count + 2 + 1;

            while (_Bookmarks.ContainsKey(bookmark))
            {
                ++bookmark;
            }

            // After a seek to the end the position equals the row count, so no row exists to
            // bookmark, and the check runs before anything is stored.
            if (_TablePosition >= _TableOIDs.Length)
            {
                throw new DS.RowNotFound();
            }

            _Bookmarks[bookmark] = _TableOIDs[_TablePosition];

            return bookmark;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void DeleteBookmark(int Position)
        {
            // Also fails when no bookmark was ever made, or after Restrict or SetSortOrder cleared
            // them through _InvalidateTable.
            if (_Bookmarks == null || !_Bookmarks.Remove(Position))
            {
                throw new ArgumentException(
                    String.Format(
                       Resource.BookMarkNotExists,
                       Position));

            }
        }

        /// <summary>
        /// SetObjectRules checks each rule's ColumnIndex and type against the columns in place at
        /// that moment, so replace Columns before setting rules.
        /// </summary>
        public DS.TPropertyTag[] Columns
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _Columns;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Columns = value;
            }
        }

        /// <summary>
        /// When true, reading RowCount loads the full OID list instead of asking the data manager
        /// for a count.
        /// </summary>
        public bool PrefetchRowsOnRowCountQuery
        {
            get
            {
                return _PrefetchRowsOnRowCountQuery;
            }
            set
            {
                _PrefetchRowsOnRowCountQuery = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void FindRow(DS.TableRestriction Restriction, int Origin, bool DirectionForward)
        {
            _ValidateTable();

            int position = _BookmarkToTablePosition(Origin);

            // Fast path: one property restriction on the object OID is matched directly against
            // the loaded OIDs, with no query to the data manager.
            if (Restriction.RestrictionType == DS.resProperty.ConstVal &&
                ((object[])Restriction.Restriction).Length == 1)
            {
                var propertyComparison = (DS.PropertyRestriction)((object[])Restriction.Restriction)[0];
                
                if (Converters.PropertyTag.Equals(propertyComparison.PropertyTag, ObjectDataManagment.Schema.PropertyTags.ObjectOID))
                {
                    var oid = propertyComparison.PropertyValue.Value.GetoidVal();

                    if (DirectionForward)
                    {
                        // RowCount is read once into i; the table is already loaded here, so it is
                        // just the array length.
                        for (int i = RowCount, r = position; r < i; ++r)
                        {
                            if (Converters.OID.Equals(oid, _TableOIDs[r]))
                            {
                                _TablePosition = r;

                                return;
                            }
                        }
                    }
                    else
                    {
                        for (int i = position; i >= 0; --i)
                        {
                            if (Converters.OID.Equals(oid, _TableOIDs[i]))
                            {
                                _TablePosition = i;

                                return;
                            }
                        }
                    }

                    throw new DS.RowNotFound();
                }
            }

            // The restriction is run over the same parents and containers with an empty sort
            // order, which yields candidate OIDs; the table's own restriction is not combined with
            // it.
            var oids = _GetTable(Restriction, new DS.SortOrderSet());

            if (oids == null || oids.Length == 0)
            {
                throw new DS.RowNotFound();
            }

            // Candidates are tried in the order returned, and the first one found in the scan
            // range wins, not the nearest row. Example: candidates [B, A] with A at row 2 and B at
            // row 5, scanning forward from row 0, select row 5.
            foreach (var oid in oids)
            {
                if (DirectionForward)
                {
                    for (int i = RowCount, r = position; r < i; ++r)
                    {
                        if (Converters.OID.Equals(oid, _TableOIDs[r]))
                        {
                            _TablePosition = r;

                            return;
                        }
                    }
                }
                else
                {
                    for (int i = position; i >= 0; --i)
                    {
                        if (Converters.OID.Equals(oid, _TableOIDs[i]))
                        {
                            _TablePosition = i;

                            return;
                        }
                    }
                }
            }

            throw new DS.RowNotFound();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public DS.TableObjectRule[] GetObjectRules()
        {
            return _TableObjectRules;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void SetObjectRules(DS.TableObjectRule[] TableObjectRuleSeq)
        {
            if (TableObjectRuleSeq.Length > _Columns.Length)
            {
                throw new ArgumentException("TableObjectRules.Length > Columns.Length");
            }

            for (int i = 0; i < TableObjectRuleSeq.Length; ++i)
            {
                if (TableObjectRuleSeq[i].ColumnIndex >= _Columns.Length)
                {
                    throw new ArgumentException("TableObjectRules[i].ColumnIndex >= Columns.Length");
                }

                // Removing the flags lets both single and multi-valued OID columns pass; any other
                // column type is rejected.
                if (Converters.PropertyTag.TypeRemoveFlags(_Columns[TableObjectRuleSeq[i].ColumnIndex].Type) != DS.ptOID.ConstVal)
                {
                    throw new ArgumentException("Columns[i].ColumnIndex].Type != DS.ptOID.ConstVal || DS.ptmvOID.ConstVal");
                }

                // For a multi-valued OID column the received values are gathered into one array
                // per row, so the received tag must be single-valued and not of type
                // PropertyTypeBoolean, which GetMVPropertyValue has no case for.
                if (_Columns[TableObjectRuleSeq[i].ColumnIndex].Type == DS.ptmvOID.ConstVal)
                {
                    if (Converters.PropertyTag.IsMVFlagSet(TableObjectRuleSeq[i].RecivePropertyTag.Type))
                    {
                        throw new ArgumentException("Too complex query. Column type is ptmvOID and queried tag is multi value.");
                    }

                    if (TableObjectRuleSeq[i].RecivePropertyTag.Type == PropertyTypeBoolean)
                    {
                        throw new ArgumentException("Stupid query.");
                    }
                }

                Converters.PropertyTag.Validate(TableObjectRuleSeq[i].RecivePropertyTag);
            }

            _TableObjectRules = TableObjectRuleSeq;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void SetSortOrder(DS.SortOrderSet Order)
        {
            // An equal order returns early, keeping the loaded OIDs, bookmarks and position.
            if (_SortOrderSet.Equals(Order))
            {
                return;
            }

            // The subobject providers call GetChildren without a sort order in _GetTable, so any
            // different order is refused with TooComplex.
            switch (_DataProviderType)
            {
                case DataProviderType.eSubobjectsFull:
                case DataProviderType.eSubobjectsOneLevel:
                    throw new DS.TooComplex();
            }

            // The position is not reset, so it keeps its index into the newly sorted list.
            _SortOrderSet = Order;
            _InvalidateTable();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public DS.SortOrderSet GetSortOrder()
        {
            return _SortOrderSet;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void QueryPosition(out int Row, out float Percentage)
        {
            Row = _TablePosition;
            int len = RowCount;
            if (len == 0)
            {
                Percentage = 0.0f;
            }
            else
            {
                Percentage = (float)((_TablePosition == len - 1) ? _TablePosition + 1 : _TablePosition) / len;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public DS.ObjectProperty[][] QueryRows(int Count, bool NoAdvance)
        {
            _ValidateTable();

            // Caps one call at 10000 rows in either direction; Math.Abs throws OverflowException
            // for int.MinValue.
            if (Math.Abs(Count) > MaxRowCountToQueryAtOnce)
            {
                if (Count > 0)
                {
                    Count = MaxRowCountToQueryAtOnce;
                }
                else
                {
                    Count = -MaxRowCountToQueryAtOnce;
                }
            }

            int start;
            int stop;

            int tableLength;

            if (Count >= 0)
            {
                start = _TablePosition;
                stop = _TablePosition + Count;

                tableLength = RowCount;

                if (stop >= tableLength)
                {
                    stop = tableLength;
                }
            }
            else
            {
                start = _TablePosition + Count;
                stop = _TablePosition;

                if (start < 0)
                {
                    start = 0;
                }
            }

            int rowCount = stop - start;

            // A zero Count or a position at the edge returns an empty array and leaves the
            // position unchanged.
            if (rowCount <= 0)
            {
                return new DS.ObjectProperty[0][];
            }

            var oids = new DS.OID[rowCount];
            Array.Copy(_TableOIDs, start, oids, 0, rowCount);

            var result = _UserSession1.ObjectDataManager.GetProperties(oids, _Columns);

            // A string value whose content is null becomes an error value with code
            // EmptyStringError, so callers receive an error instead of a null string.
            for (int i = 0; i < result.Length; ++i)
            {
                for (int j = 0; j < result[i].Length; ++j)
                {
                    if (result[i][j].Value.Discriminator == DS.ptString8.ConstVal)
                    {
                        if (result[i][j].Value.GetstrVal() == null)
                        {
                            result[i][j].Value.SetlErr(EmptyStringError);
                        }
                    }
                    else if (result[i][j].Value.Discriminator == DS.ptUnicodeString.ConstVal)
                    {
                        if (result[i][j].Value.GetwstrVal() == null)
                        {
                            result[i][j].Value.SetlErr(EmptyStringError);
                        }
                    }
                }
            }

            // The position moves before the object rules run, so a rule that throws still leaves
            // the cursor advanced.
            if (!NoAdvance)
            {
                _TablePosition += Math.Sign(Count) * rowCount;
            }

            if (_TableObjectRules == null || _TableObjectRules.Length == 0)
            {
                return result;
            }

            for (int i = 0; i < _TableObjectRules.Length; ++i)
            {
                var rule = _TableObjectRules[i];

                // Single OID column: the distinct referenced OIDs are gathered so that one
                // GetProperties call covers all rows; oidsIndeces maps each OID to its row in
                // additionalResult.
                if (_Columns[rule.ColumnIndex].Type == DS.ptOID.ConstVal)
                {
                    var oidsToQuery = new List<DS.OID>(result.Length);
                    var oidsIndeces = new Dictionary<DS.OID, int>(Converters.OID.EqualityComparer.Instance);

                    for (int j = 0; j < result.Length; ++j)
                    {
                        // Cells whose value is not an OID, such as error values, are left as they
                        // are.
                        if (result[j][rule.ColumnIndex].Value.Discriminator == DS.ptOID.ConstVal)
                        {
                            var oid = result[j][rule.ColumnIndex].Value.GetoidVal();

                            if (!oidsIndeces.ContainsKey(oid))
                            {
                                oidsIndeces[oid] = oidsToQuery.Count;
                                oidsToQuery.Add(oid);
                            }
                        }
                    }

                    var additionalResult = _UserSession1.ObjectDataManager.GetProperties(
                        oidsToQuery.ToArray(),
                        new[] {rule.RecivePropertyTag});

                    for (int j = 0; j < result.Length; ++j)
                    {
                        if (result[j][rule.ColumnIndex].Value.Discriminator == DS.ptOID.ConstVal)
                        {
                            var oid = result[j][rule.ColumnIndex].Value.GetoidVal();

                            result[j][rule.ColumnIndex].PropertyTag = rule.RecivePropertyTag;

                            int indx;

                            if (!oidsIndeces.TryGetValue(oid, out indx))
                            {
                                result[j][rule.ColumnIndex].PropertyTag.Type = PropertyTypeError;
                                result[j][rule.ColumnIndex].Value.SetlErr(BadPropertyValueError);
                            }
                            else
                            {
                                // Теперь здесь опджкт пропертя но он одномоментный.
                                // Те только хранит информацию о проперти которая запрошена
                                result[j][rule.ColumnIndex] = additionalResult[indx][0];
                            }
                        }
                    }
                }
                else if (_Columns[rule.ColumnIndex].Type == DS.ptmvOID.ConstVal)
                {
                    // Multi-valued OID column: oidsIndeces maps each referenced OID to the indexes
                    // of the result rows that reference it, and it grows as each row is added.
                    var oidsIndeces = new Dictionary<DS.OID, List<int>>(Converters.OID.EqualityComparer.Instance);

                    for (int j = 0; j < result.Length; ++j)
                    {
                        // A row whose cell is not a multi-valued OID, or whose OID array is null
                        // or empty, is marked as an error and skips the lookup.
                        if (result[j][rule.ColumnIndex].Value.Discriminator != DS.ptmvOID.ConstVal)
                        {
                            result[j][rule.ColumnIndex].PropertyTag.Type = PropertyTypeError;
                            result[j][rule.ColumnIndex].Value.SetlErr(BadPropertyValueError);

                            continue;
                        }

                        var rowOids = result[j][rule.ColumnIndex].Value.GetMVoidVal();

                        if (rowOids == null || rowOids.Length == 0)
                        {
                            result[j][rule.ColumnIndex].PropertyTag.Type = PropertyTypeError;
                            result[j][rule.ColumnIndex].Value.SetlErr(BadPropertyValueError);

                            continue;
                        }

                        for (int k = 0; k < rowOids.Length; ++k)
                        {
                            List<int> indeces;

                            if (!oidsIndeces.TryGetValue(rowOids[k], out indeces))
                            {
                                indeces = new List<int>();
                                oidsIndeces.Add(rowOids[k], indeces);
                            }

                            indeces.Add(j);
                        }

                        // These steps run inside the per-row loop, over every OID gathered so far,
                        // so rows handled earlier are written again from the larger map.
                        var distinctOids = Dravodor.TemplateLibrary.Sets.GetKeyArray(oidsIndeces);
                        var additionalResult = _UserSession1.ObjectDataManager.GetProperties(
                            distinctOids,
                            new[] { rule.RecivePropertyTag });

                        // For each row index, a dictionary used as a set holds the positions d in
                        // distinctOids whose object returned the requested tag; the stored values
                        // are unused.
                        var newProperties = new Dictionary<int, Dictionary<int, object>>(distinctOids.Length);

                        for (int d = 0; d < distinctOids.Length; ++d)
                        {
                            var indeces = oidsIndeces[distinctOids[d]];

                            for (int l = 0; l < indeces.Count; ++ l)
                            {
                                Dictionary<int, object> propertyIndeces;

                                if (!newProperties.TryGetValue(indeces[l], out propertyIndeces))
                                {
                                    propertyIndeces = new Dictionary<int, object>();

                                    newProperties.Add(indeces[l], propertyIndeces);
                                }

                                // Objects whose first returned property does not carry the
                                // requested tag are left out, so they add nothing to the row's
                                // array. Example: a row that references X and Y, where only X
                                // returns the tag, gets a one-element array holding X's value.
                                if (additionalResult[d] != null && 
                                    additionalResult[d].Length > 0 && 
                                    DS.TPropertyTagExtensions.IsEquals(
                                        additionalResult[d][0].PropertyTag, rule.RecivePropertyTag))
                                {
                                    propertyIndeces[d] = null;    
                                }
                            }
                        }

                        for (int d = 0; d < distinctOids.Length; ++ d)
                        {
                            var indeces = oidsIndeces[distinctOids[d]];

                            for (int k = 0; k < indeces.Count; ++k)
                            {
                                Dictionary<int, object> propertyIndeces;

                                if (!newProperties.TryGetValue(indeces[k], out propertyIndeces))
                                {
                                    result[indeces[k]][rule.ColumnIndex].PropertyTag.Type = PropertyTypeError;
                                    result[indeces[k]][rule.ColumnIndex].Value.SetlErr(BadPropertyValueError);

                                    continue;
                                }

                                // The cell's tag becomes the received type with the multi-value
                                // flag added, to match the array built by GetMVPropertyValue.
                                result[indeces[k]][rule.ColumnIndex].PropertyTag.Type = 
                                    (short)(rule.RecivePropertyTag.Type | DS.ptfMultiValue.ConstVal);
                                result[indeces[k]][rule.ColumnIndex].Value = GetMVPropertyValue(
                                    additionalResult, propertyIndeces, rule.RecivePropertyTag.Type);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one multi-valued property from the first value of each selected row of props,
        /// taken in the order the dictionary enumerates its keys. Each value passes through
        /// ToObject and is then cast to a typed array chosen by the single-value type. A type
        /// without a case returns a PropertyValue with no value set.
        /// </summary>
        private static DS.PropertyValue GetMVPropertyValue(DS.ObjectProperty[][] props, 
            Dictionary<int, object> propertyIndeces, short type)
        {
            var list = new System.Collections.ArrayList(propertyIndeces.Count);

            foreach (var index in propertyIndeces)
            {
                list.Add(Converters.Properties.PropertyValueHelper.ToObject(props[index.Key][0].Value));
            }

            DS.PropertyValue result = new DS.PropertyValue();

            switch (type)
            {
                case DS.ptOID.ConstVal:
                    result.SetMVoidVal((DS.OID[])list.ToArray(typeof(DS.OID)));
                    break;
                case DS.ptCurrency.ConstVal:
                    result.SetMVcurVal((long[])list.ToArray(typeof(long)));
                    break;
                case DS.ptDouble.ConstVal:
                    result.SetMVdblVal((double[])list.ToArray(typeof(double)));
                    break;
                case DS.ptI2.ConstVal:
                    result.SetMViVal((short[])list.ToArray(typeof(short)));
                    break;
                case DS.ptI8.ConstVal:
                    result.SetMVliVal((long[])list.ToArray(typeof(long)));
                    break;
                case DS.ptLong.ConstVal:
                    result.SetMVlVal((int[])list.ToArray(typeof(int)));
                    break;
                case DS.ptR4.ConstVal:
                    result.SetMVfVal((float[])list.ToArray(typeof(float)));
                    break;
                case DS.ptString8.ConstVal:
                    result.SetMVstrVal((string[])list.ToArray(typeof(string)));
                    break;
                case DS.ptTime.ConstVal:
                    result.SetMVtVal((long[])list.ToArray(typeof(long)));
                    break;
                case DS.ptUnicodeString.ConstVal:
                    result.SetMVwstrVal((string[])list.ToArray(typeof(string)));
                    break;
            }

            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void Restrict(DS.TableRestriction Restriction)
        {
            if (_TableRestriction.Equals(Restriction))
            {
                return;
            }

            _TableRestriction = Restriction;
            _InvalidateTable();
        }

        public int RowCount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                if (_PrefetchRowsOnRowCountQuery)
                {
                    _ValidateTable();
                }

                if (_TableOIDs != null)
                {
                    return _TableOIDs.Length;
                }

                switch (_DataProviderType)
                {
                    case DataProviderType.eSmartTable:
                    case DataProviderType.eSubobjectsOneLevel:
                    
                        if (_CachedCount == -1)
                        {
                            _CachedCount = _UserSession1.ObjectDataManager.GetChildrenCount(
                                new[] {_ParentOIDs}, _ContainerTags, _TableRestriction, true)[0];
                        }

                        return _CachedCount;
                    case DataProviderType.eFullSearchTable:

                        if (_CachedCount == -1)
                        {
                            _CachedCount = _UserSession1.ObjectDataManager.GetObjectsInContainersCount(
                                _ContainerTags, _TableRestriction);
                        }

                        return _CachedCount;
                    default:
                        _ValidateTable();

                        return _TableOIDs.Length;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void SeekRow(int Origin, int Count, out int RowsSought)
        {
            _ValidateTable();

            int position = _BookmarkToTablePosition(Origin);
            int stop = position + Count;

            if (Count >= 0)
            {
                int length = RowCount;
                if (length < stop)
                {
                    stop = length;
                }
            }
            else
            {
                if (stop < 0)
                {
                    stop = 0;
                }
            }

            _TablePosition = stop;

            RowsSought = stop - position;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void SeekRowApprox(float Percentage)
        {
            if (Percentage < 0 || Percentage > 1.0)
            {
                throw new ArgumentOutOfRangeException(Resource.PercentageNotice);
            }

            _ValidateTable();
            int proposedPosition = (int)((double)RowCount * Percentage + 0.51);
            int rowsSought;
            SeekRow(0, proposedPosition, out rowsSought);
        }

        private int _BookmarkToTablePosition(int bookmark)
        {
            switch (bookmark)
            {
                case DS.IContainerTable_package.BOOKMARK_BEGINNING.ConstVal:
                    return 0;
                case DS.IContainerTable_package.BOOKMARK_CURRENT.ConstVal:
                    return _TablePosition;
                // END maps to the index of the last row, not past it, and to 0 on an empty table.
                case DS.IContainerTable_package.BOOKMARK_END.ConstVal:
                    int length = RowCount;
                    if (length == 0)
                    {
                        return 0;
                    }
                    else
                    {
                        return length - 1;
                    }
                default:
                    DS.OID oid;

                    if (_Bookmarks == null || !_Bookmarks.TryGetValue(bookmark, out oid))
                    {
                        throw new ArgumentException(
                            String.Format(
                               Resource.BookMarkNotExists, 
                               bookmark));
                    }

                    // A stored bookmark is resolved by a linear search for its OID in the current
                    // table. An OID that is no longer present drops the bookmark before the
                    // exception is thrown.
                    for (int i = RowCount, k = 0; k < i; ++k) {
                        if (Converters.OID.Equals(oid, _TableOIDs[k]))
                        {
                            return k;
                        }
                    }

                    _Bookmarks.Remove(bookmark);

                    throw new ArgumentException(
                        String.Format(
                           Resource.BookMarkNotExists,
                           bookmark));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void _InvalidateTable()
        {
            _TableOIDs = null;
            _Bookmarks = null;
            _CachedCount = -1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void _ValidateTable()
        {
            if (_TableOIDs != null)
            {
                return;
            }

            _TableOIDs = _GetTable(_TableRestriction, _SortOrderSet);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private DS.OID[] _GetTable(DS.TableRestriction res, DS.SortOrderSet sos)
        {
            switch (_DataProviderType)
            {
                case DataProviderType.eSmartTable:
                    return _UserSession1.ObjectDataManager.GetChildren(_ParentOIDs, _ContainerTags, res, sos);
                case DataProviderType.eFullSearchTable:
                    return _UserSession1.ObjectDataManager.GetObjectsInContainers(_ContainerTags, res, sos);
                case DataProviderType.eSubobjectsFull:
                    return _UserSession1.ObjectDataManager.GetChildren(_ParentOIDs, _ContainerTags, res, false);
                case DataProviderType.eSubobjectsOneLevel:
                    return _UserSession1.ObjectDataManager.GetChildren(_ParentOIDs, _ContainerTags, res);
                default:
                    throw new ArgumentOutOfRangeException("DataProviderType");
            }
        }

        /// <summary>
        /// Limit on rows read by one QueryRows call in either direction.
        /// </summary>
        private const int MaxRowCountToQueryAtOnce = 10000;

        /// <summary>
        /// PropertyTypeError is written into tag types of failed cells; PropertyTypeBoolean is the
        /// type refused for multi-valued OID rules.
        /// </summary>
        private const short PropertyTypeError = 10;
        private const short PropertyTypeBoolean = 11;
        /// <summary>
        /// EmptyStringError is the error code written into string cells whose content is null;
        /// BadPropertyValueError is written into cells that an object rule could not resolve.
        /// </summary>
        private const int EmptyStringError = 10;
        private const int BadPropertyValueError = unchecked((int)0x8004010F);

        /// <summary>
        /// Chooses the query used by _GetTable and RowCount, and whether SetSortOrder may change
        /// the order.
        /// </summary>
        public enum DataProviderType
        {
            eSmartTable,
            eFullSearchTable,
            eSubobjectsOneLevel,
            eSubobjectsFull
        }

        private DS.TPropertyTag[] _Columns;

        private readonly DataProviderType _DataProviderType;

        private readonly DS.OID[] _ParentOIDs;
        private readonly DS.TPropertyTag[] _ContainerTags;
        /// <summary>
        /// The restriction and sort order are compared in Restrict and SetSortOrder; a change
        /// clears the loaded table.
        /// </summary>
        private DS.TableRestriction _TableRestriction;
        private DS.SortOrderSet _SortOrderSet;

        /// <summary>
        /// Index into _TableOIDs. The navigation methods keep it between 0 and RowCount, and
        /// RowCount means past the last row.
        /// </summary>
        private int _TablePosition;
        /// <summary>
        /// -1 means no count has been fetched since the last invalidation.
        /// </summary>
        private int _CachedCount = -1;

        /// <summary>
        /// Created by the first CreateBookmark call; maps each bookmark key to the OID it marks,
        /// and is cleared along with the table.
        /// </summary>
        private Dictionary<int, DS.OID> _Bookmarks;
        /// <summary>
        /// Null until _ValidateTable loads it; RowCount returns its length once it is loaded.
        /// </summary>
        private DS.OID[] _TableOIDs;

        /// <summary>
        /// Null until SetObjectRules runs; QueryRows applies each rule in order after reading the
        /// rows.
        /// </summary>
        private DS.TableObjectRule[] _TableObjectRules;

        private UserSession1 _UserSession1;

        private bool _PrefetchRowsOnRowCountQuery = false;
    }
}
