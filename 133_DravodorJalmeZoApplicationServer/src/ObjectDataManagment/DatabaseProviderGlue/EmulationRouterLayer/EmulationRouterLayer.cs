/*
 * Wraps a lower-level database connection and forwards most calls to it, logging any exception
 * through a shared trace source before rethrowing it. Before forwarding, search restrictions are
 * rewritten by Normalize, which collapses one-operand groups, unwraps shells, flattens nested
 * groups of the same type, merges sub-restrictions on the same tag, truncates long string values
 * and maps string tags. Several methods also pass property tags or values through
 * StringTagsMapper. A few operations behave differently from the layer below: MoveObjectReferences
 * answers some entries itself with AccessDenied when the provider lacks a feature, and bulk
 * existence, size and delete calls are split into fixed-size batches. Detached binary streams are
 * emulated by DetachedStream when the provider lacks them; it buffers the whole property in a
 * temporary stream and writes it back on Flush or Close.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue.EmulationRouterLayer
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Runtime.Remoting;
	using System.Runtime.Remoting.Lifetime;
	using System.Security.Permissions;

	using DS;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
	using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex;
	using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
	using Dravodor.JalmeZo.ApplicationServer.Logging;
	using Dravodor.JalmeZo.ApplicationServer.Remoting;
	using Dravodor.JalmeZo.ApplicationServer.Utilities;
	using Dravodor.TemplateLibrary;
	using OID = DS.OID;
	using SortOrderSet = DS.SortOrderSet;
	using String = System.String;
	using StreamCopy = Dravodor.TemplateLibrary.StreamCopy;
	using ProviderFeatures = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.ProviderFeatures;

	internal partial class EmulationRouterLayer : IConnection, IDataAccess, IControl, IFullDataIndexProvider, IObjectProxy
	{
		/// <summary>
		/// Private trace source for this layer. Most catch blocks below report through its single
		/// Instance, and the base constructor receives the "EmulationRouterLayer" prefix.
		/// </summary>
		private class TraceSource : DatabaseProviderGlue.TraceSource
		{
			private const string Prefix = "EmulationRouterLayer";
			/// <summary>
			/// The private constructor keeps this static instance the only one.
			/// </summary>
			public static readonly TraceSource Instance = new TraceSource();
			
			private TraceSource() : base(Prefix) { }
		}

        /// <summary>
        /// Connection that receives every forwarded call. Dispose disposes it, and subscriptions to
        /// the Disposed event are attached to it.
        /// </summary>
        private readonly IConnection _DownLevelConnection;
        /// <summary>
        /// Provider given at construction. Its Features decide how MoveObjectReferences is routed
        /// and set the maximum string length used when shrinking restriction values. The public
        /// Provider property returns the down-level connection's provider, not this field.
        /// </summary>
        private readonly IProvider _DatabaseProvider;

        /// <summary>
        /// When the provider reports the destination-tag validation feature, the whole request goes
        /// down unchanged. Otherwise entries whose destination tag type differs from 0x1f00 are
        /// answered here with AccessDenied, and only the remaining entries are sent down in one
        /// compacted call whose results are merged back in the original order.
        /// </summary>
        public ObjectModificationResult[] MoveObjectReferences(OID[] sourceParentObjects, TPropertyTag[] sourceContainerTags, OID[] destinationParentObjects, TPropertyTag[] destinationContainerTags, OID[][] objectsToMoveArray)
        {
            try
            {
                if (_DatabaseProvider.Features.MoveObjectReferencesDestinationTagsValidation)
                    return _DownLevelConnection.MoveObjectReferences(sourceParentObjects, sourceContainerTags, destinationParentObjects, destinationContainerTags, objectsToMoveArray);

                // Indices are added in ascending order, which the two-cursor loops below rely on.
                // The loop runs to sourceParentObjects.Length but indexes
                // destinationContainerTags, so all five input arrays must have the same length.
                var objectsWithinRootsList = new List<int>(objectsToMoveArray.Length);
                for (int i = 0; i < sourceParentObjects.Length; i++)
                    if (destinationContainerTags[i].Type != 0x1f00)
                        objectsWithinRootsList.Add(i);

                // No entry needs a local answer, so the call goes down unchanged and the
                // down-level results are returned directly.
                if (objectsWithinRootsList.Count == 0)
                    return _DownLevelConnection.MoveObjectReferences(sourceParentObjects, sourceContainerTags, destinationParentObjects, destinationContainerTags, objectsToMoveArray);

                var results = new ObjectModificationResult[sourceParentObjects.Length];

                ObjectModificationResult[] partialResults = null;

                int objectsWithinRootsIndex = 0;
                int partialPos = 0;

                // Runs only when at least one entry remains to send down. Each request array gets
                // the input length minus the number of locally answered entries. For example, 5
                // entries with 2 listed give request arrays of length 3.
                if (objectsWithinRootsList.Count < sourceParentObjects.Length)
                {
                    var requestSourceObjectOIDs = new OID[sourceParentObjects.Length - objectsWithinRootsList.Count];
                    var requestSourceContainerTags = new TPropertyTag[sourceContainerTags.Length - objectsWithinRootsList.Count];
                    var requestDestObjectOIDs = new OID[destinationParentObjects.Length - objectsWithinRootsList.Count];
                    var requestDestContainerTags = new TPropertyTag[destinationContainerTags.Length - objectsWithinRootsList.Count];
                    var requestObjectsOIDs = new OID[objectsToMoveArray.Length - objectsWithinRootsList.Count][];
                    for (int i = 0; i < sourceParentObjects.Length; i++)
                        if (objectsWithinRootsIndex >= objectsWithinRootsList.Count || i != objectsWithinRootsList[objectsWithinRootsIndex])
                        {
                            requestSourceObjectOIDs[partialPos] = sourceParentObjects[i];
                            requestSourceContainerTags[partialPos] = sourceContainerTags[i];
                            requestDestObjectOIDs[partialPos] = destinationParentObjects[i];
                            requestDestContainerTags[partialPos] = destinationContainerTags[i];
                            requestObjectsOIDs[partialPos] = objectsToMoveArray[i];
                            ++partialPos;
                        }
                        else
                        {
                            ++objectsWithinRootsIndex;
                        }

                    partialResults = _DownLevelConnection.MoveObjectReferences(requestSourceObjectOIDs, requestSourceContainerTags, requestDestObjectOIDs, requestDestContainerTags, requestObjectsOIDs);
                }

                // Both cursors restart at zero for the merge, which walks the listed indices and
                // the compacted down-level results in step.
                objectsWithinRootsIndex = 0;
                partialPos = 0;

                // Example: three entries with only index 1 listed. Entries 0 and 2 went down as
                // request slots 0 and 1, so results[0] = partialResults[0], results[1] gets
                // AccessDenied for each object to move, and results[2] = partialResults[1].
                for (int i = 0; i < results.Length; i++)
                    if (objectsWithinRootsIndex < objectsWithinRootsList.Count && i == objectsWithinRootsList[objectsWithinRootsIndex])
                    {
                        // The ref local writes PropertyResults straight into the array element.
                        // There is one AccessDenied per OID in objectsToMoveArray[i], so an empty
                        // inner array gives an empty result list.
                        ref ObjectModificationResult result = ref results[i];
                        var propertyResults = result.PropertyResults = new PropertyResult[objectsToMoveArray[i].Length];
                        for (int j = 0; j < propertyResults.Length; j++)
                            propertyResults[j] = PropertyResult.AccessDenied;
                        ++objectsWithinRootsIndex;
                    }
                    else
                    {
                        // copy results for other objects
                        if (partialResults != null)
                            results[i] = partialResults[partialPos];
                        // partialResults is null only when every entry is listed, and then this
                        // branch is never reached. In every other case partialPos indexes the
                        // compacted results in order.
                        ++partialPos;
                    }
                return results;
            }
            catch (Exception e)
            {
                // The exception text is logged as a warning and the plain throw rethrows the same
                // exception with its stack trace intact. Almost every method in this class follows
                // this pattern.
                TraceSource.Instance.TraceWarning(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Lets callers reach the wrapped connection directly and bypass this layer's normalization
        /// and emulation.
        /// </summary>
        public IConnection DownLevelConnection
        {
            get
            {
                return _DownLevelConnection;
            }
        }

        /// <summary>
        /// Forwards the length query. PropertyNotExist is rethrown without a trace entry; any other
        /// exception is logged with the object OID and tag before it is rethrown.
        /// </summary>
        public long GetBinaryProperyLength(OID objectOID, UserPropertyTag userPropertyTag)
        {
            try
            {
                return _DownLevelConnection.GetBinaryProperyLength(objectOID, userPropertyTag);
            }
            catch (PropertyNotExist)
            {
                throw;
            }
            catch (Exception e)
            {
                TraceSource.Instance.TraceWarning(string.Format("GetBinaryProperyLength: objectOID {0} {1} - {2}",
                    objectOID.ToStringRepresentation(), userPropertyTag.Tag.ToStringRepresentation(), e));
                throw;
            }
        }

        /// <summary>
        /// Picks one of three routes from the requested fetch kind and the provider's features. A
        /// PropertyNotExist from below is rethrown without a trace entry.
        /// </summary>
        public void UpdateBinaryStream(OID objectOID, UserPropertyTag userPropertyTag, ref Stream stream, StreamFetchKind fetchKind, BinaryStreamAccessMode binaryStreamAccessMode)
        {
            try
            {
                // An at-once fetch that the provider does not support fails here with
                // InvalidOperationException. The general catch below traces it and rethrows it.
                if (StreamFetchKind.AtOnce == fetchKind && !Provider.Features.AtOnceBinaryStreamFetch)
                    throw new System.InvalidOperationException();
                // A detached fetch that the provider does not support is emulated. The caller's
                // stream variable is overwritten with a DetachedStream built from the down-level
                // connection's Provider, the current UserOID and this layer as parent connection.
                // Every other combination goes straight down.
                if (StreamFetchKind.Detached == fetchKind && !Provider.Features.DetachedBinaryStreamFetch)
                    stream = DetachedStream.Create(Provider, objectOID, userPropertyTag, UserOID, this, binaryStreamAccessMode);
                else
                    _DownLevelConnection.UpdateBinaryStream(objectOID, userPropertyTag, ref stream, fetchKind, binaryStreamAccessMode);
            }
            catch (PropertyNotExist)
            {
                throw;
            }
            catch (Exception e)
            {
                TraceSource.Instance.TraceWarning(string.Format("UpdateBinaryStream: objectOID {0} {1} fetchKind {2} binaryStreamAccessMode {3} - {4}",
                    objectOID.ToStringRepresentation(), userPropertyTag.Tag.ToStringRepresentation(), fetchKind, binaryStreamAccessMode, e));
                throw;
            }
        }

        /// <summary>
        /// Streams of several objects are not emulated; the call goes straight down.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Stream> UpdateBinaryStreams(OID[] objectOIDs, UserPropertyTag userPropertyTag, BinaryStreamAccessMode binaryStreamAccessMode)
        {
            return _DownLevelConnection.UpdateBinaryStreams(objectOIDs, userPropertyTag, binaryStreamAccessMode);
        }

        #region auxilary
        /// <summary>
        /// Pipeline applied to every search restriction before it goes down. The top level is
        /// collapsed first, so a one-operand group becomes its operand before shells are removed.
        /// InternalNormalize then restructures the tree, and string tags are mapped on its result.
        /// </summary>
        private TableRestriction Normalize(TableRestriction restriction)
		{
			_NormalizeByCriteria4(ref restriction);
			_ShellRestriction(ref restriction);
			return _NormalizeStringTags(InternalNormalize(restriction));
		}

		/// <summary>
		/// Recursively normalizes one restriction node. Types 9 and 10 recurse into the inner
		/// restriction of their single operand, and type 2 recurses into its single operand. Types
		/// 0 and 1 go through the fixed steps below. Every node that reaches the end also has its
		/// string values shrunk.
		/// </summary>
		private TableRestriction InternalNormalize(TableRestriction restriction)
		{
			// A node with no operands is returned unchanged.
			if (restriction.Restriction == null)
				return restriction;
			
			// The first operand is taken as a SubRestriction. Its inner restriction is normalized
			// and the copy is written back into the array. This level returns before the shrinking
			// step, which still runs inside the inner restriction through the recursive call.
			if (restriction.RestrictionType == 9)
			{
				var subRestriction = (SubRestriction) restriction.Restriction[0];
				subRestriction.Restriction = InternalNormalize(subRestriction.Restriction);
				restriction.Restriction[0] = subRestriction;
				return restriction;
			}
			else if (restriction.RestrictionType == 10)
			{
				var commentRestriction = (CommentRestriction) restriction.Restriction[0];
				commentRestriction.Restriction = InternalNormalize(commentRestriction.Restriction);
				restriction.Restriction[0] = commentRestriction;
				return restriction;
			}

			// Only the first operand is examined. It is normalized according to its runtime kind
			// (table, sub or comment restriction) and stored back; other kinds are left as they
			// are.
			if (restriction.RestrictionType == 2)
			{
				if (restriction.Restriction[0] is TableRestriction)
					restriction.Restriction[0] = InternalNormalize((TableRestriction) restriction.Restriction[0]);
				else if (restriction.Restriction[0] is SubRestriction)
				{
					var subRestriction = (SubRestriction) restriction.Restriction[0];
					subRestriction.Restriction = InternalNormalize(subRestriction.Restriction);
					restriction.Restriction[0] = subRestriction;
				}
				else if(restriction.Restriction[0] is CommentRestriction)
				{
					var commentRestriction = (CommentRestriction) restriction.Restriction[0];
					commentRestriction.Restriction = InternalNormalize(commentRestriction.Restriction);
					restriction.Restriction[0] = commentRestriction;
				}
					
				return restriction;
			}

			if (restriction.RestrictionType == 0 || restriction.RestrictionType == 1)
			{
				// These steps run in a fixed order. Step 0 drops empty nested type 0/1 operands.
				// Step 2 flattens nested operands of the same type. Step 3 merges SubRestrictions
				// on the same tag. Step 4 collapses what is left to a single operand.
				_NormalizeByCriteria0(ref restriction);
				_NormalizeByCriteria2(ref restriction);
				_NormalizeByCriteria3(ref restriction);
				_NormalizeByCriteria4(ref restriction);
			}
			// Reached by every type except 2, 9 and 10, including a 0/1 node that the collapse
			// step has just retyped to 4 to 10. It walks the tree and truncates string values that
			// exceed the provider limit.
			_NormalizeByCriteria5(ref restriction);
			return restriction;
		}

		/// <summary>
		/// Removes nested type 0/1 operands that have no operands of their own, working bottom-up
		/// through recursion, and returns true if anything was removed at this level or below.
		/// Under a type 1 parent, one such operand is enough to replace the whole restriction with
		/// default(TableRestriction). Under any other parent only the empty operands are dropped.
		/// For example, type 0 [A, empty type 1, B] becomes [A, B].
		/// </summary>
		private static bool _NormalizeByCriteria0(ref TableRestriction restriction)
		{
			if (restriction.Restriction == null)
				return false;

			// The flag accumulates across iterations, so once one nested operand has changed,
			// every later changed copy is also written back into the array.
			bool replacedNested = false;

			// replace nested
			var markedDelete = new List<int>(restriction.Restriction.Length);
			for (int i = 0; i < restriction.Restriction.Length; i++)
			{
				if (restriction.Restriction[i] is TableRestriction)
				{
					var tableRestriction = (TableRestriction) restriction.Restriction[i];
					if (tableRestriction.RestrictionType == 0 ||
					    tableRestriction.RestrictionType == 1)
					{
						if (tableRestriction.Restriction == null)
						{
							markedDelete.Add(i);
							// Under a type 1 parent the scan stops at the first empty operand,
							// because the whole restriction will be blanked anyway. Other parents
							// keep scanning to collect every empty operand.
							if (restriction.RestrictionType != 1)
								continue;
							break;
						}
						else
						{
							// Normalizes the nested group first. If that empties it, it is marked
							// for deletion like an operand that was empty from the start.
							replacedNested |= _NormalizeByCriteria0(ref tableRestriction);
							if (replacedNested)
							{
								if (tableRestriction.Restriction == null)
								{
									markedDelete.Add(i);
									if (restriction.RestrictionType != 1)
										continue;
									break;
								}
								restriction.Restriction[i] = tableRestriction;
							}
						}
					}
				}
			}
			// Any deletion counts as a change and makes the method return true.
			if (markedDelete.Count != 0)
			{
				if (restriction.RestrictionType == 1)
					restriction = default(TableRestriction);
				else
				{
					// markedDelete is ascending, so a single forward pass drops the marked slots
					// while keeping the order of the rest. Example: 4 operands with indices 1 and
					// 3 marked give a 2-slot array holding the old slots 0 and 2. The loop stops
					// as soon as the new array is full.
					Object[] newRestrictions = new object[restriction.Restriction.Length - markedDelete.Count];
					int oldIndex = 0, newIndex = 0, deleted = 0;
					for (; oldIndex < restriction.Restriction.Length; oldIndex++)
					{
						if (deleted < markedDelete.Count && markedDelete[deleted] == oldIndex)
							++deleted;
						else
						{
							newRestrictions[newIndex] = restriction.Restriction[oldIndex];
							++newIndex;
							if (newRestrictions.Length == newIndex)
								break;
						}
					}
					restriction.Restriction = newRestrictions;
				}
				return true;
			}
			return replacedNested;
		}

		/// <summary>
		/// Flattens nested operands of the same type as this node into one list, recursively. For
		/// example, type 0 [A, type 0 [B, type 0 [C]], type 1 [D]] becomes type 0 [A, B, C, type 1
		/// [D]].
		/// </summary>
		private static void _NormalizeByCriteria2(ref TableRestriction restriction)
		{
			// expand nested restrictions of the same type

			var expandedRestrictions = new List<object>();
			_NormalizeByCriteria2(restriction.Restriction, expandedRestrictions, restriction.RestrictionType);
			// If nothing was collected, for instance when the node had no operands under a type
			// other than 1, the original operand array is left in place.
			if (expandedRestrictions.Count != 0)
				restriction.Restriction = expandedRestrictions.ToArray();
		}
		
		/// <summary>
		/// Appends the operands of restrictions to expandedRestrictions and descends into every
		/// table restriction whose type equals unionType.
		/// </summary>
		private static void _NormalizeByCriteria2(object[] restrictions, List<object> expandedRestrictions, int unionType)
		{
			if (restrictions == null)
			{
				// A missing operand list under type 1 leaves an empty type 1 restriction in the
				// flattened result, so that emptiness is kept. Under any other type a missing list
				// contributes nothing.
				if (unionType == 1)
					expandedRestrictions.Add(new TableRestriction(unionType, (object[]) null));
				return;
			}

			for (int i = 0; i < restrictions.Length; i++)
			{
				if (restrictions[i] is TableRestriction)
				{
					var tableRestriction = (TableRestriction) restrictions[i];
					// A nested group of the same type is spliced in place of itself. Any other
					// operand, including a group of another type, is appended as it is.
					if (tableRestriction.RestrictionType == unionType)
						_NormalizeByCriteria2(tableRestriction.Restriction, expandedRestrictions, unionType);
					else
						expandedRestrictions.Add(restrictions[i]);
				}
				else
					expandedRestrictions.Add(restrictions[i]);
			}
		}

		/// <summary>
		/// Merges SubRestriction operands that target the same sub-object tag into one
		/// SubRestriction. Other operands stay first, in their original order. Example: type 1 [P,
		/// Sub(T, r1), Sub(T, r2)] becomes [P, Sub(T, type 1 [r1', r2'])], where r1' and r2' are
		/// the normalized inner restrictions.
		/// </summary>
		private void _NormalizeByCriteria3(ref TableRestriction restriction)
		{
			if (restriction.Restriction == null)
				return;
			
			// Groups are keyed with PropertyTag.EqualityComparer.Instance, so tags that this
			// comparer treats as equal share one group.
			var groupByRestrictions = new Dictionary<TPropertyTag, List<SubRestriction>>(restriction.Restriction.Length, PropertyTag.EqualityComparer.Instance);
			var newRestriction = new List<object>(restriction.Restriction.Length);
			for (int i = 0; i < restriction.Restriction.Length; i++)
				if (!(restriction.Restriction[i] is SubRestriction))
					newRestriction.Add(restriction.Restriction[i]);
				else
				{
					var subRestriction = (SubRestriction) restriction.Restriction[i];
					List<SubRestriction> groupedSubRestrictions;
					if (!groupByRestrictions.TryGetValue(subRestriction.PropertyTagSubObject, out groupedSubRestrictions))
					{
						groupedSubRestrictions = new List<SubRestriction>();
						groupByRestrictions.Add(subRestriction.PropertyTagSubObject, groupedSubRestrictions);
					}
					groupedSubRestrictions.Add(subRestriction);
				}

			// With no SubRestriction operands the node is left untouched.
			if (groupByRestrictions.Count == 0)
				return;
			
			// Merged groups are appended after the other operands in dictionary enumeration order,
			// so the operand order can differ from the input whenever any SubRestriction is
			// present.
			foreach (var g in groupByRestrictions)
			{
				// A group of one keeps its single inner restriction, normalized. A larger group
				// wraps all its normalized inner restrictions in a new table restriction that has
				// the parent's type.
				var r = new SubRestriction {PropertyTagSubObject = g.Value[0].PropertyTagSubObject};
				if (g.Value.Count == 1)
					r.Restriction = InternalNormalize(g.Value[0].Restriction);
				else
				{
					r.Restriction = new TableRestriction {RestrictionType = restriction.RestrictionType, Restriction = new object[g.Value.Count]};
					for (int i = 0; i < g.Value.Count; i++)
						r.Restriction.Restriction[i] = InternalNormalize(g.Value[i].Restriction);
				}
				newRestriction.Add(r);	
			}

			restriction.Restriction = newRestriction.ToArray();
		}
		/// <summary>
		/// Walks the restriction tree and truncates string values in property and content
		/// restrictions to the provider's maximum string size. A null or empty operand array ends
		/// the walk at this node.
		/// </summary>
		private void _NormalizeByCriteria5(ref TableRestriction restriction)
		{
			if (restriction.Restriction == null || restriction.Restriction.Length == 0)
				return;
			for (int i = 0; i < restriction.Restriction.Length; i++)
			{
				object subRestriction = restriction.Restriction[i];
				// Nested table, sub and comment restrictions are walked recursively through their
				// inner restrictions.
				if (subRestriction is TableRestriction)
				{
					var tableRestriction = (TableRestriction) subRestriction;
					_NormalizeByCriteria5(ref tableRestriction);
				}
				else if (subRestriction is SubRestriction)
				{
					var tableRestriction = (SubRestriction) subRestriction;
					_NormalizeByCriteria5(ref tableRestriction.Restriction);
				}
				else if (subRestriction is CommentRestriction)
				{
					var commentRestriction = (CommentRestriction) subRestriction;
					_NormalizeByCriteria5(ref commentRestriction.Restriction);
				}
				else if (subRestriction is PropertyRestriction)
				{
					// The array slot is rewritten only when _ShrinkProperty reports a change, so
					// an unchanged value keeps its original boxed instance.
					var propertyRestriction = (PropertyRestriction) subRestriction;
					ObjectProperty minPropertyValue;
					if (_ShrinkProperty(propertyRestriction.PropertyValue, out minPropertyValue))
					{
						propertyRestriction.PropertyValue = minPropertyValue;
						restriction.Restriction[i] = propertyRestriction;
					}
				}
				else if (subRestriction is ContentRestriction)
				{
					var contentRestriction = (ContentRestriction) subRestriction;
					ObjectProperty minPropertyValue;
					if (_ShrinkProperty(contentRestriction.PropertyValue, out minPropertyValue))
					{
						contentRestriction.PropertyValue = minPropertyValue;
						restriction.Restriction[i] = contentRestriction;
					}
				}
			}
		}
		
		/// <summary>
		/// Collapses one-operand groups of type 0 or 1. A single table operand replaces the node,
		/// and any other recognized single operand changes the node's type to match that operand's
		/// kind. Nodes of other types, or nodes with no operands, are returned untouched.
		/// </summary>
		private static void _NormalizeByCriteria4(ref TableRestriction restriction)
		{
			// One operand operator mutation
			if (restriction.Restriction == null || (restriction.RestrictionType != 0 &&
			                                        restriction.RestrictionType != 1))
				return;
			
			// With more than one operand the node itself is kept. Only nested groups of the same
			// type are collapsed, and any other operands are left alone.
			if (restriction.Restriction.Length != 1)
			{
				for (int i = 0; i < restriction.Restriction.Length; i++)
					if (restriction.Restriction[i] is TableRestriction)
					{
						var tableRestriction = (TableRestriction) restriction.Restriction[i];
						if (tableRestriction.RestrictionType == restriction.RestrictionType)
						{
							_NormalizeByCriteria4(ref tableRestriction);
							restriction.Restriction[i] = tableRestriction;
						}
					}
				return;
			}
				
			// The node is replaced by its only operand and collapsed again, so a chain of
			// one-operand wrappers unwinds to its innermost node. Example: type 0 [type 1 [P]]
			// becomes type 1 [P], which then becomes type 4 with operand P.
			if (restriction.Restriction[0] is TableRestriction)
			{
				restriction = (TableRestriction) restriction.Restriction[0];
				_NormalizeByCriteria4(ref restriction);
				return;
			}
			// Each kind gets a fixed type: property 4, compare-properties 5, size 7, exist 8, sub
			// 9, comment 10, bit-mask 6. A lone operand of any other kind, such as a
			// ContentRestriction, leaves the type at 0 or 1.
			if (restriction.Restriction[0] is PropertyRestriction)
			{
				restriction.RestrictionType = 4;
				return;
			}
			if (restriction.Restriction[0] is ComparePropertiesRestriction)
			{
				restriction.RestrictionType = 5;
				return;
			}
			if (restriction.Restriction[0] is SizeRestriction)
			{
				restriction.RestrictionType = 7;
				return;
			}
			if (restriction.Restriction[0] is ExistRestriction)
			{
				restriction.RestrictionType = 8;
				return;
			}
			if (restriction.Restriction[0] is SubRestriction)
			{
				restriction.RestrictionType = 9;
				return;
			}
			if (restriction.Restriction[0] is CommentRestriction)
			{
				restriction.RestrictionType = 10;
				return;
			}
			if (restriction.Restriction[0] is BitMaskRestriction)
			{
				restriction.RestrictionType = 6;
				return;
			}
		}

		/// <summary>
		/// Truncates string values to the provider's MaxStringPropertySize and puts the adjusted
		/// property in fixedProperty, returning true when it was produced. When it returns false,
		/// fixedProperty is default and the caller keeps the original.
		/// </summary>
		private bool _ShrinkProperty(ObjectProperty objectProperty, out ObjectProperty fixedProperty)
		{
			fixedProperty = default(ObjectProperty);
			// Only string8 and Unicode string types qualify, checked after the type flags are
			// removed. Anything else returns false at once.
			if (PropertyTag.TypeRemoveFlags(objectProperty.PropertyTag.Type) != DS.ptString8.ConstVal && PropertyTag.TypeRemoveFlags(objectProperty.PropertyTag.Type) != DS.ptUnicodeString.ConstVal )
				return false;
			int maxStringPropertySize = _DatabaseProvider.Features.MaxStringPropertySize;
			// For a multi-value property, the strings are read from the value whose discriminator
			// matches one of the two multi-value string kinds.
			if (PropertyTag.IsMultivalue(objectProperty.PropertyTag.Type))
			{
				string[] values = null;
				if (objectProperty.Value.Discriminator == DS.ptmvUnicodeString.ConstVal)
					values = objectProperty.Value.GetMVwstrVal();
				else if (objectProperty.Value.Discriminator == DS.ptmvString8.ConstVal)
					values = objectProperty.Value.GetMVstrVal();
				// A multi-value property whose value discriminator is neither multi-value string
				// kind is left alone.
				if (values == null)
					return false;
				
				for (int i = 0; i < values.Length; i++)
				{
					// A null or empty entry becomes a single space, and an entry longer than the
					// limit keeps only its first characters. Example: with a limit of 10, ""
					// becomes " " and a 14-character entry keeps its first 10 characters.
					if (String.IsNullOrEmpty(values[i]))
						values[i] = " ";
					if (values[i].Length > maxStringPropertySize)
						values[i] = values[i].Substring(0, maxStringPropertySize);
				}
				if (objectProperty.Value.Discriminator == DS.ptmvUnicodeString.ConstVal)
					objectProperty.Value.SetMVwstrVal(values);
				else if (objectProperty.Value.Discriminator == DS.ptmvString8.ConstVal)
					objectProperty.Value.SetMVstrVal(values);
				// A recognized multi-value property always returns true, even when no entry
				// changed.
				fixedProperty = objectProperty;
				return true;
			}
			string value = null;
			if (objectProperty.Value.Discriminator == DS.ptUnicodeString.ConstVal)
				value = objectProperty.Value.GetwstrVal();
			else if (objectProperty.Value.Discriminator == DS.ptString8.ConstVal)
				value = objectProperty.Value.GetstrVal();
			// A single value is rewritten only when it exceeds the limit; a null or short value
			// returns false. Example: with a limit of 255, a 300-character string keeps its first
			// 255 characters.
			if (value != null && value.Length > maxStringPropertySize)
			{
				value = value.Substring(0, maxStringPropertySize);
				if (objectProperty.Value.Discriminator == DS.ptUnicodeString.ConstVal)
					objectProperty.Value.SetwstrVal(value);
				else if (objectProperty.Value.Discriminator == DS.ptString8.ConstVal)
					objectProperty.Value.SetstrVal(value);
				fixedProperty = objectProperty;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Replaces each nested table restriction whose type is not 0, 1 or 2 and that has at least
		/// one operand with its first operand, recursing as it goes. The node passed in is never
		/// unwrapped itself, only its operands.
		/// </summary>
		private static void _ShellRestriction(ref TableRestriction restriction)
		{
			// remove restrictions combining another restrictions
			if (restriction.Restriction == null)
				return;

			for (int i = 0; i < restriction.Restriction.Length; i++)
				if (restriction.Restriction[i] is TableRestriction)
				{
					var tableRestriction = (TableRestriction) restriction.Restriction[i];
					// Example: a type 4 wrapper around a PropertyRestriction is replaced in the
					// parent's array by the PropertyRestriction itself.
					if (tableRestriction.RestrictionType != 0 &&
						tableRestriction.RestrictionType != 1 &&
						tableRestriction.RestrictionType != 2 && 
						tableRestriction.Restriction != null && tableRestriction.Restriction.Length != 0)
					{
						restriction.Restriction[i] = tableRestriction.Restriction[0];
						
						// When the unwrapped operand is a sub or comment restriction, its inner
						// restriction is unwrapped recursively and the updated copy is stored
						// back.
						if (tableRestriction.RestrictionType == 9)
						{
							var subRestriction = (SubRestriction) restriction.Restriction[i];
							_ShellRestriction(ref subRestriction.Restriction);
							restriction.Restriction[i] = subRestriction;
						}
						else if (tableRestriction.RestrictionType == 10)
						{
							var commentRestriction = (CommentRestriction) restriction.Restriction[i];
							_ShellRestriction(ref commentRestriction.Restriction);
							restriction.Restriction[i] = commentRestriction;
						}

						// An unwrapped slot skips the general recursion below.
						continue;
					}
					// Groups of type 0, 1 or 2, and wrappers with no operands, are descended into
					// and written back.
					_ShellRestriction(ref tableRestriction);
					restriction.Restriction[i] = tableRestriction;
				}
		}

		/// <summary>
		/// Maps string tags throughout a restriction by dispatching on its type. Types 0, 1 and 2
		/// visit every operand, while the single-operand types visit only operand 0. Types not
		/// listed, such as 6, and nodes without operands are returned unchanged.
		/// </summary>
		private static TableRestriction _NormalizeStringTags(TableRestriction restriction)
		{
			if (restriction.Restriction != null)
				switch (restriction.RestrictionType)
				{
					case 0:
					case 1:
					case 2:
						// Each operand is handled by its runtime kind, since group operands can
						// hold any restriction kind.
						for (int i = 0; i < restriction.Restriction.Length; i++)
							_NormalizeStringTagsInUnknownRestriction(ref restriction.Restriction[i]);
						break;
					case 10:
						_NormalizeStringTagsInCommentRestriction(ref restriction.Restriction[0]);
						break;
					case 5:
						_NormalizeStringTagsInComparePropertiesRestriction(ref restriction.Restriction[0]);
						break;
					case 3:
						_NormalizeStringTagsInContentRestriction(ref restriction.Restriction[0]);
						break;
					case 8:
						_NormalizeStringTagsInExistRestriction(ref restriction.Restriction[0]);
						break;
					case 4:
						_NormalizeStringTagsInPropertyRestriction(ref restriction.Restriction[0]);
						break;
					case 7:
						_NormalizeStringTagsInSizeRestriction(ref restriction.Restriction[0]);
						break;
					case 9:
						_NormalizeStringTagsInSubRestriction(ref restriction.Restriction[0]);
						break;
				}
			return restriction;
		}

		/// <summary>
		/// Dispatches on the runtime kind of one operand. A null operand, or a kind not listed
		/// here, is left untouched.
		/// </summary>
		private static void _NormalizeStringTagsInUnknownRestriction(ref object restriction)
		{
			if (restriction == null)
				return;

			if (restriction is TableRestriction)
				_NormalizeStringTags((TableRestriction) restriction);
			else if (restriction is PropertyRestriction)
				_NormalizeStringTagsInPropertyRestriction(ref restriction);
			else if (restriction is ContentRestriction)
				_NormalizeStringTagsInContentRestriction(ref restriction);
			else if (restriction is SubRestriction)
				_NormalizeStringTagsInSubRestriction(ref restriction);
			else if (restriction is ExistRestriction)
				_NormalizeStringTagsInExistRestriction(ref restriction);
			else if (restriction is ComparePropertiesRestriction)
				_NormalizeStringTagsInComparePropertiesRestriction(ref restriction);
			else if (restriction is SizeRestriction)
				_NormalizeStringTagsInSizeRestriction(ref restriction);
			else if (restriction is CommentRestriction)
				_NormalizeStringTagsInCommentRestriction(ref restriction);
		}

		/// <summary>
		/// The inner restriction is mapped and the modified copy is stored back into the slot
		/// passed by ref.
		/// </summary>
		private static void _NormalizeStringTagsInCommentRestriction(ref object restriction)
		{
			var commentRestriction = (CommentRestriction) restriction;
			commentRestriction.Restriction = _NormalizeStringTags(commentRestriction.Restriction);
			restriction = commentRestriction;
		}

		private static void _NormalizeStringTagsInSizeRestriction(ref object restriction)
		{
			var sizeRestriction = (SizeRestriction) restriction;
			// The tag is passed by ref to the mapper and the modified copy replaces the boxed
			// value in the slot.
			StringTagsMapper.UnicodeStringTagToString8(ref sizeRestriction.PropertyTag);
			restriction = sizeRestriction;
		}

		private static void _NormalizeStringTagsInComparePropertiesRestriction(ref object restriction)
		{
			var comparePropertiesRestriction = (ComparePropertiesRestriction) restriction;
			// Both compared tags are mapped the same way.
			StringTagsMapper.UnicodeStringTagToString8(ref comparePropertiesRestriction.PropertyTag1);
			StringTagsMapper.UnicodeStringTagToString8(ref comparePropertiesRestriction.PropertyTag2);
			restriction = comparePropertiesRestriction;
		}

		private static void _NormalizeStringTagsInExistRestriction(ref object restriction)
		{
			var existRestriction = (ExistRestriction) restriction;
			StringTagsMapper.UnicodeStringTagToString8(ref existRestriction.PropertyTag);
			restriction = existRestriction;
		}

		private static void _NormalizeStringTagsInSubRestriction(ref object restriction)
		{
			var subRestriction = (SubRestriction) restriction;
			// Recurses into the sub-object restriction and stores the updated copy back.
			subRestriction.Restriction = _NormalizeStringTags(subRestriction.Restriction);
			restriction = subRestriction;
		}

		private static void _NormalizeStringTagsInContentRestriction(ref object restriction)
		{
			var contentRestriction = (ContentRestriction) restriction;
			// RemapUnrelated sees both the value and the restriction's tag. Only when it returns
			// true is the value's own tag mapped as well and the copy stored back; otherwise the
			// slot keeps its original value.
			if (StringTagsMapper.RemapUnrelated(ref contentRestriction.PropertyValue.Value, ref contentRestriction.PropertyTag))
			{
				StringTagsMapper.UnicodeStringTagToString8(ref contentRestriction.PropertyValue.PropertyTag);
				restriction = contentRestriction;
			}
		}

		private static void _NormalizeStringTagsInPropertyRestriction(ref object restriction)
		{
			var propertyRestriction = (PropertyRestriction) restriction;
			// Same rule as for content restrictions: the copy is stored back only when
			// RemapUnrelated reports a change.
			if (StringTagsMapper.RemapUnrelated(ref propertyRestriction.PropertyValue.Value, ref propertyRestriction.PropertyTag))
			{
				StringTagsMapper.UnicodeStringTagToString8(ref propertyRestriction.PropertyValue.PropertyTag);
				restriction = propertyRestriction;
			}
		}
		#endregion auxilary
		
		/// <summary>
		/// Both dependencies are stored as given, without checks.
		/// </summary>
		public EmulationRouterLayer(IProvider databaseProvider, IConnection downLevelConnection)
		{
			_DatabaseProvider = databaseProvider;
			_DownLevelConnection = downLevelConnection;
		}

		#region IControl Members

		/// <summary>
		/// Forwards the transaction state. DetachedStream reads it to decide whether it must open
		/// its own transaction.
		/// </summary>
		public bool InTransaction
		{
			get
			{
				try
				{
					return _DownLevelConnection.InTransaction;
				}
				catch(Exception e)
				{
					TraceSource.Instance.TraceWarning(e.ToString());
					throw;
				}
			}
		}
		#endregion
	
		#region IDataAccess Members

		/// <summary>
		/// Both get and set go to the down-level connection. UpdateBinaryStream passes the current
		/// value into each DetachedStream it creates.
		/// </summary>
		public OID UserOID
		{
			get
			{
				try
				{
					return _DownLevelConnection.UserOID;
				}
				catch(Exception e)
				{
					TraceSource.Instance.TraceWarning(e.ToString());
					throw;
				}
			}
			set
			{
				try
				{
					_DownLevelConnection.UserOID = value;
				}
				catch(Exception e)
				{
					TraceSource.Instance.TraceWarning(e.ToString());
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the down-level connection's provider. UpdateBinaryStream reads its Features and
		/// builds DetachedStream instances from it.
		/// </summary>
		public IProvider Provider
		{
			get
			{
				try
				{
					return _DownLevelConnection.Provider;
				}
				catch(Exception e)
				{
					TraceSource.Instance.TraceWarning(e.ToString());
					throw;
				}
			}
		}

		/// <summary>
		/// Builds the feature set that callers should see for this layer. It works on the result of
		/// Clone, so the provider's own Features object is not modified. The four stream and
		/// parent-lookup abilities are reported as on whatever the provider says.
		/// </summary>
		internal static ProviderFeatures GetEffectiveProviderFeatures(IProvider databaseProvider)
		{
			var databaseProviderEffectiveFeatures = (ProviderFeatures) databaseProvider.Features.Clone();
			databaseProviderEffectiveFeatures.AtOnceBinaryStreamFetch = true;
			databaseProviderEffectiveFeatures.LazyBinaryStreamFetch = true;
			databaseProviderEffectiveFeatures.DetachedBinaryStreamFetch = true;
			databaseProviderEffectiveFeatures.IsObjectParentForImplemented = true;
			return databaseProviderEffectiveFeatures;
		}
	
		/// <summary>
		/// Subscriptions are attached to the down-level connection, so handlers run when that
		/// connection is disposed.
		/// </summary>
		public event System.EventHandler Disposed
		{
			add
			{
				try
				{
					_DownLevelConnection.Disposed += value;
				}
				catch(Exception e)
				{
					TraceSource.Instance.TraceWarning(e.ToString());
					throw;
				}
			}
			remove 
			{ 
				try
				{
					_DownLevelConnection.Disposed -= value;
				}
				catch(Exception e)
				{
					TraceSource.Instance.TraceWarning(e.ToString());
					throw;
				}
			}
		}

		/// <summary>
		/// Transactions are opened on the down-level connection unchanged.
		/// </summary>
		public DatabaseProvider.ITransaction BeginTransaction(bool bulkOperation, LockType transactionLockType)
		{
			try
			{
				return _DownLevelConnection.BeginTransaction(bulkOperation, transactionLockType);
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}
	
		/// <summary>
		/// Disposes the wrapped connection if one was given. No trace entry is written here.
		/// </summary>
		public void Dispose()
		{
			if (_DownLevelConnection != null)
				_DownLevelConnection.Dispose();
		}

		public void ClearStorage()
		{
			try
			{
				_DownLevelConnection.ClearStorage();
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		/// <summary>
		/// The search restriction goes through Normalize before it is passed down; the other
		/// arguments pass through unchanged.
		/// </summary>
		public int[] GetChildObjectsCount(OID[][] parentObjectOIDs, TPropertyTag[][] containerTags, TableRestriction searchRestriction)
		{
			try
			{
				return _DownLevelConnection.GetChildObjectsCount(parentObjectOIDs, containerTags, Normalize(searchRestriction));
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		/// <summary>
		/// The excluded tags are mapped by StringTagsMapper.Remap before the call. Failures are
		/// written with Trace.WriteLine instead of the layer's trace source.
		/// </summary>
		public bool[] CopyObjectProperties(OID[] sourceObjectsOIDs, OID[] destinationObjectsOIDs, UserPropertyTag[] propertiesTagsToExclude)
		{
			try
			{
				return _DownLevelConnection.CopyObjectProperties(sourceObjectsOIDs, destinationObjectsOIDs, StringTagsMapper.Remap(propertiesTagsToExclude));
			}
			catch(Exception e)
			{
				Trace.WriteLine(e.ToString());
				throw;
			}
		}

		/// <summary>
		/// Only the restriction is normalized; the OIDs and the sort order pass through unchanged.
		/// </summary>
		public int[] RestrictObjects(OID[] objectOIDs, TableRestriction restriction, SortOrderSet sort)
		{
			try
			{
				return _DownLevelConnection.RestrictObjects(objectOIDs, Normalize(restriction), sort);
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		/// <summary>
		/// The relation lookups without a restriction, from here through GetChildObjects, are plain
		/// pass-throughs.
		/// </summary>
		public Dictionary<OID, Dictionary<TPropertyTag, Dictionary<OID, object>>> GetParentObjectsSet(OID[] objectOIDs, TPropertyTag[] containerPropertyTags, bool inculdeTags)
		{
			try
			{
				return _DownLevelConnection.GetParentObjectsSet(objectOIDs, containerPropertyTags, inculdeTags);
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> GetParentObjects(OID[] objectOIDs, TPropertyTag[] containerPropertyTags, bool inculdeTags)
		{
			try
			{
				return _DownLevelConnection.GetParentObjects(objectOIDs, containerPropertyTags, inculdeTags);
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public Dictionary<OID, Dictionary<TPropertyTag, Dictionary<OID, object>>> GetChildObjectsSet(OID[] parentObjectOIDs, TPropertyTag[] containerPropertyTags, bool inculdeTags)
		{
			try
			{
				return _DownLevelConnection.GetChildObjectsSet(parentObjectOIDs, containerPropertyTags, inculdeTags);
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> GetChildObjects(OID[] parentObjectOIDs, TPropertyTag[] containerPropertyTags, bool inculdeTags)
		{
			try
			{
				return _DownLevelConnection.GetChildObjects(parentObjectOIDs, containerPropertyTags, inculdeTags);
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		/// <summary>
		/// The restricted relation lookups, here and in the overloads below, normalize the search
		/// restriction first.
		/// </summary>
		public OID[] GetParentObjects(OID[] objectOIDs, TPropertyTag[] containerTags, TableRestriction searchRestriction, SortOrderSet sort)
		{
			try
			{
			return _DownLevelConnection.GetParentObjects(objectOIDs, containerTags, Normalize(searchRestriction), sort);
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public OID[] GetParentObjects(OID[] childOIDs, TPropertyTag[] containerPropertyTags, TableRestriction searchRestriction, bool oneLevelOnly)
		{
			try
			{
				return _DownLevelConnection.GetParentObjects(childOIDs, containerPropertyTags, Normalize(searchRestriction), oneLevelOnly);
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public int GetObjectsInContainersCount(TPropertyTag[] containerPropertyTags, TableRestriction searchRestriction)
		{
			try
			{
				return _DownLevelConnection.GetObjectsInContainersCount(containerPropertyTags, Normalize(searchRestriction));
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public OID[] GetObjectsInContainers(TPropertyTag[] containerPropertyTags, TableRestriction searchRestriction, SortOrderSet sort)
		{
			try
			{
				return _DownLevelConnection.GetObjectsInContainers(containerPropertyTags, Normalize(searchRestriction), sort);
			}
			catch (Exception e)
			{
				// On failure the arguments are logged as well. The searchRestriction logged is the
				// caller's original, not the normalized one that was sent down.
				List<string> arguments = new List<string>();
				ArgumentLogger.Log(containerPropertyTags, "containerPropertyTags", arguments);
				ArgumentLogger.Log(searchRestriction, "searchRestriction", arguments);
				ArgumentLogger.Log(sort, "sort", arguments);
				TraceSource.Instance.TraceWarning(e + Environment.NewLine + string.Join(Environment.NewLine, arguments));
				throw;
			}
		}

		/// <summary>
		/// Failures are written with Trace.WriteLine instead of the layer's trace source.
		/// </summary>
		public ObjectResult[] ChangeObjectOIDs(OID[] oldObjectOIDs, OID[] newObjectOIDs)
		{
			try
			{
				return _DownLevelConnection.ChangeObjectOIDs(oldObjectOIDs, newObjectOIDs);
			}
			catch(Exception e)
			{
				Trace.WriteLine(e.ToString());
				throw;
			}
		}

		public int[] GetChildObjectsCount(OID[][] parentObjectOIDs, TPropertyTag[] containerTags, TableRestriction searchRestriction)
		{
			try
			{
				return _DownLevelConnection.GetChildObjectsCount(parentObjectOIDs, containerTags, Normalize(searchRestriction));
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		/// <summary>
		/// Asks the down-level connection in batches of up to 500 OIDs and joins the answers in
		/// input order. Example: 1200 OIDs give calls with 500, 500 and 200. An empty input makes
		/// the batch size 0, so the loop never runs and an empty array is returned without a
		/// down-level call.
		/// </summary>
		public bool[] GetObjectsExistance(OID[] objectOIDs)
		{
			try
			{
				List<bool> results = new List<bool>();
				int PACK_SIZE = Math.Min(objectOIDs.Length, 500);
				OID[] requestOIDs = new OID[PACK_SIZE];
				for (int i = 0; i < objectOIDs.Length; i += PACK_SIZE)
				{
					// The last batch shrinks to the OIDs that remain.
					PACK_SIZE = Math.Min(objectOIDs.Length - i, PACK_SIZE);
					if (objectOIDs.Length != PACK_SIZE)
						requestOIDs = new OID[PACK_SIZE];
					Array.Copy(objectOIDs, i, requestOIDs, 0, PACK_SIZE);
					results.AddRange(_DownLevelConnection.GetObjectsExistance(requestOIDs));
				}
				return results.ToArray();
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public OID[] GetChildObjects(OID[] parentObjectOIDs, TPropertyTag[] containerTags, TableRestriction searchRestriction, SortOrderSet sort)
		{
			try
			{
				return _DownLevelConnection.GetChildObjects(parentObjectOIDs, containerTags, Normalize(searchRestriction), sort);
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public OID[] GetChildObjects(OID[] parentObjectOIDs, TPropertyTag[] containerPropertyTags, TableRestriction searchRestriction, bool oneLevelOnly)
		{
			try
			{
				return _DownLevelConnection.GetChildObjects(parentObjectOIDs, containerPropertyTags, Normalize(searchRestriction), oneLevelOnly);
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public int[] GetParentObjectsCount(OID[] objectOIDs, TPropertyTag[] containerPropertyTags, bool inculdeTags)
		{
			try
			{
				return _DownLevelConnection.GetParentObjectsCount(objectOIDs, containerPropertyTags, inculdeTags);
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public int[] GetChildObjectsCount(OID[] objectOIDs, TPropertyTag[] containerPropertyTags, bool inculdeTags)
		{
			try
			{
				return _DownLevelConnection.GetChildObjectsCount(objectOIDs, containerPropertyTags, inculdeTags);
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		/// <summary>
		/// Uses the same batching of up to 500 OIDs and joins the sizes in input order. A new
		/// request array is allocated only when the final batch is shorter; earlier batches reuse
		/// the first array.
		/// </summary>
		public long[] GetObjectSizes(params OID[] objectOIDs)
		{
			try
			{
				int PACK_SIZE = Math.Min(objectOIDs.Length, 500);
				OID[] requestOIDs = new OID[PACK_SIZE];
				List<long> results = new List<long>();
				for (int i = 0; i < objectOIDs.Length; i += PACK_SIZE)
				{
					PACK_SIZE = Math.Min(objectOIDs.Length - i, PACK_SIZE);
					if (requestOIDs.Length != PACK_SIZE)
						requestOIDs = new OID[PACK_SIZE];
					Array.Copy(objectOIDs, i, requestOIDs, 0, PACK_SIZE);
					results.AddRange(_DownLevelConnection.GetObjectSizes(requestOIDs));
				}
				return results.ToArray();
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		/// <summary>
		/// The restriction is normalized; the depth limit and the processedObjects dictionary are
		/// handed down unchanged.
		/// </summary>
		public Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> GetChildObjectsWithDeepLevel(OID[] objectOIDs, TPropertyTag[] containerTags, TableRestriction searchRestriction, bool includeTags, int deepLevelLimit, Dictionary<OID, Object> processedObjects)
		{
			try
			{
				return _DownLevelConnection.GetChildObjectsWithDeepLevel(objectOIDs, containerTags, Normalize(searchRestriction), includeTags, deepLevelLimit, processedObjects);
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		/// <summary>
		/// No restriction is involved, so the call goes down unchanged.
		/// </summary>
		public Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> GetChildObjectsWithInheritedACL(OID objectOID, Dictionary<OID, Object> processedObjects)
		{
			try
			{
				return _DownLevelConnection.GetChildObjectsWithInheritedACL(objectOID, processedObjects);
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> GetParentObjectsWithDeepLevel(OID[] objectOIDs, TPropertyTag[] containerTags, TableRestriction searchRestriction, bool includeTags, int deepLevelLimit, Dictionary<OID, Object> processedObjects)
		{
			try
			{
				return _DownLevelConnection.GetParentObjectsWithDeepLevel(objectOIDs, containerTags, Normalize(searchRestriction), includeTags, deepLevelLimit, processedObjects);
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public UserPropertyTag[][] GetObjectSimplePropertyTags(OID[] objectOIDs)
		{
			try
			{
				return _DownLevelConnection.GetObjectSimplePropertyTags(objectOIDs);
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public TPropertyTag[][] GetObjectContainerPropertyTags(OID[] objectOIDs)
		{
			try
			{
				return _DownLevelConnection.GetObjectContainerPropertyTags(objectOIDs);
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public UserPropertyTag[][] GetObjectAllPropertyTags(OID[] objectOIDs)
		{
			try
			{
				return _DownLevelConnection.GetObjectAllPropertyTags(objectOIDs);
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		/// <summary>
		/// An empty OID array returns an empty result without a down-level call. The tags are sent
		/// down as given, and the results are mapped by a mapper created from the same tags. This
		/// method has no catch, so failures propagate without a trace entry.
		/// </summary>
		public ObjectProperty[][] GetObjectProperties(OID[] objectOIDs, params UserPropertyTag[] userPropertyTags)
		{
			if (objectOIDs.Length == 0)
				return new ObjectProperty[0][];
			return 	StringTagsMapper.Create(userPropertyTags).Remap(_DownLevelConnection.GetObjectProperties(objectOIDs, userPropertyTags));
		}

		/// <summary>
		/// Same mapping as the params overload, without the empty-input shortcut.
		/// </summary>
		public ObjectProperty[][] GetObjectProperties(OID[] objectOIDs, UserPropertyTag[][] userPropertyTags)
		{
			return StringTagsMapper.Create(userPropertyTags).Remap(_DownLevelConnection.GetObjectProperties(objectOIDs, userPropertyTags));
		}

		/// <summary>
		/// Reference additions and removals pass through unchanged.
		/// </summary>
		public ObjectModificationResult2[] AddObjectReferences(OID[] objectOIDs, TPropertyTag[][] containerPropertyTags, OID[][][] objectOIDsToAdd)
		{
			try
			{
				return _DownLevelConnection.AddObjectReferences(objectOIDs, containerPropertyTags, objectOIDsToAdd);
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public ObjectModificationResult2[] RemoveObjectReferences(OID[] objectOIDs, TPropertyTag[] containerPropertyTags, OID[][] objectOIDsToRemove)
		{
			try
			{
				return _DownLevelConnection.RemoveObjectReferences(objectOIDs, containerPropertyTags, objectOIDsToRemove);
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public ObjectModificationResult2[] RemoveObjectReferences(OID[] objectOIDs, TPropertyTag[][] containerPropertyTags, OID[][][] objectOIDsToRemove)
		{
			try
			{
				return _DownLevelConnection.RemoveObjectReferences(objectOIDs, containerPropertyTags, objectOIDsToRemove);
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public ObjectModificationResult[] DeleteObjectProperties(OID[] objectOIDs, UserPropertyTag[][] userPropertyTags)
		{
			try
			{
				// The tags to delete are mapped by StringTagsMapper.Remap before the call.
				return _DownLevelConnection.DeleteObjectProperties(objectOIDs, StringTagsMapper.Remap(userPropertyTags));
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public ObjectModificationResult[] DeleteObjectUserProperties(OID[] objectOIDs, UserPropertyTag[][] userPropertyTags)
		{
			try
			{
				return _DownLevelConnection.DeleteObjectUserProperties(objectOIDs, StringTagsMapper.Remap(userPropertyTags));
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public ObjectModificationResult[] WriteObjectProperties(OID[] objectOIDs, UserProperty[][] userProperties, bool createObjectIfNotExist)
		{
			try
			{
				// The mapper both maps the properties sent down and runs UndoRemap on the caller's
				// userProperties afterwards. UndoRemap runs only when the write returns normally;
				// an exception skips it.
				var mapper = StringTagsMapper.Create();
				ObjectModificationResult[] result = _DownLevelConnection.WriteObjectProperties(objectOIDs, mapper.Remap(userProperties), createObjectIfNotExist);
				mapper.UndoRemap(userProperties);
				return result;
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		/// <summary>
		/// Deletes in chunks of 27 OIDs and joins the results in input order. Example: 60 OIDs give
		/// calls with 27, 27 and 6. An empty input makes no down-level call and returns an empty
		/// array.
		/// </summary>
		public bool[] DeleteObjects(OID[] objectOIDs)
		{
			try
			{
				int objectsCount = objectOIDs.Length;
				List<bool> result = new List<bool>();
				var DISPATCHER_LIMIT = 27;
				for (int i = 0; i < objectsCount; i += DISPATCHER_LIMIT)
				{
					int objectsCountToDelete = Math.Min(DISPATCHER_LIMIT, objectsCount - i);
					OID[] objectOIDsToDelete = new OID[objectsCountToDelete];
					for (int j = 0; j < objectsCountToDelete; j++)
						objectOIDsToDelete[j] = objectOIDs[j + i];
					result.AddRange(_DownLevelConnection.DeleteObjects(objectOIDsToDelete));
				}
				return result.ToArray();
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		/// <summary>
		/// Uses the same chunks of 27 as DeleteObjects, here for marking objects for deferred
		/// deletion.
		/// </summary>
		public bool[] MarkObjectsToDeferredDelete(OID[] objectOIDs)
		{
			try
			{
				int objectsCount = objectOIDs.Length;
				List<bool> result = new List<bool>();
				const int DISPATCHER_LIMIT = 27;
				for (int i = 0; i < objectsCount; i += DISPATCHER_LIMIT)
				{
					int objectsCountToDelete = Math.Min(DISPATCHER_LIMIT, objectsCount - i);
					OID[] objectOIDsToDelete = new OID[objectsCountToDelete];
					for (int j = 0; j < objectsCountToDelete; j++)
						objectOIDsToDelete[j] = objectOIDs[j+i];
					result.AddRange(_DownLevelConnection.MarkObjectsToDeferredDelete(objectOIDsToDelete));
				}
				return result.ToArray();
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public bool[] DeleteDeferredObjects(int count)
		{
			try
			{
				return _DownLevelConnection.DeleteDeferredObjects(count);
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public TPropertyTag[][] GetObjectContainers(OID[] childrenOIDs, TPropertyTag[] referencesToParents)
		{
			try
			{
				return _DownLevelConnection.GetObjectContainers(childrenOIDs, referencesToParents);
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		public byte[][] GetACLInfos(OID[] objectOIDs)
		{
			try
			{
				return _DownLevelConnection.GetACLInfos(objectOIDs);
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		/// <summary>
		/// A null or empty OID array returns before any down-level call. The byte arrays are not
		/// checked here.
		/// </summary>
		public void SetACLInfos(OID[] objectOIDs, byte[][] bytes)
		{
			if (objectOIDs == null || objectOIDs.Length == 0)
				return;
			try
			{
				_DownLevelConnection.SetACLInfos(objectOIDs, bytes);
			}
			catch(Exception e)
			{
				TraceSource.Instance.TraceWarning(e.ToString());
				throw;
			}
		}

		/// <summary>
		/// This method and GetOIDById write failures with Trace.WriteLine instead of the layer's
		/// trace source.
		/// </summary>
		public int GetIdByOID(OID objectOID)
		{
			try
			{
				return _DownLevelConnection.GetIdByOID(objectOID);
			}
			catch(Exception e)
			{
				Trace.WriteLine(e.ToString());
				throw;
			}
		}

		public OID GetOIDById(int id)
		{
			try
			{
				return _DownLevelConnection.GetOIDById(id);
			}
			catch(Exception e)
			{
				Trace.WriteLine(e.ToString());
				throw;
			}
		}

		#endregion

		#region IFullDataIndex Membres

		/// <summary>
		/// The full-data index of the down-level connection is returned as it is.
		/// </summary>
		public IFullDataIndex FullDataIndex
		{
			get
			{
				try
				{
					return _DownLevelConnection.FullDataIndex;
				}
				catch (Exception e)
				{
					TraceSource.Instance.TraceWarning(e.ToString());
					throw;
				}
			}
		}

		#endregion

		#region IObjectProxy Members

		/// <summary>
		/// Only IFullDataIndexProvider2 is answered, with the down-level connection cast to it,
		/// which gives null if that connection does not implement it. Any other interface type
		/// returns null.
		/// </summary>
		public object GetInterface(Type interfaceType)
		{
			if (interfaceType == typeof (IFullDataIndexProvider2))
				return _DownLevelConnection as IFullDataIndexProvider2;
			return null;
		}
		#endregion

		/// <summary>
		/// Stream that emulates a detached binary property. The constructor copies the whole
		/// property into a temporary buffer. Reads, writes and seeks work on that buffer, and
		/// CommitParentStream writes the buffer back when it is dirty. Write-back goes through the
		/// parent connection while it lives, and afterwards through a connection this stream
		/// creates itself.
		/// </summary>
		private class DetachedStream : Stream
		{
			/// <summary>
			/// Set by writes, length changes and length-changing seeks. It is cleared at
			/// construction and at the start of each write-back.
			/// </summary>
			private volatile bool _Dirty;
			private IProvider _Provider;
			private readonly IProviderFeatures _ProviderFeatures;
			private readonly OID _ObjectOID;
			private readonly UserPropertyTag _UserPropertyTag;
			private readonly OID _UserOID;
			private readonly BinaryStreamAccessMode _BinaryStreamAccessMode;
			
			/// <summary>
			/// Kept beside the buffer's own position. Read, Write and Position keep both in step,
			/// and Flush copies the buffer's position back into it.
			/// </summary>
			private long _Position;
			
			/// <summary>
			/// Own connection, created the first time ActualConnection is read after the parent has
			/// gone, and disposed in Close.
			/// </summary>
			private IConnection _Connection;
			/// <summary>
			/// Connection that created this stream. It is cleared when that connection raises
			/// Disposed or when the stream is closed.
			/// </summary>
			private IConnection _ParentConnection;
			
			/// <summary>
			/// Capability answers cached on first query.
			/// </summary>
			private bool? _CanRead;
			private bool? _CanWrite;
			private bool? _CanSeek;

			/// <summary>
			/// Remoting lease for this stream is the base lease passed through
			/// StreamLifetimeService.Initialize.
			/// </summary>
			[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.Infrastructure)]
			public override object InitializeLifetimeService()
			{
				return StreamLifetimeService.Initialize(base.InitializeLifetimeService());
			}

			public static Stream Create(IProvider provider, OID oid, UserPropertyTag userPropertyTag, OID userOID, IConnection parentConnection, BinaryStreamAccessMode binaryStreamAccessMode)
			{
				return new DetachedStream(provider, oid, userPropertyTag, userOID, parentConnection, binaryStreamAccessMode);
			}
			
			/// <summary>
			/// Requires the provider's lazy fetch feature and loads the current property content
			/// into a temporary buffer inside a transaction when the parent is not already in one.
			/// </summary>
			private DetachedStream(IProvider provider, OID objectOID, UserPropertyTag userPropertyTag, OID userOID, IConnection parentConnection, BinaryStreamAccessMode binaryStreamAccessMode)
			{
				_Provider = provider;
				_ProviderFeatures = provider.Features;
				// Both the initial load and the later write-back use a lazy fetch, so without that
				// feature the stream cannot be built.
				if (!_ProviderFeatures.LazyBinaryStreamFetch)
					throw new ApplicationException(Resource.DataBaseProviderNotPermitAllAbility);
				_BinaryStreamAccessMode = binaryStreamAccessMode;
				_ObjectOID = objectOID;
				_UserPropertyTag = userPropertyTag;
				_UserOID = userOID;
				_ParentConnection = parentConnection;
				// Subscribing lets the stream drop the parent reference when the parent is
				// disposed and switch to its own connection.
				_ParentConnection.Disposed += _ParentConnection_Disposed;
				ITransaction transaction = null;
				// A transaction is opened only when the parent is not already in one. Read mode
				// takes a read lock and every other mode a write lock.
				if (!parentConnection.InTransaction)
					transaction = parentConnection.BeginTransaction(false, _BinaryStreamAccessMode == BinaryStreamAccessMode.Read
					                                                       	? LockType.Read
					                                                       	: LockType.Write);
				Stream stream = null;
				// If the lazy fetch yields no stream, no buffer is created. CanRead then reports
				// true and CanWrite follows the access mode.
				parentConnection.UpdateBinaryStream(_ObjectOID, _UserPropertyTag, ref stream, StreamFetchKind.Lazy, _BinaryStreamAccessMode);
				if (stream != null)
				{
					// The source is copied in full into temporary storage, the copy is rewound to
					// the start, and the source stream is closed.
					ParentStream = TemporaryStorageService.CreateStream();
					StreamCopy.Copy(stream, ParentStream);
					if (ParentStream.Position != 0)
						ParentStream.Position = 0;
					stream.Close();
					stream.Dispose();
				}
				// The transaction opened here is disposed without Commit; nothing is written
				// through it here.
				if(transaction != null)
				transaction.Dispose();
				_Dirty = false;
			}

			/// <summary>
			/// Exceptions from Dispose(false) are swallowed so that the finalizer does not throw.
			/// </summary>
			~DetachedStream()
			{
				try
				{
					Dispose(false);
				}
				catch
				{
				}
			}

			private void _ParentConnection_Disposed(object sender, EventArgs e)
			{
				_ReleaseParentConnection();
			}

			/// <summary>
			/// Unsubscribes from the parent's Disposed event and forgets the parent. It does
			/// nothing if the parent is already gone.
			/// </summary>
			private void _ReleaseParentConnection()
			{
				if (_ParentConnection != null)
					_ParentConnection.Disposed -= _ParentConnection_Disposed;
				_ParentConnection = null;
			}

			/// <summary>
			/// Prefers the parent connection. After the parent is gone, a connection is created
			/// once from the stored provider and user OID and reused.
			/// </summary>
			private IConnection ActualConnection
			{
				get
				{
					if (_ParentConnection != null)
						return _ParentConnection;
					if (_Connection == null)
						_Connection = _Provider.CreateConnection(_UserOID);
					return _Connection;
				}
			}

			private Stream ParentStream { get; set; }

			/// <summary>
			/// Writes the buffer back to the property when it is dirty. A missing buffer means
			/// there is nothing to write.
			/// </summary>
			private void CommitParentStream(bool synchronizePosition)
			{
				if (ParentStream == null)
					return;

				// Flush passes true so that Position matches the buffer afterwards; Close passes
				// false.
				if (synchronizePosition)
					_Position = ParentStream.Position;

				if (_Dirty)
				{
					// The flag is cleared before writing, so a later Flush or Close writes again
					// only if the buffer changes after this point.
					_Dirty = false;
					ITransaction transaction = null;

					// if we have a separated connection not attached via transaction we should encapsulate code in transaction,
					// otherwise operation on binary streams won't be saved on connection disposal
					if (!ActualConnection.InTransaction)
						transaction = ActualConnection.BeginTransaction(false,
						                                                _BinaryStreamAccessMode == BinaryStreamAccessMode.Read
						                                                	? LockType.Read
						                                                	: LockType.Write);

					Stream stream = null;
					// The target is truncated and the whole buffer is copied from its start. The
					// buffer's position is then restored, so further reads and writes continue
					// where they were.
					ActualConnection.UpdateBinaryStream(_ObjectOID, _UserPropertyTag, ref stream, StreamFetchKind.Lazy, _BinaryStreamAccessMode);
					if (stream != null)
					{
						stream.SetLength(0);
						long oldPosition = ParentStream.Position;
						ParentStream.Position = 0;
						StreamCopy.Copy(ParentStream, stream);
						ParentStream.Position = oldPosition;
						stream.Close();
						stream.Dispose();
					}

					// Only a transaction opened here is committed; a transaction the connection
					// was already in is left to its owner.
					if (transaction != null)
					{
						transaction.Commit();
						transaction.Dispose();
					}
				}
			}

			public override bool CanRead
			{
				get
				{
					if (_CanRead.HasValue)
						return _CanRead.Value;
					if (ParentStream != null)
						_CanRead = ParentStream.CanRead;
					else
						_CanRead = true;
					return _CanRead.Value;
				}
			}

			/// <summary>
			/// With no buffer, writing is allowed only in the CreateAndReadWrite and ReadAndWrite
			/// modes.
			/// </summary>
			public override bool CanWrite
			{
				get
				{
					if (_CanWrite.HasValue)
						return _CanWrite.Value;
					if (ParentStream != null)
						_CanWrite = ParentStream.CanWrite;
					else
						_CanWrite = _BinaryStreamAccessMode == BinaryStreamAccessMode.CreateAndReadWrite ||
						            _BinaryStreamAccessMode == BinaryStreamAccessMode.ReadAndWrite;
					return _CanWrite.Value;
				}
			}

			/// <summary>
			/// The answer is read from the buffer and then cached.
			/// </summary>
			public override bool CanSeek
			{
				get
				{
					if (_CanSeek.HasValue)
						return _CanSeek.Value;
					_CanSeek = ParentStream.CanSeek;
					return _CanSeek.Value;
				}
			}

			/// <summary>
			/// Reports the length stored for the property through the actual connection, not the
			/// length of the buffer.
			/// </summary>
			public override long Length
			{
				get
				{
					IConnection connection = ActualConnection;
					try
					{
						return connection.GetBinaryProperyLength(_ObjectOID, _UserPropertyTag);
					}
					catch
					{
						// In CreateAndReadWrite mode a failed length lookup counts as 0, since the property may
						// not exist yet. In other modes the error is rethrown.
						if (_BinaryStreamAccessMode != BinaryStreamAccessMode.CreateAndReadWrite)
							throw;
					}
					return 0;
				}
			}

			public override long Position
			{
				get { return _Position; }
				// Moves the buffer and the tracked position together.
				set
				{
					ParentStream.Position = value;
					_Position = value;
				}
			}

			public override void Flush()
			{
				// Writes pending changes back and resynchronizes the tracked position.
				CommitParentStream(true);
			}

			public override int Read(byte[] buffer, int offset, int count)
			{
				int result = ParentStream.Read(buffer, offset, count);
				// Advances by the bytes actually read, so a short read or end of stream (0) stays
				// consistent.
				_Position += result;
				return result;
			}

			/// <summary>
			/// Throws when the buffer cannot seek. A seek that changes the buffer's length marks
			/// the stream dirty.
			/// </summary>
			public override long Seek(long offset, SeekOrigin origin)
			{
				if (!CanSeek)
					throw new InvalidOperationException("Seek operation not supported on this stream.");
				long oldLength = ParentStream.Length;
				_Position = ParentStream.Seek(offset, origin);
				if (oldLength != ParentStream.Length)
					_Dirty = true;
				return _Position;
			}

			public override void SetLength(long value)
			{
				// Setting the current length is a no-op and does not mark the stream dirty.
				if (value == ParentStream.Length)
					return;
				ParentStream.SetLength(value);
				_Dirty = true;
			}

			public override void Write(byte[] buffer, int offset, int count)
			{
				// Every write marks the stream dirty; the data reaches the property only on Flush
				// or Close.
				ParentStream.Write(buffer, offset, count);
				_Position += count;
				_Dirty = true;
			}

			/// <summary>
			/// Asynchronous reads and writes are not supported; all four methods throw
			/// InvalidOperationException.
			/// </summary>
			public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
			{
				throw new InvalidOperationException();
			}

			public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
			{
				throw new InvalidOperationException();
			}

			public override int EndRead(IAsyncResult asyncResult)
			{
				throw new InvalidOperationException();
			}

			public override void EndWrite(IAsyncResult asyncResult)
			{
				throw new InvalidOperationException();
			}

			public override int ReadByte()
			{
				int value = ParentStream.ReadByte();
				// The end-of-stream value -1 does not move the position.
				if (value != -1)
					_Position++;
				return value;
			}

			public override void WriteByte(byte value)
			{
				ParentStream.WriteByte(value);
				_Position++;
				_Dirty = true;
			}

			public override void Close()
			{
				// Commits first while the buffer and connections still exist. Then it disposes the
				// buffer (a using on null is allowed), releases the parent, disposes any own
				// connection and drops the provider. A second Close finds no buffer, so the commit
				// returns at once.
				CommitParentStream(false);
				using (ParentStream)
					ParentStream = null;
				_ReleaseParentConnection();
				if (_Connection != null)
				{
					_Connection.Dispose();
					_Connection = null;
				}
				_Provider = null;
			}
		}
	}
}
