/*
 * Static helpers that turn a search value and a property tag into a TableRestriction. The boolean,
 * single-value and equal-date cases build a small tree of TableRestrictionHelper,
 * PropertyRestrictionHelper and ExistRestrictionHelper nodes. The string case hands off to
 * SearchRestrictionBuilder, and the date range case fills TableRestriction and PropertyRestriction
 * objects directly. No state is kept, so calls may come in any order.
 */
using System;
using DS;
using ApplicationServerConverters = Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using ObjectModelData = Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Searching;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls
{
    /// <summary>
    /// supply usefull methods to build a search restriction
    /// </summary>
    public static class SearchLineRestrictionBuilder
    {
        /// <summary>
        /// Adds nothing of its own: the arguments go to
        /// SearchRestrictionBuilder.BuildStringRestriction in the same order, including a null
        /// subContainerPropertyTag.
        /// </summary>
        public static TableRestriction BuildStringRestrict(string[] values, TPropertyTag stringPropertyTag, TPropertyTag? subContainerPropertyTag)
        {
            return SearchRestrictionBuilder.BuildStringRestriction(values, stringPropertyTag, subContainerPropertyTag);
        }

        /// <summary>
        /// build a general search restriction based on single word value
        /// </summary>
        /// <param name="value">value, must be an ObjectProperty instance</param>
        /// <param name="tag">tag</param>
        /// <returns>search restiction</returns>
        public static TableRestriction BuildGeneralRestrict(ObjectProperty value, TPropertyTag tag)
        {
            // A table node with code 4 holds exactly one property node that pairs tag with value
            // under code 4. GetTableRestriction then converts the helper tree into the returned
            // restriction.
            ApplicationServerConverters.TableRestrictionHelper result = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(4);
            result.Add(new ApplicationServerConverters.PropertyRestrictionHelper(tag, value, 4));
            return result.GetTableRestriction();
        }

        /// <summary>
        /// build a search restriction based on bool value
        /// </summary>
        /// <param name="value">the value to search: true - the object must be check by this flag in lse - may be check or uncheck</param>
        /// <param name="tag">the tag to search</param>
        /// <returns>search restriction</returns>
        public static TableRestriction BuildBoolRestrict(bool value, TPropertyTag tag)
        {
            ApplicationServerConverters.TableRestrictionHelper result = null;
            // true gives the same one-node shape as BuildGeneralRestrict. false gives a table node
            // with code 0x01 over two children, in this order: a table node with code 0x02
            // wrapping an existence check on tag, and a property node pairing tag with false under
            // code 0x04.
            if (value)
            {
                result = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(0x04);
                result.Add(new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(tag, value, 0x04));
            }
            else
            {
                result = new ApplicationServerConverters.TableRestrictionHelper(0x01);
                result.Add(new ApplicationServerConverters.IRestrictionHelper[]
                {
                    new ApplicationServerConverters.TableRestrictionHelper(0x02, new ApplicationServerConverters.IRestrictionHelper[]
                    {
                        new ApplicationServerConverters.ExistRestrictionHelper(tag)
                    }),
                    new ApplicationServerConverters.PropertyRestrictionHelper(tag, value, 0x04)
                });
            }
            return result.GetTableRestriction();
        }

        public static TableRestriction BuildSimpleDateRestrict(System.DateTime valueBegin, System.DateTime valueEnd, TPropertyTag tag, bool utcTime = false)
        {
            // Equal bounds become a single property node on valueBegin under code 0x04. The value
            // is passed as a DateTime without file time conversion, so utcTime has no effect on
            // this path.
            if (valueBegin == valueEnd)
            {
                ApplicationServerConverters.PropertyRestrictionHelper helper = new ApplicationServerConverters.PropertyRestrictionHelper(tag, valueBegin, 0x04);
                return (TableRestriction)new ApplicationServerConverters.TableRestrictionHelper(0x04, new ApplicationServerConverters.IRestrictionHelper[] { helper, });
            }

            TableRestriction result = new TableRestriction();
            result.RestrictionType = 0;
            PropertyValue valBeginValue = new PropertyValue();
            // Both bounds become Windows file times. ToFileTime takes an unspecified-kind value as
            // local time and shifts it to UTC, while ToFileTimeUtc takes it as UTC already. In a
            // zone at UTC+3, an unspecified 12:00 gives 09:00 UTC with utcTime false and 12:00 UTC
            // with it true.
            valBeginValue.SettVal(utcTime ? valueBegin.ToFileTimeUtc() : valueBegin.ToFileTime());
            PropertyValue valEndValue = new PropertyValue();
            valEndValue.SettVal(utcTime ? valueEnd.ToFileTimeUtc() : valueEnd.ToFileTime());

            // Each bound sets the tag on both the restriction and its value. The begin bound uses
            // relop 3 and the end bound relop 1, and they go into Restriction in that order under
            // RestrictionType 0.
            PropertyRestriction prBegin = new PropertyRestriction();
            prBegin.PropertyTag = tag;
            prBegin.PropertyValue.PropertyTag = tag;
            prBegin.PropertyValue.Value = valBeginValue;
            prBegin.relop = 3;

            PropertyRestriction prEnd = new PropertyRestriction();
            prEnd.PropertyTag = tag;
            prEnd.PropertyValue.PropertyTag = tag;
            prEnd.PropertyValue.Value = valEndValue;
            prEnd.relop = 1;

            result.Restriction = new object[] { prBegin, prEnd };
            return result;
        }
    }
}
