/*
 * Creates new-item forms for contacts and outbound messages through a form manager, which is taken
 * from the caller, from the session's browser form, or created here. Both public methods check
 * their folder and category, then hand off to the protected creator, which calls the manager's
 * CreateNewForm. Dispose shuts the manager down only when this helper created it.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using schema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
    public class MessagingHelper : BaseMessagingHelper
    {
        #region private fields
        /// <summary>
        /// Set only when the constructor created the form manager itself, so Dispose knows whether
        /// this helper owns it.
        /// </summary>
        private bool _NeedToDisposeFormManager;
        private IFormManager _FormManager;
        #endregion

        #region constructors
        /// <summary>
        /// The manager is chosen in this order: the passed formManager if not null, then the
        /// context browser form's manager, then a new one from the view site.
        /// </summary>
        public MessagingHelper(IJalmeZoSession jalmeZoSession, IFormManager formManager)
            : base(jalmeZoSession)
        {
            _FormManager = formManager;

            if (_FormManager == null)
            {
                // The cast gives null when the context form is not a browser form, which falls
                // through to creating a new manager.
                IBrowserForm browserForm = jalmeZoSession.ViewSite.ContextForm as IBrowserForm;

                if ((browserForm != null) && (browserForm.FormManager != null))
                {
                    _FormManager = browserForm.FormManager;
                }
                else
                {
                    _FormManager = jalmeZoSession.ViewSite.CreateFormManager();
                    _NeedToDisposeFormManager = true;
                }
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// On a missing session, folder or category this returns null with newObject null;
        /// otherwise the folder category's Contacts attribute is the container.
        /// </summary>
        public IWindowForm CreateNewContactForm(out IObjectHolder newObject)
        {
            using (new SystemWaitCursor())
            {
                newObject = null;

                // The check covers ContactsCategory, the category this method passes.
                if ((_JalmeZoSession == null) || (ContactsFolder == null) || (ContactsCategory == null))
                {
                    return null;
                }

                return _CreateNewMessagingObjcetForm(ContactsFolder, ContactsFolder.Category[schema.ContactsFolder.Attributes.Contacts.Tag], ContactsCategory, out newObject);
            }
        }

        public IWindowForm CreateNewOutboundMessageForm(out IObjectHolder newObject)
        {
            using (new SystemWaitCursor())
            {
                newObject = null;

                if ((_JalmeZoSession == null) || (DraftsFolder == null) || (OutboundMessageCategory == null))
                {
                    return null;
                }

                // Drafts use the container-contents attribute of the messages folder category as
                // the container.
                return _CreateNewMessagingObjcetForm(DraftsFolder, DraftsFolder.Category[schema.MessagesFolder.PR_CONTAINER_CONTENTS], OutboundMessageCategory, out newObject);
            }
        }
        #endregion

        #region protected methods
        protected IWindowForm _CreateNewMessagingObjcetForm(IObjectHolder parent, 
            IAttributeDescriptionHolder containerAttribute,
            ICategoryDescriptionHolder newObjectCategoryDescription, 
            out IObjectHolder newObject)
        {
            using (new SystemWaitCursor())
            {
                newObject = null;

                // These checks repeat here because subclasses can call this method directly with
                // their own arguments.
                if ((_JalmeZoSession == null) || (parent == null) || (containerAttribute == null) || (newObjectCategoryDescription == null))
                {
                    return null;
                }

                // No template form is passed, and the manager fills in newObject.
                return _FormManager.CreateNewForm(parent, containerAttribute, newObjectCategoryDescription, (IForm)null, false, out newObject);
            }
        }
        #endregion

        #region IDisposable methods
        /// <summary>
        /// An owned manager is asked to save changes before shutdown; a borrowed one stays running
        /// for its owner and is only released.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (_NeedToDisposeFormManager)
            {
                _FormManager.QueryShutdown(ShutdownMode.QuerySaveChanges);
                _FormManager.Shutdown();
            }
            else
            {
                _FormManager = null;
            }
        }
        #endregion
    }
}
