/*
 * Connects the routes feature to the host module system by overriding the registration hooks of
 * Modules.BaseModule, each of which receives a list owned by the caller. RegisterFormInfos appends
 * the form-info types for route points, card panels and preview-bar actions.
 * RegisterAdditionalContent, RegisterStyle and RegisterScript append dotted names of images, style
 * sheets and scripts. InitializeModule registers a notify object type. Every override appends its
 * own entries first and then passes the same list to the base implementation, so this module's
 * entries come before anything the base adds.
 */
using JalmeZo.Web.Routes.Models.Approval;
using JalmeZo.Web.Routes.Models.CopyReference;
using JalmeZo.Web.Routes.Models.Execution;
using JalmeZo.Web.Routes.Models.RoutePoint.Collaborators;
using JalmeZo.Web.Routes.Models.Route;
using JalmeZo.Web.Routes.Models.Route.NotifyObject;
using JalmeZo.Web.Routes.Models.Script;
using JalmeZo.Web.Routes.Models.Publication;
using JalmeZo.Web.Routes.Models.Registration;
using JalmeZo.Web.Routes.Models.Resolution;
using JalmeZo.Web.Routes.Models.Signature;
using System;
using System.Collections.Generic;
using JalmeZo.Web.Notify.Models.NotifyObject;

namespace JalmeZo.Web.Routes
{

	/// <summary>
	/// Модуль расширения Маршруты.
	/// </summary>
	public class RoutesModule : Modules.BaseModule
    {
        
		/// <summary>
		/// Название модуля.
		/// </summary>
		public override string Title => "RoutesModule";

		/// <summary>
		/// Версия модуля.
		/// </summary>
		public override Version Version => new Version(1, 0, 0, 0);

		/// <summary>
		/// Регистрация DocumentCard модулей в документе.
		/// </summary>
		/// <param name="registeredFormInfos">Список структур с информацией о моделе формы.</param>
		public override void RegisterFormInfos(IList<Type> registeredFormInfos)
		{
			// Информация о настройках согласующей точки.
			registeredFormInfos.Add(typeof(ApprovalRoutePointPartialFormInfo));
			// Информация о настройках исполняющей точки.
			registeredFormInfos.Add(typeof(ExecutionRoutePointPartialFormInfo));
			// Информация о настройках отображения точек маршрута в контексте документа
			registeredFormInfos.Add(typeof(RoutesPartialControllerCardInfo));
			// Сквозное поле маршрутов
			registeredFormInfos.Add(typeof(RoutesHiddenPartialFormInfo));
			// Информация о настройках кнопки действия в маршруте.
			registeredFormInfos.Add(typeof(RoutesButtonsActionFormInfo));
			// Информация о настройках подписывающей точки.
			registeredFormInfos.Add(typeof(SignatureRoutePointPartialFormInfo));
			// Информация о настройках точек с соавторами.
			registeredFormInfos.Add(typeof(CollaboratorsPartialContainerInfo));
			// Информация о настройках регистрирующей точки
			registeredFormInfos.Add(typeof(RegistrationRoutePointPartialFormInfo));
			// Информация об управляющей контроле PartialFormModel.
			registeredFormInfos.Add(typeof(RouteControlPartialFormInfo));
			// Сводная точка результата согласования
			registeredFormInfos.Add(typeof(ResultOfApprovalPartialFormInfo));
			// Панель действий для документов в маршруте.
			registeredFormInfos.Add(typeof(RoutePreviewBarActionFormInfo));
			// Информация о резолюциях для карточки.
			registeredFormInfos.Add(typeof(ResolutionRoutePointPartialFormInfo));
			// Script route point form info; it is registered alongside the other point kinds so
			// that the document card can build script points, whose show view renders state,
			// script and result rows.
			registeredFormInfos.Add(typeof(ScriptRoutePointPartialFormInfo));
			// Resolution preview-bar actions are registered separately from the resolution point
			// info above, so the preview bar and the card point can appear independently.
			registeredFormInfos.Add(typeof(ResolutionPreviewBarActionFormInfo));
			// Панель настроек для маршрутов
			registeredFormInfos.Add(typeof(RoutesSettingsFormInfo));
			// Точка публикации
			registeredFormInfos.Add(typeof(PublicationRoutePointPartialFormInfo));
			// точка копии-ссылки
			registeredFormInfos.Add(typeof(CopyReferenceRoutePointPartialFormInfo));
			
			// The base call comes last, so the list already holds this module's types when the
			// base class sees it.
			base.RegisterFormInfos(registeredFormInfos);
		}
		/// <summary>
		/// Регистрация доп. Контента модуля 
		/// </summary>
		public override void RegisterAdditionalContent(IList<string> contentLists)
		{
			// Each name is a dotted path under Content.Images, following the folder-as-segment
			// pattern that the RegisterStyle and RegisterScript docs describe for the Content and
			// Scripts folders; a renamed or moved image must be changed here too.
			_AddToList(contentLists, "Content.Images.Closed.png");
			_AddToList(contentLists, "Content.Images.Executed.png");
			_AddToList(contentLists, "Content.Images.Executing.png");
			_AddToList(contentLists, "Content.Images.Minus.png");
			_AddToList(contentLists, "Content.Images.NotDelivered.png");
			_AddToList(contentLists, "Content.Images.NotExamined.png");
			_AddToList(contentLists, "Content.Images.NotExaminedAndTimedOut.png");
			_AddToList(contentLists, "Content.Images.Plus.png");
			_AddToList(contentLists, "Content.Images.RouteStart.png");
			_AddToList(contentLists, "Content.Images.RemovePoint.png");
			_AddToList(contentLists, "Content.Images.TimedOut.png");
			_AddToList(contentLists, "Content.Images.Unknown.png");
			// The 16x16 task and document icons registered from here on are images for route and
			// document actions rather than point states.
			_AddToList(contentLists, "Content.Images.AcceptTask_16x16.png");
			_AddToList(contentLists, "Content.Images.document_Agree_16x16.png");
			_AddToList(contentLists, "Content.Images.document_NotAgree_16x16.png");
			_AddToList(contentLists, "Content.Images.document_ToExecution_16x16.png");
			_AddToList(contentLists, "Content.Images.CloseTask.png");
			_AddToList(contentLists, "Content.Images.document_out.png");
			_AddToList(contentLists, "Content.Images.DeleteGray.png");
			_AddToList(contentLists, "Content.Images.route_Delete_16.png");
			// Копирование маршрута
			_AddToList(contentLists, "Content.Images.routeSave_16.png");
            _AddToList(contentLists, "Content.Images.button_SendRouteResolution.png");
			// Маршруты кнопки действий в панели предпросмотра.
			_AddToList(contentLists, "Content.Images.button_SendDocumentOnApproval.png");
			_AddToList(contentLists, "Content.Images.button_SendDocumentOnRegistration.png");
			_AddToList(contentLists, "Content.Images.button_SendDocumentOnSign.png");
            _AddToList(contentLists, "Content.Images.button_SendWithTask_16.png");
            _AddToList(contentLists, "Content.Images.SignatureDocument_16x16.png");
            _AddToList(contentLists, "Content.Images.Go_Route_On_Template.png");
            _AddToList(contentLists, "Content.Images.Route_Stop.png");
			// The collaborator and user images below serve points with co-authors, whose form
			// info, CollaboratorsPartialContainerInfo, is registered in RegisterFormInfos.
			_AddToList(contentLists, "Content.Images.Collaborators_add_16.png");
			_AddToList(contentLists, "Content.Images.users_16.png");
			_AddToList(contentLists, "Content.Images.users_delete_16.png");
			_AddToList(contentLists, "Content.Images.users_into_16.png");
			_AddToList(contentLists, "Content.Images.RightArrowHS.png");
			_AddToList(contentLists, "Content.Images.start.png");
			_AddToList(contentLists, "Content.Images.finish.png");
			_AddToList(contentLists, "Content.Images.add.png");
			_AddToList(contentLists, "Content.Images.arrow_left_green.png");
			_AddToList(contentLists, "Content.Images.arrow_right_green.png");
			_AddToList(contentLists, "Content.Images.delete.png");
			_AddToList(contentLists, "Content.Images.eye.png");
			_AddToList(contentLists, "Content.Images.eye_gray.png");
			_AddToList(contentLists, "Content.Images.eye_off.png");
			_AddToList(contentLists, "Content.Images.eye_off_gray.png");
			_AddToList(contentLists, "Content.Images.users_checks.png");
			_AddToList(contentLists, "Content.Images.alarmclock_green.png");
			_AddToList(contentLists, "Content.Images.alarmclock_red.png");
			_AddToList(contentLists, "Content.Images.Notification32х32.png");
			_AddToList(contentLists, "Content.Images.Notification32х32_black.png");
			_AddToList(contentLists, "Content.Images.question_16x16.png");
			_AddToList(contentLists, "Content.Images.stop_16x16.png");
			_AddToList(contentLists, "Content.Images.information.png");
			// StepAND and StepOR sit beside the ActionAndDescription and ActionOrDescription
			// strings in the Route resources and presumably mark the two kinds of step joins.
			_AddToList(contentLists, "Content.Images.StepAND.png");
			_AddToList(contentLists, "Content.Images.StepOR.png");
			_AddToList(contentLists, "Content.Images.user1_into_16x16.png");
			_AddToList(contentLists, "Content.Images.lock_16x16.png");
			_AddToList(contentLists, "Content.Images.information_16x16.png");
			_AddToList(contentLists, "Content.Images.document_Edit_16x16.png");
			_AddToList(contentLists, "Content.Images.businessman_add.png");
			_AddToList(contentLists, "Content.Images.businessman_delete.png");
			_AddToList(contentLists, "Content.Images.Resolution_16.png");
			_AddToList(contentLists, "Content.Images.route_cancel.png");
			_AddToList(contentLists, "Content.Images.find1.png");
			_AddToList(contentLists, "Content.Images.yast_route.png");

			// The base call comes after all the adds, keeping the same append-then-delegate order
			// as the other hooks.
			base.RegisterAdditionalContent(contentLists);
		}
        /// <summary>
        /// Регистрация стилей или таблиц стилей.
        /// </summary>
        /// <param name="styleLists">Набор имен всех файлов. Все файлы должны быть в проекте в папке "Content"</param>
        public override void RegisterStyle(IList<string> styleLists)
        {
            // Two style sheets are registered, one for routes in general and one for the routes
            // manager, each under the Content.css folder path.
            _AddToList(styleLists, "Content.css.Routes.css");
            _AddToList(styleLists, "Content.css.RoutesManager.css");
            base.RegisterStyle(styleLists);
        }
        /// <summary>
        /// Регистрация скриптов или таблиц скриптов.
        /// </summary>
        /// <param name="scriptLists">Набор имен всех файлов. Все файлы должны быть в проекте в папке "Scripts"</param>
        public override void RegisterScript(IList<string> scriptLists)
        {
            // The script names follow the Scripts folder layout described in the doc comment
            // above; a script that is renamed or added in the project must be listed here.
            _AddToList(scriptLists, "Scripts.Routes.js");
            _AddToList(scriptLists, "Scripts.SendRoutesWizzard.js");
            // Localization.js is registered alongside the route scripts and is presumably where
            // their client-side strings come from.
            _AddToList(scriptLists, "Scripts.Localization.js");
            _AddToList(scriptLists, "Scripts.RoutesManager.js");
            _AddToList(scriptLists, "Scripts.AddRoutePointWizzard.js");
            _AddToList(scriptLists, "Scripts.RouteNotify.js");
            // This subscriber script is listed on its own, separate from Routes.js, and it must
            // stay registered together with the route scripts.
            _AddToList(scriptLists, "Scripts.DoNotCloseRouteByResultButtonSubscriber.js");
            _AddToList(scriptLists, "Scripts.RoutePointLock.js");
            _AddToList(scriptLists, "Scripts.RoutesContainer.js");
            _AddToList(scriptLists, "Scripts.notify-item-routes-container.js");
            _AddToList(scriptLists, "Scripts.RoutesContainerManager.js");
            base.RegisterScript(scriptLists);
        }

        /// <summary>
        /// Module start-up hook; it runs the route-specific registration before delegating to the
        /// base initialisation.
        /// </summary>
        public override void InitializeModule()
        {
            // Registers DocumentRoutesNotifyObject with NotifyObjectBuilder under its own Name as
            // the key, passing false as the third argument, so that notifications with that name
            // can be mapped to this type.
            NotifyObjectBuilder.AddNotiyfObjectType(DocumentRoutesNotifyObject.Name,
                typeof(DocumentRoutesNotifyObject),
                false);

            // The base InitializeModule runs after the notify type is added, so the type is
            // already registered by the time base start-up code runs.
            base.InitializeModule();
        }
	}
}
