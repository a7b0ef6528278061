using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Formatters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer.Auxiliary;
using TimePeriodEnum = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer.Auxiliary.TimePeriodMaper.TimePeriodEnum;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using String = System.String;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer
{
  class RowItem
  {
    public int ItemsCount;
    public int UnreadedItemsCount;
    public int? ValueIndex;
    public IPropertyValueHolder Value;
    public TPropertyTag Tag;
    public RowItem Parent;
    public object FormattedDisplayName { get { return DisplayValue.DisplayName; } }
    public SortedDictionary<SortedValue, RowItem> Values = new SortedDictionary<SortedValue, RowItem>();
    public SortedValue DisplayValue;

    DateTimeHelper _DateTimeHelper = new DateTimeHelper();

    IJalmeZoSession _Session;

    public RowItem(IJalmeZoSession session)
    {
      _Session = session;
    }

    internal DateTimeHelper DateTimeHelper { get { return _DateTimeHelper; } }

    internal void Fill(IPropertyValueHolder[][] properties, OID[] requestedObjects, List<TPropertyTag> gropedTags, int level, RowItem parent)
    {
      // The last grouped tag holds the read flag rather than a grouping level, so recursion stops
      // one level before it.
      if (gropedTags.Count - 1 <= level)
        return;
      SortedDictionary<SortedValue, List<int>> subValues = new SortedDictionary<SortedValue, List<int>>();
      for (int i = 0; i < requestedObjects.Length; i++)
      {
        TPropertyTag tag = gropedTags[level];
        IPropertyValueHolder propertyValue = properties[i][level];
        SortedValue[] sortedValues = _PropertiesToSortedValues(_Session, tag, propertyValue);


        if (propertyValue.Property.Discriminator == DS.ptTime.ConstVal)
        {
          // File time is converted to a local calendar date before it is bucketed, so grouping
          // follows the local day, not the UTC one.
          sortedValues[0].TimePeriod = _DateTimeHelper.GetTimePeriod(DateTime.FromFileTimeUtc(propertyValue.Property.GettVal()).ToLocalTime().Date);
          if (sortedValues[0].TimePeriod.HasValue)
          {
            // The bucket's text replaces the formatted date only when the helper returns a
            // non-empty string; otherwise the original text is kept.
            string strValue = _DateTimeHelper.GetTimePeriodStringRepresantation(sortedValues[0].TimePeriod);
            if (!string.IsNullOrEmpty(strValue))
              sortedValues[0].Value = strValue;
          }
        }
        // The last column of each row is the read flag; a missing flag counts the item as unread,
        // as does a false one.
        IPropertyValueHolder unreadedFlag = properties[i][gropedTags.Count - 1];
        // j is the position of the value within the property, so for a multi-object property it
        // indexes the OID array that the restriction reads back.
        int j = 0;
        foreach (SortedValue value in sortedValues)
        {
          // A multi-valued property puts the same row index under several keys, so one object can
          // be counted in more than one child.
          if (!subValues.ContainsKey(value))
            subValues.Add(value, new List<int>());
          subValues[value].Add(i);
          RowItem childItem;
          if (!Values.TryGetValue(value, out childItem))
          {
            // A child is created once per distinct value, and later rows only raise its counts, so
            // Value and ValueIndex come from the first row that produced it.
            childItem = new RowItem(_Session) {ValueIndex = j, Value = propertyValue, Tag = tag, DisplayValue = value, Parent = parent};
            Values.Add(value, childItem);
          }
          childItem.ItemsCount++;
          if (!unreadedFlag.Exists)
            childItem.UnreadedItemsCount++;
          else if (!unreadedFlag.Property.GetbVal())
            childItem.UnreadedItemsCount++;
          j++;
        }
      }
      // Each child recurses only over the rows that landed in it, so counts at the next level are
      // counted within that group.
      foreach (var pair in subValues)
      {
        var indexies = pair.Value;
        List<IPropertyValueHolder[]> newPropertyValues = new List<IPropertyValueHolder[]>();
        List<OID> newRequestedObjects = new List<OID>();
        foreach (var index in indexies)
        {
          newPropertyValues.Add(properties[index]);
          newRequestedObjects.Add(requestedObjects[index]);
        }
        Values[pair.Key].Fill(newPropertyValues.ToArray(), newRequestedObjects.ToArray(), gropedTags, level + 1, Values[pair.Key]);
      }
    }

    /// <summary>
    /// An absent or null value yields an empty array, so that row adds no child and is left out of
    /// the deeper levels.
    /// </summary>
    public SortedValue[] _PropertiesToSortedValues(IJalmeZoSession session, TPropertyTag tag, IPropertyValueHolder propertyValue)
    {
      if (propertyValue == null || !propertyValue.Exists)
        return new SortedValue[0];
      switch (tag.Type)
      {
        case DS.ptOID.ConstVal:
          OID oid = propertyValue.Property.GetoidVal();
          string[] formattedValues = session.GetObjectsDisplayNames(new OID[] { oid });
          List<SortedValue> formattedValues2 = new List<SortedValue>();
          SortedValue sortedValue2 = new SortedValue();
          // An empty or unspecified reference is shown with the "not set" text instead of the
          // looked-up name.
          if (oid.IsEmptyOrUnspecified())
          {
            sortedValue2.Value = Resource.PropertyNotSetText;
          }
          else
          {
            sortedValue2.Value = formattedValues[0];
          }
          formattedValues2.Add(sortedValue2);

          return formattedValues2.ToArray();

        case DS.ptmvOID.ConstVal:
          List<SortedValue> multiFormattedValue = new List<SortedValue>();
          List<OID> apValues = new List<OID>();
          if (propertyValue.Exists)
          {
            OID[] apID = propertyValue.Property.GetMVoidVal();
            apValues.AddRange(apID);
          }
          else
          {
            // Only reached if Exists is false, which the guard above already returns on.
            apValues.Add(OIDConverter.Unspecified);
          }
          string[] formattedMValues = session.GetObjectsDisplayNames(apValues.ToArray());
          for (int i = 0; i < formattedMValues.Length; i++)
          {
            SortedValue mSortedValue = new SortedValue();
            if (apValues[i].IsEmptyOrUnspecified())
            {
              mSortedValue.Value = Resource.PropertyNotSetText;
            }
            else
            {
              mSortedValue.Value = formattedMValues[i];
            }
            multiFormattedValue.Add(mSortedValue);

          }
          return multiFormattedValue.ToArray();
        default:
          List<SortedValue> formattedValues3 = new List<SortedValue>();
          SortedValue sortedValue3 = new SortedValue();
          sortedValue3.Value = ObjectPropertyFormatter.ToString(new ObjectProperty(tag, propertyValue.Property), AttributeFormat.DateTime);
          formattedValues3.Add(sortedValue3);
          return formattedValues3.ToArray();
      }
    }

    /// <summary>
    /// Key for grouping: two values that both carry a time period compare by that period alone,
    /// otherwise by ordinal text.
    /// </summary>
    public class SortedValue : IComparable
    {
      internal string Value;
      internal TimePeriodEnum? TimePeriod;

      public override bool Equals(object obj)
      {
        var sortedValue = obj as SortedValue;
        if (sortedValue == null)
          return false;
        // Equals and CompareTo must stay in agreement, since the SortedDictionary keys use
        // CompareTo.
        if (sortedValue.TimePeriod.HasValue && TimePeriod.HasValue)
          return sortedValue.TimePeriod == TimePeriod;
        return sortedValue.Value == Value;
      }

      public override int GetHashCode()
      {
        if (TimePeriod.HasValue)
          return TimePeriod.GetHashCode();
        if (Value != null)
          return Value.GetHashCode();
        return base.GetHashCode();
      }

      internal string DisplayName
      {
        get
        {
          if (TimePeriod.HasValue)
            TimePeriodMaper.GetTimePeriodTextRepresentation(TimePeriod.Value);
          return Value;
        }
      }

      public int CompareTo(object obj)
      {
        var sv = obj as SortedValue;
        if (sv == null)
          return -1;
        if (sv.TimePeriod.HasValue && TimePeriod.HasValue)
        {
          if (TimePeriod.Value == sv.TimePeriod.Value)
            return 0;
          return TimePeriod.Value < sv.TimePeriod.Value ? -1 : 1;
        }
        return String.CompareOrdinal(Value, sv.Value);
      }
    }

    internal TableRestriction? Restriction
    {
      get
      {
        // A missing value selects items where the property does not exist at all.
        if (!Value.Exists)
        {
          var existRestr = new ExistRestrictionHelper(Tag);
          var innerRestr = new TableRestrictionHelper(DS.resNOT.ConstVal, existRestr);
          return innerRestr.GetTableRestriction();
        }
        if (Value.Property.Discriminator == DS.ptTime.ConstVal)
        {
          // A date without a known period falls back to Unknown.
          var value = TimePeriodEnum.Unknown;
          if (DisplayValue != null && DisplayValue.TimePeriod.HasValue)
            value = DisplayValue.TimePeriod.Value;
          return _DateTimeHelper.GetRestriction(Value, value, Tag);
        }
        if (Tag.Type == DS.ptmvOID.ConstVal && ValueIndex.HasValue)
        {
          // For a multi-object value, the filter matches only the single OID this node grouped on,
          // chosen by ValueIndex.
          var restr = new PropertyRestrictionHelper(Tag, Value.Property.GetMVoidVal()[ValueIndex.Value], DS.relopEQ.ConstVal);
          var troper = new TableRestrictionHelper(DS.resAND.ConstVal, restr);
          return troper.GetTableRestriction();
        }
        else
        {
          var restr = new PropertyRestrictionHelper(Tag, Value.Property, DS.relopEQ.ConstVal);
          var troper = new TableRestrictionHelper(DS.resAND.ConstVal, restr);
          return troper.GetTableRestriction();
        }
      }
    }
  }
}
