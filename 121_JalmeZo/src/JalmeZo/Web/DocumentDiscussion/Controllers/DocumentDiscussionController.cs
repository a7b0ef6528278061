using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion;
using Dravodor.JalmeZo.DocumentDiscussion.Plugin.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.DocumentDiscussion.Models.DocumentDiscussion;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Models;
using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema;

namespace JalmeZo.Web.DocumentDiscussion.Controllers
{
	/// <summary>
	/// Контроллер обсуждения документа
	/// </summary>
	[Authorize]
	public class DocumentDiscussionController : ApplicationController
	{
		/// <summary>
		/// Отобразить контрол обсуждения документа
		/// </summary>
		/// <param name="partialContainerModel">Данные для отрисовки обсуждения документа</param>
		[NoCache]
		public ActionResult ShowDocumentDiscussion(PartialContainerModel partialContainerModel)
		{
			// Populates ViewBag.JalmeZoSession, which the view reads as its session. Skipping
			// this call makes the view's session null.
			_InitializeViewBag();
			
			// The model passed to the view is only the document OID string. The view rebuilds
			// everything else from the session.
			return PartialView("~/Plugin/JalmeZo.Web.DocumentDiscussion.dll/JalmeZo.Web.DocumentDiscussion.Views.DocumentDiscussion._Show.cshtml", partialContainerModel.ObjectModel.ObjectOID);
		}

		/// <summary>
		/// Получить данные чата
		/// </summary>
		/// <param name="chatRequestInfo">Информация запроса</param>
		[NoCache]
		public ActionResult GetChatData(ChatRequestInfo chatRequestInfo)
		{
			try
			{
				using (var documentHolder = SessionJalmeZo.OpenObject(chatRequestInfo.DocumentOID.ToOID()))
				{
					var items = new List<ChatDataItem>();
					// This is DateTime.MinValue when the client sends no marker, so every stored
					// message counts as new on the first poll.
					var requestedTime = chatRequestInfo.LastMessageDateTimeInDateTime;
					//Установим минимальное время, тем самым цикл ниже загрузит первоначальные сообщения обсуждений при первичном запросе
					var destinationTime = requestedTime;

					//Быстрая проверка на мин дату возможного события
					if (documentHolder[DiscussionDocument.Attributes.LastMessageTime.Tag].Exists &&
					    documentHolder[DiscussionDocument.Attributes.LastMessageTime.Tag].DateValue <= requestedTime)
					{
						//Заново будем всё заполнять при следующем запросе информации
						return JsonResult(new ChatData { LastMessageDateTime = chatRequestInfo.LastMessageDateTime}, JsonRequestBehavior.AllowGet);
					}

					var discussionObject = documentHolder[DiscussionDocument.Attributes.Discussion.Tag];
					if (discussionObject != null && discussionObject.Exists)
					{
						// The stream holds XML whose "r" rows carry the sender (f), recipient (t),
						// file-time sent stamp (c) and message (m).
						using (var xmlDocument = discussionObject.OpenStream(BinaryStreamAccessMode.Read, true))
						{
							var dataSet = new System.Data.DataSet();
							dataSet.ReadXml(xmlDocument);
							var table = dataSet.Tables["r"];
							for (var i = 0; i < table.Rows.Count; i++)
							{
								var fromName = table.Rows[i]["f"] as string;
								var destination = table.Rows[i]["t"] as string;
								var sendDate = table.Rows[i]["c"] as string;
								var message = table.Rows[i]["m"] as string;
								long marshDate;
								// A stamp that does not parse leaves marshDate at 0, which becomes
								// the zero file time rather than an error.
								long.TryParse(sendDate, out marshDate);
								// This is overwritten for every row, so the returned marker is the
								// time of the last row in stored order, not necessarily the
								// largest time.
								destinationTime = DateTime.FromFileTime(marshDate);

								//Если присланное от клиента время больше отданного, сообщение уже есть у клиента
								if (requestedTime < destinationTime)
								{
									items.Add(new ChatDataItem()
									{
										f = fromName,
										t = destination,
										d = destinationTime.ToString(CultureInfo.CurrentCulture),
										c = message
									});
								}
							}
						}
					}

					return JsonResult(new ChatData
					{
						Items = items.ToArray(),
						LastMessageDateTime = destinationTime == DateTime.MinValue ? string.Empty : destinationTime.ToFileTime().ToString(CultureInfo.CurrentCulture)
					}, JsonRequestBehavior.AllowGet);
				}
			}
			catch (Exception ex)
			{
				// Errors are returned as JSON with GET allowed, so the polling client gets a
				// payload instead of an error page.
				return JsonError(ex, JsonRequestBehavior.AllowGet);
			}
		}

		/// <summary>
		/// Отправить сообщение всем участникам
		/// </summary>
		/// <param name="chatMessageInfo">Информация о отправке сообщения</param>
		[NoCache]
		public ActionResult SendDiscussionMessage(ChatMessageInfo chatMessageInfo)
		{
			try
			{
				// A request with no recipients or a blank message is treated as success and sends
				// nothing, so the client sees no error.
				if (chatMessageInfo.EmployeeOIDs == null || chatMessageInfo.EmployeeOIDs.Length == 0 || string.IsNullOrWhiteSpace(chatMessageInfo.Message))
				{
					return JsonResult(true, JsonRequestBehavior.AllowGet);
				}
				var oids = chatMessageInfo.EmployeeOIDs.ToOIDs();
				// Covers recipient strings that all fail to convert to OIDs; this is also reported
				// as success.
				if (oids == null || oids.Length == 0)
				{
					return JsonResult(true, JsonRequestBehavior.AllowGet);
				}

				using (var discussionManager = (IDiscussionManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("DocumentDiscussion", typeof(IDiscussionManager).FullName))
				{
					// Delivery goes through the external module. This controller only validates
					// input and does not write the discussion stream itself.
					discussionManager.SendDiscussionMessage(chatMessageInfo.DocumentOID.ToOID(), chatMessageInfo.Message, oids);
					
					return JsonResult(true, JsonRequestBehavior.AllowGet);
				}
			}
			catch (Exception ex)
			{
				return JsonError(ex, JsonRequestBehavior.AllowGet);
			}
		}
	}
}
