/*
 * Turns one server event into a multi-line text record. TraceEvent resets a per-thread
 * StringBuilder and appends a fixed header: time, author, acting author, session ID and event
 * type. A switch on the event's discriminator then appends the fields specific to that event kind,
 * and the accumulated text is returned. Every helper writes through _Trace into that same builder,
 * so the helpers work only while TraceEvent is running on the calling thread. Tag lists and
 * property values are laid out on tab-indented continuation lines, and binary-typed property
 * values are left out.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Security.Principal;
using System.Text;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.FUIS.Localization;
using Dravodor.TemplateLibrary;

using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

namespace Dravodor.JalmeZo.ExternalModules.EventLogger
{
	/// <summary>
	/// The class has no instance fields, and all output goes to the thread-static builder. One
	/// instance can therefore serve callers on several threads, as long as each thread finishes one
	/// TraceEvent before starting the next.
	/// </summary>
	internal class EventFormatter
	{
		/// <summary>
		/// Holds a copy of an attribute description's name, display name and tag, so the attribute
		/// can be found by its tag in CategoryInfo.Attributes.
		/// </summary>
		private class AttributeInfo
		{
			public string Name;
			public string DisplayName;
			public DS.TPropertyTag Tag;

			public AttributeInfo (AttributeDescription description)
			{
				Name = description.Name;
				DisplayName = description.DisplayName;
				Tag = description.Tag;
			}
		}

		/// <summary>
		/// Indexes a category's attributes by property tag. It also remembers which of them is the
		/// category's display attribute.
		/// </summary>
		private class CategoryInfo
		{
			public string Name;
			public string DisplayName;
			public AttributeInfo DisplayAttribute;
			public Dictionary<DS.TPropertyTag, AttributeInfo> Attributes;

			public CategoryInfo (CategoryDescription description)
			{
				Name = description.Name;
				DisplayName = description.DisplayName;
				// When the description has no attribute array, Attributes stays null and
				// DisplayAttribute stays null. Readers must check for null before using them.
				if (description.Attributes != null)
				{
					// The dictionary is sized to the attribute count and compares keys with
					// PropertyTag.EqualityComparer rather than the default equality of the tag
					// type.
					Attributes = new Dictionary<DS.TPropertyTag, AttributeInfo> (description.Attributes.Length, PropertyTag.EqualityComparer.Instance);
					for (int i = 0; i < description.Attributes.Length; ++i)
					{
						// Attributes with an unspecified OID or an invalid tag are skipped
						// entirely. Such an attribute can never become the display attribute, even
						// if its OID matches.
						if (!OID.IsUnspecified (description.Attributes[i].AttributeOID) && PropertyTag.IsValid (description.Attributes[i].Tag))
						{
							AttributeInfo info = new AttributeInfo (description.Attributes[i]);
							// The indexer is used instead of Add, so a repeated tag replaces the
							// earlier entry instead of throwing; the last attribute with a given
							// tag wins.
							Attributes[description.Attributes[i].Tag] = info;
							// If no kept attribute has an OID equal to DisplayAttributeOID,
							// DisplayAttribute remains null.
							if (OID.Equals (description.DisplayAttributeOID, description.Attributes[i].AttributeOID))
								DisplayAttribute = info;
						}
					}
				}
			}
		}

		/// <summary>
		/// ThreadStatic gives each thread its own builder, so concurrent TraceEvent calls cannot
		/// interleave their lines. An initializer on a thread-static field would run on one thread
		/// only, so the field starts null and TraceEvent creates it lazily.
		/// </summary>
		[ThreadStatic]
		private static StringBuilder _EventBuilder;

		/// <summary>
		/// Takes the current UTC time as a file time and sends it through FormatTime, so it matches
		/// the formatting of event timestamps.
		/// </summary>
		public static string Time
		{
			get { return FormatTime (DateTime.UtcNow.ToFileTimeUtc ()); }
		}

		/// <summary>
		/// timeStamp is a Windows file time in 100-nanosecond ticks since 1601 UTC, and "u" renders
		/// it in the sortable universal pattern yyyy-MM-dd HH:mm:ssZ. A negative or too-large value
		/// makes FromFileTimeUtc throw; the catch turns that, or any other exception, into
		/// "&lt;Unknown&gt;".
		/// </summary>
		public static string FormatTime (long timeStamp)
		{
			try
			{
				DateTime time = DateTime.FromFileTimeUtc (timeStamp);
				return time.ToString ("u");
			}
			catch
			{
				return "<Unknown>";
			}
		}

		private void _TraceTime (long timeStamp)
		{
			_TraceFormat (
				"Time: {0}",
				FormatTime (timeStamp)
			);
		}

		/// <summary>
		/// Both author OIDs come from the caller rather than from the event, and neither is changed
		/// here. The session ID does come from the event.
		/// </summary>
		private void _TraceAuthor (ref DS.OID authorInfo, ref DS.OID actingAuthorInfo, DS.OID usid)
		{
			_TraceUser ("Author: {0}", ref authorInfo);
			_TraceUser ("ActingAuthor: {0}", ref actingAuthorInfo);
			_TraceFormat ("USID: {0}", Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString (usid));
		}

		private void _TraceUser (string format, ref DS.OID userInfo)
		{
			// An unspecified OID is shown as the localized system-user name, not as an OID string.
			if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsUnspecified (userInfo))
				_TraceFormat (format, Properties.Resource.SystemUser);
			else
				_TraceFormat (format, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString (userInfo));
		}

		private void _TraceEventType (DS.Events.EventTypeEnum eventType)
		{
			_TraceFormat ("Event: {0}", eventType.ToString ());
		}

		private void _TraceCategory (string prefix, DS.TValueCategory category)
		{
			// GetValueCategory is called only on an initialized category. An uninitialized one is
			// reported with the localized "no category" text after the prefix.
			if (!category.IsInitalized)
			{
				_Trace (prefix, Properties.Resource.NoCateory);
				return;
			}

			_Trace (prefix, OID.ToString (category.GetValueCategory ()));
		}

		private void _TraceObject (string prefix, DS.OID objectId)
		{
			_Trace (prefix, OID.ToString (objectId));
		}

		/// <summary>
		/// Time-typed values go through FormatTime and appear without quotes. Every other value is
		/// wrapped in double quotes, so empty or space-padded strings stay visible.
		/// </summary>
		private string _FormatValue (DS.ObjectProperty property)
		{
			if (property.Value.Discriminator == DS.ptTime.ConstVal)
				return FormatTime (property.Value.GettVal ());

			return "\"" + Dravodor.JalmeZo.ApplicationServer.Formatters.ObjectPropertyFormatter.ToString (property) + "\"";
		}

		/// <summary>
		/// Returns the full text for one event, one "Label: value" line per field, each line ended
		/// by Environment.NewLine. The returned string is a snapshot, so the builder can be reused
		/// by the next call on this thread.
		/// </summary>
		public string TraceEvent (ref DS.Events._Event _event, DS.OID userOID, DS.OID actingAuthorOID)
		{
			// The first call on a thread creates the builder, and later calls reuse it after
			// clearing it, which avoids an allocation per event.
			if (_EventBuilder == null)
				_EventBuilder = new StringBuilder ();
			else
				_EventBuilder.Length = 0;

			_EventBuilder.Length = 0;

			// The header is written in this order for every event kind, before the switch: time,
			// author, acting author, USID, then event type.
			_TraceTime (_event.Timestamp);

			_TraceAuthor (ref userOID, ref actingAuthorOID, _event.AuthorSessionID);

			_TraceEventType (_event.Info.Discriminator);

			// Each case gets the payload through the getter that matches the discriminator.
			// Calling a different getter would read the wrong union member.
			switch (_event.Info.Discriminator)
			{
			case DS.Events.EventTypeEnum.eObjectModified:
				{
					DS.Events.ObjectModified objectModified = _event.Info.GetaObjectModified ();
					_TraceObject ("ObjectId: ", objectModified.ObjectId);
					_TraceCategory ("ObjectCategory: ", objectModified.ObjectCategory);
					// The modification info is logged through its own ToString representation.
					_Trace ("ModificationInfo: ", objectModified.ModificationInfo.ToString ());
					// Tags are rendered alone (see _TraceTags), while old values are rendered as
					// tag and value pairs, with binary values omitted.
					_TraceTags ("PropertyTags: ", objectModified.ObjectId, objectModified.ObjectPropertyTags);
					_TraceValues ("OldProperties: ", objectModified.OldAffectedPropertyValues);
				}
				break;

			case DS.Events.EventTypeEnum.eGroupModified:
				{
					DS.Events.GroupModified groupModified = _event.Info.GetaGroupModified ();
					_TraceObject ("ObjectId: ", groupModified.GroupInfo.AgentId);
					_TraceTags ("PropertyTags: ", groupModified.GroupInfo.AgentId, groupModified.AffectedProperties);
					_TraceValues ("OldProperties: ", groupModified.OldAffectedPropertyValues);
				}
				break;

            case DS.Events.EventTypeEnum.eUserModified:
                {
                    DS.Events.UserModified userModified = _event.Info.GetaUserModified();
                    _TraceObject("ObjectId: ", userModified.UserInfo.AgentId);
                    _TraceTags("PropertyTags: ", userModified.UserInfo.AgentId, userModified.AffectedProperties);
                    _TraceValues("OldProperties: ", userModified.OldAffectedPropertyValues);
                }
                break;

            case DS.Events.EventTypeEnum.eUserCreated:
                _TraceObject ("ObjectId: ", _event.Info.GetaUserCreated ().UserInfo.AgentId);
				break;

			case DS.Events.EventTypeEnum.eUserRemoved:
				_TraceObject ("ObjectId: ", _event.Info.GetaUserRemoved ().UserInfo.AgentId);
				break;

			case DS.Events.EventTypeEnum.eGroupCreated:
				_TraceObject ("ObjectId: ", _event.Info.GetaGroupCreated ().GroupInfo.AgentId);
				break;

			case DS.Events.EventTypeEnum.eGroupRemoved:
				_TraceObject ("ObjectId: ", _event.Info.GetaGroupRemoved ().GroupInfo.AgentId);
				break;

			case DS.Events.EventTypeEnum.eChildCreated:
				{
					DS.Events.ChildCreated rec = _event.Info.GetaChildCreated ();
					_TraceObject ("ObjectId: ", rec.ObjectId);
					_TraceCategory ("ObjectCategory: ", rec.ObjectCategory);
					_TraceObject ("ParentObjectId: ", rec.ParentObjectId);
					_TraceCategory ("ParentObjectCategory: ", rec.ParentObjectCategory);
					// A single tag goes through the params overload, so it prints on the prefix's
					// own line.
					_TraceTags ("ContainerPropertyTag: ", rec.ParentObjectId, rec.ContainerPropertyTag);
					_TraceValues("Properties: ", rec.ObjectProperties);
                }
                break;

            case DS.Events.EventTypeEnum.eChildRemoved:
                {
                    DS.Events.ChildRemoved rec = _event.Info.GetaChildRemoved();
                    _TraceObject("ObjectId: ", rec.ObjectId);
                    _TraceCategory("ObjectCategory: ", rec.ObjectCategory);
                    _TraceObject("ParentObjectId: ", rec.ParentObjectId);
                    _TraceCategory("ParentObjectCategory: ", rec.ParentObjectCategory);
                    _TraceTags("ContainerPropertyTag: ", rec.ParentObjectId, rec.ContainerPropertyTag);
                    _TraceValues("Properties: ", rec.ObjectProperties);
                }
				break;

			case DS.Events.EventTypeEnum.eChildCopied:
				{
					DS.Events.ChildCopied rec = _event.Info.GetaChildCopied ();
					_TraceObject ("ObjectId: ", rec.NewObjectId);
					_TraceObject ("SourceObjectId: ", rec.SourceObjectId);
					_TraceCategory ("SourceObjectCategory: ", rec.SourceObjectCategory);
					_TraceObject ("DestinationParentObjectId: ", rec.DestinationParentObjectId);
					_TraceCategory ("DestinationParentObjectCategory: ", rec.DestinationParentObjectCategory);
					_TraceTags ("DestinationParentContainerPropertyTag: ", rec.DestinationParentObjectId, rec.NewParentContainerPropertyTag);
				}
				break;

			case DS.Events.EventTypeEnum.eChildMovedTo:
			case DS.Events.EventTypeEnum.eChildMovedFrom:
				{
					// Both moved events carry the same ChildMoved payload, and only the getter
					// differs. The discriminator is tested again to choose between them.
					DS.Events.ChildMoved rec = _event.Info.Discriminator == DS.Events.EventTypeEnum.eChildMovedTo ? _event.Info.GetaChildMovedTo () : _event.Info.GetaChildMovedFrom ();
					_TraceObject ("ObjectId: ", rec.ObjectId);
					_TraceCategory ("ObjectCategory: ", rec.ObjectCategory);
					_TraceObject ("SourceParentObjectId: ", rec.SourceParentObjectId);
					_TraceCategory ("SourceParentObjectCategory: ", rec.SourceParentObjectCategory);
					_TraceObject ("DestinationParentObjectId: ", rec.DestinationParentObjectId);
					_TraceCategory ("DestinationParentObjectCategory: ", rec.DestinationParentObjectCategory);
					// Source and destination container tags are written as separate lines, so a
					// move between containers shows both sides.
					_TraceTags ("SourceParentContainerPropertyTag: ", rec.SourceParentObjectId, rec.OldParentContainerPropertyTag);
					_TraceTags ("DestinationParentContainerPropertyTag: ", rec.DestinationParentObjectId, rec.NewParentContainerPropertyTag);
				}
				break;

            case DS.Events.EventTypeEnum.eChildRefCopied:
                {
                    DS.Events.ChildRefCopied rec = _event.Info.GetaChildRefCopied();
                    _TraceObject("ObjectId: ", rec.ObjectId);
                    _TraceCategory("ObjectCategory: ", rec.ObjectCategory);
                    _TraceObject("DestinationParentObjectId: ", rec.DestinationParentObjectId);
                    _TraceCategory("DestinationParentObjectCategory: ", rec.DestinationParentObjectCategory);
                    _TraceTags("DestinationParentContainerPropertyTag: ", rec.DestinationParentObjectId, rec.NewParentContainerPropertyTag);
                }
				break;

            case DS.Events.EventTypeEnum.eChildRefDeleted:
                {
                    DS.Events.ChildRefDeleted rec = _event.Info.GetaChildRefDeleted();
                    _TraceObject("ObjectId: ", rec.ObjectId);
                    _TraceCategory("ObjectCategory: ", rec.ObjectCategory);
                    _TraceObject("ParentObjectId: ", rec.ParentObjectId);
                    _TraceCategory("ParentObjectCategory: ", rec.ParentObjectCategory);
                    _TraceTags("ContainerPropertyTag: ", rec.ParentObjectId, rec.ContainerPropertyTag);
                }
				break;

            case DS.Events.EventTypeEnum.eObjectACLModified:
                {
                    DS.Events.ObjectACLModified rec = _event.Info.GetaObjectACLModified();
                    _TraceObject("ObjectId: ", rec.AffectedObjectId);
                    _TraceCategory("ObjectCategory: ", rec.AffectedObjectCategory);
                    _TraceObject("Agent: ", rec.AffectedAgent.AgentId);
                    _TraceTags("AddedDeniedPropertyTagsForChildCreation: ", rec.AffectedObjectId, rec.AddedDeniedPropertyTagsForChildCreation);
                    _TraceTags("AddedDeniedPropertyTagsForChildDeletion: ", rec.AffectedObjectId, rec.AddedDeniedPropertyTagsForChildDeletion);
                    _TraceTags("RemovedDeniedPropertyTagsForChildCreation: ", rec.AffectedObjectId, rec.RemovedDeniedPropertyTagsForChildCreation);
                    _TraceTags("RemovedDeniedPropertyTagsForChildDeletion: ", rec.AffectedObjectId, rec.RemovedDeniedPropertyTagsForChildDeletion);
                    _TraceAccessTypes("NewAllowedAccessRights: ", rec.NewAllowedAccessRights);
                    _TraceAccessTypes("NewDeniedAccessRights: ", rec.NewDeniedAccessRights);
                    _TraceAccessTypes("OldAllowedAccessRights: ", rec.OldAllowedAccessRights);
                    _TraceAccessTypes("OldDeniedAccessRights: ", rec.OldDeniedAccessRights);
                }
                break;

            case DS.Events.EventTypeEnum.eObjectDelegatedACLModified:
                {
                    DS.Events.ObjectDelegatedACLModified rec = _event.Info.GetaObjectDelegatedACLModified();
                    _TraceObject("ObjectId: ", rec.AffectedObjectId);
                    _TraceCategory("ObjectCategory: ", rec.AffectedObjectCategory);
                    _TraceObject("Delegatee: ", rec.Delegatee.AgentId);
                    _TraceObject("Delegator: ", rec.Delegator.AgentId);
                    _TraceTags("AddedDeniedPropertyTagsForChildCreation: ", rec.AffectedObjectId, rec.AddedDeniedPropertyTagsForChildCreation);
                    _TraceTags("AddedDeniedPropertyTagsForChildDeletion: ", rec.AffectedObjectId, rec.AddedDeniedPropertyTagsForChildDeletion);
                    _TraceTags("RemovedDeniedPropertyTagsForChildCreation: ", rec.AffectedObjectId, rec.RemovedDeniedPropertyTagsForChildCreation);
                    _TraceTags("RemovedDeniedPropertyTagsForChildDeletion: ", rec.AffectedObjectId, rec.RemovedDeniedPropertyTagsForChildDeletion);
                    _TraceAccessTypes("NewAllowedAccessRights: ", rec.NewAllowedAccessRights);
                    _TraceAccessTypes("OldAllowedAccessRights: ", rec.OldAllowedAccessRights);
                    _TraceAccessTypes("OldDeniedAccessRights: ", rec.OldDeniedAccessRights);
                }
                break;

			case DS.Events.EventTypeEnum.eObjectACLInheritanceFlagChanged:
				{
					DS.Events.ObjectACLInheritanceFlagChanged rec = _event.Info.GetaObjectACLInheritanceFlagChanged ();
					_TraceObject ("ObjectId: ", rec.AffectedObjectId);
					_TraceCategory ("ObjectCategory: ", rec.AffectedObjectCategory);
					_Trace ("NewFlagValue: ", rec.NewFlagValue.ToString ());
					_Trace ("OldFlagValue: ", rec.OldFlagValue.ToString ());
				}
				break;

			case DS.Events.EventTypeEnum.eObjectACLDelegateeRemoved:
				{
					DS.Events.ObjectACLDelegateeRemoved rec = _event.Info.GetaObjectACLDelegateeRemoved ();
					_TraceObject ("ObjectId: ", rec.AffectedObjectId);
					_TraceCategory ("ObjectCategory: ", rec.AffectedObjectCategory);
					_TraceObject ("RemovedDelegatee: ", rec.RemovedDelegatee.AgentId);
					_TraceObject ("RemovedDelegateeDelegator: ", rec.RemovedDelegateeDelegator.AgentId);
				}
				break;

			case DS.Events.EventTypeEnum.eObjectACLParticipatingUserRemoved:
				{
					DS.Events.ObjectACLParticipatingUserRemoved rec = _event.Info.GetaObjectACLParticipatingUserRemoved ();
					_TraceObject ("ObjectId: ", rec.AffectedObjectId);
					_TraceCategory ("ObjectCategory: ", rec.AffectedObjectCategory);
					_TraceObject ("RemovedUser: ", rec.RemovedUser.AgentId);
				}
				break;

			case DS.Events.EventTypeEnum.eObjectACLParticipatingGroupRemoved:
				{
					DS.Events.ObjectACLParticipatingGroupRemoved rec = _event.Info.GetaObjectACLParticipatingGroupRemoved ();
					_TraceObject ("ObjectId: ", rec.AffectedObjectId);
					_TraceCategory ("ObjectCategory: ", rec.AffectedObjectCategory);
					_TraceObject ("RemovedGroup: ", rec.RemovedGroup.AgentId);
				}
				break;

			case DS.Events.EventTypeEnum.eObjectOwnerChanged:
				{
					DS.Events.ObjectOwnerChanged rec = _event.Info.GetaObjectOwnerChanged ();
					_TraceObject ("ObjectId: ", rec.AffectedObjectId);
					_TraceCategory ("ObjectCategory: ", rec.AffectedObjectCategory);
					_TraceObject ("NewOwner: ", rec.NewOwner.AgentId);
					_TraceObject ("OldOwner: ", rec.OldOwner.AgentId);
				}
				break;

			case DS.Events.EventTypeEnum.eObjectParentChanged:
				{
					DS.Events.ObjectParentChanged rec = _event.Info.GetaObjectParentChanged ();
					_TraceObject ("ObjectId: ", rec.AffectedObjectId);
					_TraceCategory ("ObjectCategory: ", rec.AffectedObjectCategory);
					_TraceObject ("NewParentId: ", rec.NewParentId);
					_TraceCategory ("NewParentCategory: ", rec.NewParentCategory);
					_TraceObject ("OldParentId: ", rec.OldParentId);
					_TraceCategory ("OldParentCategory: ", rec.OldParentCategory);
				}
				break;

			case DS.Events.EventTypeEnum.eGroupChildGroupAdded:
				{
					DS.Events.GroupChildGroupAdded rec = _event.Info.GetaGroupChildGroupAdded ();
					_TraceObject ("ObjectId: ", rec.ParentGroupInfo.AgentId);
					_TraceObject ("ChildGroup: ", rec.ChildGroupInfo.AgentId);
				}
				break;

			case DS.Events.EventTypeEnum.eGroupChildGroupRemoved:
				{
					DS.Events.GroupChildGroupRemoved rec = _event.Info.GetaGroupChildGroupRemoved ();
					_TraceObject ("ObjectId: ", rec.ParentGroupInfo.AgentId);
					_TraceObject ("ChildGroup: ", rec.ChildGroupInfo.AgentId);
				}
				break;

			case DS.Events.EventTypeEnum.eGroupChildUserAdded:
				{
					DS.Events.GroupChildUserAdded rec = _event.Info.GetaGroupChildUserAdded ();
					_TraceObject ("ObjectId: ", rec.ParentGroupInfo.AgentId);
					_TraceObject ("ChildUser: ", rec.ChildUserInfo.AgentId);
				}
				break;

			case DS.Events.EventTypeEnum.eGroupChildUserRemoved:
				{
					DS.Events.GroupChildUserRemoved rec = _event.Info.GetaGroupChildUserRemoved ();
					_TraceObject ("ObjectId: ", rec.ParentGroupInfo.AgentId);
					_TraceObject ("ChildUser: ", rec.ChildUserInfo.AgentId);
				}
				break;

			case DS.Events.EventTypeEnum.eUserLoggedIn:
				_Trace ("Origin: ", _event.Info.GetaUserLoggedIn ().Origin);
				break;

			case DS.Events.EventTypeEnum.eUserLoggedOff:
				{
					DS.Events.UserLoggedOff rec = _event.Info.GetaUserLoggedOff ();
					_Trace ("Origin: ", rec.Origin);
					// An InitiatedByUser logoff, and any unlisted logoff type, add no line beyond
					// Origin. Only the two kick variants add detail.
					switch (rec.Info.Discriminator)
					{
					case DS.Events.UserLogoffType.InitiatedByUser:
						break;

					case DS.Events.UserLogoffType.KickedByAnotherUser:
						_TraceObject ("KickedByAnotherUser: ", rec.Info.GetUserOID ());
						break;

					case DS.Events.UserLogoffType.KickedByServer:
						// The server's reason is logged through its ToString representation.
						_Trace ("KickedByServer: ", rec.Info.GetReason ().ToString ());
						break;

					default:
						break;
					}
				}
				break;

			case DS.Events.EventTypeEnum.eDataStorageCreated:
				{
					DS.Events.DataStorageCreated rec = _event.Info.GetaDataStorageCreated ();
					_TraceObject ("ObjectId: ", rec.StorageId);
				}
				break;

			case DS.Events.EventTypeEnum.eDataStorageRemoved:
				{
					DS.Events.DataStorageRemoved rec = _event.Info.GetaDataStorageRemoved ();
					_TraceObject ("ObjectId: ", rec.StorageId);
				}
				break;

			case DS.Events.EventTypeEnum.eObjectModificationStarted:
				{
					DS.Events.ObjectModificationStarted rec = _event.Info.GetaObjectModificationStarted ();
					_TraceObject ("ObjectId: ", rec.AffectedObjectId);
					_TraceCategory ("ObjectCategory: ", rec.AffectedObjectCategory);
				}
				break;

			case DS.Events.EventTypeEnum.eObjectModificationFinished:
				{
					DS.Events.ObjectModificationFinished rec = _event.Info.GetaObjectModificationFinished ();
					_TraceObject ("ObjectId: ", rec.AffectedObjectId);
					_TraceCategory ("ObjectCategory: ", rec.AffectedObjectCategory);
				}
				break;

			case DS.Events.EventTypeEnum.eExternalModuleActivated:
				_TraceObject ("ObjectId: ", _event.Info.GetaExternalModuleActivated ().ExternalModuleObjectId);
				break;

			case DS.Events.EventTypeEnum.eExternalModuleDeactivated:
				_TraceObject ("ObjectId: ", _event.Info.GetaExternalModuleDeactivated ().ExternalModuleObjectId);
				break;

			case DS.Events.EventTypeEnum.eSessionCloned:
				_Trace ("ParentSessionUSID: ", Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString (_event.Info.GetaSessionCloned ().ParentSessionUSID));
				break;

			case DS.Events.EventTypeEnum.eStartTask:
				{
					DS.Events.StartTask rec = _event.Info.GetaStartTask ();
					_TraceObject ("TaskOID: ", rec.TaskOID);
					// TaskCategoryOID carries a boolean discriminator, and the category line is
					// written only when it is set.
					if (rec.TaskCategoryOID.Discriminator)
						_TraceCategory ("TaskCategoryOID: ", rec.TaskCategoryOID);
				}
				break;

			// Full data index enable and disable events have no payload to show, so only the
			// header lines are written.
			case DS.Events.EventTypeEnum.eFullDataIndexEnabled:
				break;

			case DS.Events.EventTypeEnum.eFullDataIndexDisabled:
				break;

			default:
				// The localized "unknown event" text becomes the line's prefix, with the raw
				// discriminator name after it, so new event kinds still leave a trace.
				_Trace (Properties.Resource.UnknownEvent, _event.Info.Discriminator.ToString ());
				break;
			}

			return _EventBuilder.ToString ();
		}

		/// <summary>
		/// Joins the access entries with ", " after the label, for example "NewAllowedAccessRights:
		/// A, B". Unlike the tag and value helpers, a null or empty array still writes a line
		/// holding just the label.
		/// </summary>
		private void _TraceAccessTypes (string format, DS.ACLAccessInfo[] accessTypes)
		{
			StringBuilder builder = new StringBuilder (format);
			if (accessTypes != null)
			{
				for (int i = 0; i < accessTypes.Length; ++i)
				{
					if (i != 0)
						builder.Append (", ");
					builder.Append (accessTypes[i].ToString ());
				}
			}

			_Trace (builder.ToString ());
		}

		private void _AppendTag (StringBuilder stringBuilder, DS.TPropertyTag tag)
		{
			stringBuilder.Append (PropertyTag.ToString (tag));
		}

		private void _TraceTags (string prefix, DS.OID oid, params DS.TPropertyTag[] tags)
		{
			// A null or empty tag list writes nothing, so fields without tags leave no empty
			// lines.
			if (tags == null || tags.Length == 0)
				return;

			// Continuation lines begin with a newline and a tab, so every tag after the first sits
			// indented under the label.
			string delimiter = Environment.NewLine + "\t";
			StringBuilder builder = new StringBuilder ();
			int length = 0;
			for (int i = 0; i < tags.Length; ++i)
			{
				if (length != 0)
					builder.Append (delimiter);
				++length;
				_AppendTag (builder, tags[i]);
			}

			// A single tag stays on the label's line, for example "ContainerPropertyTag: T". With
			// more tags a leading delimiter moves the first one down as well, giving
			// "PropertyTags: " followed by one indented tag per line.
			if (length > 1)
				builder.Insert (0, delimiter);
			else if (length == 0)
				return;

			_Trace (prefix, builder.ToString ());
		}

		/// <summary>
		/// Writes "tag: value" entries in the same layout as _TraceTags. length counts only the
		/// entries actually written.
		/// </summary>
		private void _TraceValues (string prefix, DS.ObjectProperty[] properties)
		{
			if (properties == null || properties.Length == 0)
				return;

			string delimiter = Environment.NewLine + "\t";
			StringBuilder builder = new StringBuilder ();
			int length = 0;
			for (int i = 0; i < properties.Length; ++i)
			{
				// Binary values are skipped. With three properties of which one is binary, length
				// ends at 2, so both remaining entries go on indented lines. If all are binary,
				// length stays 0 and nothing is written.
				if (properties[i].PropertyTag.Type != DS.ptBinary.ConstVal)
				{
					if (length != 0)
						builder.Append (delimiter);
					++length;
					_AppendTag (builder, properties[i].PropertyTag);
					builder.Append (": ");
					builder.Append (_FormatValue (properties[i]));
				}
			}

			if (length > 1)
				builder.Insert (0, delimiter);
			else if (length == 0)
				return;

			_Trace (prefix, builder.ToString ());
		}

		/// <summary>
		/// The format string decides where the arguments appear. Braces inside the arguments are
		/// not parsed, but a literal brace in the format itself would need escaping.
		/// </summary>
		private void _TraceFormat (string format, params string[] parameters)
		{
			_Trace (string.Format (format, parameters));
		}

		private void _Trace (params string[] values)
		{
			// A single argument is used as is, avoiding Concat; several are joined without
			// separators, so each prefix must carry its own ": ". The builder must already exist,
			// so this works only inside TraceEvent.
			string value = values.Length == 1 ? values[0] : string.Concat (values);
			_EventBuilder.AppendLine (value);
		}
	}
}
