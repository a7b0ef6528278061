/*
 * Holds a folder version of the document card and a helper used by the show-parents and delete
 * commands. The folder card keeps all document-card behaviour and changes only its icon and names.
 * The helper runs modal dialogs. One lists the parents of an object. The other confirms deletion
 * of the objects the server returns for that object, and after a confirmed deletion the hosting
 * window is closed with changes forgotten.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Plugins.Forms;
    using Plugins.Commands;

    using ApplicationServer;
    using Data;
    using FUIS.ControlsGrid;

    //****************************************************
    /// <summary>
    /// окно-карточка для папок
    /// </summary>
    public class FolderCardInplaceForm : DocumentCardInplaceForm
    {
        public static string FormName
        {
            get { return Resources.FolderCardFormName; }
        }

        public override Icon FormIcon
        {
            get { return Resources.icon_folder_props; }
            set { base.FormIcon = value; }
        }

        public FolderCardInplaceForm()
            : base()
        {
        }

        /// <summary>
        /// The unique form name is the full type name of this class.
        /// </summary>
        public static string UniqName = typeof(FolderCardInplaceForm).ToString();
    }

    //****************************************************
    /// <summary>
    /// помощник для работы с командами Удалить/Показать :)
    /// </summary>
    public class ShowParentsAndDeleteHelper
    {
        public ShowParentsAndDeleteHelper()
        {
        }
        /// <summary>
        /// The value is passed to the parents dialog's ShowAddRemoveButtons. The parameterless
        /// constructor leaves it false.
        /// </summary>
        public ShowParentsAndDeleteHelper(bool showAddRemoveButtons)
        {
            this._ShowAddRemoveButtons = showAddRemoveButtons;
        }
        private bool _ShowAddRemoveButtons;

        /// <summary>
        /// Shows the parents dialog modally, centered on its parent, and disposes it after it
        /// closes.
        /// </summary>
        public void ShowAllParents(IJalmeZoSession session, 
            DS.OID id, 
            IFormManager formManager)
        {
            using (AllParentsDocumentForm dlg = new AllParentsDocumentForm(session, id, formManager))
            {
                dlg.Icon = Resources.icon_find;
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.ShowAddRemoveButtons(_ShowAddRemoveButtons);
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Errors are shown in dialogs instead of being thrown. A CORBA BAD_OPERATION is reported
        /// as a server that lacks the method. An access denial shows the access form over win. Any
        /// other error shows a general error dialog.
        /// </summary>
        public void DeleteDocument(IJalmeZoSession session,
            DS.OID id,
            IViewSite viewSite,
            IObjectSite objectSite,
            IWin32Window win)
        {
            // Only a Failed save stops the delete; any other status goes on. A null objectSite
            // skips saving altogether.
            try
            {
                // если не удалось сохранить свойства, то выходим
                if (objectSite != null && objectSite.SaveObject() == ActionStatus.Failed)
                    return;

                // получим все дочерние документы для удаления
                DS.OID[] childForDeleteDocumentID =
                    session.BusinessLogicManager.GetChildObjectsForDeleteObjects(
                    new DS.OID[] { id });

                // если документов для удаления не существует
                if (childForDeleteDocumentID == null ||
                    childForDeleteDocumentID.Length == 0)
                    return;
                // The confirmation dialog lists exactly the ids that are then deleted. The window
                // is closed only after a confirmed delete.
                using (DeleteDocumentForm form = new DeleteDocumentForm(
                    session, childForDeleteDocumentID))
                {
                    // если подтерждения на удаление нет, то выходим
                    if (form.ShowDialog() != DialogResult.OK)
                        return;

                    // если согласен, то удаляем
                    session.ObjectDataManager.DeleteObjects(childForDeleteDocumentID);
                    CloseWindow(viewSite);
                }
            }
            catch (omg.org.CORBA.BAD_OPERATION)
            {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(
                    Resources.ServerNotSupportMethodText,
                    Resources.ServerNotSupportMethodText,
                    Resources.DeletingDocumentsText);
            }
            catch (ApplicationServer.AccessControl.AccessDenied exc)
            {
                AccessControl.AccessDenied.AccessDeniedForm.ShowForm(win, session, exc);
            }
            catch (Exception exc)
            {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(
                    exc,
                    Resources.DeletingDocumentsText);
            }
        }

        /// <summary>
        /// Only context forms that implement IDefaultWindowForm are closed. Any other form stays
        /// open.
        /// </summary>
        private void CloseWindow(IViewSite viewSite)
        {
            IDefaultWindowForm form = viewSite.ContextForm as IDefaultWindowForm;
            if (form != null)
            {
                // Shutdown is called only when QueryShutdown is not cancelled for the
                // ForgetChanges mode.
                if (form.QueryShutdown(ShutdownMode.ForgetChanges) != ShutdownStatus.UserCancel)
                    form.Shutdown();
            }
        }
    }
}
