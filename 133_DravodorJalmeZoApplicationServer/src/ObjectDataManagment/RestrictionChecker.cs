/*
 * Evaluates a tree of table restrictions against a batch of objects and returns one match flag per
 * object. Check first walks the tree with _GetTags, which normalizes children through
 * _ObjectTableRestriction, writes the wrappers back into the tree and gives each referenced
 * property tag an index. The collected tags are fetched for all objects in one ObjectDataManager
 * call. IsFulfilConditions then evaluates the rewritten tree once per object, looking up each
 * property by its tag index. The comparison helpers return a sign, or -2 when no element decides,
 * and the _GetResult overloads turn that into a boolean for the relational operator.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
    /// <summary>
    /// Holds no state besides the manager, but Check rewrites the restriction it is given in place,
    /// so the caller's tree keeps its normalized form after the call.
    /// </summary>
    internal class RestrictionChecker
    {
        #region Constants (5)

        /// <summary>
        /// Fuzzy-level bits tested against ContentRestriction.FuzzyLevel with a bitwise AND; one
        /// level value may combine several of them.
        /// </summary>
        const int _FuzzySubstring = 0x00000001;
        const int _FuzzyPrefix = 0x00000002;
        const int _FuzzyIgnoreCase = 0x00010000;
        const int _FuzzyIgnoreNonSpace = 0x00020000;
        /// <summary>
        /// Error code that the size and exist checks handle specially when a fetched value is of
        /// the error type; unchecked is required because the literal is larger than int.MaxValue.
        /// </summary>
        const int _ErrorNotSupported = unchecked((int)0x80040305);

        #endregion Constants

        #region Fields (1)

        /// <summary>
        /// Source of property values, binary stream lengths and child counts; every check that
        /// needs object data goes through this manager.
        /// </summary>
        ObjectDataManager _ObjectDataManager;

        #endregion Fields

        #region Constructors (1)

        public RestrictionChecker(ObjectDataManager objectDataManager)
        {
            _ObjectDataManager = objectDataManager;
        }

        #endregion Constructors

        #region Methods (7)

        /// <summary>
        /// Returns null, not an all-false array, when the restriction references no property tag,
        /// for example a tree made only of NULL or sub-restriction nodes; otherwise result[i] is
        /// the outcome for oids[i]. The tree must be rewritten by _GetTags before evaluation,
        /// because IsFulfilConditions casts composite children directly to TableRestriction.
        /// </summary>
        public bool[] Check(DS.TableRestriction restriction, DS.OID[] oids)
        {
            // Maps each property tag to its position in the fetch list; the shared tag comparer
            // makes equal tags a single key.
            var tags = new Dictionary<DS.TPropertyTag, int>(PropertyTag.EqualityComparer.Instance);

            _GetTags(restriction, tags);

            if (tags.Count == 0)
            {
                return null;
            }

            // Inverts the map so that properties[n] is the tag whose index is n, which fixes the
            // order in which values are requested.
            var properties = new DS.TPropertyTag[tags.Count];

            foreach (var tag in tags)
            {
                properties[tag.Value] = tag.Key;
            }

            // One batched fetch for all objects; evaluation relies on objectProperties[i][n]
            // holding the value of tag n for oids[i].
            var objectProperties = _ObjectDataManager.GetProperties(oids, properties);
            bool[] result = new bool[oids.Length];

            for (int i = 0; i < oids.Length; i++)
            {
                result[i] = IsFulfilConditions(restriction, objectProperties[i], tags, oids[i]);
            }

            return result;
        }

        /// <summary>
        /// Normalizes one restriction object to a TableRestriction. A leaf restriction is wrapped
        /// as the single child of a new node carrying the matching type constant. A user property
        /// restriction takes the type of its inner restriction but stays the child itself. An
        /// existing TableRestriction is returned unchanged, and any other type throws.
        /// </summary>
        private DS.TableRestriction _ObjectTableRestriction(object restriction)
        {
            DS.TableRestriction tableRestriction = new DS.TableRestriction();

            if (restriction is DS.CommentRestriction)
            {
                // Comment restrictions get the NULL type, for which _GetTags collects no tag and
                // IsFulfilConditions has no case.
                tableRestriction.RestrictionType = DS.resNULL.ConstVal;
            }
            else if (restriction is DS.ContentRestriction)
            {
                tableRestriction.RestrictionType = DS.resContent.ConstVal;
            }
            else if (restriction is DS.PropertyRestriction)
            {
                tableRestriction.RestrictionType = DS.resProperty.ConstVal;
            }
            else if (restriction is DS.ComparePropertiesRestriction)
            {
                tableRestriction.RestrictionType = DS.resCompareProperties.ConstVal;
            }
            else if (restriction is DS.ExistRestriction)
            {
                tableRestriction.RestrictionType = DS.resExist.ConstVal;
            }
            else if (restriction is DS.SubRestriction)
            {
                tableRestriction.RestrictionType = DS.resSubRestriction.ConstVal;
            }
            else if (restriction is DS.SizeRestriction)
            {
                tableRestriction.RestrictionType = DS.resSize.ConstVal;
            }
            else if (restriction is DS.BitMaskRestriction)
            {
                tableRestriction.RestrictionType = DS.resBitMask.ConstVal;
            }
            else if (restriction is UserPropertyRestriction)
            {
                // The type comes from the inner restriction, resolved recursively, so nested user
                // restrictions take the type of the innermost known restriction.
                var userRestriction = (UserPropertyRestriction)restriction;
                DS.TableRestriction tableRestr = _ObjectTableRestriction(userRestriction.Restriction);
                tableRestriction.RestrictionType = tableRestr.RestrictionType;
            }
            else if (restriction is UserPropertyRestriction2)
            {
                var userRestriction2 = (UserPropertyRestriction2)restriction;
                DS.TableRestriction tableRestr = _ObjectTableRestriction(userRestriction2.Restriction);
                tableRestriction.RestrictionType = tableRestr.RestrictionType;
            }
            else if (restriction is DS.TableRestriction)
            {
                // Already normalized, so the object is returned as is and no extra wrapper layer
                // is added at this step.
                return (DS.TableRestriction)restriction;
            }
            else
            {
                // Unknown restriction types stop the walk with an exception that Check does not
                // catch, so it reaches Check's caller.
                throw new ApplicationException(string.Format("UnknownRestriction", restriction.GetType().ToString()));
            }
            // Leaf and user restrictions become the only child of the new wrapper node.
            tableRestriction.Restriction = new object[] { restriction };
            return tableRestriction;
        }

        /// <summary>
        /// Depth-first walk that records property tags and rewrites the tree. Composite nodes have
        /// every child replaced by its TableRestriction form before recursing into it. Leaf nodes
        /// have their first child replaced by its wrapper after the tag is read. A tag not yet in
        /// the map receives index tags.Count, so distinct tags are numbered in order of appearance;
        /// for example, leaves on tags A then B give A=0 and B=1.
        /// </summary>
        private void _GetTags(DS.TableRestriction restriction, Dictionary<DS.TPropertyTag, int> tags)
        {
            // A node without children has nothing to collect; IsFulfilConditions treats such a
            // node as matching.
            if (restriction.Restriction == null)
            {
                return;
            }
            DS.TableRestriction tableRestriction;

            switch (restriction.RestrictionType)
            {
                case DS.resNULL.ConstVal:
                    return;
                case DS.resAND.ConstVal:
                case DS.resOR.ConstVal:
                case DS.resNOT.ConstVal:
                    // AND, OR and NOT share this loop, and all children are normalized and walked,
                    // including every child of a NOT.
                    for (int i = 0; i < restriction.Restriction.Length; i++)
                    {
                        tableRestriction = _ObjectTableRestriction(restriction.Restriction[i]);
                        // Written back so that IsFulfilConditions can cast each composite child
                        // straight to TableRestriction.
                        restriction.Restriction[i] = tableRestriction;
                        _GetTags(tableRestriction, tags);
                    }
                    return;
                case DS.resBitMask.ConstVal:
                    {
                        tableRestriction = _ObjectTableRestriction(restriction.Restriction[0]);
                        var bitMaskRestriction = (DS.BitMaskRestriction)tableRestriction.Restriction[0];
                        tags[bitMaskRestriction.PropertyTag] = tags.Count;
                        break;
                    }
                case DS.resCompareProperties.ConstVal:
                    {
                        tableRestriction = _ObjectTableRestriction(restriction.Restriction[0]);
                        var compareRestriction = (DS.ComparePropertiesRestriction)tableRestriction.Restriction[0];
                        // Both compared tags are registered so that both values are fetched.
                        tags[compareRestriction.PropertyTag1] = tags.Count;
                        tags[compareRestriction.PropertyTag2] = tags.Count;
                        break;
                    }
                case DS.resContent.ConstVal:
                    {
                        tableRestriction = _ObjectTableRestriction(restriction.Restriction[0]);
                        var contentrRestriction = (DS.ContentRestriction)tableRestriction.Restriction[0];
                        tags[contentrRestriction.PropertyTag] = tags.Count;
                        break;
                    }
                case DS.resExist.ConstVal:
                    {
                        tableRestriction = _ObjectTableRestriction(restriction.Restriction[0]);
                        var existRestriction = (DS.ExistRestriction)tableRestriction.Restriction[0];
                        tags[existRestriction.PropertyTag] = tags.Count;
                        break;
                    }
                case DS.resProperty.ConstVal:
                    {
                        tableRestriction = _ObjectTableRestriction(restriction.Restriction[0]);
                        var propertyRestriction = (DS.PropertyRestriction)tableRestriction.Restriction[0];
                        tags[propertyRestriction.PropertyTag] = tags.Count;
                        break;
                    }
                case DS.resSize.ConstVal:
                    {
                        tableRestriction = _ObjectTableRestriction(restriction.Restriction[0]);
                        var sizeRestriction = (DS.SizeRestriction)tableRestriction.Restriction[0];
                        tags[sizeRestriction.PropertyTag] = tags.Count;
                        break;
                    }
                // Sub-restrictions and any other type add no tags and are left unchanged;
                // sub-restrictions are evaluated through the manager instead of from fetched
                // values.
                default:
                    return;
            }
            // Only the leaf cases reach this line, and each replaces the leaf's first child with
            // the wrapper built in its case.
            restriction.Restriction[0] = tableRestriction;
        }

        /// <summary>
        /// Evaluates one node for one object. Fetched values are located through the tag indices,
        /// and the object id is used by the object-id check, the binary-stream size check and
        /// sub-restrictions. Composite nodes stop as soon as the outcome is known. Any exception
        /// thrown while evaluating this node, such as a failed cast, a missing tag key or a
        /// helper's exception, is swallowed and the node counts as not matching.
        /// </summary>
        private bool IsFulfilConditions(DS.TableRestriction restriction, DS.ObjectProperty[] properties, Dictionary<DS.TPropertyTag, int> tags, DS.OID oid)
        {
            // A node without children matches every object.
            if (restriction.Restriction == null)
            {
                return true;
            }
            try
            {
                switch (restriction.RestrictionType)
                {
                    #region Composite restrictions
                    case DS.resAND.ConstVal:
                        // Stops at the first failing child; an AND with no children is true.
                        for (int i = 0; i < restriction.Restriction.Length; i++)
                        {
                            DS.TableRestriction r = (DS.TableRestriction)restriction.Restriction[i];
                            if (!IsFulfilConditions(r, properties, tags, oid))
                            {
                                return false;
                            }
                        }
                        return true;
                    case DS.resOR.ConstVal:
                        // Stops at the first matching child; an OR with no children is false.
                        for (int i = 0; i < restriction.Restriction.Length; i++)
                        {
                            DS.TableRestriction r = (DS.TableRestriction)restriction.Restriction[i];
                            if (IsFulfilConditions(r, properties, tags, oid))
                            {
                                return true;
                            }
                        }
                        return false;
                    case DS.resNOT.ConstVal:
                        {
                            // Only the first child is negated. Exceptions inside the child are
                            // caught at the child's own level and produce false, so a child that
                            // throws makes the NOT true.
                            DS.TableRestriction r = (DS.TableRestriction)restriction.Restriction[0];
                            return !IsFulfilConditions(r, properties, tags, oid);
                        }
                    #endregion
                    case DS.resContent.ConstVal:
                        {
                            #region TRestrictionCONTENT
                            DS.ContentRestriction contentRestr = (DS.ContentRestriction)restriction.Restriction[0];
                            int index = tags[contentRestr.PropertyTag];
                            var property = properties[index];
                            // Both sides must be 8-bit or Unicode strings; any other type on
                            // either side means no match.
                            string value1 = _GetStringValue(ref property);
                            if (value1 == null)
                            {
                                return false;
                            }
                            string value2 = _GetStringValue(ref contentRestr.PropertyValue);
                            if (value2 == null)
                            {
                                return false;
                            }

                            int flags = contentRestr.FuzzyLevel;

                            // Only ordinary space characters are removed before comparing, so "a
                            // b" and "ab" become equal.
                            if ((flags & _FuzzyIgnoreNonSpace) > 0)
                            {
                                value1 = value1.Replace(" ", "");
                                value2 = value2.Replace(" ", "");
                            }

                            // The prefix test wins when both the prefix and the substring bits are
                            // set, and its case folding is ordinal; for example, "Report 1" starts
                            // with "REPORT" when the ignore-case bit is set.
                            if ((flags & _FuzzyPrefix) > 0)
                            {
                                return value1.StartsWith(value2, (flags & _FuzzyIgnoreCase) > 0 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
                            }

                            if ((flags & _FuzzySubstring) > 0)
                            {
                                // Case folding on the substring path uses ToLower, which depends
                                // on the current culture, unlike the ordinal prefix test above.
                                if ((flags & _FuzzyIgnoreCase) > 0)
                                {
                                    value1 = value1.ToLower();
                                    value2 = value2.ToLower();
                                }
                                return value1.Contains(value2);
                            }
                            #endregion
                            // With neither the prefix nor the substring bit set, control leaves
                            // the switch and the node is false.
                            break;
                        }
                    case DS.resProperty.ConstVal:
                        {
                            #region TRestrictionPROPERTY
                            var propertyRestriction = (DS.PropertyRestriction)restriction.Restriction[0];
                            int index = tags[propertyRestriction.PropertyTag];
                            var property = properties[index];

                            // A property the object lacks or could not return arrives as an error
                            // value and never matches, whatever the operator.
                            if (property.Value.Discriminator == DS.ptError.ConstVal)
                            {
                                return false;
                            }

                            int relop = propertyRestriction.relop;

                            // The object-id property is matched against the oid argument instead
                            // of a fetched value. A single OID must equal the oid and a
                            // multi-valued OID must contain it, and only EQ and NE are accepted;
                            // other value types or operators throw, which ends as false.
                            if (PropertyTag.Equals(propertyRestriction.PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID))
                            {
                                if (property.Value.Discriminator == DS.ptError.ConstVal)
                                {
                                    return _GetResult(false, relop);
                                }
                                switch (propertyRestriction.PropertyValue.Value.Discriminator)
                                {
                                    case DS.ptOID.ConstVal:
                                        {
                                            bool r = OID.Equals(propertyRestriction.PropertyValue.Value.GetoidVal(), oid);
                                            return _GetResult(r, relop);
                                        }
                                    case DS.ptmvOID.ConstVal:
                                        {
                                            bool r = IndexOf(propertyRestriction.PropertyValue.Value.GetMVoidVal(), oid) != -1;
                                            return _GetResult(r, relop);
                                        }
                                    default:
                                        {
                                            throw new JalmeZoException("TODO");
                                        }

                                }
                            }

                            // With parameters set, only string and time values are handled, and
                            // they are tested for equality through Properties.Equals. Because of
                            // that, only EQ and NE can succeed, and any other value type throws
                            // and ends as false.
                            if (propertyRestriction.Parameters.IsInitalized)
                            {
                                switch (propertyRestriction.PropertyValue.Value.Discriminator)
                                {
                                    case DS.ptString8.ConstVal:
                                    case DS.ptUnicodeString.ConstVal:
                                    case DS.ptTime.ConstVal:
                                        if (propertyRestriction.Parameters.GetRelativeTime())
                                        {
                                            propertyRestriction.PropertyValue.Value.SettVal(propertyRestriction.PropertyValue.Value.GettVal() + DateTime.Now.ToFileTimeUtc());
                                        }
                                        bool result = Properties.Equals(propertyRestriction.PropertyValue.Value, property.Value);
                                        return _GetResult(result, relop);

                                    default: throw new JalmeZoException("TODO");
                                }
                            }

                            // When both sides have the same type, multi-valued pairs go to
                            // _Compare2 and scalars to _Compare1, and the resulting sign is tested
                            // against the operator.
                            if (propertyRestriction.PropertyValue.Value.Discriminator == property.Value.Discriminator)
                            {
                                int compareResult = 0;
                                if (PropertyTag.IsMVFlagSet(propertyRestriction.PropertyValue.Value.Discriminator))
                                {
                                    compareResult = _Compare2(property.Value, propertyRestriction.PropertyValue.Value, relop);
                                }
                                else
                                {
                                    compareResult = _Compare1(property.Value, propertyRestriction.PropertyValue.Value);
                                }
                                return _GetResult(compareResult, relop);
                            }
                            else if (PropertyTag.IsMVFlagSet(property.Value.Discriminator))
                            {
                                var compareResult = _Compare3(property.Value, propertyRestriction.PropertyValue.Value, relop);
                                return _GetResult(compareResult, relop);
                            }
                            #endregion
                            break;
                        }
                    case DS.resCompareProperties.ConstVal:
                        {
                            #region TRestrictionCOMPAREPROPS
                            var comparePropertiesRestriction = (DS.ComparePropertiesRestriction)restriction.Restriction[0];
                            int index1 = tags[comparePropertiesRestriction.PropertyTag1];
                            int index2 = tags[comparePropertiesRestriction.PropertyTag2];

                            var property1 = properties[index1];
                            var property2 = properties[index2];
                            #endregion
                            break;
                        }
                    case DS.resBitMask.ConstVal:
                        {
                            #region TRestrictionBITMASK
                            DS.BitMaskRestriction bitMaskRestriction = (DS.BitMaskRestriction)restriction.Restriction[0];
                            int index = tags[bitMaskRestriction.PropertyTag];
                            var property = properties[index];

                            // Only 32-bit long values can be masked; a property of any other type
                            // is no match.
                            if (property.Value.Discriminator != DS.ptLong.ConstVal)
                            {
                                return false;
                            }
                            switch (bitMaskRestriction.BitMaskType)
                            {
                                // Type 0 requires every masked bit to be clear and type 1 at least
                                // one masked bit to be set. For example, value 6 with mask 2 gives
                                // 2, so type 1 matches and type 0 does not.
                                case 0: return (property.Value.GetlVal() & bitMaskRestriction.Mask) == 0;
                                case 1: return (property.Value.GetlVal() & bitMaskRestriction.Mask) != 0;
                                default: throw new JalmeZoException("TODO");
                            }
                            #endregion
                        }
                    case DS.resSize.ConstVal:
                        {
                            #region TRestrictionSIZE
                            DS.SizeRestriction sizeRestriction = (DS.SizeRestriction)restriction.Restriction[0];
                            int index = tags[sizeRestriction.PropertyTag];
                            var property = properties[index];

                            int propertySize;
                            // The size is a fixed byte count for boolean, numeric, time and OID
                            // types, the character count for both string types, and the byte count
                            // for binary values.
                            switch (property.Value.Discriminator)
                            {
                                case DS.ptBoolean.ConstVal:
                                    propertySize = 1;
                                    break;
                                case DS.ptI2.ConstVal:
                                    propertySize = 2;
                                    break;
                                case DS.ptLong.ConstVal:
                                case DS.ptR4.ConstVal:
                                    propertySize = 4;
                                    break;
                                case DS.ptDouble.ConstVal:
                                case DS.ptCurrency.ConstVal:
                                case DS.ptI8.ConstVal:
                                case DS.ptTime.ConstVal:
                                    propertySize = 8;
                                    break;
                                case DS.ptString8.ConstVal:
                                    propertySize = property.Value.GetstrVal().Length;
                                    break;
                                case DS.ptUnicodeString.ConstVal:
                                    propertySize = property.Value.GetwstrVal().Length;
                                    break;
                                case DS.ptOID.ConstVal:
                                    propertySize = 20;
                                    break;
                                case DS.ptBinary.ConstVal:
                                    propertySize = property.Value.GetbinVal().Length;
                                    break;
                                case DS.ptError.ConstVal:
                                    // An error carrying this code is sized by opening the property
                                    // as a binary stream for reading and taking its length. Any
                                    // failure to open or read the stream, and any other error
                                    // code, is no match.
                                    if (property.Value.GetlErr() == _ErrorNotSupported)
                                    {
                                        try
                                        {
                                            using (var stream = _ObjectDataManager.UpdateBinaryStream(oid, sizeRestriction.PropertyTag, BinaryStreamAccessMode.Read))
                                            {
                                                propertySize = (int)stream.Length;
                                            }
                                        }
                                        catch
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                    break;
                                default:
                                    return false;
                            }
                            // The sign of the size comparison is tested against the operator; for
                            // example, size 3 against 5 gives -1, which matches LT and LE but not
                            // EQ.
                            return _GetResult(propertySize.CompareTo(sizeRestriction.Size), sizeRestriction.relop);
                            #endregion
                        }
                    case DS.resExist.ConstVal:
                        {
                            #region TRestrictionEXIST
                            DS.ExistRestriction existRestriction = (DS.ExistRestriction)restriction.Restriction[0];
                            int index = tags[existRestriction.PropertyTag];
                            var property = properties[index];

                            // A property exists when its value is not an error, or when its error
                            // code is the one the size check reads through a binary stream.
                            return property.Value.Discriminator != DS.ptError.ConstVal || property.Value.GetlErr() == _ErrorNotSupported;
                            #endregion
                        }
                    case DS.resSubRestriction.ConstVal:
                        {
                            DS.SubRestriction subRestriction = (DS.SubRestriction)restriction.Restriction[0];
                            // Counts the children of this one object under the sub-object tag with
                            // the nested restriction, and matches when the count is nonzero.
                            return _ObjectDataManager.GetChildrenCount(new DS.OID[][] { new DS.OID[] { oid } }, new DS.TPropertyTag[] { subRestriction.PropertyTagSubObject }, subRestriction.Restriction, true)[0] != 0;
                        }
                }
            }
            catch (Exception)
            {
            }
            // Reached after a caught exception and by every case that breaks out of the switch or
            // has no case at all, such as NULL and comment nodes.
            return false;
        }

        /// <summary>
        /// Returns the text of either string type and null for every other type, which the content
        /// check treats as no match.
        /// </summary>
        private static string _GetStringValue(ref DS.ObjectProperty property)
        {
            if (property.Value.Discriminator == DS.ptString8.ConstVal)
            {
                return property.Value.GetstrVal();
            }
            if (property.Value.Discriminator == DS.ptUnicodeString.ConstVal)
            {
                return property.Value.GetwstrVal();
            }
            return null;
        }

        /// <summary>
        /// Maps a yes/no outcome through EQ (unchanged) or NE (inverted); any other operator
        /// throws, and the evaluator turns that into no match.
        /// </summary>
        private static bool _GetResult(bool original, int relop)
        {
            switch (relop)
            {
                case DS.relopEQ.ConstVal: return original;
                case DS.relopNE.ConstVal: return !original;
                default: throw new JalmeZoException("TODO");
            }
        }

        /// <summary>
        /// Tests a comparison sign against the operator. The value -2 is the helpers' result when
        /// no element decides, and it is false for every operator, including NE.
        /// </summary>
        private static bool _GetResult(int compareResult, int relop)
        {
            if (compareResult == -2)
            {
                return false;
            }
            switch (relop)
            {
                case DS.relopEQ.ConstVal: return compareResult == 0;
                case DS.relopGE.ConstVal: return compareResult >= 0;
                case DS.relopGT.ConstVal: return compareResult > 0;
                case DS.relopLE.ConstVal: return compareResult <= 0;
                case DS.relopLT.ConstVal: return compareResult < 0;
                case DS.relopNE.ConstVal: return compareResult != 0;
                default: throw new JalmeZoException("TODO");
            }
        }

        /// <summary>
        /// These convenience overloads forward to the full overload with the whole list and a
        /// comparer suited to the element type.
        /// </summary>
        public static int IndexOf(IList<DS.TPropertyTag> list, DS.TPropertyTag value)
        {
            return IndexOf(list, value, 0, list.Count, PropertyTag.EqualityComparer.Instance);
        }

        public static int IndexOf(IList<DS.OID> list, DS.OID value)
        {
            return IndexOf(list, value, 0, list.Count, OID.EqualityComparer.Instance);
        }

        public static int IndexOf<T>(IList<T> list, T value)
        {
            return IndexOf<T>(list, value, 0, list.Count, EqualityComparer<T>.Default);
        }

        public static int IndexOf<T>(IList<T> list, T value, IEqualityComparer<T> comparer)
        {
            return IndexOf<T>(list, value, 0, list.Count, comparer);
        }

        public static int IndexOf<T>(IList<T> list, T value, int startIndex, int count)
        {
            return IndexOf(list, value, startIndex, count, EqualityComparer<T>.Default);
        }

        /// <summary>
        /// Linear search from list[startIndex] to list[startIndex + count - 1] that returns the
        /// first index whose element equals value, or -1 when none does. A null comparer falls back
        /// to the default one, and callers must keep startIndex + count within the list, because
        /// the indexer is used without a range check.
        /// </summary>
        public static int IndexOf<T>(IList<T> list, T value, int startIndex, int count, IEqualityComparer<T> comparer)
        {
            if (comparer == null)
            {
                comparer = EqualityComparer<T>.Default;
            }
            int end = startIndex + count;
            for (int i = startIndex; i < end; i++)
            {
                if (comparer.Equals(list[i], value))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Orders two values of the same scalar type, dispatching on the first value's type. OIDs
        /// are compared by their string form and binary values element by element through Compare.
        /// </summary>
        private static int _Compare1(DS.PropertyValue value1, DS.PropertyValue value2)
        {
            switch (value1.Discriminator)
            {
                case DS.ptBoolean.ConstVal: return value1.GetbVal().CompareTo(value2.GetbVal());
                case DS.ptCurrency.ConstVal: return value1.GetcurVal().CompareTo(value2.GetcurVal());
                case DS.ptDouble.ConstVal: return value1.GetdblVal().CompareTo(value2.GetdblVal());
                // short.CompareTo can return the raw difference of the two values, so Math.Sign
                // stops a difference of exactly -2 from being read as the undecided value in
                // _GetResult.
                case DS.ptI2.ConstVal: return Math.Sign(value1.GetiVal().CompareTo(value2.GetiVal()));
                case DS.ptI8.ConstVal: return value1.GetliVal().CompareTo(value2.GetliVal());
                case DS.ptLong.ConstVal: return value1.GetlVal().CompareTo(value2.GetlVal());
                case DS.ptR4.ConstVal: return value1.GetfVal().CompareTo(value2.GetfVal());
                case DS.ptString8.ConstVal: return value1.GetstrVal().CompareTo(value2.GetstrVal());
                case DS.ptTime.ConstVal: return value1.GettVal().CompareTo(value2.GettVal());
                case DS.ptUnicodeString.ConstVal: return value1.GetwstrVal().CompareTo(value2.GetwstrVal());
                case DS.ptOID.ConstVal: return OID.ToString(value1.GetoidVal()).CompareTo(OID.ToString(value2.GetoidVal()));
                case DS.ptBinary.ConstVal: return Compare(value1.GetbinVal(), value2.GetbinVal());
                case DS.ptError.ConstVal: return value1.GetlErr().CompareTo(value2.GetlErr());
                default: throw new System.ArgumentException("TODO");
            }
        }

        /// <summary>
        /// Lexicographic order: the first unequal element decides, and otherwise the shorter array
        /// is smaller. For example, {1,2} against {1,2,3} gives -1, and two empty arrays compare
        /// equal.
        /// </summary>
        public static int Compare<T>(T[] array1, T[] array2)
            where T : System.IComparable<T>
        {
            int minLength = Math.Min(array1.Length, array2.Length);
            for (int i = 0; i < minLength; i++)
            {
                int r = array1[i].CompareTo(array2[i]);
                if (r < 0)
                {
                    return -1;
                }
                else if (r > 0)
                {
                    return 1;
                }
            }
            return array1.Length.CompareTo(array2.Length);
        }

        /// <summary>
        /// Compares two multi-valued values of the same type. Any multi-valued type not listed
        /// here, binary among them, gives -2 and therefore no match.
        /// </summary>
        private static int _Compare2(DS.PropertyValue value1, DS.PropertyValue value2, int relop)
        {
            switch (value1.Discriminator)
            {
                case DS.ptmvCurrency.ConstVal: return _Compare(value1.GetMVcurVal(), value2.GetMVcurVal(), relop);
                case DS.ptmvDouble.ConstVal: return _Compare(value1.GetMVdblVal(), value2.GetMVdblVal(), relop);
                case DS.ptmvI2.ConstVal: return _Compare(value1.GetMViVal(), value2.GetMViVal(), relop);
                case DS.ptmvI8.ConstVal: return _Compare(value1.GetMVliVal(), value2.GetMVliVal(), relop);
                case DS.ptmvLong.ConstVal: return _Compare(value1.GetMVlVal(), value2.GetMVlVal(), relop);
                case DS.ptmvR4.ConstVal: return _Compare(value1.GetMVfVal(), value2.GetMVfVal(), relop);
                case DS.ptmvString8.ConstVal: return _Compare(value1.GetMVstrVal(), value2.GetMVstrVal(), relop);
                case DS.ptmvTime.ConstVal: return _Compare(value1.GetMVtVal(), value2.GetMVtVal(), relop);
                case DS.ptmvUnicodeString.ConstVal: return _Compare(value1.GetMVwstrVal(), value2.GetMVwstrVal(), relop);
                case DS.ptmvOID.ConstVal: return _Compare(value1.GetMVoidVal(), value2.GetMVoidVal(), relop);
                default: return -2;
            }
        }

        /// <summary>
        /// Compares each element of a multi-valued property with one wanted value, choosing the
        /// multi-valued getter by the wanted value's scalar type; unlisted types give -2.
        /// </summary>
        private int _Compare3(DS.PropertyValue existentValue, DS.PropertyValue neededValue, int relop)
        {
            switch (neededValue.Discriminator)
            {
                case DS.ptCurrency.ConstVal: return _Compare(existentValue.GetMVcurVal(), neededValue.GetcurVal(), relop);
                case DS.ptDouble.ConstVal: return _Compare(existentValue.GetMVdblVal(), neededValue.GetdblVal(), relop);
                case DS.ptI2.ConstVal: return _Compare(existentValue.GetMViVal(), neededValue.GetiVal(), relop);
                case DS.ptI8.ConstVal: return _Compare(existentValue.GetMVliVal(), neededValue.GetliVal(), relop);
                case DS.ptLong.ConstVal: return _Compare(existentValue.GetMVlVal(), neededValue.GetlVal(), relop);
                case DS.ptR4.ConstVal: return _Compare(existentValue.GetMVfVal(), neededValue.GetfVal(), relop);
                case DS.ptString8.ConstVal: return _Compare(existentValue.GetMVstrVal(), neededValue.GetstrVal(), relop);
                case DS.ptTime.ConstVal: return _Compare(existentValue.GetMVtVal(), neededValue.GettVal(), relop);
                case DS.ptUnicodeString.ConstVal: return _Compare(existentValue.GetMVwstrVal(), neededValue.GetwstrVal(), relop);
                case DS.ptOID.ConstVal: return _Compare(existentValue.GetMVoidVal(), neededValue.GetoidVal(), relop);
                case DS.ptBinary.ConstVal: return _Compare(existentValue.GetMVbinVal(), neededValue.GetbinVal(), relop);
                default: return -2;
            }
        }

        /// <summary>
        /// OIDs are converted to their string forms so that the generic comparison orders them as
        /// text.
        /// </summary>
        private static int _Compare(DS.OID[] superset, DS.OID[] set, int relop)
        {
            var s1 = OID.ToStrings(superset);
            var s2 = OID.ToStrings(set);
            return _Compare(s1, s2, relop);
        }

        /// <summary>
        /// Tests each pair of set and superset elements, with set order outermost and the superset
        /// element on the left. It returns the first outcome whose list contains the raw relop
        /// code: -1 for codes 0, 1 and 5, 0 for codes 1, 3 and 4, and 1 for codes 2, 3 and 5. If no
        /// pair decides, or either array is empty, the result is -2.
        /// </summary>
        private static int _Compare<T>(T[] superset, T[] set, int relop)
            where T : IComparable<T>
        {
            for (int i = 0; i < set.Length; i++)
            {
                for (int j = 0; j < superset.Length; j++)
                {
                    switch (Math.Sign(superset[j].CompareTo(set[i])))
                    {
                        case -1:
                            if (relop == 0 || relop == 1 || relop == 5)
                            {
                                return -1;
                            }
                            break;
                        case 0:
                            if (relop == 4 || relop == 1 || relop == 3)
                            {
                                return 0;
                            }
                            break;
                        case 1:
                            if (relop == 2 || relop == 3 || relop == 5)
                            {
                                return 1;
                            }
                            break;
                    }
                }
            }
            return -2;
        }

        private static int _Compare(DS.OID[] set, DS.OID value, int relop)
        {
            var s1 = OID.ToStrings(set);
            var s2 = OID.ToString(value);
            return _Compare(s1, s2, relop);
        }

        /// <summary>
        /// Byte arrays do not implement IComparable, so the comparer overload is used with
        /// ByteArrayComparer.
        /// </summary>
        private static int _Compare(byte[][] set, byte[] value, int relop)
        {
            return _Compare(set, value, relop, ByteArrayComparer.Instance);
        }

        private static int _Compare<T>(T[] set, T value, int relop)
            where T : IComparable<T>
        {
            return _Compare(set, value, relop, Comparer<T>.Default);
        }

        /// <summary>
        /// The same scan against one value, with each element on the left of the comparison. For
        /// example, relop 2 with set {1, 7} against 4 skips 1 because -1 is not accepted for code
        /// 2, then returns 1 at 7; the result is -2 when no element decides.
        /// </summary>
        private static int _Compare<T>(T[] set, T value, int relop, IComparer<T> comparer)
        {
            for (int i = 0; i < set.Length; i++)
            {
                switch (Math.Sign(comparer.Compare(set[i], value)))
                {
                    case -1:
                        if (relop == 0 || relop == 1 || relop == 5)
                        {
                            return -1;
                        }
                        break;
                    case 0:
                        if (relop == 4 || relop == 1 || relop == 3)
                        {
                            return 0;
                        }
                        break;
                    case 1:
                        if (relop == 2 || relop == 3 || relop == 5)
                        {
                            return 1;
                        }
                        break;
                }
            }
            return -2;
        }

        /// <summary>
        /// True when every element of set is a key of the dictionary built from superset; an empty
        /// set is contained in any superset.
        /// </summary>
        public static bool Contains<T>(T[] superset, T[] set)
        {
            var dictionary = TemplateLibrary.Sets.CreateDictionary<T>(superset);
            for (int i = 0; i < set.Length; i++)
            {
                if (!dictionary.ContainsKey(set[i]))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion Methods
    }
}
