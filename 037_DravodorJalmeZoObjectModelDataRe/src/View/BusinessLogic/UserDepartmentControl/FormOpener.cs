/*
 * Opens an object by identifier and shows its card form modally. The form is attached to the
 * session's view site before the object is loaded into it. Any exception raised while opening or
 * showing the form is shown in an error dialog instead of propagating.
 */
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl
{
    /// <summary>
    /// Класс выполняет функции вызова формы объекта
    /// </summary>
    internal class FormOpener
    {
        private IJalmeZoSession _Session;
        public FormOpener(IJalmeZoSession session)
        {
            if (session == null)
                throw new System.ArgumentNullException("session");
            _Session = session;
        }

        /// <summary>
        /// The object holder stays open while the modal form is shown and is disposed once the form
        /// closes.
        /// </summary>
        public void OpenModalObjectForm(OID objectID)
        {
            using (IObjectHolder oh = _Session.OpenObject(objectID))
            {
                _OpenForm(oh);
            }
        }

        private void _OpenForm(IObjectHolder objectHolder)
        {
            if (objectHolder == null)
            {
                return;
            }
            try
            {
                using (SystemWaitCursor w = new SystemWaitCursor())
                {
                    // The form comes from the category's form info manager, so the object's
                    // category decides which card form appears.
                    using (IWindowForm cardForm = (IWindowForm)((IInfoManagerSupport)objectHolder.Category).FormInfoManager.OpenForm(FormContext.Window, null))
                    {
                        if (cardForm == null)
                            return;
                        IPersistObject persistObject = (IPersistObject)cardForm;
                        if (persistObject == null)
                            return;

                        // Order matters here: the form gets its site first, then an object site is
                        // obtained from the view site, then the object is loaded, and only then is
                        // the form shown.
                        cardForm.SetSite(_Session.ViewSite);
                        IObjectSite objectSite;
                        _Session.ViewSite.GetObjectSite(persistObject, objectHolder, out objectSite);
                        persistObject.LoadObject(objectHolder, null, objectSite);
                        cardForm.ShowModal();
                    }
                }
            }
            catch (System.Exception exc)
            {
                // Failures inside _OpenForm end here, so its callers see no exception from opening
                // or showing the form.
                ExceptionForm.ShowException(exc, Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Resource.CAPTION_FOR_MESSAGES);
            }
        }
    }

}
