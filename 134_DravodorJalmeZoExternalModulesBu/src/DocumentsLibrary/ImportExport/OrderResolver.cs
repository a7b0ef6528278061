/*
 * Orders export feeds so that each one comes after the source feeds it depends on. GetOrdered
 * starts with an empty result and calls _GetOrderedObjects, which makes passes over the feeds
 * still waiting. A feed is appended when every dependency that is itself a source object is
 * already placed; the rest are retried in a recursive pass. Dependencies outside the source set
 * never block. A pass that places nothing throws an ApplicationException listing each blocked feed
 * with the dependency that held it.
 */
using System;
using System.Collections.Generic;
using TL = Dravodor.TemplateLibrary;
using Converters=Dravodor.JalmeZo.ApplicationServer.Converters;
using AS=Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
	/// <summary>
	/// Analyzing Class dependences.
	/// </summary>
	internal class OrderResolver
	{
		private IDependenceFeed[] _SourceObjects;
		private Dictionary<DS.OID, IDependenceFeed> _AllOurObjects;
		private ApplicationServer.ISession _Session;
		/// <summary>
		/// Create new instance of _OrderResolver;
		/// </summary>
		/// <param name="sourceObjects">Source objects for resolving.</param>
		public OrderResolver(ApplicationServer.ISession session, params IDependenceFeed[] sourceObjects)
		{
			// A duplicate ID in sourceObjects keeps the last feed in this map, while both feeds
			// remain in _SourceObjects.
			_AllOurObjects = new Dictionary<DS.OID, IDependenceFeed>(Converters.OID.EqualityComparer.Instance);
			for (int i = 0; i < sourceObjects.Length; ++i)
			{
				IDependenceFeed feed = sourceObjects[i];
				_AllOurObjects[feed.ID] = feed;
			}
			
			_SourceObjects = sourceObjects;
			_Session = session;
		}

		/// <summary>
		/// Sorted source array properties objects.
		/// </summary>
		/// <returns>Ordered by relation array of IDependenceFeed.</returns>
		public IDependenceFeed[] GetOrdered()
		{
			List<IDependenceFeed> resultList = new List<IDependenceFeed>();
			_GetOrderedObjects(_SourceObjects, resultList);

			return resultList.ToArray();
		}
		/// <summary>
		/// Recursive order method.
		/// </summary>
		/// <param name="sourceForChecking">Array of IDependenceFeed.</param>
		/// <param name="resultList">Resultant IDependenceFeed list.</param>
		private void _GetOrderedObjects(IDependenceFeed[] sourceForChecking, List<IDependenceFeed> resultList)
		{
			List<IDependenceFeed> resultCantProcessing = new List<IDependenceFeed>();

			TraceSources.Main.Instance.TraceInformation("OrderResolver._GetOrderedObjects start");
			TraceSources.Main.Instance.TraceInformation(
								"OrderResolver._GetOrderedObjects: sourceForChecking={0}, resultList={1}",
								sourceForChecking.Length, resultList.Count);
			
			// checkOID holds the IDs already placed, seeded from earlier passes. It grows during
			// this pass, so a dependency placed earlier in the same array counts at once.
			Dictionary<DS.OID, object> checkOID = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);

			if (resultList != null)
			{
				for (int i = 0; i < resultList.Count; ++i )
				{
					checkOID[resultList[i].ID] = null;
				}
			}

			Dictionary<DS.OID, DS.OID> notDependsException = new Dictionary<DS.OID, DS.OID>(Converters.OID.EqualityComparer.Instance);

			int processedCount = 0;
			for (int i = 0; i < sourceForChecking.Length; ++i)
			{
				IDependenceFeed itObj = sourceForChecking[i];

				TraceSources.Main.Instance.TraceInformation("OrderResolver._GetOrderedObjects: sourceForChecking itObj={0}",
									Converters.OID.ToString(itObj.ID));

				Dictionary<DS.OID, IDependenceFeed> dependsOn = itObj.DependsOn;
				bool containsAll = true;
				List<DS.OID> depends = new List<DS.OID>();

				foreach (var pair in dependsOn)
				{
					DS.OID oid = pair.Key;
					// A feed that lists itself is not treated as blocked by itself.
					if (Converters.OID.Equals(itObj.ID, oid))
						continue;

					TraceSources.Main.Instance.TraceInformation("dependsOn id={0}", Converters.OID.ToString(oid));

					depends.Add(oid);

					// The first unplaced in-set dependency defers the feed and stops the scan.
					// Example: with sources [A, B] and A depending on B, this pass defers A and
					// places B, and the next pass places A, giving [B, A].
					if (_AllOurObjects.ContainsKey(oid) && !checkOID.ContainsKey(oid))
					{
						containsAll = false;
						resultCantProcessing.Add(itObj);
						notDependsException[itObj.ID] = oid;

						break;
					}
				}
				
				if (containsAll == true)
				{
					checkOID[itObj.ID] = null;
					
					resultList.Add(itObj);
					++processedCount;
				}
			}

			// No progress while feeds are still waiting means they block one another, as in a
			// cycle. With empty input nothing is placed and nothing is thrown, so GetOrdered
			// returns an empty array.
			if (processedCount == 0 && sourceForChecking.Length > 0)
			{
				// Blocked feed i and its blocking dependency i are looked up for display names and
				// joined one pair per line.
				DS.OID[] notDependsAll = TL.Sets.GetKeyArray(notDependsException);
				string[] notFoundRepresentationKey = _Session.ObjectDataManager.GetObjectDisplayNames(notDependsAll);

				DS.OID[] notDependsOID = TL.Sets.GetValueArray(notDependsException);
				string[] notFoundRepresentationValue = _Session.ObjectDataManager.GetObjectDisplayNames(notDependsOID);

				string notFoundPairRepresentation = string.Empty;
				for (int i = 0; i < notFoundRepresentationKey.Length; ++i)
				{
					if (notFoundPairRepresentation.Length > 0)
					{
						notFoundPairRepresentation += Environment.NewLine;
					}
					notFoundPairRepresentation +=
							String.Format(Resources.DependsOn,
							DS.OIDExtensions.ToStringRepresentation(notDependsAll[i]), notFoundRepresentationKey[i],
							DS.OIDExtensions.ToStringRepresentation(notDependsOID[i]), notFoundRepresentationValue[i]);
				}
				notFoundPairRepresentation = Environment.NewLine + notFoundPairRepresentation;

				TraceSources.Main.Instance.TraceError("OrderResolver._GetOrderedObjects: processedCount == 0 " +
									Resources.UnableToParseDependencyText + notFoundPairRepresentation);
					
				throw new ApplicationException
					(Resources.UnableToParseDependencyText + notFoundPairRepresentation);
			}

			if (resultCantProcessing.Count > 0)
			{
				// Each recursive pass places at least one feed or throws, so the depth is bounded
				// by the number of source feeds.
				_GetOrderedObjects(resultCantProcessing.ToArray(), resultList);
			}
		}
	}
}
