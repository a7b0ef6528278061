/*
 * One node of the classification tree: a record ID with its code, display name, accumulated
 * found-document count and child groups. When either the code or the display name is missing, the
 * constructor loads both from the server, and the record's unique name becomes the code. A code
 * that parses as an integer marks a main group. Sorting goes through CodeAsFloat, which turns a
 * dotted code into a number, while equality and hashing use only the record ID.
 */
using System;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using System.Collections.Generic;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using PR = global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ClassificationReportsByType
{
  internal class Group : IComparable
  {
    private IJalmeZoSession _Session;
    private OID _RecordID;
    private string _Code;
    private string _DisplayName;
    private int _FoundDocumentsCount;
    /// <summary>
    /// Computed on first read of IsMainGroup and then cached.
    /// </summary>
    private bool? _IsMainGroup;
    private Dictionary<string, Group> _ChildGroupsDict = new Dictionary<string, Group>(StringComparer.CurrentCultureIgnoreCase);
    /// <summary>
    /// -1 marks the value as not yet computed.
    /// </summary>
    private float _CodeAsFloat = -1;

    public Group(IJalmeZoSession session, OID recordID, string code, string displayName)
    {
      _Session = session;
      _RecordID = recordID;
      _Code = code;
      _DisplayName = displayName;
      // If either value is missing, both are replaced, so a code passed in is overwritten by the
      // record's unique name.
      if (string.IsNullOrWhiteSpace(_Code) || string.IsNullOrWhiteSpace(_DisplayName))
      {
        IPropertyValueHolder[] values = _Session.GetObjectsProperties(new OID[] { _RecordID }, new TPropertyTag[] 
        {
          PropertyTags.ObjectWithUniqueName.UniqueName,
          PR.DisplayName,
        })[0];
        // Only the first row of the result is used, since exactly one ID was requested.
        if ((values == null) || (values.Length == 0))
          throw new ApplicationException(string.Format(Resource.FailGetPropsForObject, 
            _RecordID.ToStringRepresentation()));
        if (values[0].Exists)
        {
          _Code = values[0].Property.GetwstrVal().Trim();
        }
        else
        {
          // A record without a unique name has no code to place it in the tree, so it is rejected.
          throw new ApplicationException(string.Format(Resource.RecordWithNoUniqName, _RecordID.ToStringRepresentation()));
        }
        string strIdDisp = _RecordID.ToStringRepresentation();
        if (values[1].Exists)
        {
          strIdDisp = values[1].Property.GetstrVal();
        }
        _DisplayName = strIdDisp;
      }
    }

    public string Code
    {
      get { return _Code; }
    }

    public override string ToString()
    {
      return _DisplayName;
    }

    public override int GetHashCode()
    {
      return Dravodor.JalmeZo.ApplicationServer.Converters.OID.GetHashCode(_RecordID);
    }

    public override bool Equals(object obj)
    {
      // A Group argument is compared by its record ID; any other argument is cast to OID.
      Group other = obj as Group;
      if (other != null)
        return _RecordID.IsEquals(other._RecordID);
      return _RecordID.IsEquals((OID)obj);
    }

    public void AddDocumentsCount(int foundDocumentsCount)
    {
      _FoundDocumentsCount += foundDocumentsCount;
    }

    public int FoundDocumentsCount
    {
      get { return _FoundDocumentsCount;}
    }

    public void AddChildGroup(Group group)
    {
      _ChildGroupsDict[group.Code] = group;
      // The parent takes the child's total at the moment of attachment; counts added to the child
      // later do not reach the parent. Attaching the same code again replaces the entry but adds
      // the count again.
      _FoundDocumentsCount += group.FoundDocumentsCount;
    }

    public Group[] ChildGroups
    {
      get 
      {
        // A new array is built and sorted by CompareTo on each read.
        Group[] array = _ChildGroupsDict.GetValueArray();
        Array.Sort(array);
        return array;
      }
    }

    public bool IsMainGroup
    {
      get
      {
        if (!_IsMainGroup.HasValue)
        {
          int code;
          // For example "12" is a main group and "12.3" is not.
          _IsMainGroup = int.TryParse(_Code, out code);
        }
        return _IsMainGroup.Value;
      }
    }

    public float CodeAsFloat
    {
      get
      {
        if (_CodeAsFloat == -1)
        {
          // Each segment is weighted ten times less than the one before: "3.2.5" gives 3 + 2*0.1 +
          // 5*0.01 = 3.25. Any segment that is not an integer throws.
          string[] strs = Code.Split(new char[] { '.' });
          float res = 0;
          float k = 1;
          for (int i = 0; i < strs.Length; ++i)
          {
            string str = strs[i];
            int val = 0;
            if (int.TryParse(str, out val))
            {
              res += val*k;
              k *= 0.1f;
            }
            else
              throw new ApplicationException(string.Format(Resource.ErrorParseCodeForRecord, 
                _RecordID.ToStringRepresentation()));
          }
          _CodeAsFloat = res;
        }
        return _CodeAsFloat;
      }
    }

    #region IComparable Members

    public int CompareTo(object obj)
    {
      // An argument that is not a Group throws InvalidCastException.
      Group arg = (Group)obj;
      return CodeAsFloat.CompareTo(arg.CodeAsFloat);
    }

    #endregion
  }
}
