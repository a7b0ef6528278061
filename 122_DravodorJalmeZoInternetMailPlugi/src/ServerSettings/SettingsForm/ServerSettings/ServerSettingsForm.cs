/*
 * Dialog that wraps the server settings control with OK, Cancel and Default buttons for one mail
 * server object. The control is initialized from the object's session, and the form then follows
 * the control's UpdateButton event so OK stays enabled only while SaveAllow holds; OK closes the
 * form only after a successful save.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings;


namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.ServerSettings
{
    public partial class ServerSettingsForm : System.Windows.Forms.Form
    {
        #region Constructors
        public ServerSettingsForm()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);            
        }
        public ServerSettingsForm(IObjectHolder objectHolder)
            : this()
        {
            _ServerSettingsControl.Initialize(objectHolder.Session);
            // When the Enabled attribute exists and is false, the editors and the Default button
            // are disabled; a missing attribute leaves everything enabled.
            IObjectPropertyHolder p = objectHolder[ExternalModules.InternetMail.Transport.Schema.MailServer.Attributes.Enabled.Tag];
            if ( p.Exists && !p.BoolValue)
            {
                _ServerSettingsControl.SetEnableState(false);
                _Default_Button.Enabled = false;
            }
            _ServerSettingsControl.UpdateButton += new Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.ServerSettings.ServerSettingsControl.EventHandler(_ServerSettingsControl_UpdateButton);
            // Subscription happens after Initialize has already raised UpdateButton, so the
            // initial OK state is read directly here.
            _OK_Button.Enabled = _ServerSettingsControl.SaveAllow;
        }
        #endregion

        #region Update Button Event
        private void _ServerSettingsControl_UpdateButton(Object sender, EventArgs e)
        {
            _OK_Button.Enabled = _ServerSettingsControl.SaveAllow;
        }
        #endregion

        #region Button Events
        private void _OK_Button_Click(object sender, EventArgs e)
        {
            // A refused save keeps the dialog open with the user's edits intact.
            if (!_ServerSettingsControl.SaveSettings())
            {
                return;
            }

            Close();
        }
        private void _Default_Button_Click(object sender, EventArgs e)
        {
            _ServerSettingsControl.SetDefaultValues();
        }
        /// <summary>
        /// The designer also gives this button DialogResult.Cancel, which closes a modally shown
        /// form; the Cancel call itself reaches only the routing editor.
        /// </summary>
        private void _Cancel_Button_Click(object sender, EventArgs e)
        {
            _ServerSettingsControl.Cancel();
        }
        #endregion
    }
}
