using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.Scripting;
using Dravodor.TemplateLibrary;
using Trigger = Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.Trigger;

namespace Dravodor.JalmeZo.ApplicationServer.AsyncTrigger
{
	/// <summary>
	/// Runs the async triggers: the switched-on trigger objects of the triggers dictionary are
	/// compiled (one TriggerHolder each, in a domain of their own) on the first events, and every
	/// batch of events the scripting event manager delivers is passed, in ascending priority, to
	/// each trigger that processes at least one of the events' types.
	/// </summary>
	internal class Controller : DisposableMarshalByRefObject, Events.IEventSubscriber, Utilities.Events.IObjectContainerNotifierEx2
	{
		private sealed class Entry
		{
			public TriggerHolder Holder;
			public Dictionary<DS.Events.EventTypeEnum, object> EventTypes;
		}

		private readonly object _LockRoot = new object();
		private ISessionFactory _SessionFactory;
		private ISession _Session;
		private AppDomainHolder _AppDomainHolder;
		private List<Entry> _Triggers;

		public Controller(ISessionFactory sessionFactory)
		{
			_SessionFactory = sessionFactory ?? throw new ArgumentNullException("sessionFactory");
			_Session = sessionFactory.CreateInternalAdministrativeSession();
			_AppDomainHolder = new AppDomainHolder(typeof(Controller).FullName);
		}

		private static string _DebugFolder
		{
			get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ScriptsDebugFolder"); }
		}

		/// <summary>
		/// Reads the switched-on triggers of the triggers dictionary and builds their holders.
		/// </summary>
		private List<Entry> _LoadTriggers()
		{
			var result = new List<Entry>();
			ObjectDataManagment.IObjectDataManager manager = _Session.ObjectDataManager;
			DS.OID[] children = manager.GetChildren(Schema.TriggersDictionary.Dictionary.OID,
				ObjectDataManagment.Schema.PropertyTags.ObjectHierarchy);
			if (children == null || children.Length == 0)
				return result;

			DS.OID[] categories = manager.CategoriesManager.GetObjectsCategory(children);
			var tags = new[]
			{
				Trigger.Attributes.TurnedOn.Tag,
				Trigger.Attributes.Priority.Tag,
				Trigger.Attributes.ProcessedEventsTypes.Tag,
				Trigger.Attributes.ProcessedObjectsCategories.Tag,
				Trigger.Attributes.Debug.Tag
			};
			DS.ObjectProperty[][] values = manager.GetProperties(children, tags);
			for (int i = 0; i < children.Length; i++)
			{
				if (!manager.CategoriesManager.IsOrInheritedFrom(categories[i], Trigger.Category.OID))
					continue;
				DS.ObjectProperty[] v = values[i];
				if (!_Is(v[0], tags[0]) || !v[0].Value.GetbVal())
					continue;

				int priority = _Is(v[1], tags[1]) ? v[1].Value.GetlVal() : 0;
				var eventTypes = new Dictionary<DS.Events.EventTypeEnum, object>();
				if (_Is(v[2], tags[2]))
					foreach (int type in v[2].Value.GetMVlVal())
						eventTypes[(DS.Events.EventTypeEnum)type] = null;
				DS.OID[] processedCategories = _Is(v[3], tags[3]) ? v[3].Value.GetMVoidVal() : null;
				bool debug = _Is(v[4], tags[4]) && v[4].Value.GetbVal();

				var holder = new TriggerHolder(_Session, _SessionFactory, _AppDomainHolder.Domain,
					new[] { children[i] }, priority, processedCategories, debug ? _DebugFolder : null);
				result.Add(new Entry { Holder = holder, EventTypes = eventTypes });
			}
			result.Sort((a, b) => a.Holder.Priority.CompareTo(b.Holder.Priority));
			return result;
		}

		private static bool _Is(DS.ObjectProperty property, DS.TPropertyTag tag)
		{
			return Converters.PropertyTag.Equals(property.PropertyTag, tag);
		}

		#region IObjectContainerNotifierEx2

		// The scripting event manager splits each batch by kind of change; every part carries its
		// own events, and all of them go to OnEvent.

		public void OnRowsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
		{
			OnEvent(events);
		}

		public void OnRowsDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
		{
			OnEvent(events);
		}

		public void OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
		{
			OnEvent(events);
		}

		public void OnNonContainerEvents(DS.Events._Event[] events)
		{
			OnEvent(events);
		}

		#endregion

		#region IEventSubscriber

		public void OnEvent(DS.Events._Event[] events)
		{
			if (events == null || events.Length == 0)
				return;
			List<Entry> triggers;
			lock (_LockRoot)
			{
				if (_Session == null)
					return;
				if (_Triggers == null)
				{
					try
					{
						_Triggers = _LoadTriggers();
					}
					catch (Exception e)
					{
						AsyncTriggers.TraceSource.Instance.TraceError(e.ToString());
						_Triggers = new List<Entry>();
					}
				}
				triggers = _Triggers;
			}

			foreach (Entry entry in triggers)
			{
				var selected = new List<DS.Events._Event>();
				foreach (DS.Events._Event @event in events)
					if (entry.EventTypes.ContainsKey(@event.Info.Discriminator))
						selected.Add(@event);
				// TriggerHolder.Run logs a failing trigger itself, so the others still run.
				if (selected.Count != 0)
					entry.Holder.Run(selected.ToArray());
			}
		}

		#endregion

		public override object InitializeLifetimeService()
		{
			return null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				lock (_LockRoot)
				{
					if (_Triggers != null)
						foreach (Entry entry in _Triggers)
						{
							TriggerHolder holder = entry.Holder;
							Disposable.TryDisposeAndClear(ref holder);
						}
					_Triggers = null;
					Disposable.TryDisposeAndClear(ref _AppDomainHolder);
					Disposable.TryDisposeAndClear(ref _Session);
					_SessionFactory = null;
				}
			}
			base.Dispose(disposing);
		}
	}
}
