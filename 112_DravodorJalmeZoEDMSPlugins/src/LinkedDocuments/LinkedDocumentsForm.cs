using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.AccessDenied;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.EDMS.Plugins.LinkedDocuments
{
	/// <summary>
    /// Linked documents form.
	/// </summary>
	[Browsable(false)]
	[ToolboxItem(false)]
	public class LinkedDocumentsForm : PreviewInplaceContainerForm
    {
        /// <summary>
        /// Action name to add link to a document (work with clipboard).
        /// </summary>
        public static string ActionAddLinkName = "_ActionAddLink";
        /// <summary>
        /// Action name to insert link from clipboard (work with clipboard).
        /// </summary>
        public static string ActionInsertLinkName = "_ActionInsertLink";
        /// <summary>
        /// Action name to append cross reference in container.
        /// </summary>
        public static string ActionAppendReference2Name = "_ActionAppendReference2";

        #region windows form designer generated code

        /// <summary>
        /// Конструктор для формирования тестового компонента в конструкторе форм.
        /// </summary>
        public LinkedDocumentsForm()
		{
			InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
		#endregion

		#endregion

		#region IPluginForm2 Members

        /// <summary>
        /// Категория объектов, имена которой тегов будут передаваться в метод 
        /// FindCategories интерфейса IPM2 сервера приложений для получения категории
        /// объектов для последующего позиционирования на категорию при выборе объектов
        /// (может возращать пустой объект, если не требуется выбор объекта).
        /// </summary>
        protected override ICategoryDescriptionHolder SelectionObjectsBaseCategory
        {
            // Takes the first match, so the tag "JalmeZo.System.Object" must resolve to at least
            // one category; an empty result throws here rather than returning null.
            get
            {
                // возращаем описатель категории объектов
                return ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.Object" })[0];
            }
        }

        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                // Returns null until an object holder is set, so no attribute is reported before
                // initialisation.
                if (ObjectHolder == null)
                    return null;
                // возращаем атрибут связывающий документ с прилинкованными
                return ObjectHolder.Category[PropertyTags.CA_IncomingLetter.EDMS_FIELD_LINKED_DOCUMENTS];
            }
        }

        /// <summary>
        /// Обновить отображение кнопок действий.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            // Hidden after the base call so this is the last visibility applied;
            // _ActionAppendReference2 takes the standard action's place.
            base.UpdateActionsButtons();
            // скрываем стандартное действие добавления ссылок
            IAction action = _FindActionByName(Actions.AppendReferences);
            if (action != null)
                action.Visible = false;
        }

        /// <summary>
        /// Обновить видимость действий.
        /// </summary>
        /// <param name="containerByObjectReferences"></param>
        /// <param name="isObjectCreationInContainerAllowed"></param>
        /// <returns></returns>
        protected override void _UpdateActionsVisibility(bool containerByObjectReferences, bool isObjectCreationInContainerAllowed)
        {
            // Repeated here as well as in UpdateActionsButtons, so the standard action stays
            // hidden whichever of the two runs last.
            base._UpdateActionsVisibility(containerByObjectReferences, isObjectCreationInContainerAllowed);
            // скрываем стандартное действие добавления ссылок
            IAction action = _FindActionByName(Actions.AppendReferences);
            if (action != null)
                action.Visible = false;
        }

        /// <summary>
        /// Вызвать инициализацию формы.
        /// </summary>
        /// <param name="objectHolder"></param>
        /// <param name="objectSite"></param>
        /// <param name="creation"></param>
        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);
            Dravodor.FUIS.Action originalAction = _FindFUISActionByName(Actions.AppendReferences);
            Dravodor.FUIS.Action ourAction = _FindFUISActionByName(ActionAppendReference2Name);
            // Both actions must exist; otherwise the replacement keeps its own merge index and its
            // child keeps the empty text and null image declared in LinkedDocumentsFormInfo.
            if (ourAction != null && originalAction != null)
            {
                // Copying the merge index puts the replacement at the standard action's position
                // when menus are merged.
                ourAction.MergeIndex = originalAction.MergeIndex;
                Image originalImage = originalAction.Image;
                string text = originalAction.Text;
                // обновление дочернего действия добавления
                Dravodor.FUIS.Action addLinkAction = null;
                if (ourAction.ChildActions != null && ourAction.ChildActions.Length > 0)
                {
                    for (int i = 0; i < ourAction.ChildActions.Length; i++)
                    {
                        // Only the _ActionAddLink child gets the standard image and text; the
                        // Ctrl+V child keeps its own. The loop stops at the first match.
                        if (ourAction.ChildActions[i].Name == ActionAddLinkName)
                        {
                            addLinkAction = ourAction.ChildActions[i];
                            addLinkAction.Image = originalImage;
                            addLinkAction.Text = text;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Получить действие по имени.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindAction(name);
        }

        Dravodor.FUIS.Action _FindFUISActionByName(string name)
        {
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindFUISAction(name);
        }

        /// <summary>
        /// Выполнить действие.
        /// </summary>
        /// <param name="actionUniqueName"></param>
        public override void ActionPerform(string actionUniqueName)
        {
            // The base handler runs first for every action name; the names below are handled only
            // after it.
            base.ActionPerform(actionUniqueName);

            // добавить ссылку на документ (работа с буфером обмена)
            if (actionUniqueName == ActionAddLinkName)
            {
                _ActionAddLink_Perform();
                return;
            }

            // вставить ссылку из буфера обмена
            if (actionUniqueName == ActionInsertLinkName)
            {
                _ActionInsertLink_Perform();
                return;
            }

            // действие "_ActionAppendReference2"
            if (actionUniqueName == ActionAppendReference2Name)
            {
                _ActionAppendReference2_Perform();
                return;
            }
        }

        /// <summary>
        /// Вызвать действие вставки ссылки.
        /// </summary>
        private void _ActionInsertLink_Perform()
        {
            DS.OID linkedDocumentOID = OID.Unspecified;
            // чтение буфера обмена
            string txt = Clipboard.GetText();
            // A 40-character text is parsed as an OID string. Any other length, including a
            // clipboard without text, must parse as an integer id, or the action ends silently.
            if (txt.Length != 40)
            {
                int id;
                if (int.TryParse(txt, out id))
                {
                    try
                    {
                        // A failed lookup is swallowed and leaves the OID unspecified, so the
                        // check below ends the action without a message.
                        linkedDocumentOID = ObjectHolder.Session.ObjectDataManager.GetOIDById(id);
                    }
                    catch {}
                }
                else
                    return;
            }
            else
            {         
                // проверка формата строки из буфера обмена 
                try
                {
                    linkedDocumentOID = OID.FromString(txt);
                }
                catch
                {
                    // A 40-character text that is not an OID ends the action silently.
                    return;
                }
            }

            // если идентификатор не правильный - выходим
            if (DS.OIDExtensions.IsEmptyOrUnspecified(linkedDocumentOID))
                return;

            // проверка существования объекта в базе данных
            if (!ObjectHolder.Session.ObjectDataManager.GetExistance(linkedDocumentOID))
            {
                MessageBox.Show(this, Resource.ObjectNotExistsError, AppendObjectsMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // проверка, чтобы не пытались добавить  ссылку на сам документ
            if (DS.OIDExtensions.IsEquals(ObjectHolder.Id, linkedDocumentOID))
            {
                MessageBox.Show(this, Resource.InsertError, AppendObjectsMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // проверка, является ли рееестрируемый объект документом
            if (!ObjectHolder.Session.CategoriesManager.IsObjectBelongToCategory(linkedDocumentOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Category.OID))
            {
                // Runs after the existence and self checks, so the display name is taken only for
                // an existing object other than the current one.
                MessageBox.Show(this, string.Format(Resource.IsNotDocumentError, ObjectHolder.Session.GetObjectDisplayName(linkedDocumentOID)), this.AppendObjectsMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // добавляем ссылку
            if(DoAppendObjectsReferences(new DS.OID[] { linkedDocumentOID }))
                _MakeBackLinkToDocument(new DS.OID[] { linkedDocumentOID });
        }

        /// <summary>
        /// Вызвать действие добавить ссылку.
        /// </summary>
        private void _ActionAddLink_Perform()
        {
            AppendObjectsReferences();
        }

        #endregion

		#region Methods

        /// <summary>
        /// Вызвать действие на добавлении ссылок в контейнере.
        /// </summary>
        private void _ActionAppendReference2_Perform()
        {
            try
            {
                // попробуем сохранить объект
                if (ObjectSite != null)
                {
                    // The object is saved before documents are chosen. Only a connection error
                    // stops the action; any other status carries on.
                    ActionStatus actionStatus = ObjectSite.SaveObject();
                    if (actionStatus == ActionStatus.Failed)
                        return;
                    Trace.WriteLine("LinkedDocumentsForm._ActionAppendReference2_Perform - ObjectSite.SaveObject done " + DS.OIDExtensions.ToStringRepresentation(ObjectHolder.Id) + " (" + ObjectHolder.Category.Name + ")");
                }

                // выбор документа
                DS.OID[] linkedDocumentsOIDs = DoChooseObjectsForContainer();
                // Null means nothing was chosen, so no links are added.
                if (linkedDocumentsOIDs == null)
                    return;
                
                // добавляем ссылку
                if(DoAppendObjectsReferences(linkedDocumentsOIDs))
                    _MakeBackLinkToDocument(linkedDocumentsOIDs);
            }
            catch (Exception ex)
            {
                // Any exception from saving, choosing or linking is shown in one error dialog
                // instead of leaving the handler.
                ExceptionForm.ShowException(Resource.MessageText, ex.ToString(), Resource.CaptionText);
            }
        }

        /// <summary>
        /// Adds the current document to the linked-documents attribute of each given document,
        /// making the reverse link. Both callers run it only after DoAppendObjectsReferences
        /// returns true.
        /// </summary>
        private void _MakeBackLinkToDocument(DS.OID[] linkedDocumentsOIDs)
        {
            for (int i = 0; i < linkedDocumentsOIDs.Length; i++)
            { 
                // Each document has its own try, so an access refusal or error on one shows its
                // own dialog and the loop goes on with the rest.
                try
                {
                    ObjectHolder.Session.ObjectDataManager.AddChild(
                        linkedDocumentsOIDs[i],
                        PropertyTags.CA_IncomingLetter.EDMS_FIELD_LINKED_DOCUMENTS,
                        ObjectHolder.Id);
                }
                catch (AccessDenied ex)
                {
                    AccessDeniedForm.ShowForm(ObjectHolder.Session, ex);
                }
                catch (Exception ex)
                {
                    ExceptionForm.ShowException(ExceptionHelper.GetExceptionMessage(ex, ObjectHolder.Session), ex.ToString(), Resource.CaptionText);
                }
            }
        }

		#endregion
	}
}
