using DS;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;


namespace JalmeZo.Web.Routes.Models.Route
{
	/// <summary>
	/// Partial form shown at the top of objects in the route category; it also supplies the toolbar
	/// view and replaces the object properties form named in OverridenFromsUniqueNames.
	/// </summary>
	public class RouteControlPartialFormInfo: IPartialFormInfo, IFormInfoOverride, JalmeZo.Web.Modules.ToolBar.IToolBarInfo
	{
        /// <summary>
        /// Возвращает и устанавливает имя формы
        /// </summary>
        public static string FormUniqueName =typeof(RouteControlPartialFormInfo).FullName;
        
        /// <summary>
        /// Keys under which route form values are stored in the partial form model; the view,
        /// toolbar and controller must all use the same strings.
        /// </summary>
        public static string RouteDataPropertyName = "RouteData";
        public static string StartRoutePropertyName = "StartRoute";
        public static string ShowRouteForAllUsersPropertyName = "ShowRouteForAllUsers";
        public static string ShowRouteForAllUsersReadonlyPropertyName = "ShowRouteForAllUsersReadonly";
        public static string NeedReloadRoutesGridPropertyName = "NeedReloadRoutesGrid";

        /// <summary>
        /// Keys for the notification flags that control notifying on close by agreement, by
        /// disagreement and on state save.
        /// </summary>
        public static string NeedNotifyOnCloseByAgreeName = "NeedNotifyOnCloseByAgree";
        public static string NeedNotifyOnCloseByNotAgreeName = "NeedNotifyOnCloseByNotAgree";
        public static string NeedNotifyStateSaveName = "NeedNotifyStateSave";

        public static string IsNotificationsEnabledName = "IsNotificationsEnabled";
        public static string NotifyOnRouteFinishName = "NotifyOnRouteFinish";
        public static string DoNotCloseRouteByResultApprovalName = "DoNotCloseRouteByResultApproval";
        public static string IsDoNotCloseRouteByResultButtonVisibleName = "IsDoNotCloseRouteByResultButtonVisible";

        /// <summary>
        /// Key for the list of attributes the route form must not let the user change.
        /// </summary>
        public static string AttributesForbiddenForModificationName = "AttributesForbiddenForModification";

        /// <summary>
        /// Key for the switch that turns the notification feature off for the form.
        /// </summary>
        public static string DisableNotificationsFeature = "DisableNotificationsFeature";

		/// <summary>
		/// Возвращает урл представления 
		/// </summary>
		public string URL
		{
			get { return @"~/Views/Route/_RouteControl.cshtml"; }
		}

		/// <summary>
		/// Возвращает позицию на форме
		/// </summary>
		public JalmeZo.Web.Modules.Forms.PositionEnum Position
		{
			get
			{
				return JalmeZo.Web.Modules.Forms.PositionEnum.Top;
			}
		}

		/// <summary>
		/// Возвращает индекс позиции 
		/// </summary>
		public int PositionIndex 
		{ 
			get
			{
				// Orders this form among other top partial forms; lower indexes come first.
				return 1;
			}
		}

		/// <summary>
		/// Возвращает название формы по которой ее можно найти в справочнике 
		/// </summary>
		public string Name
		{
			get { return ""; }
		}

		/// <summary>
		/// Возвращает описание формы 
		/// </summary>
		public string Description
		{
			get { return ""; }
		}

		/// <summary>
		/// Возвращает уникальное имя формы 
		/// </summary>
		public string UniqueName
		{
            get { return FormUniqueName; }
		}

        /// <summary>
        /// Возвращает имя иконки формы. Путь указывается начиная с корня системы
        /// </summary>
        public string Icon
        {
            get
            {
                return "/Content/Temp/JalmeZo.Web.DocumentCard.Content.Images.Dictionary_Document_16.png";
            }
        }

		/// <summary>
		/// Возвращает категории для которых применяется правило 
		/// </summary>
		public string[] CategoryNames
		{
			// The form is attached only to objects whose category is or inherits this route
			// category.
			get { return new string[] {"JalmeZo.Business logic.Routes.Route"}; }
		}

		/// <summary>
		/// Возвращает контроллер, который отвечает за объектную модель формы 
		/// </summary>
		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
		{
            // The controller gets this instance so it can read the form's unique name and the
            // property keys above.
            var controller = new RouteControlPartialObjectController(this, applicationController, partialFormModel);
			return controller;
		}

        /// <summary>
        /// Возвращает массив уникальных имен, форм которые переопределяет данная форма 
        /// </summary>
		public string[] OverridenFromsUniqueNames 
		{
			get
			{
				// Replacing this properties form keeps the generic properties panel from showing
				// beside the route control on route objects.
				return new string[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" };
			}
		}

		public string ToolBarUrl
		{
			get
			{
				return @"~/Views/Route/_RouteToolBar.cshtml";
			}
		}
	}
}
