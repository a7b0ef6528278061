/*
 * Caches, for each filter object, the filter settings read from the object store, and for each
 * virtual container, the OIDs stored under its FilterContainer tag. Object-change events clear
 * both caches. Initialize must run first: it opens an internal administrative session for property
 * reads and subscribes this controller to that session's events. OnEvent passes events, with this
 * controller as notifier, to the event translator, and the OnRows callbacks remove the affected
 * cache entries. Each cache is guarded by locking its own dictionary, and database reads run
 * outside those locks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.IO;

using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using DatabaseProvider = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers
{
	class VirtualContainersController : IVirtualContainersController, IDisposable, Dravodor.JalmeZo.ApplicationServer.Utilities.Events.IObjectContainerNotifier, Dravodor.JalmeZo.ApplicationServer.Events.IEventSubscriber
	{
		#region Fields
		/// <summary>
		/// Filter settings keyed by filter OID. Every access locks this dictionary.
		/// </summary>
		private Dictionary<DS.OID, FilterInfo> _FilterInfos = new Dictionary<DS.OID, FilterInfo>(Converters.OID.EqualityComparer.Instance);
		/// <summary>
		/// Incremented on every removal from _FilterInfos, even for OIDs not cached. GetFilterInfos
		/// stores fetched results only if this value is unchanged since its cache lookup, so data
		/// read during a concurrent change is returned but not cached.
		/// </summary>
		private int _FilterInfosVersion;
		/// <summary>
		/// For each virtual container OID, its child OIDs under FilterContainer. Containers without
		/// any are cached as empty lists. Every access locks this dictionary.
		/// </summary>
		private Dictionary<DS.OID, List<DS.OID>> _VirtualContainersFilterOIDs = new Dictionary<DS.OID, List<DS.OID>>(Converters.OID.EqualityComparer.Instance);
		private ISessionFactory _SessionFactory;
		private ISession _Session;
		private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue.IUserConnection _UserConnection;
		#endregion

		#region Interface IVirtualContainersController
		/// <summary>
		/// The session is created before subscribing. Both must exist before any lookup, because
		/// _RealGetFilterInfos reads through _Session.
		/// </summary>
		public void Initialize(ISessionFactory sessionFactory, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue.IUserConnection userConnection)
		{
			_UserConnection = userConnection;
			_SessionFactory = sessionFactory;
			_Session = sessionFactory.CreateInternalAdministrativeSession();
			_Session.EventsManagerSimple.AddSubscriber(this);
		}

		/// <summary>
		/// Returns one entry per requested OID in request order, and an empty array for null or
		/// empty input. Hits are copied under the lock. Misses are fetched together in one batch
		/// outside the lock. Repeated OIDs collapse into one fetch key.
		/// </summary>
		public FilterInfo[] GetFilterInfos(params DS.OID[] filterOIDs)
		{
			if(filterOIDs == null || filterOIDs.Length == 0)
			{
				return new FilterInfo[0];
			}

			Dictionary<DS.OID, int> filterOIDsToCacheIndexes = new Dictionary<DS.OID, int>(Converters.OID.EqualityComparer.Instance);

			FilterInfo[] filterInfos = new FilterInfo[filterOIDs.Length];

			int filterInfosVersion;
			lock(_FilterInfos)
			{
				filterInfosVersion = _FilterInfosVersion;
				for(int i = 0; i < filterOIDs.Length; ++i)
				{
					if(!_FilterInfos.TryGetValue(filterOIDs[i], out filterInfos[i]))
					{
						// This index is temporary. Only the keys are used for the fetch, and the
						// value is replaced by a position in cacheFilterInfos further down.
						filterOIDsToCacheIndexes[filterOIDs[i]] = i;
					}
				}
			}

			if(filterOIDsToCacheIndexes.Count != 0)
			{
				DS.OID[] cacheFilterOIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray(filterOIDsToCacheIndexes);
				
				FilterInfo[] cacheFilterInfos = _RealGetFilterInfos(cacheFilterOIDs);

				lock(_FilterInfos)
				{
					for(int i = 0; i < cacheFilterOIDs.Length; ++i)
					{
						// A cache removal after the first lookup means the fetched data may be
						// stale, so it is handed back but not stored.
						if(filterInfosVersion == _FilterInfosVersion)
						{
							_FilterInfos[cacheFilterOIDs[i]] = cacheFilterInfos[i];
						}
						// Example: a request [A, B, A] where only B is cached gives
						// cacheFilterOIDs [A]. A is remapped to 0, so positions 0 and 2 both get
						// cacheFilterInfos[0].
						filterOIDsToCacheIndexes[cacheFilterOIDs[i]] = i;
					}
					for(int i = 0; i < filterOIDs.Length; ++i)
					{
						int cacheIndex;
						if(filterOIDsToCacheIndexes.TryGetValue(filterOIDs[i], out cacheIndex))
						{
							filterInfos[i] = cacheFilterInfos[cacheIndex];
						}
					}
				}
			}

			return filterInfos;
		}

		/// <summary>
		/// Reads six properties per filter in one call. properties[i][k] follows the order of
		/// propertyTags, so the indexes below depend on that order. A value is read only when the
		/// returned tag equals the requested one; otherwise the field keeps its default.
		/// </summary>
		private FilterInfo[] _RealGetFilterInfos(params DS.OID[] filterOIDs)
		{
			if(filterOIDs == null)
			{
				throw new ArgumentNullException("filterOIDs");
			}

			if(filterOIDs.Length == 0)
			{
				return new FilterInfo[0];
			}

			// WARNING: Each time changes occured here, please, check if these changes need to be reflected in other places.
			DS.TPropertyTag[] propertyTags =
				new DS.TPropertyTag[6]{
					Schema.PropertyTags.FilterContainerTag,
					Schema.PropertyTags.FilterSourcesToNotProcessChildren,
					Schema.PropertyTags.FilterSourcesToProcessChildren,
					ObjectDataManagment.Schema.PropertyTags.DisplayName,
					Schema.PropertyTags.FilterEnableCreation,
					Schema.PropertyTags.FilterRestriction
				};

			DS.ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(filterOIDs, propertyTags);

			FilterInfo[] filterInfos = new FilterInfo[filterOIDs.Length];

			IFormatter formatter = DataSerialization.DeserializationFormatter.CreateInstance();

			for(int i = 0; i < filterOIDs.Length; ++i)
			{
				try
				{
					filterInfos[i].FilterOID = filterOIDs[i];

					if(Converters.PropertyTag.Equals(properties[i][0].PropertyTag, Schema.PropertyTags.FilterContainerTag))
					{
						filterInfos[i].ContainerTag = Converters.PropertyTag.FromInt32(properties[i][0].Value.GetlVal());
					}
					filterInfos[i].Sources = _GetFilterSources(properties[i][1], properties[i][2]);

					if(Converters.PropertyTag.Equals(properties[i][3].PropertyTag, ObjectDataManagment.Schema.PropertyTags.DisplayName))
					{
						filterInfos[i].Name = properties[i][3].Value.GetstrVal();
					}
					// A restriction that is not binary stops processing for that filter.
					// FilterOID, ContainerTag, Sources and Name are already set, but
					// RestrictionContent and EnableCreation are left unset.
					if(properties[i][5].Value.Discriminator != DS.ptBinary.ConstVal)
					{
						TraceSource.Instance.TraceInformation(string.Format(Resource.FilterWithInvalidData, Converters.OID.ToString(filterOIDs[i])));
						continue;
					}

					RestrictionContent restrictionContent = (RestrictionContent)formatter.Deserialize(new MemoryStream(properties[i][5].Value.GetbinVal()));

					// Legacy binary restrictions are converted to SearchText. The first comment
					// restriction whose first property has tag id 1 and type 30 provides the
					// search text, which becomes a big-endian UTF-16 body.
					if(restrictionContent.Format == RestrictionContent.RestrictionFormat.Binary)
					{
						#region Old filters
						// Make this method work with legacy filters.
						object[] restrictionSequence = ((DS.TableRestriction)restrictionContent.Body).Restriction;

						if(restrictionSequence != null)
						{
							for(int j = 0; j < restrictionSequence.Length; ++j)
							{
								if(restrictionSequence[j] is DS.CommentRestriction)
								{
									DS.CommentRestriction commentRestrict = (DS.CommentRestriction) restrictionSequence[j];
									if(commentRestrict.Properties != null && commentRestrict.Properties.Length > 0)
									{
										DS.ObjectProperty op = commentRestrict.Properties[0];
										if(op.PropertyTag.Id == 1 &&
												op.PropertyTag.Type == 30)
										{
											// This is a known old filter.
											try
											{
												string searchText = op.Value.GetstrVal();
												// The format changes only after the text has been
												// read, so a failing GetstrVal leaves the content in
												// binary form.
												restrictionContent.Format = RestrictionContent.RestrictionFormat.SearchText;

												using(MemoryStream output = new MemoryStream())
												{
													using(TextWriter writer = new StreamWriter(output, System.Text.Encoding.BigEndianUnicode))
													{
														// The writer is disposed before ToArray so that its
														// buffered text is flushed into output.
														writer.Write(searchText);
													}
													byte[] outputBuffer = output.ToArray();
													restrictionContent.Body = outputBuffer;
												}
												// Stops at the first convertible comment. A comment
												// that throws is ignored, and the scan moves on to
												// the next element.
												break;
											}
											catch(Exception)
											{
											}
										}
									}
								}
							}
						}
						#endregion
					}

					filterInfos[i].RestrictionContent = restrictionContent;

					if(Converters.PropertyTag.Equals(properties[i][4].PropertyTag, Schema.PropertyTags.FilterEnableCreation))
					{
						filterInfos[i].EnableCreation = properties[i][4].Value.GetbVal();
					}
				}
				catch
				{
					// Any failure for one filter is traced and leaves that entry partly filled,
					// while the other filters are still processed. Failures include too few
					// properties, a bad cast or failed deserialization.
					TraceSource.Instance.TraceInformation(string.Format(Resource.FilterWithInvalidData, Converters.OID.ToString(filterOIDs[i])));
				}
			}

			return filterInfos;
		}

		/// <summary>
		/// A property that is not a multi-valued OID counts as no sources. Sources that do not
		/// process children come first. For example, two such sources and one source that does
		/// process children give three entries, with ProcessChildren false, false, true.
		/// </summary>
		private static FilterSource[] _GetFilterSources(DS.ObjectProperty sourcesToNotProcessChildrenProperty, DS.ObjectProperty sourcesToProcessChildrenProperty)
		{
			// Get the sources of the filters.
			DS.OID[] sourcesToNotProcessChildren = sourcesToNotProcessChildrenProperty.Value.Discriminator != DS.ptmvOID.ConstVal ? new DS.OID[0] : sourcesToNotProcessChildrenProperty.Value.GetMVoidVal();
			DS.OID[] sourcesToProcessChildren = sourcesToProcessChildrenProperty.Value.Discriminator != DS.ptmvOID.ConstVal ? new DS.OID[0] : sourcesToProcessChildrenProperty.Value.GetMVoidVal();

			FilterSource[] sources = new FilterSource[sourcesToNotProcessChildren.Length + sourcesToProcessChildren.Length];

			int numberOfSourcesToNotProcessChildren = sourcesToNotProcessChildren.Length;

			for(int i = 0; i < numberOfSourcesToNotProcessChildren; ++i)
			{
				sources[i].SourceOID = sourcesToNotProcessChildren[i];
				sources[i].ProcessChildren = false;
			}

			for(int i = 0; i < sourcesToProcessChildren.Length; ++i)
			{
				sources[i + numberOfSourcesToNotProcessChildren].SourceOID = sourcesToProcessChildren[i];
				sources[i + numberOfSourcesToNotProcessChildren].ProcessChildren = true;
			}

			return sources;
		}

		/// <summary>
		/// Inverts the container lookup. The result is keyed by the OIDs found in each container's
		/// list, and each inner dictionary is a set of the container OIDs whose lists hold that
		/// key. Its values are always null. Containers with empty lists add nothing.
		/// </summary>
		public Dictionary<DS.OID, Dictionary<DS.OID, object>> GetVirtualContainersFilterOIDs(params DS.OID[] virtualContainerOIDs)
		{
			Dictionary<DS.OID, List<DS.OID>> filterOIDsInContainers = _GetFiltersInContainers(virtualContainerOIDs);
			Dictionary<DS.OID, Dictionary<DS.OID, object>> virtualContainersFilterOIDs = new Dictionary<DS.OID, Dictionary<DS.OID, object>>(Converters.OID.EqualityComparer.Instance);

			// Insert filters in returned dictionary.
			foreach(KeyValuePair<DS.OID, List<DS.OID>> filterOIDInContainer in filterOIDsInContainers)
			{
				List<DS.OID> containerOIDs = filterOIDInContainer.Value;

				for(int i = 0; i < containerOIDs.Count; ++i)
				{
					Dictionary<DS.OID, object> filterOIDs;
					if(!virtualContainersFilterOIDs.TryGetValue(containerOIDs[i], out filterOIDs))
					{
						virtualContainersFilterOIDs[containerOIDs[i]] = filterOIDs = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
					}
					filterOIDs[filterOIDInContainer.Key] = null;
				}
			}

			return virtualContainersFilterOIDs;
		}
		#endregion

		#region Helper methods
		/// <summary>
		/// Returns a list for each requested container OID. The lists are the same instances held
		/// in the cache, so callers must not change them. Misses are read in one batch under a read
		/// transaction lock, which is released before the cache lock is taken.
		/// </summary>
		private Dictionary<DS.OID, List<DS.OID>> _GetFiltersInContainers(params DS.OID[] virtualContainerOIDs)
		{
			Dictionary<DS.OID, List<DS.OID>> filters = new Dictionary<DS.OID, List<DS.OID>>(Converters.OID.EqualityComparer.Instance);

			if(virtualContainerOIDs == null || virtualContainerOIDs.Length == 0)
			{
				return filters;
			}

			Dictionary<DS.OID, int> containerOIDsToCacheIndexes = new Dictionary<DS.OID,int>(Converters.OID.EqualityComparer.Instance);

			lock(_VirtualContainersFilterOIDs)
			{
				for(int i = 0; i < virtualContainerOIDs.Length; ++i)
				{
					List<DS.OID> cachedFilters;
					if(_VirtualContainersFilterOIDs.TryGetValue(virtualContainerOIDs[i], out cachedFilters))
					{
						filters[virtualContainerOIDs[i]] = cachedFilters;
					}
					else
					{
						containerOIDsToCacheIndexes[virtualContainerOIDs[i]] = i;
					}
				}
			}

			if(containerOIDsToCacheIndexes.Count != 0)
			{
				DS.OID[] cacheContainerOIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray(containerOIDsToCacheIndexes);

				Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> result = null;
				using(DatabaseProviderGlue.TransactionLocker locker = new DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Read))
				{
					result = locker.Connection.GetChildObjects(cacheContainerOIDs, new DS.TPropertyTag[1] { Schema.PropertyTags.FilterContainer }, true);
				}

				lock(_VirtualContainersFilterOIDs)
				{
					for(int i = 0; i < cacheContainerOIDs.Length; ++i)
					{
						Dictionary<DS.TPropertyTag, List<DS.OID>> containerFilters;
						List<DS.OID> oidFilters;
						// A container missing from the result, or one without FilterContainer
						// children, is cached as an empty list. It is then not queried again until
						// an event removes it.
						if(result.TryGetValue(cacheContainerOIDs[i], out containerFilters) && containerFilters.TryGetValue(Schema.PropertyTags.FilterContainer, out oidFilters) )
						{
							_VirtualContainersFilterOIDs[cacheContainerOIDs[i]] = oidFilters;
							filters[cacheContainerOIDs[i]] = oidFilters;
						}
						else
						{
							_VirtualContainersFilterOIDs[cacheContainerOIDs[i]] = new List<DS.OID>();
							// This list is a separate instance from the cached empty list.
							filters[cacheContainerOIDs[i]] = new List<DS.OID>();
						}
					}
				}
			}

			return filters;
		}
		#endregion

		#region IObjectContainerNotifier Members
		/// <summary>
		/// parentOIDs and containerTags are parallel arrays. A row added under FilterContainer
		/// clears that container's list. A source added to a filter clears that filter's cached
		/// settings.
		/// </summary>
		public void OnRowsAdded(DS.OID[] parentOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs)
		{
			_UpdateVirtualContainersFilterCash(parentOIDs, containerTags);

			for(int i = 0; i < containerTags.Length; ++i)
			{
				if(  
					DS.TPropertyTagExtensions.IsEquals(containerTags[i], Schema.PropertyTags.FilterSourcesToProcessChildren) ||
					DS.TPropertyTagExtensions.IsEquals(containerTags[i], Schema.PropertyTags.FilterSourcesToNotProcessChildren)
					)
				{
					_RemoveFromFilterInfosCash(parentOIDs[i]);
				}
			}
		}

		/// <summary>
		/// Removing the entry makes the next _GetFiltersInContainers call read the container's
		/// children again.
		/// </summary>
		private void _UpdateVirtualContainersFilterCash(DS.OID[] parentOIDs, DS.TPropertyTag[] containerTags)
		{
			for(int i = 0; i < containerTags.Length; ++i)
			{
				if(DS.TPropertyTagExtensions.IsEquals(containerTags[i], Schema.PropertyTags.FilterContainer))
				{
					lock(_VirtualContainersFilterOIDs)
					{
						_VirtualContainersFilterOIDs.Remove(parentOIDs[i]);
					}
				}
			}
		}

		public void OnRowsDeleted(DS.OID[] parentOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs)
		{
			_UpdateVirtualContainersFilterCash(parentOIDs, containerTags);

			// Deleted objects may themselves be filters, so their cached settings are dropped as
			// well.
			_RemoveFromFilterInfosCash(objectOIDs);

			for(int i = 0; i < containerTags.Length; ++i)
			{
				if (
					DS.TPropertyTagExtensions.IsEquals(containerTags[i], Schema.PropertyTags.FilterSourcesToProcessChildren) ||
					DS.TPropertyTagExtensions.IsEquals(containerTags[i], Schema.PropertyTags.FilterSourcesToNotProcessChildren)
					)
				{
					_RemoveFromFilterInfosCash(parentOIDs[i]);
				}
			}
		}

		/// <summary>
		/// Takes the lock once per OID. Each removal bumps the version, which also keeps an
		/// in-flight GetFilterInfos fetch from storing its results.
		/// </summary>
		private void _RemoveFromFilterInfosCash(params DS.OID[] objectOIDs)
		{
			for(int i = 0; i < objectOIDs.Length; ++i)
			{
				lock(_FilterInfos)
				{
					++_FilterInfosVersion;
					_FilterInfos.Remove(objectOIDs[i]);
				}
			}		
		}

		/// <summary>
		/// Any modification clears the object's cached settings, whichever tags changed.
		/// </summary>
		public void OnRowsModified(DS.OID[] objectOIDs, DS.TPropertyTag[][] modifiedTags)
		{
			_RemoveFromFilterInfosCash(objectOIDs);
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Unsubscribes before the session is disposed. The null check lets Dispose run before
		/// Initialize.
		/// </summary>
		public void Dispose()
		{
			if(_Session != null)
				_Session.EventsManagerSimple.RemoveSubscriber(this);
			Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear<ISession>(ref _Session);
		}

		#endregion

		#region Dravodor.JalmeZo.ApplicationServer.Events.IEventSubscriber Members

		/// <summary>
		/// Exceptions from translation or from the callbacks are written to Trace and swallowed, so
		/// they never reach the event dispatcher. Some cache entries may then stay unremoved.
		/// </summary>
		public void OnEvent(DS.Events._Event[] events)
		{
			if(events == null || events.Length == 0)
			{
				return;
			}

			try
			{
				Dravodor.JalmeZo.ApplicationServer.Utilities.Events.EventTranslator.Translate(events, this);
			}
			catch(Exception exception)
			{
				Trace.WriteLine("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.VirtualContainersController.OnEvent: ERROR:");
				Trace.WriteLine(exception);
			}
		}

		#endregion
	}
}
