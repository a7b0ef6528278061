/*
 * Lists and counts the child objects of parent objects under container property tags, adds the
 * members of virtual containers to those lists, and reads existence, parent counts, container
 * contents, property values and binary property streams. Each public method that reaches the user
 * connection does so inside a TransactionLocker, which is a read lock except for writable binary
 * streams. Child listing runs GetChildren, then _InternalGetChildren, then _InternalGetChildrenEx,
 * which recurses through filter sources and collects distinct OIDs in one shared result
 * dictionary. When virtual members were merged in, the combined set is sorted again with
 * RestrictObjects. Child counting takes the database counts and recomputes only the groups whose
 * parents have virtual filter infos.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Security.Cryptography;
  using DS;
  using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
  using Dravodor.JalmeZo.ApplicationServer.IO;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Extensions;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
  using Dravodor.TemplateLibrary;
  using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

  internal partial class ObjectDataManager :
    DisposableMarshalByRefObject,
    IObjectDataManagerInternal,
    IObjectDataManager,
    IDisposable,
    IObjectDataManagerRestrictObjects,
    IObjectDataManagerGetObjectsInContainers
  {
    /// <summary>
    /// Copies the outer dictionary and each inner OID set into new dictionaries with the same
    /// comparers, so adding parents to the copy leaves source unchanged; the inner values are
    /// copied as they are.
    /// </summary>
    private Dictionary<TPropertyTag, Dictionary<OID, object>> _CopyProcessedParents(Dictionary<TPropertyTag, Dictionary<OID, object>> source)
    {
      var ret = new Dictionary<TPropertyTag, Dictionary<OID, object>>(
        source.Count, PropertyTag.EqualityComparer.Instance);

      foreach (var kvp in source)
      {
        ret[kvp.Key] = new Dictionary<OID, object>(kvp.Value, Converters.OID.EqualityComparer.Instance);
      }

      return ret;
    }

    public OID[] GetChildren(OID[] parentObjectOIDs, TPropertyTag[] containerTags, TableRestriction searchRestriction, SortOrderSet sort)
    {
      // An empty array is rejected with ArgumentNullException, the same as null.
      if (parentObjectOIDs == null || parentObjectOIDs.Length == 0)
        throw new ArgumentNullException("parentObjectOIDs");

      if (containerTags == null || containerTags.Length == 0)
        throw new ArgumentNullException("containerTags");

      _ValidateContainerTags(containerTags, "containerTags");

      using (new TransactionLocker(_UserConnection, Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType.Read))
      {
        // This overload always includes the container property tags; the other overload lets the
        // caller choose.
        containerTags = _PrepareContainerPropertyTags(parentObjectOIDs, containerTags, true);
        var result = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
        // Each call starts with an empty processedParents and an empty result, so no state carries
        // over between calls.
        var resultOids = _InternalGetChildren(parentObjectOIDs, containerTags, searchRestriction, sort, new Dictionary<TPropertyTag, Dictionary<OID, object>>(PropertyTag.EqualityComparer.Instance), result, true);

        // A non-null array means no virtual members were merged and the database order can be
        // returned as it is; null means the merged, sorted set is in result.
        if (resultOids != null)
        {
          return resultOids;
        }

        return result.GetKeyArray();
      }
    }
    /// <summary>
    /// Same as the overload above, except that includeContainerPropertyTags is passed through, and
    /// containerTags is checked only by _ValidateContainerTags.
    /// </summary>
    public OID[] GetChildren(OID[] parentObjectOIDs, TPropertyTag[] containerTags, TableRestriction searchRestriction, SortOrderSet sort, bool includeContainerPropertyTags)
    {
      if (parentObjectOIDs == null || parentObjectOIDs.Length == 0)
        throw new ArgumentNullException("parentObjectOIDs");

      _ValidateContainerTags(containerTags, "containerTags");

      using (new TransactionLocker(_UserConnection, Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType.Read))
      {
        containerTags = _PrepareContainerPropertyTags(parentObjectOIDs, containerTags, includeContainerPropertyTags);
        var result = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
        var resultOids = _InternalGetChildren(parentObjectOIDs, containerTags, searchRestriction, sort, new Dictionary<TPropertyTag, Dictionary<OID, object>>(PropertyTag.EqualityComparer.Instance), result, includeContainerPropertyTags);
        if (resultOids != null)
        {
          return resultOids;
        }

        return result.GetKeyArray();
      }
    }

    /// <summary>
    /// Wraps _InternalGetChildrenEx and sorts the merged set again when rows from different queries
    /// were combined. It returns the Ex result unchanged, so the caller still tells the two
    /// outcomes apart by null.
    /// </summary>
    private OID[] _InternalGetChildren(OID[] parentObjectOIDs, TPropertyTag[] containerTags, TableRestriction searchRestriction, SortOrderSet sort, Dictionary<TPropertyTag, Dictionary<OID, object>> processedParents, Dictionary<OID, object> result, bool includeContainerPropertyTags)
    {
      bool needToResortObjects = false;
      var objects = _InternalGetChildrenEx(parentObjectOIDs, containerTags, searchRestriction, sort, processedParents, result, includeContainerPropertyTags, ref needToResortObjects);
      // Sorting is needed only when Ex gave up its own array (null), a second batch was added to a
      // non-empty result, and there is something to sort; each batch is sorted on its own, but
      // their union is not.
      if (objects == null && needToResortObjects && result.Count != 0)
      {
        OID[] tempObjectOids = result.GetKeyArray();
        // With a default restriction nothing is filtered out, so the returned indexes order
        // tempObjectOids by sort; for example, indexes [2,0,1] over [A,B,C] give [C,A,B].
        int[] resortedIndexes = this.RestrictObjects(tempObjectOids, default(TableRestriction), sort);
        OID[] sortedObjectOids = new OID[tempObjectOids.Length];
        for (int i = 0; i < resortedIndexes.Length; i++)
        {
          sortedObjectOids[i] = tempObjectOids[resortedIndexes[i]];
        }

        // result is cleared and filled again from sortedObjectOids, so the caller's GetKeyArray
        // reads the keys from the sorted array.
        result.Clear();
        result.FillDictionary(sortedObjectOids);
      }

      return objects;
    }

    /// <summary>
    /// Gets the direct children of parentObjectOIDs from the database, then expands each
    /// virtual-container filter info, recursing with the filter's source objects as new parents.
    /// All OIDs go into result, which is shared by the whole recursion; needToResortObjects is set
    /// once a later batch lands in a non-empty result.
    /// </summary>
    private OID[] _InternalGetChildrenEx(OID[] parentObjectOIDs, TPropertyTag[] containerTags, TableRestriction searchRestriction, SortOrderSet sort, Dictionary<TPropertyTag, Dictionary<OID, object>> processedParents, Dictionary<OID, object> result, bool includeContainerPropertyTags, ref bool needToResortObjects)
    {
      using (var iterLocker = new TransactionLocker(_UserConnection, Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType.Read))
      {
        // The parents of this call, as a key set with null values, recorded below under every
        // container tag.
        var iterProcessedParents = new Dictionary<OID, object>(parentObjectOIDs.Length, Converters.OID.EqualityComparer.Instance);
        Dictionary<TPropertyTag, Dictionary<OID, object>> processedParentsCopy = null;

        for (int inx = 0; inx < parentObjectOIDs.Length; inx++)
          iterProcessedParents[parentObjectOIDs[inx]] = null;

        // Marks every parent as processed for every tag, either by creating the tag's set or by
        // adding to the existing one.
        for (int i = 0; i < containerTags.Length; i++)
        {
          Dictionary<OID, object> pp;
          if (!processedParents.TryGetValue(containerTags[i], out pp))
          {
            processedParents[containerTags[i]] = new Dictionary<OID, object>(iterProcessedParents, Converters.OID.EqualityComparer.Instance);
          }
          else
          {
            foreach (var kvp in iterProcessedParents)
            {
              pp[kvp.Key] = null;
            }
          }
        }

        // Filter infos are looked up per parent and then per container tag; the loops below go
        // through them in that shape.
        var virtInfos = _VirtualContainersManager.GetFilterInfos(parentObjectOIDs, containerTags, true);
        var resultOids = iterLocker.Connection.GetChildObjects(parentObjectOIDs, containerTags, searchRestriction, sort);

        // Only readable children are kept before they are returned or merged.
        resultOids = _FilterObjectsByReadAccess(resultOids);

        // Without virtual containers the database array is final; result is not touched, which the
        // caller's null check depends on.
        if (virtInfos.Count == 0)
        {
          return resultOids;
        }

        // Example: result already holds 3 OIDs from an earlier batch and 2 more arrive, so the
        // union of 5 is no longer in sort order.
        if (result.Count != 0 && resultOids.Length != 0)
        {
          needToResortObjects = true;
        }

        for (var i = 0; i < resultOids.Length; ++i)
        {
          result[resultOids[i]] = null;
        }

        // TableRestriction is a struct, but its Restriction array is one shared object: slot 0
        // keeps the caller's restriction and slot 1 is rewritten for each filter info before it is
        // used.
        TableRestriction srcRest;
        srcRest.RestrictionType = DS.resAND.ConstVal;
        srcRest.Restriction = new object[2] { searchRestriction, null };

        foreach (var parent2FilterInfos in virtInfos)
        {
          foreach (var parentTag2FilterInfos in parent2FilterInfos.Value)
          {
            for (var i = 0; i < parentTag2FilterInfos.Value.Count; ++i)
            {
              var filterInfo = parentTag2FilterInfos.Value[i];
              // Filter infos without a Sources array are skipped.
              if (filterInfo.Sources != null)
              {
                ((object[])srcRest.Restriction)[1] = VirtualContainers.Manager.InternalRestrictionFromContent(filterInfo.RestrictionContent, false, _UserSession);

                Dictionary<OID, object> iterResult = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
                // Each filter info works on its own copy, so parents recorded while expanding it
                // stay out of processedParents and do not affect the other filter infos.
                processedParentsCopy = _CopyProcessedParents(processedParents);

                // Fills iterResult with the source objects that the filter's children are read
                // from.
                _FillFilterSources(filterInfo.Sources, iterResult, iterLocker, parentTag2FilterInfos.Key, processedParentsCopy);

                // A filter with sources that produce no objects adds nothing; an empty Sources
                // array is still handled, by the container-wide query below.
                if (iterResult.Count != 0 || filterInfo.Sources == null || filterInfo.Sources.Length == 0)
                {
                  OID[] virtResult = null;
                  // With no sources, the filter restriction runs over container contents with no
                  // container tags given.
                  if (filterInfo.Sources == null || filterInfo.Sources.Length == 0)
                  {
                    virtResult = this.GetObjectsInContainers(null, srcRest, sort);
                  }
                  else
                  {
                    // Recurses with the source objects as parents and only this filter's container
                    // tag. The shared result and the copied processed set are passed on, and the
                    // container tags are always included.
                    virtResult = _InternalGetChildrenEx(iterResult.GetKeyArray(), new TPropertyTag[] { parentTag2FilterInfos.Key }, srcRest, sort, processedParentsCopy, result, true, ref needToResortObjects);
                  }

                  // A null virtResult means the recursion has already added its OIDs to result
                  // itself.
                  if (virtResult != null && virtResult.Length != 0)
                  {
                    if (result.Count != 0)
                    {
                      needToResortObjects = true;
                    }
                    for (var inx2 = 0; inx2 < virtResult.Length; ++inx2)
                    {
                      result[virtResult[inx2]] = null;
                    }
                  }
                }
              }
            }
          }
        }

        // If the virtual expansion added no new OIDs, result matches resultOids and the database
        // order is kept. For example, 3 direct children plus 2 new virtual ones give 5 against 3,
        // so the method returns null and the caller uses result.
        return resultOids.Length == result.Count ? resultOids : null;
      }
    }

    /// <summary>
    /// Uses one prepared tag array for every parent group; containerTags2 holds the same array
    /// reference in each slot.
    /// </summary>
    public int[] GetChildrenCount(OID[][] parentObjectOIDs, TPropertyTag[] containerTags, TableRestriction searchRestriction, bool includeContainerPropertyTags)
    {
      if (parentObjectOIDs == null || parentObjectOIDs.Length == 0)
        throw new ArgumentNullException("parentObjectOIDs");

      _ValidateContainerTags(containerTags, "containerTags");

      using (new TransactionLocker(_UserConnection, Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType.Read))
      {
        containerTags = _PrepareContainerPropertyTags(parentObjectOIDs, containerTags, includeContainerPropertyTags);
        var containerTags2 = new TPropertyTag[parentObjectOIDs.Length][];
        for (int inx = 0; inx < containerTags2.Length; inx++)
        {
          containerTags2[inx] = containerTags;
        }

        return _InternalGetChildrenCount(parentObjectOIDs, containerTags2, searchRestriction);
      }
    }

    /// <summary>
    /// true becomes null, which the overload below reads as "include for every group"; false
    /// becomes an all-false array of the same length as the groups.
    /// </summary>
    public int[] GetChildrenCount(OID[][] parentObjectOIDs, TPropertyTag[][] containerTags, bool includeContainerPropertyTags, TableRestriction searchRestriction)
    {
      _ValidateContainerTags(containerTags, "containerTags");
      return this.GetChildrenCount(parentObjectOIDs, containerTags, includeContainerPropertyTags ? null : new bool[parentObjectOIDs.Length], searchRestriction);
    }

    /// <summary>
    /// Counts the children of each parent group under its own tags. The prepared tags are written
    /// back into the caller's containerTags array.
    /// </summary>
    public int[] GetChildrenCount(OID[][] parentObjectOIDs, TPropertyTag[][] containerTags, bool[] includeContainerPropertyTags, TableRestriction searchRestriction)
    {
      if (parentObjectOIDs == null || parentObjectOIDs.Length == 0)
        throw new ArgumentNullException("parentObjectOIDs");

      if (containerTags == null || containerTags.Length == 0)
        throw new ArgumentNullException("containerTags");

      if (containerTags.Length != parentObjectOIDs.Length)
        throw new ArgumentException("containerTags.Length != parentObjectOIDs.Length");

      _ValidateContainerTags(containerTags, "containerTags");

      using (new TransactionLocker(_UserConnection, Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType.Read))
      {
        // Prepares each group's tags against that group's parents only.
        for (int i = 0; i < containerTags.Length; i++)
        {
          containerTags[i] = _PrepareContainerPropertyTags(parentObjectOIDs[i], containerTags[i], includeContainerPropertyTags == null || includeContainerPropertyTags[i]);
        }

        return this._InternalGetChildrenCount(parentObjectOIDs, containerTags, searchRestriction);
      }
    }

    /// <summary>
    /// Returns one count per parent group. Counts come from the database unless a group's parents
    /// and tags match a virtual filter info; in that case the distinct OIDs gathered through
    /// virtual expansion replace the count.
    /// </summary>
    private int[] _InternalGetChildrenCount(OID[][] parentObjectOIDs, TPropertyTag[][] containerTags, TableRestriction searchRestriction)
    {
      using (var iterLocker = new TransactionLocker(_UserConnection, Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType.Read))
      {
        // The keys give the distinct parent OIDs across all groups for one filter-info lookup;
        // null groups are skipped.
        Dictionary<OID, List<int>> whichOid2OidPositions = new Dictionary<OID, List<int>>(Converters.OID.EqualityComparer.Instance);

        for (int i = 0; i < parentObjectOIDs.Length; i++)
        {
          if (parentObjectOIDs[i] != null)
          {
            for (int j = 0; j < parentObjectOIDs[i].Length; j++)
            {
              List<int> l;
              if (!whichOid2OidPositions.TryGetValue(parentObjectOIDs[i][j], out l))
              {
                whichOid2OidPositions[parentObjectOIDs[i][j]] = l = new List<int>();
              }

              l.Add(i);
            }
          }
        }

        var virtualContainerInfos = _VirtualContainersManager.GetFilterInfos(whichOid2OidPositions.GetKeyArray(), containerTags, true);
        var ret = iterLocker.Connection.GetChildObjectsCount(parentObjectOIDs, containerTags, searchRestriction);

        // Without any virtual containers the database counts are returned unchanged.
        if (virtualContainerInfos.Count == 0)
          return ret;

        var oidsToBeUsed = new List<OID[]>(parentObjectOIDs.Length);
        var whichToBeUsed = new List<int>(parentObjectOIDs.Length);
        var tagsToBeUsed = new List<TPropertyTag[]>(containerTags.Length);

        // Chooses the groups where at least one parent has a filter info under at least one of
        // that group's tags; the others keep their database count.
        for (int i = 0; i < parentObjectOIDs.Length; i++)
        {
          if (parentObjectOIDs[i] != null)
          {
            var siff = false;

            // The break leaves the tag loop, and !siff then ends the parent loop once a match is
            // found.
            for (int j = 0; j < parentObjectOIDs[i].Length && !siff; j++)
            {
              Dictionary<TPropertyTag, List<FilterInfo>> winfos;
              if (virtualContainerInfos.TryGetValue(parentObjectOIDs[i][j], out winfos))
              {
                for (int k = 0; k < containerTags[i].Length; k++)
                {
                  if (winfos.ContainsKey(containerTags[i][k]))
                  {
                    siff = true;
                    break;
                  }
                }
              }
            }
            if (siff)
            {
              oidsToBeUsed.Add(parentObjectOIDs[i]);
              whichToBeUsed.Add(i);
              tagsToBeUsed.Add(containerTags[i]);
            }
          }
        }

        // Ok, let's run over oidsToBeUsed
        var results = new Dictionary<OID, object>[parentObjectOIDs.Length];
        if (oidsToBeUsed.Count != 0)
        {
          Dictionary<TPropertyTag, Dictionary<OID, object>> processedParents = new Dictionary<TPropertyTag, Dictionary<OID, object>>(PropertyTag.EqualityComparer.Instance);
          for (int i = 0; i < oidsToBeUsed.Count; i++)
          {
            // processedParents is cleared for each group, so parents processed while expanding one
            // group do not limit the next.
            processedParents.Clear();
            var iterRes = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            results[whichToBeUsed[i]] = iterRes;

            // An array that is returned is added to iterRes as well, so every found OID is counted
            // once in that group's set.
            var tmpRes = _InternalGetChildren(oidsToBeUsed[i], tagsToBeUsed[i], virtualContainerInfos, searchRestriction, true, processedParents, iterRes);
            if (tmpRes != null)
            {
              for (int k = 0; k < tmpRes.Length; k++)
              {
                iterRes[tmpRes[k]] = null;
              }
            }
          }
        }

        // Only the groups that were recomputed are overwritten; for them the count is the number
        // of distinct OIDs.
        for (int i = 0; i < results.Length; i++)
        {
          if (results[i] != null)
          {
            ret[i] = results[i].Count;
          }
        }

        return ret;
      }
    }

    /// <summary>
    /// Single-object form of the array overload below.
    /// </summary>
    public bool GetExistance(OID OID)
    {
      return this.GetExistance(new OID[] { OID })[0];
    }
    /// <summary>
    /// Returns the connection's existence flags in the order of objectOIDs.
    /// </summary>
    public bool[] GetExistance(params OID[] objectOIDs)
    {
      if (objectOIDs == null || objectOIDs.Length == 0)
        throw new ArgumentNullException("objectOIDs");

      using (var locker = new TransactionLocker(_UserConnection, Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType.Read))
      {
        var inter = locker.Connection.GetObjectsExistance(objectOIDs);
        // The Unspecified OID always reports false, whatever the connection returns.
        for (var i = 0; i < objectOIDs.Length; ++i)
          if (Converters.OID.Equals(objectOIDs[i], Converters.OID.Unspecified))
            inter[i] = false;
        return inter;
      }
    }

    /// <summary>
    /// containerPropertyTags may be null; it is validated only when given, and inculdeTags is
    /// passed straight to the connection.
    /// </summary>
    public int[] GetParentsCount(OID[] objectOIDs, TPropertyTag[] containerPropertyTags, bool inculdeTags)
    {
      if (objectOIDs == null || objectOIDs.Length == 0)
        throw new ArgumentNullException("objectOIDs");

      if (containerPropertyTags != null)
        _ValidateContainerTags(containerPropertyTags, "containerPropertyTags");

      using (var locker = new TransactionLocker(_UserConnection, Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType.Read))
      {
        return locker.Connection.GetParentObjectsCount(objectOIDs, containerPropertyTags, inculdeTags);
      }
    }

    /// <summary>
    /// Validates the tags, then asks the connection under a read lock; there is no
    /// virtual-container expansion or read-access filtering here.
    /// </summary>
    public OID[] GetObjectsInContainers(TPropertyTag[] containerPropertyTags, TableRestriction searchRestriction, SortOrderSet sort)
    {
      _ValidateContainerTags(containerPropertyTags, "containerPropertyTags");

      using (var locker = new TransactionLocker(_UserConnection, Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType.Read))
      {
        return locker.Connection.GetObjectsInContainers(containerPropertyTags, searchRestriction, sort);
      }
    }

    /// <summary>
    /// Count form of GetObjectsInContainers, with the same validation and no virtual or access
    /// handling.
    /// </summary>
    public int GetObjectsInContainersCount(TPropertyTag[] containerPropertyTags, TableRestriction searchRestriction)
    {
      _ValidateContainerTags(containerPropertyTags, "containerPropertyTags");

      using (var locker = new TransactionLocker(_UserConnection, Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType.Read))
      {
        return locker.Connection.GetObjectsInContainersCount(containerPropertyTags, searchRestriction);
      }
    }

    /// <summary>
    /// Reads the properties of each object, one tag array per object. A null or empty tag array
    /// means all of that object's properties.
    /// </summary>
    public ObjectProperty[][] GetProperties(OID[] objectOIDs, TPropertyTag[][] propertyTags)
    {
      if (objectOIDs == null || objectOIDs.Length == 0)
        throw new ArgumentNullException("objectOIDs");

      if (propertyTags == null || propertyTags.Length == 0)
        throw new ArgumentNullException("propertyTags");

      if (objectOIDs.Length != propertyTags.Length)
        throw new ArgumentNullException("objectOIDs.Length != propertyTags.Length");

      using (var locker = new TransactionLocker(_UserConnection, Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType.Read))
      {
        var queryTagsList = new List<OID>(objectOIDs.Length);
        var queryTagsSource = new List<int>(objectOIDs.Length);

        // Example: tags [[a], null, []] send the objects at indexes 1 and 2 to the all-tags query,
        // and queryTagsSource records [1,2] so the answers can be mapped back.
        for (var i = 0; i < propertyTags.Length; ++i)
        {
          var tags = propertyTags[i];
          if (tags == null || tags.Length == 0)
          {
            queryTagsList.Add(objectOIDs[i]);
            queryTagsSource.Add(i);
          }
        }

        // The fetched tags are written into the caller's propertyTags array, and the later steps
        // read them from there.
        if (queryTagsList.Count > 0)
        {
          var tags = Converters.UserPropertyTags.ToPropertyTag(locker.Connection.GetObjectAllPropertyTags(queryTagsList.ToArray()));
          for (var i = 0; i < tags.Length; i++)
            propertyTags[queryTagsSource[i]] = tags[i];
        }

        // Tags are converted to user property tags for the current user before the query.
        var ret = locker.Connection.GetObjectProperties(objectOIDs, PropertyTag.ToUserPropertyTag(propertyTags, _UserConnection.UserOID));

        // Read access is checked for each object and applied to ret before normalization.
        var access = ((AccessControl.IManager)_AccessManager).CanIReadObjects(objectOIDs);
        _FilterObjectsByReadAccess(access, ret);

        // Records the entries that are null at this point; they are set back to null after
        // normalization, so the normalizer cannot make them non-null in the output.
        var normalize = new HashSet<int>();
        for (var i = 0; i < ret.Length; ++i)
        {
          if (ret[i] == null)
            normalize.Add(i);
        }

        var objectSizeInformations = new List<ObjectSizeInformation>();
        // The normalizer lists, in objectSizeInformations, the object and property slot of each
        // size value that has to be computed.
        ObjectPropsNormalizer.NormalizeObjectProperties(objectOIDs, null, propertyTags, ret, objectSizeInformations, _NonAdministrativeSession);

        // All needed sizes are fetched in one connection call, then each is written into its slot
        // as an ObjectSize property with a liVal value.
        if (objectSizeInformations.Count != 0)
        {
          var calcOids = new OID[objectSizeInformations.Count];
          for (var i = 0; i < calcOids.Length; ++i)
            calcOids[i] = objectOIDs[objectSizeInformations[i].ObjectIndex];

          var sizes = locker.Connection.GetObjectSizes(calcOids);
          for (var i = 0; i < calcOids.Length; ++i)
          {
            ret[objectSizeInformations[i].ObjectIndex][objectSizeInformations[i].SizePropertyIndex].PropertyTag = Schema.PropertyTags.ObjectSize;
            ret[objectSizeInformations[i].ObjectIndex][objectSizeInformations[i].SizePropertyIndex].Value.SetliVal(sizes[i]);
          }
        }

        foreach (var i in normalize)
          ret[i] = null;

        return ret;
      }
    }

    /// <summary>
    /// Opens a stream on a binary property. New objects skip every access check and are always
    /// writable; for existing objects read access is required, and write permission depends on the
    /// access mode.
    /// </summary>
    public IO.StreamEx UpdateBinaryStreamEx(OID objectOID, TPropertyTag propertyTag, BinaryStreamAccessMode binaryStreamAccessMode, bool isNewObject)
    {
      // The type is compared after its flags are removed, so any flagged variant of the binary
      // type is accepted.
      if (PropertyTag.TypeRemoveFlags(propertyTag.Type) != (int)DS.ptBinary.ConstVal)
        throw new InvalidOperationException("Not binary tag provided!");

      // Only ReadAndWrite needs Validator.IsValid on the tag; other modes go on without that
      // check.
      if (binaryStreamAccessMode == BinaryStreamAccessMode.ReadAndWrite && !Validator.IsValid(propertyTag))
      {
        throw new JalmeZoException(String.Format(ApplicationServer.Resource.UsingByUserLayerDenied, PropertyTag.ToString(propertyTag)));
      }

      // Read mode takes a read lock; every other mode takes a write lock.
      using (var locker = new TransactionLocker(_UserConnection,
        binaryStreamAccessMode == BinaryStreamAccessMode.Read ? Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType.Read : Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType.Write))
      {
        var allowModify = isNewObject;

        if (!isNewObject)
        {
          var checkAccess1Ok = _AccessManager.CanIReadObjects(new OID[] { objectOID })[0];
          if (!checkAccess1Ok)
          {
            throw new Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied(
              String.Format(Resource.AccessDeniedObjectReadMessage, Converters.OID.ToString(objectOID)));
          }

          _ValidateReadonlyProperty(objectOID, propertyTag, binaryStreamAccessMode);

          // ReadAndWrite becomes writable only after ValidateModification returns;
          // CreateAndReadWrite asks CanBeModified; any other mode stays read-only.
          if (binaryStreamAccessMode == BinaryStreamAccessMode.ReadAndWrite)
          {
            _AccessManager.ValidateModification(ContextActionEnum.UpdateBinaryStream, new OID[] { objectOID }, new TPropertyTag[][] { new TPropertyTag[] { propertyTag } });
            allowModify = true;
          }
          else if (binaryStreamAccessMode == BinaryStreamAccessMode.CreateAndReadWrite)
          {
            allowModify = _AccessManager.CanBeModified(objectOID);
          }
        }

        Stream backstreamContent = null;
        // The content is fetched as Detached, and the transaction is committed before the stream
        // is wrapped and returned.
        locker.Connection.UpdateBinaryStream(objectOID, PropertyTag.ToUserPropertyTag(propertyTag, _UserConnection.UserOID), ref backstreamContent, StreamFetchKind.Detached, binaryStreamAccessMode);
        locker.CommitTransaction();

        // allowModify decides whether the wrapper lets the caller write.
        Stream streamResult = new StreamWriteAccessControl(backstreamContent, allowModify);

        // Only writable streams on existing objects are wrapped in AdviseStream, which is given
        // the event queue and events managers, the session id, the role manager, the object and
        // the tag.
        if (!isNewObject && allowModify)
        {
          streamResult = new AdviseStream(streamResult, this, _EventsQueueManager, _EventsManager, _USID, _AccessManager.RoleManager, objectOID, propertyTag);
        }

        return new ServerSideStreamExWrapper(streamResult);
      }
    }

    /// <summary>
    /// Treats the object as existing, so all access checks run.
    /// </summary>
    public IO.StreamEx UpdateBinaryStream(OID objectOID, TPropertyTag propertyTag, BinaryStreamAccessMode binaryStreamAccessMode)
    {
      return UpdateBinaryStreamEx(objectOID, propertyTag, binaryStreamAccessMode, false);
    }

    /// <summary>
    /// Single-object form. An empty propertyTags reads all of the object's properties, by the
    /// empty-tags rule of the array overload.
    /// </summary>
    public ObjectProperty[] GetProperties(OID objectOID, params TPropertyTag[] propertyTags)
    {
      return GetProperties(new OID[] { objectOID }, propertyTags)[0];
    }
  }
}
