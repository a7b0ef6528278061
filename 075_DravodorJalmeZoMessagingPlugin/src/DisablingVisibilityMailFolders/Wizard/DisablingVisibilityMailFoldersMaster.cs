/*
 * Builds a wizard that opens only for members of the administrators group. The constructor loads
 * the designer layout, stores the session, rejects a null one, checks group membership, then gives
 * the base Master its page order: welcome, actor selection, confirmation, progress, finish. The
 * first four pages share the session.
 */
using System;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.Wizard.Pages;

namespace Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.Wizard
{
    public partial class DisablingVisibilityMailFoldersMaster : Master
    {
        #region Fields
            public IJalmeZoSession _JalmeZoSession;
        #endregion

        #region Constructor
            public DisablingVisibilityMailFoldersMaster(IJalmeZoSession jalmeZoSession)
            {
                InitializeComponent();
                _JalmeZoSession = jalmeZoSession;
                 if (jalmeZoSession == null)
                    throw new ArgumentNullException("jalmeZoSession");

                // Only one group OID is asked about, so element [0] is its answer. A non-member
                // gets an ApplicationException whose message is the GroupOfAdministrators resource
                // string.
                if (!_JalmeZoSession.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0])
                {
                    throw new ApplicationException(Resource.GroupOfAdministrators);
                }

                base.SetSequence(  
                    new WelcomePage(_JalmeZoSession)
                ,new SelectActorsToConfigure(_JalmeZoSession)
                ,new ConfirmationActors(_JalmeZoSession)
                ,new ProgressPage(_JalmeZoSession)
                ,new FinishPage());
            }
        #endregion
    }
}
