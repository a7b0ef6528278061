/*
 * Logger writes log entries as child objects under given parent objects and trims old entries by
 * count and age before each write. Its limits come from the Manager's effective configuration for
 * a set of configuration objects. That configuration is read at construction and read again on a
 * worker thread whenever the event subscription reports that one of those objects was modified.
 * Callers must set MessageHierarchy and MessageCategory before writing, and the PropertyValue
 * overloads also need Columns, which maps each value to a property tag by position. Both
 * single-message methods wrap the batch methods and turn a failed creation into an exception.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using Ch.Elca.Iiop.Idl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ThreadManagement;
using POA = Ch.Elca.Iiop.PortableServer;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Logging
{
	internal class Logger : XInterface, ILogger, INotificatable
	{
		private Manager _Manager;
		private IObjectDataManager _ObjectDataManager;
		private Events.IManager _EventsManager;

		/// <summary>
		/// Objects whose modification triggers a configuration re-read; each gets its own advise
		/// entry in the subscription.
		/// </summary>
		private DS.OID[] _ConfigurationObjectIds;

		/// <summary>
		/// Runs configuration re-reads away from the events manager's notification call, see
		/// OnNewEvent.
		/// </summary>
		private ThreadPoolQueueWorker _NotificationsProcessor = new ThreadPoolQueueWorker(1);

		private const string _EventSubscriptionNamePrefix = "LOGGER ";
		/// <summary>
		/// The prefix plus a new Guid gives each logger instance a distinct subscription name that
		/// NeedRemoveSubscription can still recognise by its prefix.
		/// </summary>
		private string _EventSubscriptionName;

		/// <summary>
		/// Zero means the number of entries per parent is not limited when writing.
		/// </summary>
		private int _MaxMessageCount;

		/// <summary>
		/// TimeSpan.Zero means entries never expire by age.
		/// </summary>
		private TimeSpan _MessageLifeTime;

		private Nullable<DS.TPropertyTag> _MessageHierarchy;

		private Nullable<DS.OID> _MessageCategory;

		private DS.TPropertyTag[] _Columns;

		public Logger(Manager manager, IObjectDataManager objectDataManager, Events.IManager eventsManager,
			DS.OID[] configurationObjectIds)
		{
			_Manager = manager;
			_ObjectDataManager = objectDataManager;
			_EventsManager = eventsManager;
			_ConfigurationObjectIds = configurationObjectIds;

			// The configuration is read before subscribing, so the limits are set even if no
			// modification event ever arrives.
			_ReadConfigiration();

			_EventSubscriptionName = _EventSubscriptionNamePrefix + Guid.NewGuid();

			var events = new[]
			             {
				             DS.Events.EventTypeEnum.eObjectModified
			             };

			var adviseInfos = new DS.IAdviseManager_package.AdviseInfo[_ConfigurationObjectIds.Length];

			for (int i = 0; i < adviseInfos.Length; i++)
				adviseInfos[i] = new DS.IAdviseManager_package.AdviseInfo(events, _ConfigurationObjectIds[i]);

			// One subscription covers modification events for all configuration objects; the name
			// registered here is the one Dispose later removes.
			_EventsManager.SubscribeOnObjectEvents(_EventSubscriptionName, TimeSpan.Zero, TimeSpan.MaxValue,
				SubscriptionLifetimePolicy.Transient, adviseInfos);

			// After this call the events manager can invoke OnNewEvent on this instance.
			_EventsManager.NotifyOnNewEvents(_EventSubscriptionName, this);
		}

		protected override void Dispose(bool disposing)
		{
			// _EventsManager is set to null afterwards, which makes a later OnNewEvent throw and
			// keeps a second Dispose from unsubscribing again.
			if (_EventsManager != null && _EventSubscriptionName != null)
			{
				// Failures while unsubscribing are swallowed so that the base class disposal still
				// runs.
				try
				{
					if (_EventsManager.IsSubscriptionExist(_EventSubscriptionName))
						_EventsManager.UnsubscribeFromEvents(_EventSubscriptionName);
				}
				catch
				{
                    // Do nothing
				}

				_EventsManager = null;
			}

			base.Dispose(disposing);
		}

		private void _ReadConfigiration()
		{
			// With no configuration objects the current limits are kept, which are zero, meaning
			// unlimited, for a new instance.
			if (_ConfigurationObjectIds == null || _ConfigurationObjectIds.Length == 0)
				return;

			Configuration = _Manager.CalculateEffectiveLogConfiguration(_ConfigurationObjectIds);
		}

		public int MaxMessageCount
		{
			// Synchronized accessors lock the instance, so a configuration re-read on the worker
			// thread and a concurrent write see consistent values.
			[MethodImpl(MethodImplOptions.Synchronized)]
			get { return _MaxMessageCount; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _MaxMessageCount = value; }
		}

		public TimeSpan MessageLifeTime
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get { return _MessageLifeTime; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _MessageLifeTime = value; }
		}

		public LogConfiguration Configuration
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get { return new LogConfiguration{MaxMessageCount = _MaxMessageCount, MessageLifeTime = _MessageLifeTime}; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_MaxMessageCount = value.MaxMessageCount;
				_MessageLifeTime = value.MessageLifeTime;
			}
		}

		private void _EnsureMessageHierarchyIsSet()
		{
			if (!_MessageHierarchy.HasValue)
				throw new InvalidOperationException(Resource.MessageHierachyIsNotSet);
		}

		public DS.TPropertyTag MessageHierarchy
		{
			get
			{
				_EnsureMessageHierarchyIsSet();

				return _MessageHierarchy.Value;
			}

			set
			{
				_MessageHierarchy = value;
			}
		}

		private void _EnsureMessageCategoryIsSet()
		{
			if (!_MessageCategory.HasValue)
				throw new InvalidOperationException(Resource.MessageHierachyIsNotSet);
		}

		public DS.OID MessageCategory
		{
			get
			{
				_EnsureMessageCategoryIsSet();

				return _MessageCategory.Value;
			}

			set
			{
				_MessageCategory = value;
			}
		}

		private static class RotationQuantitySortOrderSet
		{
			public static readonly DS.SortOrderSet SortOrderSet;

			static RotationQuantitySortOrderSet()
			{
				var oidSort = new DS.PropertySort();
				oidSort.SetPropertyTag(PropertyTags.ObjectCreationTime);

				SortOrderSet.SortOrders = new[]
				                          {
					                          new DS.SortOrder(oidSort, 0)
				                          };
			}
		}

		/// <summary>
		/// Shared by both WriteMessages overloads; each message array pairs with the parent OID at
		/// the same index.
		/// </summary>
		private static void _ValidateOIDsAndMessages<T>(DS.OID[] oids, T[][] messages)
		{
			if (oids == null)
				throw new ArgumentNullException("oid");

			if (messages == null)
				throw new ArgumentNullException("messages");

			if (oids.Length != messages.Length)
				throw new ArgumentException("oids.Length != messages.Length");
		}

		/// <summary>
		/// Batch flow: validate, append the category property to each message, compute the
		/// effective limits, delete surplus and expired entries under the parents, then create one
		/// entry per message. The result has one OID per input, with Objects.UnspecifiedObjectOID
		/// where creation failed.
		/// </summary>
		public DS.OID[] WriteMessages(DS.OID[] oids, DS.ObjectProperty[][] messages, params LogConfiguration[] additionalConfigurations)
		{
			_ValidateOIDsAndMessages(oids, messages);

			// An empty batch returns before the hierarchy and category checks, so it succeeds even
			// when they are unset.
			if (oids.Length == 0)
				return new DS.OID[] {};

			_EnsureMessageCategoryIsSet();
			_EnsureMessageHierarchyIsSet();

            // Prepare parameters of CreateObject method
			var parentTags = new DS.TPropertyTag[oids.Length];

			for (int i = 0; i < oids.Length; i++)
			{
				parentTags[i] = _MessageHierarchy.Value;

				DS.ObjectProperty[] arrProps = messages[i];
				if (arrProps == null)
					throw new ArgumentNullException("messages[i]");

				// Array.Resize copies into a new array one element longer; that new array replaces
				// messages[i] in the caller's outer array.
				Array.Resize(ref arrProps, arrProps.Length + 1);
				arrProps[arrProps.Length - 1] = new DS.ObjectProperty(PropertyTags.ObjectCategoryOID,
					PropertyValueBuilder.Create(_MessageCategory.Value));
				messages[i] = arrProps;
			}

            // Prepare effective configuration
			LogConfiguration configuration;

			// Extra configurations are combined with the logger's own configuration, which is
			// placed first, through the Manager; without them the logger's own limits apply
			// unchanged.
			if (additionalConfigurations == null || additionalConfigurations.Length == 0)
				configuration = Configuration;
			else
			{
				var cfgsList = new List<LogConfiguration>();
				cfgsList.Add(Configuration);
				cfgsList.AddRange(additionalConfigurations);
				configuration = _Manager.CalculateEffectiveLogConfiguration(cfgsList.ToArray());
			}

			int maxMessageCount = configuration.MaxMessageCount;
			TimeSpan messageLifeTime = configuration.MessageLifeTime;

			bool messageCountIsLimited = maxMessageCount != 0;
			bool messageLifeTimeIsLimited = messageLifeTime != TimeSpan.Zero;

            // Delete expired entries
			if (messageCountIsLimited || messageLifeTimeIsLimited)
			{
				// An outer read transaction spans both cleanup queries; each deletion runs in its
				// own nested write transaction, which is committed before the outer one.
				using (var trLocker = new TransactionLocker(((AccessControl.Manager)_ObjectDataManager.AccessControlManager).Connection, LockType.Read))
				{
					if (messageCountIsLimited)
					{
						// Counts the new messages per parent, e.g. oids [P, P, Q] give P→2 and
						// Q→1, so room is made for every message going to the same parent.
						var parentOIDsDict = new Dictionary<DS.OID, int>(OID.EqualityComparer.Instance);

						foreach (DS.OID oid in oids)
						{
							int count;
							if (!parentOIDsDict.TryGetValue(oid, out count))
								parentOIDsDict.Add(oid, 1);
							else
								parentOIDsDict[oid] = count + 1;
						}

						foreach (KeyValuePair<DS.OID, int> kvp in parentOIDsDict)
						{
							// Existing entries of this parent in the message hierarchy, sorted by
							// creation time; the entries removed below are those at the start of
							// that order.
							DS.OID[] oidsToDelete = trLocker.Connection.GetChildObjects(new[]
							                                                            {
								                                                            kvp.Key
							                                                            },
								new[]
								{
									_MessageHierarchy.Value
								},
								new DS.TableRestriction(),
								RotationQuantitySortOrderSet.SortOrderSet);

							// Example: limit 10, 3 new messages and 12 existing entries give
							// remainOIDCount 7, so the array is cut to its first 5 entries, which
							// are deleted, leaving 7 plus 3 new. When the new messages alone reach
							// the limit, remainOIDCount is 0 and all existing entries are deleted.
							int remainOIDCount = maxMessageCount - kvp.Value;
							if (remainOIDCount < 0)
								remainOIDCount = 0;

							if (oidsToDelete.Length > remainOIDCount)
							{
								if (remainOIDCount != 0)
									Array.Resize(ref oidsToDelete, oidsToDelete.Length - remainOIDCount);

								using (var trLocker2 = new TransactionLocker(((AccessControl.Manager)_ObjectDataManager.AccessControlManager).Connection,
									LockType.Write))
								{
									_ObjectDataManager.DeleteObjects(oidsToDelete);
									trLocker2.CommitTransaction();
								}
							}
						}
					}

					if (messageLifeTimeIsLimited)
					{
						// Builds a restriction on ObjectCreationTime against the cutoff of the
						// current time minus messageLifeTime; entries matched under any of the
						// given parents are deleted.
						var rest = new DS.TableRestriction();
						rest.RestrictionType = 4;

						var propRest = new DS.PropertyRestriction();
						propRest.Parameters.SetDummy(false, 0);
						propRest.PropertyTag = PropertyTags.ObjectCreationTime;
						propRest.PropertyValue = ObjectPropertyBuilder.Create(
							Time.ContinualTimeSource.GetTime() - messageLifeTime,
							propRest.PropertyTag);
						propRest.relop = 1;

						rest.Restriction = new object[]
						                   {
							                   propRest
						                   };

						DS.OID[] oidsToDelete = trLocker.Connection.GetChildObjects(oids, new[]
						                                                                  {
							                                                                  _MessageHierarchy.Value
						                                                                  }, rest, new DS.SortOrderSet());

						if (oidsToDelete.Length != 0)
						{
							using (var trLocker2 = new TransactionLocker(((AccessControl.Manager)_ObjectDataManager.AccessControlManager).Connection,
								LockType.Write))
							{
								_ObjectDataManager.DeleteObjects(oidsToDelete);
								trLocker2.CommitTransaction();
							}
						}
					}

					trLocker.CommitTransaction();
				}
			}

			// Each creation is tried on its own, so one failing message does not stop the rest of
			// the batch.
			var rvOids = new DS.OID[oids.Length];
			for (int i = 0; i < oids.Length; i++)
			{
				try
				{
					rvOids[i] = _ObjectDataManager.CreateObject(oids[i], parentTags[i], messages[i]);
				}
				catch
				{
					rvOids[i] = Objects.UnspecifiedObjectOID;
				}
			}

			return rvOids;
		}

		public DS.OID WriteMessage(DS.OID oid, DS.ObjectProperty[] message, params LogConfiguration[] additionalConfigurations)
		{
			// Sends a one-element batch; the unspecified OID that marks a failed creation becomes
			// an ApplicationException here.
			DS.OID entryOID = WriteMessages(new[] {oid},
				new[] {message}, additionalConfigurations)[0];

			if (OID.IsUnspecified(entryOID))
				throw new ApplicationException(Resource.AnErrorWhileWritingEntryLog);

			return entryOID;
		}

		private void _EnsureColumnsAreSet()
		{
			if (_Columns == null || _Columns.Length == 0)
				throw new InvalidOperationException(Resource.CollumnsWereNotSet);
		}

		/// <summary>
		/// The setter rejects null and empty arrays; the getter returns the stored array itself.
		/// </summary>
		public DS.TPropertyTag[] Columns
		{
			get { return _Columns; }
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				if (value.Length == 0)
					throw new ArgumentException();

				_Columns = value;
			}
		}

		/// <summary>
		/// Pairs tags and values by position, e.g. Columns [A, B] and message [v1, v2] give [(A,
		/// v1), (B, v2)]; a message of any other length throws ArgumentException.
		/// </summary>
		private DS.ObjectProperty[][] _ConvertPropertyValuesToObjectProperties(DS.PropertyValue[][] messages)
		{
			_EnsureColumnsAreSet();

			var objectProperties = new DS.ObjectProperty[messages.Length][];

			for (int i = 0; i < messages.Length; i++)
			{
				DS.PropertyValue[] message = messages[i];
				if (message == null)
					throw new ArgumentNullException("messages");

				if (message.Length != _Columns.Length)
					throw new ArgumentException("messages[i].Length != Columns.Length", "messages");


				var props = new DS.ObjectProperty[_Columns.Length];

				for (int j = 0; j < _Columns.Length; j++)
					props[j] = new DS.ObjectProperty(_Columns[j], message[j]);

				objectProperties[i] = props;
			}

			return objectProperties;
		}

		/// <summary>
		/// Converts column values to tagged properties and hands them to the ObjectProperty
		/// overload, which adds the category and applies the limits.
		/// </summary>
		public DS.OID[] WriteMessages(DS.OID[] oids, DS.PropertyValue[][] messages, params LogConfiguration[] additionalConfigurations)
		{
			_ValidateOIDsAndMessages(oids, messages);

			if (oids.Length == 0)
				return new DS.OID[] {};

			DS.ObjectProperty[][] objectProperties = _ConvertPropertyValuesToObjectProperties(messages);

			return WriteMessages(oids, objectProperties, additionalConfigurations);
		}


		public DS.OID WriteMessage(DS.OID oid, DS.PropertyValue[] message, params LogConfiguration[] additionalConfigurations)
		{
			DS.OID entryOID = WriteMessages(new[] {oid},
				new[] {message}, additionalConfigurations)[0];

			if (OID.IsUnspecified(entryOID))
				throw new ApplicationException(Resource.AnErrorWhileWritingEntryLog);

			return entryOID;
		}

		/// <summary>
		/// Called by the events manager when the subscription has new events; it only queues the
		/// configuration re-read and returns.
		/// </summary>
		public void OnNewEvent()
		{
			if (_EventsManager == null)
				throw new InvalidOperationException();

			// Enqueue notification on own thread because
			// a) EventsManager doesn't allow non-void notifications
			// b) it could cause a deadlock
			_NotificationsProcessor.EnqueueAction(delegate
			                                      {
				                                      try
				                                      {
					                                      try
					                                      {
						                                      // An ObjectDisposedException while re-reading
						                                      // disposes this instance through the base class.
						                                      _ReadConfigiration();
					                                      }
					                                      catch (ObjectDisposedException)
					                                      {
						                                      base.Dispose();
					                                      }
				                                      }
				                                      catch (Exception exc)
				                                      {
					                                      // Other errors go to the trace listeners, since
					                                      // nothing on the worker thread would catch them; the
					                                      // TRACE define at the top of the file keeps this
					                                      // call compiled in.
					                                      Trace.TraceError(exc.ToString());
				                                      }
			                                      },
				"ODM.Logging.OnNewEvent");
		}

		/// <summary>
		/// Identifies logger subscriptions by name prefix: "LOGGER " followed by a Guid returns
		/// true with the cause message, and any other name returns false with a null message.
		/// </summary>
		internal static bool NeedRemoveSubscription(Controller controller, string subscriptionName, out string causeMessage)
		{
			bool isLoggerSubscription = subscriptionName.StartsWith(_EventSubscriptionNamePrefix);

			causeMessage = isLoggerSubscription ? Resource.UnusedQueueWillBeDeleted : null;

			return isLoggerSubscription;
		}
	}
}
