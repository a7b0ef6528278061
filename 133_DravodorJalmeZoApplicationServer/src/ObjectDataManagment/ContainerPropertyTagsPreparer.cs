/*
 * Works out which container property tags apply to a set of objects. If the caller passes a
 * non-empty tag list and sets includeContainerPropertyTags, that list is returned unchanged; an
 * empty list is always returned as it is. Otherwise the connection is asked for the container
 * property tags of every object, and the distinct tags that are not in an exclusion set are
 * returned. The exclusion set is the caller's list, or three default tags (category, parent and
 * owner OIDs) when the list is null. The jagged-array overload flattens its input, skipping null
 * rows, and then shares the same helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
internal class ContainerPropertyTagsPreparer
{

public ContainerPropertyTagsPreparer(IConnection connection)
{
    _Connection = connection ?? throw new ArgumentNullException("connection");
}


public DS.TPropertyTag[] PrepareContainerPropertyTags(DS.OID[][] objectOIDs, DS.TPropertyTag[] containerPropertyTags
    , bool includeContainerPropertyTags)
{
    if (objectOIDs == null) throw new ArgumentNullException("objectOIDs");
    // Asking to include tags without supplying any is rejected; a null list is allowed only when
    // it is to be replaced by the default exclusions.
    if ((containerPropertyTags == null) && includeContainerPropertyTags)
        throw new ArgumentException("containerPropertyTags = null && includeContainerPropertyTags = true"
            , "containerPropertyTags");

    if ((containerPropertyTags != null) && (containerPropertyTags.Length == 0))
        return containerPropertyTags;

    if ((containerPropertyTags != null) && includeContainerPropertyTags)
        return containerPropertyTags;

    var oidList = new List<DS.OID>();

    // Null rows are skipped and duplicate OIDs are kept, so the flattened array has the total
    // length of the non-null rows.
    for (int i = 0; i < objectOIDs.Length; i++)
    {
        var oids = objectOIDs[i];
        if (oids != null)
            oidList.AddRange(oids);
    }

    return _PrepareContainerPropertyTagsHelper(oidList.ToArray(), containerPropertyTags
        , includeContainerPropertyTags);
}


public DS.TPropertyTag[] PrepareContainerPropertyTags(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags
    , bool includeContainerPropertyTags)
{
    if ((containerPropertyTags == null) && includeContainerPropertyTags)
        throw new ArgumentException("containerPropertyTags = null && includeContainerPropertyTags = true"
            , "containerPropertyTags");

    if ((containerPropertyTags != null) && (containerPropertyTags.Length == 0))
        return containerPropertyTags;

    if ((containerPropertyTags != null) && includeContainerPropertyTags)
        return containerPropertyTags;

    return _PrepareContainerPropertyTagsHelper(objectOIDs, containerPropertyTags
        , includeContainerPropertyTags);
}


private DS.TPropertyTag[] _PrepareContainerPropertyTagsHelper(DS.OID[] objectOIDs
    , DS.TPropertyTag[] containerPropertyTags, bool includeContainerPropertyTags)
{
    // Both dictionaries serve only as sets of tags: the values are always null and
    // PropertyTag.EqualityComparer decides which tags count as equal.
    var containerPropertyTagSet = new Dictionary<DS.TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
    var excludedContainerPropertyTagSet = new Dictionary<DS.TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);

    // When includeContainerPropertyTags is true, the exclusion set stays empty and every tag
    // returned by the connection is kept.
    if (!includeContainerPropertyTags)
    {
        if (containerPropertyTags != null)
        {
            for (int i = 0; i < containerPropertyTags.Length; i++)
            {
                // The indexer is used rather than Add so that duplicate tags in the caller's list
                // do not throw.
                containerPropertyTagSet[containerPropertyTags[i]] = null;
            }
        }
        else
        {
            containerPropertyTagSet.Add(PropertyTags.ObjectCategoryOID, null);
            containerPropertyTagSet.Add(AccessControl.Schema.PropertyTags.ParentObjectOID, null);
            containerPropertyTagSet.Add(AccessControl.Schema.PropertyTags.ObjectOwnerOID, null);
        }
    }

    // Example: with exclusions {A} and a connection result of [[A,B],[B,C]], the result is {B,C}.
    var setListArray = _Connection
        .GetObjectContainerPropertyTags(objectOIDs);

    for (int i = 0; i < setListArray.Length; i++)
    {
        var setList = setListArray[i];

        // Null inner lists from the connection contribute nothing.
        if (setList == null) continue;

        for (int j = 0; j < setList.Length; j++)
        {
            var set = setList[j];

            if (containerPropertyTagSet.ContainsKey(set)) continue;

            // The indexer collapses a tag that several objects report into a single result entry.
            excludedContainerPropertyTagSet[set] = null;
        }
    }

    return TemplateLibrary.Sets.GetKeyArray(excludedContainerPropertyTagSet);
}


private IConnection _Connection;
}
}
