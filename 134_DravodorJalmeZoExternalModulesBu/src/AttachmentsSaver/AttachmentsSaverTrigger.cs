/*
 * Saves the visible attachments of newly arrived inbound messages to disk. OnEvent passes incoming
 * events to EventTranslator, OnNonContainerEvents collects the NewMail entries, and _Process keeps
 * only messages in folders linked to the trigger. For each of those it picks a target directory
 * from the inbox owner's department settings or the trigger's own path, downloads each attachment
 * there and writes a per-message log under the temp directory. SetTriggerContext must run before
 * any event, because the _Session property builds its administrative session from the context and
 * reuses it until a ping fails or Dispose releases it.
 */
namespace AttachmentsSaver
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;

	using DS;
	using DS.Events;
	using Dravodor.JalmeZo.ApplicationServer;
	using Dravodor.JalmeZo.ApplicationServer.AsyncTrigger;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
	using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
	using Dravodor.JalmeZo.ApplicationServer.Events;
	using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using OID = DS.OID;
	using Dravodor.TemplateLibrary;

	public class AttachmentsSaverTrigger : Dravodor.TemplateLibrary.DisposableMarshalByRefObject, IAsyncTrigger, IEventSubscriber, IObjectContainerNotifierEx2
	{
		#region private field

		/// <summary>
		/// Set once by SetTriggerContext; the session property and both trigger-property lookups
		/// read the factory and trigger OID from it.
		/// </summary>
		private IAsyncTriggerContext _Context;
		/// <summary>
		/// Backing field for _Session; created lazily and replaced whenever a ping on it throws.
		/// </summary>
		private ISession __InternalSessionAdmin;

		private const string _TEMP_DIR_NAME = "AttachmentsSaverTrigger";

		/// <summary>
		/// Trigger-level root path, read as a string from the trigger object; files saved under it
		/// go into a subfolder named after the inbox owner.
		/// </summary>
		private static TPropertyTag TAG_PATH = PropertyTag.FromUInt32((0x4200u << 16) | 0x001eu);
		
		/// <summary>
		/// Department-level target path, read as a string; when it is used it replaces the trigger
		/// root and no per-user subfolder is added.
		/// </summary>
		private static TPropertyTag TAG_PATH_DEPARTMENT = PropertyTag.FromUInt32((0x4202u << 16) | 0x001eu);
		/// <summary>
		/// Department flag, read as a boolean; the department path is only looked at when this is
		/// true.
		/// </summary>
		private static TPropertyTag TAG_PATH_DEPARTMENT_ENABLED = PropertyTag.FromUInt32((0x4201u << 16) | 0x000bu);
		#endregion

		public AttachmentsSaverTrigger()
		{
		}

		#region private properties (not PE)

		#region protected properties

		/// <summary>
		/// Each get pings the cached session, and if the ping throws it disposes and drops it, so a
		/// dead remote session is rebuilt from the context's factory rather than failing every
		/// later call. A null cached session skips the ping and goes straight to creation. Reading
		/// this before SetTriggerContext throws, because _Context is still null.
		/// </summary>
		public ISession _Session
		{
			get
			{
				try
				{
					if (this.__InternalSessionAdmin != null)
					{
						((FD.IPingable)this.__InternalSessionAdmin).Ping();
					}
				}
				catch (Exception)
				{
					try
					{
						Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref this.__InternalSessionAdmin);
					}
					catch (Exception)
					{
					}
					// Reset here as well so the null check below always recreates the session,
					// even if the dispose call above threw.
					this.__InternalSessionAdmin = null;
				}
				if (this.__InternalSessionAdmin == null)
				{
					this.__InternalSessionAdmin = this._Context.SessionFactory.CreateInternalAdministrativeSession();
				}
				return this.__InternalSessionAdmin;
			}
		}

		#endregion

		/// <summary>
		/// Builds the set of folders whose new mail this trigger handles: the children of the
		/// trigger object under its EventsSource attribute. Keys use the OID equality comparer so
		/// lookups match by value, and callers only use ContainsKey. With no source folders it
		/// returns an empty dictionary, and _Process then skips every message.
		/// </summary>
		public Dictionary<OID, object> _GetSourceObjects()
		{
			Dictionary<OID, object> dictSourceFolders = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
			OID[] folderOIDs = this._Session.ObjectDataManager.GetChildren(this._Context.TriggerOID, Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.Trigger.Attributes.EventsSource.Tag);
			if ((folderOIDs != null) && (folderOIDs.Length > 0))
			{
				Dravodor.TemplateLibrary.Sets.FillDictionary(dictSourceFolders, folderOIDs);
			}
			return dictSourceFolders;
		}

		#endregion

		#region IAsyncTrigger Members

		public void SetTriggerContext(IAsyncTriggerContext context)
		{
			this._Context = context;
		}

		#endregion

		#region IEventSubscriber Members

		public void OnEvent(_Event[] events)
		{
			// Hands the whole batch to EventTranslator with this instance as the callback target.
			EventTranslator.Translate(events, (IObjectContainerNotifierEx)this);
		}

		/// <summary>
		/// This callback handles all events that aren't container-specific --
		/// these are the events not handled by OnRowsAdded, OnRowsDeleted, and OnRowsModified.
		/// Typically this is used to handle events, such as NewMail, that are sent to
		/// their parent folders (because that's what they logically pertain to).
		/// </summary>
		public void OnNonContainerEvents(_Event[] events)
		{
			// A null or empty batch returns before any session is opened.
			if (events == null || events.Length == 0)
			{
				return;
			}
			// Allocated only on the first NewMail, so batches without new mail never query the
			// source folders or the server.
			List<DS.Events.NewMail> lstMessages = null;
			for (Int32 i = 0; i < events.Length; ++i)
			{
				_Event ev = events[i];
				if (ev.Info.Discriminator == EventTypeEnum.eNewMail)
				{
					if (lstMessages == null)
					{
						lstMessages = new List<DS.Events.NewMail>();
					}
					lstMessages.Add(ev.Info.GetaNewMail());
				}
			}
			if (lstMessages != null && lstMessages.Count > 0)
			{
				// Source folders are read again for every batch, so changes to the trigger's
				// folder list take effect without a restart.
				Dictionary<OID, object> sourceFolders = this._GetSourceObjects();
				this._Process(lstMessages.ToArray(), sourceFolders);
			}
		}

		/// <summary>
		/// Reduces an attachment name to its last path segment, so no directory part reaches the
		/// combined path, and returns null when nothing usable is left. For example
		/// "docs\report.pdf" gives "report.pdf", while null, whitespace or ".." give null because
		/// trimming dots and spaces leaves an empty string.
		/// </summary>
		private static string _GetAttachFileName(string fileName)
		{
			string name = System.IO.Path.GetFileName(fileName ?? string.Empty);
			if (string.IsNullOrWhiteSpace(name) || name.Trim('.', ' ').Length == 0)
			{
				return null;
			}
			return name;
		}

		/// <summary>
		/// Writes one log file per message into a fixed subfolder of the user temp directory, named
		/// from the current day and the message OID. A second write for the same message on the
		/// same day overwrites the file. Any I/O failure is swallowed so that logging never
		/// interrupts message processing.
		/// </summary>
		private void _CreateLog(OID messageID, string[] lines)
		{
			string logName = string.Format("{0:yyyy.MM.dd}.{1}.log", DateTime.Now, messageID.ToStringRepresentation());
			try
			{
				string tempDirName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Dravodor-On-Line", _TEMP_DIR_NAME);
				DirectoryInfo tempDirInfo = Directory.CreateDirectory(tempDirName);
				File.WriteAllLines(System.IO.Path.Combine(tempDirInfo.FullName, logName), lines);
			}
			catch (Exception)
			{
			}	
		}

		/// <summary>
		/// Метод процессит объекты сообщения и сохраняет их на диск
		/// </summary>
		private void _Process(NewMail[] newMailInfos, Dictionary<OID, object> sourceFolders)
		{
			// конфиг "Путь и наименование файла"
			ObjectProperty[] triggerProps = this._Session.ObjectDataManager.GetProperties(this._Context.TriggerOID, new TPropertyTag[] { TAG_PATH });
			// Stays empty when the trigger has no path configured; then only messages whose
			// owner's department supplies a path are saved.
			string triggerRoot = "";
			if (triggerProps != null && TPropertyTagExtensions.IsEquals(triggerProps[0].PropertyTag, TAG_PATH))
			{
				triggerRoot = triggerProps[0].Value.GetstrVal();
			}

			// Each message runs in its own try block, so a failure is logged and the remaining
			// messages still run. Every continue inside the try leaves the iteration before
			// _CreateLog, so only messages that reach "Done" or throw get a log file.
			for (int h = 0; h < newMailInfos.Length; ++h)
			{
				// Stays Unspecified until the folder check passes, so an exception thrown before
				// that point is logged under the unspecified OID.
				OID messageID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
				List<string> log = new List<string>();

				try
				{
					DS.Events.NewMail newMailInfo = newMailInfos[h];
					OID inboxFolderID = newMailInfo.ParentObjectId;
					//если не наша папка - дальше
					if (!sourceFolders.ContainsKey(inboxFolderID))
					{
						continue;
					}

					messageID = newMailInfo.ObjectId;
					IObjectDataManager object_data_manager = _Session.ObjectDataManager;

					// запрос атачей 
					ObjectProperty[] msgProps = object_data_manager.GetProperties(messageID, new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID });
					// сообщения без атачей - ходить не надо
					if (msgProps == null)
					{
						continue;
					}

					// The two requested properties come back by position, attachments at index 0
					// and category at index 1, and each tag is compared before its value is read.
					OID categoryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
					// не можем получить категорию сообщения - дальше
					if (!TPropertyTagExtensions.IsEquals(msgProps[1].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))
					{
						continue;
					}

					// Only messages whose category is the inbound message category, or inherits
					// from it, go on.
					categoryOID = msgProps[1].Value.GetoidVal();
					// категория сообщения не относится к категории входящих
					if (!object_data_manager.CategoriesManager.IsOrInheritedFrom(categoryOID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.InboundMessage.CategoryOID))
					{
						continue;
					}

					OID[] attachmentsIDs = null;
					OID attachmentID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
					// A message without an attachments property still reaches "Done" and is
					// logged, but nothing is saved.
					if (TPropertyTagExtensions.IsEquals(msgProps[0].PropertyTag, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS))
					{
						attachmentsIDs = msgProps[0].Value.GetMVoidVal();
						// запрос скрытости и длинных имен атачей 
						ObjectProperty[][] attchProps = object_data_manager.GetProperties(attachmentsIDs, new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_HIDDEN, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME });

						// запрос email отправителя
						ObjectProperty[] prmSender = object_data_manager.GetProperties(messageID, new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SENDER_EMAIL_ADDRESS });
						// With no sender result at all the message is skipped; if the returned tag
						// differs, the address is logged as empty instead.
						if (prmSender == null || prmSender.Length == 0)
						{
							continue;
						}
						string senderEmail = string.Empty;
						if (TPropertyTagExtensions.IsEquals(prmSender[0].PropertyTag, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SENDER_EMAIL_ADDRESS))
						{
							senderEmail = prmSender[0].Value.GetstrVal();
						}

						// запрос владельца папки входящих
						OID inboxUserID = object_data_manager.AccessControlManager.GetOwner(inboxFolderID);
						// The owner's display name labels the log and also names the per-user
						// folder under the trigger root.
						string userName = object_data_manager.GetObjectDisplayName(inboxUserID);

						log.Add(string.Format("inboxFolderID:{0}, messageID:{1}, userID:{2} ({3}), senderEmail:{4}",
							inboxFolderID.ToStringRepresentation(),
							messageID.ToStringRepresentation(),
							inboxUserID.ToStringRepresentation(),
							userName,
							senderEmail
							));

						// Stays empty unless the department has the flag set and returns a path
						// under the department path tag; any other outcome falls back to the
						// trigger root.
						string userRoot = "";
						ObjectProperty[] departmentProps = object_data_manager.GetProperties(inboxUserID, new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag });
						if (departmentProps.Length > 0 && TPropertyTagExtensions.IsEquals(departmentProps[0].PropertyTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag))
						{
							OID departmentOID = departmentProps[0].Value.GetoidVal();
							log.Add(string.Format("userID:{0}, departmentOID {1}", 
							inboxUserID.ToStringRepresentation(),
							departmentOID.ToStringRepresentation()));

							// Both tags are read in one call, with the flag expected at index 0
							// and the path at index 1.
							ObjectProperty[] props = object_data_manager.GetProperties(departmentOID, new TPropertyTag[] { TAG_PATH_DEPARTMENT_ENABLED, TAG_PATH_DEPARTMENT });
							if (props != null && props.Length > 0 && TPropertyTagExtensions.IsEquals(props[0].PropertyTag, TAG_PATH_DEPARTMENT_ENABLED))
							{
								if (props[0].Value.GetbVal())
								{
									log.Add("Department settings - path enabled");
									if (props.Length > 1 && TPropertyTagExtensions.IsEquals(props[1].PropertyTag, TAG_PATH_DEPARTMENT))
									{
										userRoot = props[1].Value.GetstrVal();
										log.Add(string.Format("Department settings - path for saver: {0}", userRoot));
									}
									else
									{
										log.Add(string.Format("Department settings - path for saver is null ({0})", props.Length));
									}
								}
							}
							else
							{
								log.Add(string.Format("Can't find departmentProps for departmentOID:{0}", departmentOID.ToStringRepresentation()));
							}

						}
						else
						{
							log.Add(string.Format("Can't find departmentOID for userID:{0} ({1})", inboxUserID.ToStringRepresentation(), userName));
						}
						
						// With neither path set there is nowhere to save, so the message is
						// skipped.
						if (string.IsNullOrWhiteSpace(userRoot) && string.IsNullOrWhiteSpace(triggerRoot))
						{
							log.Add("Path is empty");
							continue;
						}

						// A department path is used as it stands; otherwise the trigger root is
						// combined with the owner's name, e.g. root D:\Saved and user name "Clerk"
						// give D:\Saved\Clerk. CreateDirectory also succeeds when the folder
						// already exists.
						DirectoryInfo senderDirInfo = Directory.CreateDirectory(string.IsNullOrWhiteSpace(userRoot) ? System.IO.Path.Combine(triggerRoot, userName) : userRoot);

						// attchProps is indexed in step with attachmentsIDs: one property row per
						// attachment, with the hidden flag first and the long file name second.
						for (int i = 0; i < attachmentsIDs.Length; ++i)
						{
							ObjectProperty[] attchProp = attchProps[i];
							// An attachment is saved unless its hidden flag is present and true; a
							// missing flag counts as visible.
							if (attchProp != null)
							{
								// не скрытый
								if (!TPropertyTagExtensions.IsEquals(attchProp[0].PropertyTag, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_HIDDEN)
									|| !attchProp[0].Value.GetbVal())
								{
									// Attachments without a long file name are skipped and get no
									// log entry.
									if (TPropertyTagExtensions.IsEquals(attchProp[1].PropertyTag, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME))
									{
										string fileName = _GetAttachFileName(attchProp[1].Value.GetstrVal());

										attachmentID = attachmentsIDs[i];
										
										if (fileName == null)
										{
											log.Add(string.Format("_ProcessAttachmentsSaver: skipped, attachID: {0}, invalid filename", 
												attachmentID.ToStringRepresentation()));
										}
										else if (!attachmentID.IsEmptyOrUnspecified())
										{
											// A clash with an existing file is resolved by putting
											// the attachment OID in front, e.g. an existing
											// report.pdf makes the next one "<attachment OID>
											// report.pdf"; the new name is not checked again.
											if (File.Exists(System.IO.Path.Combine(senderDirInfo.FullName, fileName)))
											{
												fileName = attachmentID.ToStringRepresentation() + " " + fileName;
											}
											// выгрузить атачй на диск
											Attach.DownloadAttach(object_data_manager, attachmentID, senderDirInfo.FullName, fileName, 0);
											log.Add(string.Format("_ProcessAttachmentsSaver: done, attachID: {0}, result filename:{1}", 
												attachmentID.ToStringRepresentation(), fileName));
										}
									}
								}
							}
						}
					}
					
					log.Add("Done");
					
				}
				catch (Exception ex)
				{
					// The full exception text, stack trace included, goes into this message's log,
					// and the loop then moves on to the next message.
					log.Add(ex.ToString());
				}
				this._CreateLog(messageID, log.ToArray());
			}
		}

		public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
		{
		}

		public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
		{ }

		public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
		{ }

		#endregion

		#region  ivar overload - remote stuff

		/// <summary>
		/// Returning null gives the remoting object a lease that never expires, so the host does
		/// not lose the trigger while it is in use.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// Releases the cached administrative session only on an explicit dispose; errors during
		/// disposal are ignored so the base dispose always runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref this.__InternalSessionAdmin);
				}
				catch (Exception)
				{
				}
			}
			// parent
			base.Dispose(disposing);
		}

		#endregion

	}
}
