/*
 * Polls the service for the status of each outgoing record attached to a department and writes
 * changes back into the object store. Execute hands each department to _ProcessDepartment, which
 * lists the records under the department's RecordsForStatusAcknowledgement attribute, reads six
 * properties of each, asks a StatusManager for the service status with the department's URL and
 * token, and on a change writes status, category, display name and dates and refreshes signatures
 * through SignatureManager. Records that end rejected or accepted, or whose status call throws
 * ObjectNotExists, are collected per department and detached in one call at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Tasks
{
	internal class UpdateStatusesTask
	{
		private ISession _Session;
		private IWebRequestFactory _WebReqFactoryForSendAndDownload;
		private Department.IDepartmentInfo[] _Departments;

		public UpdateStatusesTask(ISession session, IWebRequestFactory webReqFactoryForSendAndDownload, Department.IDepartmentInfo[] departments)
		{
			_Session = session;
			// Only the factory is validated; a null or empty department array is accepted and
			// makes Execute return without work.
			_WebReqFactoryForSendAndDownload = webReqFactoryForSendAndDownload ?? throw new ArgumentNullException("webReqFactoryForSendAndDownload");
			_Departments = departments;
		}

		/// <summary>
		/// Выполнить задачу получения подтверждений.
		/// </summary>
		public void Execute()
		{
			if (_Departments == null || _Departments.Length == 0)
				return;

			for (int i = 0; i < _Departments.Length; i++)
			{
				Department.IDepartmentInfo depInfo = _Departments[i];
				_ProcessDepartment(depInfo);
			}
		}

		/// <summary>
		/// Обработать подразделение
		/// </summary>
		/// <param name="depInfo">Информация о подразделении.</param>
		private void _ProcessDepartment(Department.IDepartmentInfo depInfo)
		{
			TraceSources.Main.Instance.TraceInformation(string.Format(Resource.UpdateStatusesTaskDepartmentProcessingText, depInfo.Name));

			#region Переменные
			int iUpdatedDocuments = 0;
			string workingDir = string.Empty;
			// Used once after the try block, so records queued before an exception are still
			// detached.
			List<OID> lstOIDsToRemove = new List<OID>();
			#endregion

			try
			{
				OID[] oidsSend = _Session.ObjectDataManager.GetChildren(depInfo.ID, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Settings.Attributes.RecordsForStatusAcknowledgement.Tag);
				if (oidsSend != null && oidsSend.Length > 0)
				{
					for (int i = 0; i < oidsSend.Length; i++)
					{
						// The checks below read the result by position, so indexes 0 to 5 must
						// keep this tag order.
						ObjectProperty[] objectProperties = _Session.ObjectDataManager.GetProperties(oidsSend[i], new TPropertyTag[]
						{
							Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID,
							Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.IDDocument.Tag,
							Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.StatusDocument.Tag,
							Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.FileToSend.Tag,
							Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.DeliveredDate.Tag,
							Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.IsMultilateral.Tag
						});

						if (objectProperties == null || objectProperties.Length != 6)
						{
							TraceSources.Main.Instance.TraceError(
								string.Format(Resource.FailedGetPropsRecordError, oidsSend[i].ToStringRepresentation()));
							continue;
						}

						// Parent document, service document ID and sent attachment are required: a
						// tag mismatch logs and skips the record, which stays attached for the
						// next run; status, delivery date and multilateral flag are optional and
						// default to empty or false.
						if (!objectProperties[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID))
						{
							TraceSources.Main.Instance.TraceError(
								string.Format(Resource.ErrorGettingParentRecord, oidsSend[i].ToStringRepresentation()));
							continue;
						}

						OID idDocumentOutgoing = objectProperties[0].Value.GetoidVal();

						if (!objectProperties[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.IDDocument.Tag))
						{
							TraceSources.Main.Instance.TraceError(
								string.Format(Resource.ErrorGettingDocIDVchasno, oidsSend[i].ToStringRepresentation()));
							continue;
						}

						string idFileOnService = objectProperties[1].Value.GetstrVal();
						string statusCurrent = string.Empty;

						if (objectProperties[2].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.StatusDocument.Tag))
						{
							statusCurrent = objectProperties[2].Value.GetstrVal();
						}

						if (!objectProperties[3].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.FileToSend.Tag))
						{
							TraceSources.Main.Instance.TraceError(
								string.Format(Resource.ErrorGettingSentAttachment, oidsSend[i].ToStringRepresentation()));
							continue;
						}

						OID idFileSentAttachment = objectProperties[3].Value.GetoidVal();

						#region Получить статус

						bool isDelivered = false;
						// Only the presence of the tag counts; the stored date itself is not read.
						if (objectProperties[4].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.DeliveredDate.Tag))
						{
							isDelivered = true;
						}

						bool isMultilateral = false;
						if (objectProperties[5].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.IsMultilateral.Tag))
						{
							isMultilateral = objectProperties[5].Value.GetbVal();
						}

						// Is_Delivered and Date_Delivered read below reflect the GetStatusDocument
						// call made on this same instance, so that call must come first.
						StatusManager statusMgr = new StatusManager(_WebReqFactoryForSendAndDownload);
						string currentStatus = string.Empty;
						try
						{
							currentStatus = statusMgr.GetStatusDocument(depInfo.URL, depInfo.Token, idFileOnService);
						}
						catch (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists e)
						{
							TraceSources.Main.Instance.TraceError(e.ToString());
							// The record is queued for detaching and moved to the
							// removed-from-service category, then skipped without touching
							// signatures.
							lstOIDsToRemove.Add(oidsSend[i]);

							List<ObjectProperty> newProperties = new List<ObjectProperty>();
							newProperties.Add(ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.SendRecordRemovedFromService.Category.ID,
								PropertyTags.ObjectCategoryOID));
							newProperties.Add(ObjectPropertyBuilder.Create(Resource.SendRecordDispNameRemovedFromService,
								PropertyTags.DisplayName));

							// Игнорировать блокировку
							using (var poLockDisposer = _Session.ObjectDataManager.BeginIgnoreObjectLocks())
							{
								_Session.ObjectDataManager.SetProperties(oidsSend[i], newProperties.ToArray());
							}
							continue;
						}
						catch (Exception e)
						{
							// The record stays attached, so the next run asks again.
							TraceSources.Main.Instance.TraceError(e.ToString());
							continue;
						}

						// No write happens when the service returns an empty status or the stored
						// one again. Example: stored "7004", returned "7004" keeps the record for
						// the next poll; stored "7008", returned "7008" still queues it for
						// detaching, without any property write.
						if (string.IsNullOrEmpty(currentStatus) || currentStatus.CompareTo(statusCurrent) == 0)
						{
							if (currentStatus.CompareTo("7008") == 0)
							{
								lstOIDsToRemove.Add(oidsSend[i]);
							}
							continue;
						}

						OID statusNew = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
						List<ObjectProperty> objectPropertiesSend = new List<ObjectProperty>();
						string sDisplayName = null;
						
						// Если документ доставлен
						if (!isDelivered && statusMgr.Is_Delivered)
						{
							// Прверить статус вернул дату доставки
							DateTime dateDelivered = DateTime.Now;
							// Delivery is recorded only once, when the record has no date yet; the
							// service date is used unless it is DateTime.MinValue, in which case
							// the local time above stands.
							if (statusMgr.Date_Delivered != DateTime.MinValue)
							{
								dateDelivered = statusMgr.Date_Delivered;
							}

							objectPropertiesSend.Add(ObjectPropertyBuilder.Create(dateDelivered,
								Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.DeliveredDate.Tag));

							// This delivered category can be replaced by the switch below.
							statusNew = Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.SendRecordDelivered.Category.ID;
							sDisplayName = Resource.SendRecordDispNameDelivered;
						}

						OID[] previousSignatures = _Session.ObjectDataManager.GetChildren(oidsSend[i],
							Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.SignaturesAndStamps.Tag);

						// Status codes not listed here write only the new status string and any
						// delivery data.
						switch (currentStatus)
						{
							case "7004":
								 // Only a non-multilateral record with no stored signature
								 // children changes category here; otherwise any delivered
								 // category stays.
								 if(!isMultilateral && !(previousSignatures != null && previousSignatures.Length > 0))
								 {
									 // Отправляем на подписание
									 statusNew = Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.SendRecordAwaitingSignature.Category.ID;
									 sDisplayName = Resource.SendRecordDispNameAwaitingYourSignature;
								 }
								break;
							case "7006":
								// Пакет отклонен
								lstOIDsToRemove.Add(oidsSend[i]);
								// Rejected and accepted both stamp the local time, queue the
								// record for detaching and replace any delivered category and
								// display name.
								DateTime dateReject = DateTime.Now;
								objectPropertiesSend.Add(ObjectPropertyBuilder.Create(dateReject,
									Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.RejectDate.Tag));
								statusNew = Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.SendRecordRejected.Category.ID;
								sDisplayName = Resource.SendRecordDispNameRejected;
								break;
							case "7008":
								// Пакет подтвержден
								lstOIDsToRemove.Add(oidsSend[i]);
								DateTime dateAccept = DateTime.Now;
								objectPropertiesSend.Add(ObjectPropertyBuilder.Create(dateAccept,
									Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.AcceptDate.Tag));
								statusNew = Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.SendRecordAccepted.Category.ID;
								sDisplayName = Resource.SendRecordDispNameAccepted;
								break;
						} // switch

						if (!statusNew.IsEmptyOrUnspecified())
						{  
							objectPropertiesSend.Add(ObjectPropertyBuilder.Create(statusNew,
								PropertyTags.ObjectCategoryOID));
						}

						// Written for every record reaching this point, so the next run compares
						// against it.
						objectPropertiesSend.Add(ObjectPropertyBuilder.Create(currentStatus,
							Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.StatusDocument.Tag));

						if (sDisplayName != null)
							objectPropertiesSend.Add(ObjectPropertyBuilder.Create(sDisplayName,
								PropertyTags.DisplayName));

						// Runs before the save; if it throws, the outer catch ends the
						// department's loop and this record's properties are not written, though a
						// record queued in the switch is still detached.
						SignatureManager signatureManager = new SignatureManager(_Session, _WebReqFactoryForSendAndDownload);
						signatureManager.UpdateDigitalSignatures(idDocumentOutgoing, depInfo.URL, depInfo.Token, idFileOnService, idFileSentAttachment);
						iUpdatedDocuments++;

						using (var poLockDisposer = _Session.ObjectDataManager.BeginIgnoreObjectLocks())
						{
							_Session.ObjectDataManager.SetProperties(oidsSend[i], objectPropertiesSend.ToArray());
						}
						#endregion
					}
				}
			}
			catch (Exception e)
			{
				// Ends processing of the remaining records of this department; the removal step
				// below still runs.
				TraceSources.Main.Instance.TraceError(e.ToString());

				try
				{
					Directory.Delete(workingDir, true);
				}
				catch
				{
				}
			}

			if (lstOIDsToRemove.Count > 0)
			{
				// One parent, one tag, one OID list. This call is outside the try block, so an
				// exception here leaves Execute and later departments are not processed.
				_Session.ObjectDataManager.RemoveChildren(
					new OID[] { depInfo.ID },
					new TPropertyTag[][] { new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Settings.Attributes.RecordsForStatusAcknowledgement.Tag } },
					new OID[][][] {new OID[][]
					{
						lstOIDsToRemove.ToArray()
					} });
			}

			TraceSources.Main.Instance.TraceInformation(string.Format(Resource.UpdateStatusesTaskDepartmentProcessingTextEnd, iUpdatedDocuments));
		}
	}
}
