/*
 * Declares a top-of-form action panel, hidden from guests, for objects of the routes document
 * category, and the controller behind it that builds the panel's send-route buttons. The
 * controller rebuilds the list before load and after save. It checks the object's category against
 * a fixed series of send categories and stores the result as the "Buttons" partial property under
 * this form's unique name, where the view reads it.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Models;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Routes.Helpers;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace JalmeZo.Web.Routes.Models.Route
{
	public class RoutesButtonsActionFormInfo : IPartialActionInfo, IGuestFormInfo
	{
        /// <summary>
        /// Возвращает и устанавливает имя формы
        /// </summary>
        public static string FormUniqueName = typeof(RoutesButtonsActionFormInfo).FullName;

		/// <summary>
		/// Возвращает имя формы по которой ее можно найти в справочнике
		/// </summary>
		public string Name
		{
			get
			{
				return String.Empty;
			}
		}

		/// <summary>
		/// Возвращает описание формы
		/// </summary>
		public String Description
		{
			get { return String.Empty; }
		}

		/// <summary>
		/// Возвращает уникальное имя формы
		/// </summary>
		public String UniqueName
		{
            get { return FormUniqueName; }
		}

		/// <summary>
		/// Возвращает имя иконки формы. Путь указывается начиная с корня системы
		/// </summary>
		public String Icon
		{
			get { return String.Empty; }
		}

		/// <summary>
		/// Возвращает индекс позиции
		/// </summary>
		public int PositionIndex
		{
			get { return 2; }
		}

		/// <summary>
		/// Возвращает категории для которых применяется правило
		/// </summary>
		public String[] CategoryNames
		{
			get { return new[] { "JalmeZo.Business logic.Routes.Document" }; }
		}

		/// <summary>
		/// Возвращает контроллер, который отвечает за объектную модель формы
		/// </summary>
		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
		{
			var controller = new RoutesButtonsPartialViewObjectController(this, applicationController, objectModel);
			return controller;
		}

		/// <summary>
		/// Возвращает урл представления
		/// </summary>
		public string URL
		{
            get { return @"~/Views/Route/_RoutesButtons.cshtml"; }
		}

		/// <summary>
		/// Возвращает позицию на форме
		/// </summary>
		public PositionEnum Position
		{
			get
			{
				return PositionEnum.Top;
			}
		}

		/// <summary>
		/// Получает признак, что для гостя форма скрыта
		/// </summary>
		public bool HideForGuest
		{
			get
			{
				// Always true, so this form reports itself as hidden for guests.
				return true;
			}
		}
	}

    /// <summary>
    /// Контроллер для редактирования кнопок
    /// </summary>
	public class RoutesButtonsPartialViewObjectController : BasePartialViewObjectController
	{
		///<summary>Конструктор. Контроллер представления части формы</summary>
		///<param name="formInfo">Информация о форме</param>
		///<param name="ApplicationController">Контроллер приложения (корневой контроллер)</param>
		///<param name="partialFormModel">Модель части формы</param>
		public RoutesButtonsPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
			: base(formInfo, ApplicationController, partialFormModel)
		{ }

		/// <summary>
		/// Fills the button list before the base load, so the property is already set when loading
		/// proceeds.
		/// </summary>
		public override void BeforeLoad()
		{
			_FillButtonsList();
			base.BeforeLoad();
		}

		/// <summary>
		/// Rebuilds after the base save so the buttons match the object as it stands once saved.
		/// </summary>
		public override void AfterSave()
		{
			base.AfterSave();
			_FillButtonsList();
		}


		/// <summary>
		/// Returns without touching the Buttons property when there is no object, or when its
		/// category neither is nor derives from the routes document category; a previously stored
		/// list then stays in place.
		/// </summary>
		private void _FillButtonsList()
		{
			IObjectHolder objectHolder = _PartialFormModel.ObjectHolder;
			if (objectHolder == null)
			{
				return;
			}
            ICategoryDescriptionHolder CategoryDescription = objectHolder.Category;
			List<SendRouteButtons> buttonsList = new List<SendRouteButtons>();
            if (CategoryDescription == null || !CategoryDescription.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Category.OID))
			{
				return;
			}
			// Call order fixes button order; each call adds a button only if the category is or
			// inherits from that send category.
			_GetRouteButtons(CategoryDescription, "JalmeZo.EDMS.Execution.Examination", buttonsList);
			_GetRouteButtons(CategoryDescription, "JalmeZo.EDMS.Execution.Execution auto close", buttonsList);
			_GetRouteButtons(CategoryDescription, "JalmeZo.EDMS.Execution.Execution hand closing", buttonsList);
			_GetRouteButtons(CategoryDescription, "JalmeZo.EDMS.Document which can be send for approval", buttonsList);
			_GetRouteButtons(CategoryDescription, "JalmeZo.EDMS.Document which can be send for sign", buttonsList);
			// The resolution button takes its title from resources instead of from the route point
			// category's display name.
			_GetRouteButtons(CategoryDescription, Resources.ToResolution, "JalmeZo.EDMS.Object with resolutions", buttonsList);
			_GetRouteButtons(CategoryDescription, "JalmeZo.EDMS.Document which can be send for registration", buttonsList);
			// Appended unconditionally as the last button, with OID.Unspecified in place of a
			// route point category and with the examination image.
			buttonsList.Add(new SendRouteButtons(Resources.SendToTemplateRoute, Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified, RouteAndRoutePointHelper.GetImagePathForRoutePoint("JalmeZo.EDMS.Execution.Examination")));
			_PartialFormModel.SetPartialPropertyValue(RoutesButtonsActionFormInfo.FormUniqueName, "Buttons", buttonsList);
		}

        /// <summary>
        /// Looks up the description of the first route point category mapped to the send category
        /// and uses its display name as the button title. This lookup runs before the inheritance
        /// check in the other overload. The cast requires the category holder to also implement
        /// ISessionHolder, otherwise an InvalidCastException is thrown.
        /// </summary>
        private void _GetRouteButtons(ICategoryDescriptionHolder category, String documentRouteCategory, List<SendRouteButtons> buttonsList)
        {
            CategoryDescription DocumentRoutePointCategory = ((ISessionHolder)category).Session.CategoriesManager.GetCategoriesDescription(RouteAndRoutePointHelper.GetRoutePointsFromDocumentSendCategory(documentRouteCategory))[0];
            _GetRouteButtons(category, DocumentRoutePointCategory.DisplayName, documentRouteCategory, buttonsList);
        }

        /// <summary>
        /// Adds nothing unless the category is or inherits from the send category; otherwise the
        /// button gets the title, the first mapped route point category OID and that category's
        /// image path.
        /// </summary>
        private void _GetRouteButtons(ICategoryDescriptionHolder category, String title, String documentRouteCategory, List<SendRouteButtons> buttonsList)
        {
            if (!category.IsOrInheritedFrom(documentRouteCategory))
            {
                return;
            }
            buttonsList.Add(new SendRouteButtons(title, RouteAndRoutePointHelper.GetRoutePointsFromDocumentSendCategory(documentRouteCategory)[0], RouteAndRoutePointHelper.GetImagePathForRoutePoint(documentRouteCategory)));
        }
	}
}
