/*
 * Holds the data shapes and server-side helpers behind the document discussion card.
 * ChatRequestInfo and ChatMessageInfo are bound from client requests, and ChatData and
 * ChatDataItem go back as JSON. Message times travel between them as Windows file-time numbers in
 * strings. The card info registers the card for discussion documents and creates the object
 * controller that decides whether it starts hidden. The view helper opens the document through the
 * session to supply the view's element IDs, captions, employee picker settings, chat grid layout
 * and recipient menu.
 */
#region

using System;
using System.Web;
using DS;
using Dravodor.JalmeZo.DocumentDiscussion.Plugin.Data;
using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion;
using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.DocumentDiscussion.Views.DocumentDiscussion;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.ObjectContainer.Models;
using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
using JalmeZo.Web.SimpleControls.Model;
using StringExtender = JalmeZo.Web.Extenders.StringExtender;
using ViewsResource = JalmeZo.Web.DocumentDiscussion.Views.DocumentDiscussion.Resource;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.DocumentDiscussion.Controllers;
using JalmeZo.Web.Models;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Objects = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;
using Restriction = Dravodor.JalmeZo.ObjectModel.Data.Restriction;

#endregion

namespace JalmeZo.Web.DocumentDiscussion.Models.DocumentDiscussion
{
	/// <summary>
	/// Chat poll response. When the document's last message time is not later than the requested
	/// time, only LastMessageDateTime is set, echoing the request, and Items stays null. Otherwise
	/// Items holds every newer row, possibly none. LastMessageDateTime is then the file time of the
	/// last row read, or an empty string when no row was read and the request had no time.
	/// </summary>
	public class ChatData
	{
		/// <summary>
		/// Время последнего сообщения (ticks in string)
		/// </summary>
		public string LastMessageDateTime { get; set; }
		/// <summary>
		/// Элементы обсуждения после запрошенной даты
		/// Если нет элементов, ошибок не произошло, значит обсуждений пока что нет
		/// </summary>
		public ChatDataItem[] Items { get; set; }
	}

	/// <summary>
	/// Часть сообщения
	/// </summary>
	public class ChatDataItem
	{
		/// <summary>
		/// От кого
		/// </summary>
		public string f { get; set; }
		/// <summary>
		/// Кому
		/// </summary>
		public string t { get; set; }
		/// <summary>
		/// Дата
		/// </summary>
		public string d { get; set; }
		/// <summary>
		/// Сообщение
		/// </summary>
		public string c { get; set; }
	}

	/// <summary>
	/// SendDiscussionMessage reports success without sending when EmployeeOIDs is null or empty,
	/// when converting them yields no OIDs, or when Message is empty or whitespace.
	/// </summary>
	public class ChatMessageInfo
	{
		/// <summary>
		/// OID документа
		/// </summary>
		public string DocumentOID { get; set; }
		/// <summary>
		/// OID сотрудников которым отправить сообщения
		/// </summary>
		public string[] EmployeeOIDs { get; set; }
		/// <summary>
		/// Сообщение
		/// </summary>
		public string Message { get; set; }

	}

	/// <summary>
	/// Информация по запросу для обсуждений чата
	/// </summary>
	public class ChatRequestInfo
	{
		/// <summary>
		/// OID документа
		/// </summary>
		public string DocumentOID { get; set; }
		/// <summary>
		/// Время последнего сообщения (ticks in string)
		/// Null, если отсутствует работа по времени
		/// </summary>
		public string LastMessageDateTime { get; set; }
		/// <summary>
		/// Время последнего сообщения (ticks in DateTime)
		/// DateTime.MinValue, если время не задано
		/// </summary>
		public DateTime LastMessageDateTimeInDateTime
		{
			get
			{
				// No time means the client has nothing yet, and MinValue makes the controller's
				// requestedTime < destinationTime test accept every stored row.
				if (string.IsNullOrWhiteSpace(LastMessageDateTime))
				{
					return DateTime.MinValue;
				}
				long marshDate;
				// TryParse leaves marshDate at 0 on bad input, so "abc" becomes FromFileTime(0),
				// the file-time epoch in local time. A parsed negative number makes FromFileTime
				// throw.
				long.TryParse(LastMessageDateTime, out marshDate);
				return DateTime.FromFileTime(marshDate);
			}
		}
	}

	/// <summary>
	/// Контроллер формы обсуждения документа
	/// </summary>
	public class DocumentDiscussionPartialObjectController : BaseControllerFormObjectController
	{
		/// <summary>
		/// Конструктор контроллера
		/// </summary>
		/// <param name="formInfo">Информация о форме, реализуемой контроллером</param>
		/// <param name="partialFormModel">Модель поготовленных данных для формы</param>
		public DocumentDiscussionPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
			: base(formInfo, ApplicationController, partialFormModel) { }

		/// <inheritdoc />
		protected override bool HideInLoad
		{
			get
			{
				//Быстрая проверка
				//ObjectHolder не проинициализирован, скорее всего его просто не должно быть в карточке
				//или
				//Неправильный объект подгружен в карточку
				if (_PartialFormModel.ObjectHolder == null || StringExtender.ToOID(_PartialFormModel.ObjectOID).IsEquals(StringExtender.ToOID(_PartialFormModel.OpeningOID)))
				{
					return true;
				}
				
				// The OpeningOID document is read here, not ObjectOID, and using disposes the
				// holder once the attribute is checked.
				using (var documentHolder = _PartialFormModel.ObjectHolder.Session.OpenObject(_PartialFormModel.OpeningOID.ToOID()))
				{
					if (!documentHolder[RoutePoint.Attributes.ActivatedContainer.Tag].Exists)
					{
						return true;
					}

					// The card is shown only when the stored value equals
					// DiscussionDocument.UniqueFormName exactly. The comparison is ordinal, so a
					// value differing only in case still hides it.
					return string.CompareOrdinal(documentHolder[RoutePoint.Attributes.ActivatedContainer.Tag].StringValue, DiscussionDocument.UniqueFormName) != 0;
				}
			}
		}
	}

	/// <summary>
	/// The _Show view creates one instance per render from its model string. IsNewDocument,
	/// EmployeeChoiceControlSettings and EmployeesMenuItems query the session again on every read.
	/// </summary>
	public class DocumentDiscussionViewHelper
	{
		public DocumentDiscussionViewHelper(IJalmeZoSession jalmeZoSession, string documentOID)
		{
			_JalmeZoSession = jalmeZoSession;
			_DocumentOID = documentOID.ToOID();
		}
		
		private readonly IJalmeZoSession _JalmeZoSession;
		private readonly OID _DocumentOID;

		/// <summary>
		/// The view reads this once and uses it both as the send table's id and as SendControlID
		/// for the chat script.
		/// </summary>
		public string SendControlID { get { return "SendControl_" + HashCodeHelper.GetStringHashCode(_DocumentOID.ToStringRepresentation()); } }

		public bool IsNewDocument
		{
			get
			{
				using (var documentHolder = _JalmeZoSession.OpenObject(_DocumentOID))
				{
					var holder = documentHolder as IObjectHolderExtender;

					// A holder that does not implement IObjectHolderExtender counts as an existing
					// document, so the view shows the send controls if the license allows.
					return holder != null && !holder.AllowSavingToServer;
				}
			}
		}


		/// <summary>
		/// Appends a colon to the localized caption, so "To" becomes "To:".
		/// </summary>
		public string TitleTo { get { return string.Format("{0}:", ViewsResource.To); } }

		public SimpleControlSettings EmployeeChoiceControlSettings
		{
			get
			{
				// At least one category must match, since element 0 is read directly.
				var allCategoryHolders = _JalmeZoSession.CategoriesManager.FindCategories(new[] { "JalmeZo.Business logic.Employee dictionary" });
				var dictionarys = new ObjectReferenceEditControlSettings();
				dictionarys.ObjectOID = _DocumentOID.ToStringRepresentation();
				var categoryHolder = allCategoryHolders[0];
				var attributeHolder = categoryHolder[EmployeeDictionary.Attributes.Employees.Tag];
				// The picker uses the category contained by the Employees attribute, not the
				// dictionary category itself.
				dictionarys.CategoryOID = attributeHolder.AttributeDescription.ContainedCategoryOID.ToStringRepresentation();
				dictionarys.AttributeDescription = attributeHolder.AttributeDescription;
				dictionarys.DictionaryOID = UserDictionary.OID.ToStringRepresentation();
				
				// Choices come from the user dictionary, limited by a users-and-groups restriction
				// built for the actors dictionary and sent to the client as a JavaScript string.
				var restriction = Restriction.UsersAndGroups.GetUserGroupRestriction(Objects.ActorsDictionaryOID, _JalmeZoSession);
				dictionarys.Restriction = restriction.ToJSString();
				return dictionarys;
			}
		}

		public string Send { get { return ViewsResource.Send; } }

		public EasyContainerSettings ChatEasyContainerSettings
		{
			get
			{
				// The view passes this ID to the chat script as TableID.
				string divID = "TableChat_" + HashCodeHelper.GetStringHashCode(_DocumentOID.ToStringRepresentation());

				var easyContainerSettings = new EasyContainerSettings();
				// There are four text columns with widths summing to 900 (100+100+150+550). They
				// run From, To, SendDate, Contents, the same order as ChatDataItem's f, t, d and
				// c.
				easyContainerSettings.Columns = new[]
				{
					new EasyColumnSettings
					{
						Type = EasyColumnSettingsType.Text, 
						Width = 100, 
						Title = ViewsResource.From
					}, 
					new EasyColumnSettings
					{
						Type = EasyColumnSettingsType.Text, 
						Width = 100, 
						Title = ViewsResource.To
					}, 
					new EasyColumnSettings
					{
						Type = EasyColumnSettingsType.Text, 
						Width = 150, 
						Title = ViewsResource.SendDate
					}, 
					new EasyColumnSettings
					{
						Type = EasyColumnSettingsType.Text, 
						Width = 550, 
						Title = ViewsResource.Contents
					}, 
				};
				easyContainerSettings.MainDivID = divID;
				return easyContainerSettings;
			}
		}

		/// <summary>
		/// Список сотрудников обсуждения, как menu format пригодные данные с OID
		/// </summary>
		public ObjectDescriptor[] EmployeesMenuItems
		{
			get
			{
				using (var documentHolder = _JalmeZoSession.OpenObject(_DocumentOID))
				{
					var discussionHelper = new DocumentDiscussionHelper(documentHolder);

					var objectDescriptors = discussionHelper.EmployeesInfos;
					if (objectDescriptors == null)
					{
						// A null list becomes an empty array, so the view's Select never sees null
						// and the script gets an empty menu.
						return new ObjectDescriptor[0];
					}
					return objectDescriptors;
				}
			}
		}
	}

	/// <summary>
	/// Представление описания формы `DocumentDiscussion`
	/// </summary>
	public class DocumentDiscussionPartialControllerCardInfo : IPartialContainerInfo, JalmeZo.Web.Modules.IControllerFormInfo
	{
		/// <summary>
		/// Описание формы
		/// </summary>
		public static String FormUniqueName = typeof(DocumentDiscussionPartialControllerCardInfo).FullName;

		/// <inheritdoc />
		public string URL { get { throw new NotSupportedException(); } }
		/// <inheritdoc />
		public PositionEnum Position { get { return PositionEnum.NotSelected; } }
		/// <inheritdoc />
		public string Name { get { return Resource.DocumentDiscussionName; } }
		/// <inheritdoc />
		public string Description { get { return Resource.DocumentDiscussionName; } }
		/// <inheritdoc />
		public string UniqueName { get { return FormUniqueName; } }
		/// <inheritdoc />
		public string Icon { get { return "/Content/Temp/JalmeZo.Web.DocumentDiscussion.Content.Images.DocumentDiscussion_16x16.png"; } }
		/// <inheritdoc />
		public int PositionIndex { get { return 5; } }
		/// <inheritdoc />
		public string[] CategoryNames { get { return new[] { DiscussionDocument.Category.UniqueName }; } }
		/// <inheritdoc />
		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel) { return new DocumentDiscussionPartialObjectController(this, applicationController, partialFormModel); }
		/// <inheritdoc />
		public string ContainerTag { get { return DiscussionDocument.Attributes.Discussion.Tag.ToStringRepresentation(); } }
		/// <inheritdoc />
		public string ContainerAttributeName { get { return "Discussion"; } }
		/// <inheritdoc />
		public string ControllerName { get { return "DocumentDiscussion"; } }
		/// <inheritdoc />
		public string ActionName { get { return "ShowDocumentDiscussion"; } }
		/// <inheritdoc />
		public bool ShowInLoad { get { return true; } }
	}
}
