/*
 * Watches server events and writes a detailed trace entry when an object of a tracked category is
 * removed, loses a reference or is moved out of its parent. The tracked set is the fixed category
 * list plus its child categories, held in a hash set guarded by a reader-writer lock. ProcessEvent
 * checks each event against that set and builds the text through the _Trace methods, which share
 * the user and category lookups. Creating or removing a category object in the categories storage
 * only raises a flag. A one-shot timer, re-armed after each run, rebuilds the set every two
 * minutes while that flag is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.EventLogger.TraceSources;
using Dravodor.TemplateLibrary;
using System.Threading;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using IManager = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager;

namespace Dravodor.JalmeZo.ExternalModules.EventLogger.Important
{
	internal sealed class EventImportantAnalyser : Disposable, IEventImportantAnalyser
	{
		/// <summary>
		/// Width that keys in the reference-deleted and moved-from entries are padded to. The
		/// longest key, "[Destination Parent category]", has 29 characters, so every value lines up
		/// after " : ".
		/// </summary>
		const int _PADDING_REF_DEL = 30;
		const string _PARENT_KEY_NAME = "[Parent]";
		const string _PARENT_CAT_NAME = "[Parent category]";
		const string _CONTAINER_TAG_KEY_NAME = "[ContainerTag]";
		const string _CONTAINER_TAG_DST_KEY_NAME = "[Destination ContainerTag]";
		const string _PARENT_SRC_KEY_NAME = "[Source Parent]";
		const string _PARENT_DST_KEY_NAME = "[Destination Parent]";
		const string _PARENT_SRC_CAT_NAME = "[Source Parent category]";
		const string _PARENT_DST_CAT_NAME = "[Destination Parent category]";

		/// <summary>
		/// Compared with PropertyTag.Type in _LogAdditProps; a property whose type matches none of
		/// these three is left out of the removal entry.
		/// </summary>
		const int _PROP_TYPE_STRING = 0x1E;
		const int _PROP_TYPE_SYSTIME = 0x40;
		const int _PROP_TYPE_OID = 0xF00;

		/// <summary>
		/// Set by ProcessEvent when a category object is created or removed in the categories
		/// storage; only the timer callback reads and clears it.
		/// </summary>
		bool _CacheReloadRequired;
		readonly ISession _Session;
		/// <summary>
		/// Tracked category OIDs after expansion with child categories. Only
		/// _ReloadCachedCategories fills it and only _CategoryLoggingRequired reads it, both under
		/// _Lock.
		/// </summary>
		readonly HashSet<OID> _CategoriesTraceObjectRemovalOperativeCache = new HashSet<OID>(Converters.OID.EqualityComparer.Instance);
		readonly IManager _CatMgr;

		#region Initialization
		public EventImportantAnalyser(ISession session)
		{
			if (session == null)
				throw new ArgumentNullException("session");

			_Session = session;
			_CatMgr = session.ObjectDataManager.CategoriesManager;

			// The set is filled before the timer starts, so events processed right after
			// construction are already checked against it; a failure here escapes the constructor.
			_ReloadCachedCategories();
			_InitTimer();
		}
		#endregion Initialization

		#region Timer
		/// <summary>
		/// 1 * 2 * 60 gives 120 seconds, used both for the first due time and for each re-arm.
		/// </summary>
		const int _TIMER_INTERVAL_SECONDS = 1 * 2 * 60;
		bool _Disposed;
		TimeSpan _TimerMicroSpan;
		Timer _Timer;

		private void _InitTimer()
		{
			_TimerMicroSpan = new TimeSpan(0, 0, _TIMER_INTERVAL_SECONDS);
			// An Infinite period makes the timer one-shot. The callback re-arms it itself, so runs
			// never overlap even when a reload takes longer than the interval.
			_Timer = new Timer(_TimerCallback, null, TimeSpan.FromSeconds(_TIMER_INTERVAL_SECONDS), TimeSpan.FromTicks(Timeout.Infinite));
		}

		private void _StartTimer()
		{
			// Once the object is disposed the timer is not re-armed, since calling Change on a
			// disposed timer throws.
			if (_Disposed)
				return;

			_Timer.Change(_TimerMicroSpan, TimeSpan.FromTicks(Timeout.Infinite));
		}
		private void _StopTimer()
		{
			_Timer.Change(Timeout.Infinite, Timeout.Infinite);
		}

		private void _TimerCallback(object state)
		{
			try
			{
				_StopTimer();
				try
				{
					if (_Disposed)
						return;

					try
					{
						// Nothing has changed since the last reload, so the set is kept; the
						// finally block still re-arms the timer.
						if (!_CacheReloadRequired)
							return;

						// The flag is cleared before the reload, so a change seen during the
						// reload leads to another one; if the reload throws, the flag is set
						// again and the reload is tried again on the next tick.
						_CacheReloadRequired = false;
						_ReloadCachedCategories();
					}
					catch (Exception ex)
					{
						_CacheReloadRequired = true;
						Main.Instance.TraceError(string.Format("_TimerCallback: {0}", ex));
					}
				}
				finally
				{
					// Runs on every path out of the inner block, including the early returns, so
					// the flag is checked again one interval later.
					_StartTimer();
				}
			}
			catch (ThreadAbortException)
			{
				// A thread abort is passed on untouched and an interruption ends the run silently.
				// Any other error is only logged, so it does not escape the timer thread.
				throw;
			}
			catch (ThreadInterruptedException)
			{
			}
			catch (Exception ex)
			{
				Main.Instance.TraceError(string.Format("_TimerCallback main exception: {0}", ex));
			}
		}
		#endregion Timer

		#region Categories cache
		/// <summary>
		/// Lets many event threads check the set at once while a reload holds it exclusively, so no
		/// reader sees the set half cleared.
		/// </summary>
		ReaderWriterLockSlim _Lock = new ReaderWriterLockSlim();

		/// <summary>
		/// Only the keys are used; each reload adds every key to the tracked set together with its
		/// child categories.
		/// </summary>
		static readonly Dictionary<OID, object> _CategoriesTraceObjectRemoval = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance)
		{
			{Converters.OID.FromString("00000004D1E030D9CE6A4771B2B0546D78686020"), null },
			{Attachment.CategoryOID, null },
			{Converters.OID.FromString("0000000416E4BD378BFB423EB95870DA3DB2BB51"), null },
			{Converters.OID.FromString("0000000486D0DDFD0309444F85EAC6BE67AC6373"), null },
			{Converters.OID.FromString("0000000453377BA4B31D457DB6454694E1DB8F62"), null },
			{Converters.OID.FromString("00000004CE48CCA256B84A0E9857B836D26AAD12"), null },
			{ObjectDataManagment.DigitalSignature.Schema.Categories.ObjectDigitialSignature, null },
		};

		/// <summary>
		/// True only when catID was in the tracked set as of the last reload; a category created
		/// since then is missing until the timer rebuilds the set.
		/// </summary>
		bool _CategoryLoggingRequired(OID catID)
		{
			_Lock.EnterReadLock();
			try
			{
				if (_CategoriesTraceObjectRemovalOperativeCache.Contains(catID))
					return true;

				return false;
			}
			finally
			{
				_Lock.ExitReadLock();
			}
		}

		/// <summary>
		/// True only for a category object held directly by the categories storage whose category
		/// is, or inherits from, the category of categories. Any other parent gives false without
		/// asking the categories manager.
		/// </summary>
		bool _IsCategoryAddedOrRemoved(OID parentObjectId, OID catID)
		{
			if (!parentObjectId.IsEquals(ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID))
				return false;
			if (_CatMgr.IsOrInheritedFrom(catID, ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID))
				return true;
			return false;
		}
		#endregion Categories cache

		#region Log
		/// <summary>
		/// Readable labels shown in brackets after the tag text in removal entries. A tag not
		/// listed here is shown by its text only, and two tags share the label Author.
		/// </summary>
		static readonly Dictionary<TPropertyTag, string> _TagNames = new Dictionary<TPropertyTag, string>(Converters.PropertyTag.EqualityComparer.Instance)
		{
			{ObjectDataManagment.Schema.PropertyTags.DisplayName, "Name" },
			{Attachment.PR_ATTACH_EXTENSION, "Ext"},
			{Attachment.PR_ATTACH_FILENAME, "FileName"},
			{Attachment.PR_ATTACH_LONG_FILENAME, "FileName long"},
			{ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime, "Creation time"},
			{ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime, "Modification time"},
			{ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID, "Owner"},
			{ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID, "Parent"},
			{ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, "Category"},
			{Converters.PropertyTag.FromUInt32(0x8065001E), "Content"},
			{Converters.PropertyTag.FromUInt32(0xF00A001E), "RegNumber"},
			{Converters.PropertyTag.FromUInt32(0x50A30040), "RegDate"},
			{Converters.PropertyTag.FromUInt32(0x50D6001E), "DocumentIndex"},
			{Converters.PropertyTag.FromUInt32(0x51050040), "DocumentDate"},
			{Converters.PropertyTag.FromUInt32(0x50870F00), "Author"},
			{Converters.PropertyTag.FromUInt32(0x50A10F00), "Executor"},
			{Converters.PropertyTag.FromUInt32(0x852C0F00), "Author"},
		};

		/// <summary>
		/// Only four event types are examined; any other passes through untouched. Each handled
		/// type is skipped when its ObjectCategory discriminator is false. Removed,
		/// reference-deleted and moved-from events are traced only when the object's category is
		/// tracked.
		/// </summary>
		public void ProcessEvent(ref _Event ev, ref OID userOID, ref OID actingAuthorOID)
		{
			EventTypeEnum evtype = ev.Info.Discriminator; // если switch(ev.Info.Discriminator) - рушится компилятор Sharp
			switch (evtype)
			{
				case EventTypeEnum.eChildCreated:
					{
						ChildCreated chCre = ev.Info.GetaChildCreated();
						if (!chCre.ObjectCategory.Discriminator)
							break;
						OID catId = chCre.ObjectCategory.GetValueCategory();
						// A creation counts only when it goes into the categories container;
						// _IsCategoryAddedOrRemoved then also requires the parent to be the
						// categories storage.
						if (!chCre.ContainerPropertyTag.IsEquals(ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer))
							break;
						if (!_IsCategoryAddedOrRemoved(chCre.ParentObjectId, catId))
							break;
						_CacheReloadRequired = true;
						break;
					}
				case EventTypeEnum.eChildRemoved:
					{
						ChildRemoved chRem = ev.Info.GetaChildRemoved();
						if (!chRem.ObjectCategory.Discriminator)
							break;
						OID catId = chRem.ObjectCategory.GetValueCategory();
						// Removing a category object both requests a reload and, when its own
						// category is tracked, is traced like any other removal.
						if (_IsCategoryAddedOrRemoved(chRem.ParentObjectId, catId))
							_CacheReloadRequired = true;
						if (!_CategoryLoggingRequired(catId))
							break;
						_TraceChildRemoved(ref ev.AuthorSessionID, ref chRem, ref catId, ref userOID, ref actingAuthorOID);
						break;
					}
				case EventTypeEnum.eChildRefDeleted:
					{
						ChildRefDeleted refDel = ev.Info.GetaChildRefDeleted();
						if (!refDel.ObjectCategory.Discriminator)
							break;
						OID catId = refDel.ObjectCategory.GetValueCategory();
						if (!_CategoryLoggingRequired(catId))
							break;
						_TraceChildRefDeleted(ref ev.AuthorSessionID, ref refDel, ref catId, ref userOID, ref actingAuthorOID);
						break;
					}
				case EventTypeEnum.eChildMovedFrom:
					{
						ChildMoved movedFrom = ev.Info.GetaChildMovedFrom();
						if (!movedFrom.ObjectCategory.Discriminator)
							break;
						OID catId = movedFrom.ObjectCategory.GetValueCategory();
						if (!_CategoryLoggingRequired(catId))
							break;

						_TraceChildMovedFrom(ref ev.AuthorSessionID, ref movedFrom, ref catId, ref userOID, ref actingAuthorOID);
						break;
					}
			}
		}

		/// <summary>
		/// The entry holds the formatted header with the object, category name and OID, then the
		/// user block and a blank line. Parent, parent category and container tag follow, each key
		/// padded to 30 characters, e.g. "[Parent]" plus 22 spaces, then " : " and the value.
		/// </summary>
		void _TraceChildRefDeleted(ref OID authorSessionID, ref ChildRefDeleted refDel, ref OID objectCategoryID, ref OID userOID, ref OID actingAuthorOID)
		{
			string userFullInfo = _GetUserFullInfo(ref authorSessionID, ref userOID, ref actingAuthorOID);
			string catName = _GetCategoryName(objectCategoryID);

			string evMessage =
				string.Format(Resources.ObjectRefDeleted, refDel.ObjectId.ToStringRepresentation(), catName, objectCategoryID.ToStringRepresentation()) +
				  Environment.NewLine + userFullInfo + Environment.NewLine;

			string parentCatName = string.Empty;
			// Without a parent category the line is kept with an empty value rather than dropped.
			if (refDel.ParentObjectCategory.Discriminator)
			{
				OID catID = refDel.ParentObjectCategory.GetValueCategory();
				parentCatName = _GetCategoryName(catID);
			}

			string[] addProps = new[]
			{
				_PARENT_KEY_NAME.PadRight(_PADDING_REF_DEL) + " : " + refDel.ParentObjectId.ToStringRepresentation(),
				_PARENT_CAT_NAME.PadRight(_PADDING_REF_DEL) + " : " + parentCatName,
				_CONTAINER_TAG_KEY_NAME.PadRight(_PADDING_REF_DEL) + " : " + refDel.ContainerPropertyTag.ToStringRepresentation()
			};

			string eventInfo = evMessage + Environment.NewLine + String.Join(Environment.NewLine, addProps) + Environment.NewLine;
			EventsImportant.Instance.TraceInformation(eventInfo);
		}

		/// <summary>
		/// Unlike the other two entries, this one lists the removed object's own properties,
		/// aligned by _LogAdditProps. It adds no trailing newline, because a non-empty property
		/// list already ends with one.
		/// </summary>
		void _TraceChildRemoved(ref OID authorSessionID, ref ChildRemoved chRem, ref OID objectCategoryID, ref OID userOID, ref OID actingAuthorOID)
		{
			string userFullInfo = _GetUserFullInfo(ref authorSessionID, ref userOID, ref actingAuthorOID);
			string catName = _GetCategoryName(objectCategoryID);

			string evMessage =
				string.Format(Resources.ObjectRemoved, chRem.ObjectId.ToStringRepresentation(), catName, objectCategoryID.ToStringRepresentation()) +
				  Environment.NewLine + userFullInfo + Environment.NewLine;

			List<string> addProps = new List<string>();
			_LogAdditProps(ref chRem, addProps);

			string eventInfo = evMessage + Environment.NewLine + String.Join(Environment.NewLine, addProps);
			EventsImportant.Instance.TraceInformation(eventInfo);
		}

		/// <summary>
		/// Lists the source and destination parents, their category names, and the old and new
		/// container tags. Either category name stays empty when the event carries none.
		/// </summary>
		void _TraceChildMovedFrom(ref OID authorSessionID, ref ChildMoved movedFrom, ref OID objectCategoryID, ref OID userOID, ref OID actingAuthorOID)
		{
			string userFullInfo = _GetUserFullInfo(ref authorSessionID, ref userOID, ref actingAuthorOID);
			string catName = _GetCategoryName(objectCategoryID);

			string evMessage =
				string.Format(Resources.ObjectMovedFrom, movedFrom.ObjectId.ToStringRepresentation(), catName, objectCategoryID.ToStringRepresentation()) +
				  Environment.NewLine + userFullInfo + Environment.NewLine;

			string srcParentCatName = string.Empty;
			if (movedFrom.SourceParentObjectCategory.Discriminator)
			{
				OID catID = movedFrom.SourceParentObjectCategory.GetValueCategory();
				srcParentCatName = _GetCategoryName(catID);
			}

			string dstParentCatName = string.Empty;
			if (movedFrom.DestinationParentObjectCategory.Discriminator)
			{
				OID catID = movedFrom.DestinationParentObjectCategory.GetValueCategory();
				dstParentCatName = _GetCategoryName(catID);
			}


			string[] addProps = new[]
			{
				_PARENT_SRC_KEY_NAME.PadRight(_PADDING_REF_DEL) + " : " + movedFrom.SourceParentObjectId.ToStringRepresentation(),
				_PARENT_SRC_CAT_NAME.PadRight(_PADDING_REF_DEL) + " : " + srcParentCatName,

				_PARENT_DST_KEY_NAME.PadRight(_PADDING_REF_DEL) + " : " + movedFrom.DestinationParentObjectId.ToStringRepresentation(),
				_PARENT_DST_CAT_NAME.PadRight(_PADDING_REF_DEL) + " : " + dstParentCatName,

				_CONTAINER_TAG_KEY_NAME.PadRight(_PADDING_REF_DEL) + " : " + movedFrom.OldParentContainerPropertyTag.ToStringRepresentation(),
				_CONTAINER_TAG_DST_KEY_NAME.PadRight(_PADDING_REF_DEL) + " : " + movedFrom.NewParentContainerPropertyTag.ToStringRepresentation()
			};

			string eventInfo = evMessage + Environment.NewLine + String.Join(Environment.NewLine, addProps) + Environment.NewLine;
			EventsImportant.Instance.TraceInformation(eventInfo);
		}

		/// <summary>
		/// Looks up the user's full name and, only when the acting author differs, the author's
		/// too. The author form, Resources.UserInfo, is used only when that second lookup gives a
		/// non-empty name; otherwise the shorter form is used. A null or empty lookup result leaves
		/// the name empty.
		/// </summary>
		private string _GetUserFullInfo(ref OID authorSessionID, ref OID userOID, ref OID actingAuthorOID)
		{
			string userFullName = string.Empty;
			string authorFullName = string.Empty;

			IUserManagment umgr = _Session.AccessControlManager.UserManagment;
			UserInfo[] ui = umgr.GetUserInfos(new[] { userOID });
			if ((ui != null) && (ui.Length > 0))
			{
				userFullName = ui[0].FullName;
			}

			if (!userOID.IsEquals(actingAuthorOID))
			{
				UserInfo[] ui2 = umgr.GetUserInfos(new[] { actingAuthorOID });
				if ((ui2 != null) && (ui2.Length > 0))
				{
					authorFullName = ui2[0].FullName;
				}
			}

			string result;
			if (!string.IsNullOrEmpty(authorFullName))
			{
				result = string.Format(Resources.UserInfo, userFullName, userOID.ToStringRepresentation(), authorSessionID.ToStringRepresentation(), authorFullName, actingAuthorOID.ToStringRepresentation());
			}
			else
			{
				result = string.Format(Resources.UserInfoOnlyUser, userFullName, userOID.ToStringRepresentation(), authorSessionID.ToStringRepresentation());
			}

			return result;
		}

		private string _GetCategoryName(OID objectCategoryID)
		{
			// Asks only for the display name and no attribute descriptions; this lookup runs for
			// the object and for each parent category on every traced event.
			CategoryDescription catDesc = _CatMgr.GetCategoryDescription(objectCategoryID, CategoryDescription.Fields.DisplayName, AttributeDescription.Fields.None/* no props*/, false);
			return catDesc.DisplayName;
		}

		private void _LogAdditProps(ref ChildRemoved chRem, List<string> dest)
		{
			// Null properties add nothing, so the entry ends right after the user block.
			ObjectProperty[] props = chRem.ObjectProperties;
			if (props == null)
				return;

			int maxLength = 0;
			var propNames = new List<string>(props.Length);
			var propValues = new List<string>(props.Length);
			for (int i = 0; i < props.Length; i++)
			{
				ObjectProperty op = props[i];
				string valueStr = null;
				// A property of any other type leaves valueStr null and is skipped, so it neither
				// appears nor affects the padding width.
				if (op.PropertyTag.Type == _PROP_TYPE_STRING)
				{
					valueStr = op.Value.GetstrVal();
				}
				if (op.PropertyTag.Type == _PROP_TYPE_SYSTIME)
				{
					// The value is a Windows file time, shown as a local date and time in the
					// current culture's format.
					valueStr = string.Format("{0}", DateTime.FromFileTime(op.Value.GettVal()).ToLocalTime());
				}
				if (op.PropertyTag.Type == _PROP_TYPE_OID)
				{
					valueStr = op.Value.GetoidVal().ToStringRepresentation();
				}

				if (valueStr != null)
				{
					string propNameStr;
					string pt;
					if (_TagNames.TryGetValue(op.PropertyTag, out pt))
						propNameStr = op.PropertyTag.ToStringRepresentation() + " [" + pt + "]";
					else
						propNameStr = op.PropertyTag.ToStringRepresentation();

					// maxLength ends as the longest name length. For example, names of 12 and 19
					// characters are both padded to 19 before ": ", so the values line up.
					if (maxLength < propNameStr.Length)
						maxLength = propNameStr.Length;
					propNames.Add(propNameStr);
					propValues.Add(valueStr);
				}
			}

			for (int i = 0; i < propNames.Count; i++)
			{
				dest.Add(propNames[i].PadRight(maxLength) + ": " + propValues[i]);
			}
			// Once the list is joined with NewLine, this final item leaves a blank line after it.
			dest.Add(Environment.NewLine);
		}
		#endregion Log

		/// <summary>
		/// Called from the constructor and the timer callback. It asks the categories manager for
		/// the children of each listed category while holding the write lock, so event checks wait
		/// for the whole reload; an exception still releases the lock before it propagates.
		/// </summary>
		public void _ReloadCachedCategories()
		{
			Main.Instance.TraceInformation("EventImportantAnalyser._ReloadCachedCategories");
			_Lock.EnterWriteLock();
			try
			{
				_CategoriesTraceObjectRemovalOperativeCache.Clear();

				foreach (var catVal in _CategoriesTraceObjectRemoval)
				{
					OID catID = catVal.Key;
					_CategoriesTraceObjectRemovalOperativeCache.Add(catID);
					OID[] catChilds = _CatMgr.GetChildCategories(catID, false);
					if (catChilds != null)
						foreach (OID childID in catChilds)
						{
							_CategoriesTraceObjectRemovalOperativeCache.Add(childID);
						}
				}
			}
			finally
			{
				_Lock.ExitWriteLock();
			}
			Main.Instance.TraceInformation("EventImportantAnalyser._ReloadCachedCategories done");
		}

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Set before the timer is disposed, so a callback already running does not re-arm
				// it.
				_Disposed = true;

				_Timer.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion Dispose
	}
}
