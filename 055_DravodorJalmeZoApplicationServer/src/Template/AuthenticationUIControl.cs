/*
 * Provides a login and password input control that raises StateChanged on each edit of the login
 * box and can flag an empty login with an ErrorProvider icon. Handlers are kept in the component's
 * Events list under a private static key. ValidateAuthenticationSettings sets or clears the error
 * icon. The Login and Password properties read and write the two text boxes directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template
{
	public partial class AuthenticationUIControl : UserControl, IAuthenticationUIControl
	{
		/// <summary>
		/// Shared key for StateChanged handlers in the Events list; one object serves all
		/// instances, since each instance has its own list.
		/// </summary>
		private static object _StateChangedEventKey = new object();
		
		public AuthenticationUIControl()
		{
			this.InitializeComponent();
			
			// Must run after InitializeComponent, because the ErrorProvider and both text boxes
			// are created there.
			ErrorProviderLayout.SetInternalLayout(this.ErrorProvider, new Control[] { this.LoginTextBox, this.PasswordTextBox });
		}
		
		public event EventHandler StateChanged
		{
			add { this.Events.AddHandler(_StateChangedEventKey, value); }
			remove { this.Events.RemoveHandler(_StateChangedEventKey, value); }
		}
		
		protected virtual void OnStateChanged(EventArgs e)
		{
			EventHandler handler = (EventHandler)this.Events[_StateChangedEventKey];
			if (handler != null)
			{
				handler(this, e);
			}
		}
		
		// ========================================================================
		// IAuthenticationUIControl implementation
		// ------------------------------------------------------------------------
		#region IAuthenticationUIControl Members

		public virtual bool ValidateAuthenticationSettings(string serverName)
		{
			string error;
			// Only the login box is checked, so an empty password still passes; a null error
			// clears any icon left by an earlier failed call.
			if (!string.IsNullOrEmpty(this.LoginTextBox.Text))
			{
				error = null;
			}
            else
            {
                error = Resource.String1;
            }

			this.ErrorProvider.SetError(this.LoginTextBox, error);
			
			// True exactly when no error was set on the login box.
			return error == null;
		}

		#endregion

        //========================================================================
        // Event handling
        //------------------------------------------------------------------------
        private void LoginTextBox_TextChanged(object sender, EventArgs e)
        {
            // Only login edits raise StateChanged; the designer wires no TextChanged handler for
            // the password box.
            this.OnStateChanged(EventArgs.Empty);
        }

        //========================================================================
        // Properties
        //------------------------------------------------------------------------
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Login
        {
            get { return this.LoginTextBox.Text; }
            set { this.LoginTextBox.Text = value; }
        }

        /// <summary>
        /// Hidden from the designer so the credentials are not serialized into the designer code of
        /// forms that host this control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Password
        {
            get { return this.PasswordTextBox.Text; }
            set { this.PasswordTextBox.Text = value; }
        }

        //========================================================================
        // Overrides
        //------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // The container holds the ErrorProvider and ToolTip created in InitializeComponent, so
            // both are released here.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
	}
}
