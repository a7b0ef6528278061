/*
 * Builds a tree of classification groups for one dictionary object and totals found-document
 * counts on it. ExtractGroups has to run first: it reads the dictionary and its child folders and
 * keeps as groups those whose unique name parses as an integer. AddDocumentsCount then adds counts
 * per record code, creating groups on demand and attaching a dotted code such as "3.2" to the
 * group named by its first segment. GetSortedMainGroups returns the integer-coded groups in code
 * order.
 */
using System;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using System.Collections.Generic;
using System.Linq;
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
  internal class ComplexDictionary
  {
    private IJalmeZoSession _Session;
    private OID _DictionaryID;
    /// <summary>
    /// Holds both main groups and subgroups, keyed by trimmed code and compared case-insensitively,
    /// so a repeated code replaces the earlier entry.
    /// </summary>
    private SortedDictionary<string, Group> _GroupsDict = new SortedDictionary<string, Group>(StringComparer.CurrentCultureIgnoreCase);

    public ComplexDictionary(IJalmeZoSession session, OID dictionaryID)
    {
      _Session = session;
      _DictionaryID = dictionaryID;
    }

    public void ExtractGroups()
    {
      Dictionary<OID, object> rootGroups = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
      // The dictionary object itself is a candidate too, so it becomes a group if its own unique
      // name is an integer; the values are unused.
      rootGroups[_DictionaryID] = null;
      OID[] items = _Session.ObjectDataManager.GetChildren(new OID[] { _DictionaryID }, new TPropertyTag[] { Folder.Attributes.Folders.Tag }, default(TableRestriction), false, true);
      if ((items != null) && (items.Length != 0))
      {
        rootGroups.FillDictionary(items);
      }
      OID[] groupIDs = rootGroups.GetKeyArray();
      IPropertyValueHolder[][] groupProps = _Session.GetObjectsProperties(groupIDs, 
        new TPropertyTag[] { 
          PropertyTags.ObjectWithUniqueName.UniqueName, 
          PR.DisplayName 
        });
      for (int i = 0; i < groupIDs.Length; ++i)
      {
        IPropertyValueHolder[] props = groupProps[i];
        // Properties come back in the order requested: the unique name first, then the display
        // name. Objects with no unique name or a non-integer one are skipped.
        if ((props != null) && (props.Length != 0) && props[0].Exists)
        {
          string code = props[0].Property.GetwstrVal().Trim();
          int temp;
          if (int.TryParse(code, out temp))
          {
            // If the object has no display name, its ID string is shown instead.
            string displayName = groupIDs[i].ToStringRepresentation();
            if (props[1].Exists)
            {
              displayName = props[1].Property.GetstrVal();
            }
            Group group = new Group(_Session, groupIDs[i], code, displayName);
            _GroupsDict[group.Code] = group;
          }
        }
      }
    }


    public void AddDocumentsCount(OID recordID, string recordDispName, string recordCode, int foundDocumentsCount)
    {
      string code = recordCode.Trim();
      Group group;
      if (!_GroupsDict.TryGetValue(code, out group))
      {
        // A null display name makes the Group constructor load the code and display name from the
        // server.
        group = new Group(_Session, recordID, code, null);
        _GroupsDict[code] = group;
      }
      // The count is added before attaching, so the parent receives it through AddChildGroup.
      group.AddDocumentsCount(foundDocumentsCount);
      int temp;
      if (!int.TryParse(code, out temp))
      {
        string[] strs = code.Split(new char[] { '.' });
        if (strs != null && strs.Length > 0)
        {
          string parentCode = strs[0];
          // A code with no dot splits to itself, so a non-integer code without a dot is never
          // attached and, not being a main group, is also left out of GetSortedMainGroups.
          if (parentCode != code)
          {
            Group parentGroup;
            if (!_GroupsDict.TryGetValue(parentCode, out parentGroup))
            {
              // A dotted code whose first segment was not loaded by ExtractGroups or added earlier
              // stops the whole run.
              throw new ApplicationException(string.Format(Resource.ParentGroupForRecordAndCodeNotFound, 
                recordID.ToStringRepresentation(), recordCode, _DictionaryID.ToStringRepresentation()));
            }
            parentGroup.AddChildGroup(group);
          }
        }
      }
    }

    public Group[] GetSortedMainGroups()
    {
      List<Group> list = new List<Group>();
      foreach (KeyValuePair<string, Group> kvp in _GroupsDict)
      {
        if (kvp.Value.IsMainGroup)
          list.Add(kvp.Value);
      }
      Group []mainGroups = list.ToArray();
      // Sorting uses Group.CompareTo, which compares CodeAsFloat values.
      Array.Sort(mainGroups);
      return mainGroups;
    }
  }
}
