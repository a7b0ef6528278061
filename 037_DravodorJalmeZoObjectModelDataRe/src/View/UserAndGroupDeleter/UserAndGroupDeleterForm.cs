/*
 * Replaces the ordinary deletion in two object container inplace forms, one for users and one for
 * groups. Selected entries are deleted through the access control manager's user or group
 * management instead. InstallInContainerComplete registers two form paths with a DeleteMethod,
 * looks each one up, subscribes to its BeforeDeleteSelectedObjects event and records the found
 * forms; Shutdown unsubscribes them and clears the record. When a deletion is requested, the
 * handler cancels the container's own removal and asks for confirmation. RemoveObjects then splits
 * the selection by the deny-remove flags from _GetDenyRemove, lists the refused entries by display
 * name, and deletes the rest under a progress form. For users, DeleteingUser is raised before each
 * deletion so a subscriber can skip that entry.
 */
using System;
using System.Collections.Generic;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserAndGroupDeleter
{
    /// <summary>
    ///	Summary description for UserAndGroupDeleterForm.
    ///		Представляет собой модуль, выполняющий специальное удаление
    ///		пользователей и групп из контейнера клиента. 
    ///		Отловить событие удаления пользователей и групп можно на стороне
    ///		сервера, используя шаблон Dravodor.BusinessLogic.DocumentsLibrary.UserDeleter.
    ///		
    /// </summary>
    
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public partial class UserAndGroupDeleterForm : BasePropertiesControl, IUserAndGroupDeleterForm
	{

        /// <summary>
        /// Регистрирует форму подрезателя в модулей
        /// </summary>
        /// <param name="name">Имя формы в формате "JalmeZo.System.Object.ObjectContainerInplaceForm\JalmeZo.System.Users and groups dictionary"(Пример)</param>
        /// <param name="deleteMethod">Метод удаления</param>
        protected virtual void RegisterForm(string name, DeleteMethod deleteMethod)
        {
            // The indexer assignment means registering the same name twice replaces the earlier
            // method instead of throwing.
            this._RegisteredForms[name] = deleteMethod;
        }

		public override void InstallInContainerComplete(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IInplaceFormView inplaceFormView)
        {
            // Each path names the form to look up; a path whose form is not found is skipped
            // silently, leaving that container with its normal deletion.
            this.RegisterForm("JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.System.Users and groups dictionary\\Users", DeleteMethod.User);
            this.RegisterForm("JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.System.Users and groups dictionary\\Groups", DeleteMethod.Group);

            foreach (KeyValuePair<string, DeleteMethod> reg_form in _RegisteredForms)
            {
                IObjectContainerInplaceForm objContForm =
                    this.FindInplaceForm<IObjectContainerInplaceForm>(reg_form.Key);
                if (objContForm != null)
                {
                    objContForm.BeforeDeleteSelectedObjects +=
                        new System.ComponentModel.CancelEventHandler(this._ContainerForm_BeforeDeleteSelectedObjects);
                    // Keyed by the form instance, so the handler can find the method from the
                    // event sender and Shutdown can unsubscribe each form.
                    this._FoundForms[objContForm] = reg_form.Value;
                }
            }
        }

        /// <summary>
        /// Событие удаления пользователя.
        /// </summary>
        public event DeleteingACLEntityEventHandler DeleteingUser;

		#region Helper methods

        /// <summary>
        /// Deletes the selection of a registered container itself, through the user or group
        /// management of the access control manager (so the server sees a user or group deletion,
        /// not a plain object removal), and cancels the container's own deletion. Containers not
        /// registered keep their own deletion.
        /// Written for the rebuild (the handler was missing): from RegisterForm, RemoveObjects and
        /// the user and group property forms' DeleteRoutine.
        /// </summary>
        private void _ContainerForm_BeforeDeleteSelectedObjects(object sender, CancelEventArgs e)
        {
            IObjectContainerInplaceForm containerForm = sender as IObjectContainerInplaceForm;
            DeleteMethod deleteMethod;
            // Returning here leaves Cancel untouched, so forms that are not recorded, or are
            // recorded with None, delete in their usual way.
            if (containerForm == null || !this._FoundForms.TryGetValue(containerForm, out deleteMethod) || deleteMethod == DeleteMethod.None)
            {
                return;
            }

            // Cancel is set before the checks below, so an empty selection or a No answer still
            // stops the container's own deletion.
            e.Cancel = true;

            List<OID> actors2delete = SelectionProviderHelper.GetSelectedOIDs(containerForm.ObjectContainerView.Selection);
            if (actors2delete.Count == 0)
            {
                return;
            }

            if (MessageBox.Show(Resources.DeleteConfirmation, Resources.MsgBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
            {
                return;
            }

            // ObjectHolder must implement ISessionHolder; otherwise this cast throws inside the
            // event handler.
            IJalmeZoSession session = ((ISessionHolder)this.ObjectHolder).Session;
            ObjectDeleter deleter;
            // Only User or Group can reach this point, since None returned earlier; anything other
            // than User is deleted through GroupManagment.
            if (deleteMethod == DeleteMethod.User)
            {
                deleter = delegate(OID oid) { session.AccessControlManager.UserManagment.Delete(oid); };
            }
            else
            {
                deleter = delegate(OID oid) { session.AccessControlManager.GroupManagment.Delete(oid); };
            }

            // RemoveObjects catches its own failures, so the reload below runs even when some
            // deletions fail partway.
            this.RemoveObjects(containerForm, deleter, deleteMethod, actors2delete);

            // The deleted entries leave the list.
            containerForm.Reload();
        }

        /// <summary>
        /// Производит удаление объектов. В том случае, если объект является ACL, оно
        /// выполняется специальным образом, т.е для того чтобы отловить это
        /// действие на сервере, используя <see cref="Dravodor.JalmeZo.ExternalModules.BusinessLogic.IUserAndGroupDeleter"/>,
        /// </summary>
        /// <param name="containerForm">Что будем удалять</param>
        /// <param name="deleteMethod">Тип будем удалять (неопределено, пользователь или группа)</param>
        private void RemoveObjects(IObjectContainerInplaceForm containerForm, ObjectDeleter deleter, DeleteMethod deleteMethod, List<OID> actors2delete)
        {
            // The returned flags line up with actors2delete by index; for example, flags {false,
            // true} for OIDs {A, B} send A to deletion and B to the refusal list.
            bool[] denyRemove = this._GetDenyRemove(actors2delete.ToArray());

            List<OID> filtredGroupOIDs = new List<OID>();
            List<OID> cannotDeleteOIDs = new List<OID>();
            for (int i = 0; i < actors2delete.Count; i++)
            {
                if (denyRemove[i])
                {
                    cannotDeleteOIDs.Add(actors2delete[i]);
                }
                else
                {
                    filtredGroupOIDs.Add(actors2delete[i]);
                }
            }

            // Refused entries are only reported and never deleted; the remaining entries are still
            // processed after the message box closes.
            if (cannotDeleteOIDs.Count != 0)
            {
                string[] cannotDeleteObjects = 
                    ((ISessionHolder)this.ObjectHolder).Session.GetObjectsDisplayNames(cannotDeleteOIDs.ToArray());

                string objectNames = string.Empty;
                foreach (string objectName in cannotDeleteObjects)
                {
                    // Each name is placed on its own line with a leading dash, so two names A and
                    // B give a newline, "- A", another newline and "- B".
                    objectNames += string.Format("{0}- {1}", Environment.NewLine, objectName);
                }
                
                MessageBox.Show(
                    string.Format(Resources.DenyRemove, objectNames),
                    Resources.DeletingForbiddenText,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }

            
            ProgressExecutor executor = new ProgressExecutor();
            // With manual progress, the percentage is set by the loop below rather than by the
            // executor.
            executor.ManualProgress = true;
            executor.ProgressString = Resources.ProgressString;

            DataRepresentation.View.FontApplier.ApplyFont(executor.ProgressForm.Form);

            try
            {
                executor.ExecuteWithProgressForm(
                    containerForm.ObjectContainerView.Control, 
                    delegate
                    {
                        OID[] toDeleteACLs = filtredGroupOIDs.ToArray();

                        for (int i = 0; i < toDeleteACLs.Length; i++)
                        {
                            // The integer percentage for four entries runs 0, 25, 50, 75 and never
                            // reaches 100 inside the loop. An empty list skips the loop, so there
                            // is no division by zero.
                            executor.Progress = i * 100 / toDeleteACLs.Length;

                            if (deleteMethod == DeleteMethod.User)
                            {
                                DeleteingACLEntityEventArgs acl_args = 
                                    new DeleteingACLEntityEventArgs(toDeleteACLs[i], executor);

                                // Only user deletions raise the event. Handlers get the OID and
                                // the executor, and setting Cancel skips just this one entry.
                                this.OnDeleteingUser(acl_args);

                                if (acl_args.Cancel)
                                {
                                    continue;
                                }
                            }

                            // An exception from the deleter ends the loop, so the entries after it
                            // are left undeleted and the error is shown below.
                            deleter(toDeleteACLs[i]);
                        }
                    });
            }
            catch (Exception exc)
            {
                // The inner exception of the caught one is shown, not the caught exception itself.
                ExceptionForm.ShowException(exc.InnerException, Resources.MsgBoxCaption);
            }
        }



        /// <summary>
        /// Получит признак запрета удаления и глобальности для объектов
        /// </summary>
        /// <param name="objectsOIDs">Объекты</param>
        /// <returns>Массив признаков</returns>
        private bool[] _GetDenyRemove(OID[] objectsOIDs)
        {
            // Two tags are requested per object, and the code reads index 0 as the DenyRemove flag
            // and index 1 as the object category, one row per OID in the same order.
            IPropertyValueHolder[][] holders = ((ISessionHolder)this.ObjectHolder).Session.GetObjectsProperties(
                objectsOIDs, new TPropertyTag[] { DocumentsLibrary.Attributes.DenyRemove.Tag, PropertyTags.ObjectCategoryOID });

            bool[] retVal = new bool[objectsOIDs.Length];
            for (int i = 0; i < objectsOIDs.Length; i++)
            {
                // An object with no returned properties keeps false and is therefore allowed to be
                // removed.
                if (holders[i] != null && holders[i].Length != 0)
                {
                    if (holders[i][0].Exists)
                    {
                        retVal[i] = holders[i][0].Property.GetbVal();
                    }

                    if (holders[i][1].Exists)
                    {
                        // An object of the DepartmentAccount category is always refused, whatever
                        // its DenyRemove flag says.
                        if (holders[i][1].Property.GetoidVal().IsEquals(DepartmentAccount.Category.OID))
                        {
                            retVal[i] = true;
                        }
                    }
                }
            }

            return retVal;
        }

		#endregion

        #region Properties

        public override System.Windows.Forms.Control Control
        {
            get
            {
                // Returning null means this form contributes no visible control; it works only
                // through the container events it hooks.
                return null;
            }
        }

        public override bool DeleteAllowed
        {
            get
            {
                // Returning false means this form does not allow deletion of its own.
                return false;
            }
        }

        #endregion

        #region Nested types

        /// <summary>
        /// None is treated by the handler as a request to leave the container's deletion alone.
        /// </summary>
        protected enum DeleteMethod
		{
			None,
			User, 
			Group
		}

        /// <summary>
        /// Делегат, который выполняет удаление
        /// </summary>
        protected delegate void ObjectDeleter(OID oid2delete);

        #endregion

        #region Fields

        /// <summary>
        /// Copied from the UniqueName of the class with the same name in the Forms namespace.
        /// </summary>
        public static string UniqName = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserAndGroupDeleter.Forms.UserAndGroupDeleterForm.UniqueName;

        /// <summary>
        /// Зарегистрированные формы, которые нужно привязать к текущей реализации
        /// Заполняется в InstallInContainerComplete.
        /// </summary>
        private Dictionary<string, DeleteMethod> _RegisteredForms = new Dictionary<string, DeleteMethod>();
        /// <summary>
        /// Filled in InstallInContainerComplete and emptied in Shutdown; it holds only the forms
        /// that were actually found.
        /// </summary>
        private Dictionary<IObjectContainerInplaceForm, DeleteMethod> _FoundForms = new Dictionary<IObjectContainerInplaceForm, DeleteMethod>();
        #endregion

        public override void Shutdown()
        {
            base.Shutdown();

            foreach (KeyValuePair<IObjectContainerInplaceForm, DeleteMethod> found_form in this._FoundForms)
            {
                // A new delegate with the same target and method removes the earlier subscription,
                // because delegates are compared by target and method.
                found_form.Key.BeforeDeleteSelectedObjects -=
                    new System.ComponentModel.CancelEventHandler(this._ContainerForm_BeforeDeleteSelectedObjects);
            }
            // Clearing ensures a second Shutdown has nothing left to unsubscribe.
            this._FoundForms.Clear();
        }

        /// <summary>
        /// Выбрасывает событие <see cref="DeleteingUser"/>
        /// </summary>
        /// <param name="e">Аргументы события</param>
        protected virtual void OnDeleteingUser(DeleteingACLEntityEventArgs e)
        {
            // Without subscribers the event is not raised, so every user entry goes straight on to
            // deletion.
            if (this.DeleteingUser != null)
            {
                this.DeleteingUser(this, e);
            }
        }
    }
}
