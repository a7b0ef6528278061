#region Using directives.
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.InternetMail.Plugin;
using Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard.Pages;
using Dravodor.JalmeZo.InternetMail.Plugin.Address;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.TemplateLibrary;
using Form=System.Windows.Forms.Form;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS;
#endregion

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard
{
	/// <summary>
	/// Modal wizard that collects account data, runs settings detection and can then open the full
	/// settings form for the same object.
	/// </summary>
	internal class Wizard : Master, IPersistObject, IWindowForm, IAutodetectionWizard
	{
		private IViewSite _FormSite;
		/// <summary> Page that provides account properties setting. </summary>
		internal readonly AccountPropertiesPage AccountPropertiesPage = new AccountPropertiesPage();
		/// <summary> Page that shows the progress of the settings detection. </summary>
		internal readonly ProgressPage ProgressPage = new ProgressPage();
		/// <summary> Page that shows the results of the settings detection. </summary>
		internal readonly ResultsPage ResultsPage = new ResultsPage();

    public Wizard()
    {
      InitializeComponent();
      FontApplier.ApplyFont(this);
      Icon = IconManager.MakeIconFromImage(Resource.server_mail, 16, true);
    }

		/// <summary>
		/// Throws if read before InitNewObject or LoadObject has set SettingsObject, or after
		/// Shutdown has cleared it.
		/// </summary>
		public IJalmeZoSession Session { get { return SettingsObject.Session; } }

		public IObjectHolder SettingsObject { get; private set; }

		/// <summary>
		/// True whenever the user skipped automatic detection on either page; otherwise the results
		/// page checkbox decides.
		/// </summary>
		public Boolean OpenAdvancedSettings
		{
			get
			{
				// AdditionalLoginPassword may be null, so it is checked before its checkbox is
				// read.
				if ( AccountPropertiesPage.CheckBoxSkipSettings.Checked ||
						(AdditionalLoginPassword != null && AdditionalLoginPassword.CheckBoxSkipAuotomaticSettings.Checked) )
				{
					return true;
				}
				return ResultsPage.CheckBoxAdvancedSettings.Checked;
			}
		}

		/// <summary>
		/// Handed to the detailed form, which would otherwise open with an empty password.
		/// </summary>
		public String POP3Password
		{
			get
			{
				return AccountPropertiesPage.Password;
			}
		}

		public DS.OID CreatedAccountOID { get; set; }

		internal AdditionalLoginPassword AdditionalLoginPassword { get { return ProgressPage.AdditionalLoginPassword; } }


		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			// Pages are chained here rather than in the constructor, so the order is fixed once
			// the form loads.
			SetSequence( AccountPropertiesPage,  ProgressPage,  ResultsPage );
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( Wizard ) );
			WizardTop.SuspendLayout();
			((ISupportInitialize)( this.LogoPictureBox ) ).BeginInit();
			this.SuspendLayout();
			// 
			// LogoPictureBox
			// 
			resources.ApplyResources( this.LogoPictureBox, "LogoPictureBox" );
			// 
			// $this
			// 
			resources.ApplyResources( this, "$this" );
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.Name = "Wizard";
			WizardTop.ResumeLayout( false );
			((ISupportInitialize)( this.LogoPictureBox ) ).EndInit();
			( (IPersistComponentSettings)this ).LoadComponentSettings();
			this.ResumeLayout( false );
		}

#region IPersistObject Members

		public Boolean IsNewObject { get { return SettingsObject.IsNew; } }

		public Boolean Dirty { get { return SettingsObject.Dirty; } }

		
		/// <summary>
		/// See <see cref="IPersistObject.InitNewObject"/> method in <see cref="IPersistObject"/> interface.
		/// </summary>
		public void InitNewObject( IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite )
		{
			SettingsObject = newObject;
		}

		/// <summary>
		/// See <see cref="IPersistObject.LoadObject"/> method in <see cref="IPersistObject"/> interface.
		/// </summary>
		public void LoadObject( IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite )
		{
			SettingsObject = loadedObject;
		}

		/// <summary>
		/// See <see cref="IPersistObject.CanSave"/> property in <see cref="IPersistObject"/> interface.
		/// </summary>
		public Boolean CanSave { get { return true; } }

		/// <summary>
		/// See <see cref="IPersistObject.Save"/> method in <see cref="IPersistObject"/> interface.
		/// </summary>
		public ActionStatus Save() { return ActionStatus.Done; }

		/// <summary>
		/// See <see cref="IPersistObject.SaveCompleted"/> method in <see cref="IPersistObject"/> interface.
		/// </summary>
		public void SaveCompleted() { }

		/// <summary>
		/// See <see cref="IPersistObject.DeleteAllowed"/> property in <see cref="IPersistObject"/> interface.
		/// </summary>
		public Boolean DeleteAllowed { get { return false; } }

		/// <summary>
		/// See <see cref="IPersistObject.Delete"/> method in <see cref="IPersistObject"/> interface.
		/// </summary>
		public ActionStatus Delete() { return ActionStatus.Done; }

		/// <summary>
		/// See <see cref="IPersistObject.DeleteCompleted"/> method in <see cref="IPersistObject"/> interface.
		/// </summary>
		public void DeleteCompleted() { }

		/// <summary>
		/// See <see cref="IPersistObject.DirtyChanged"/> event in <see cref="IPersistObject"/> interface.
		/// </summary>
		public event EventHandler DirtyChanged;

#endregion

#region IWindowForm Members

		/// <summary>
		/// See <see cref="IWindowForm.FormIcon"/> property in <see cref="IWindowForm"/> interface.
		/// </summary>
		public Icon FormIcon { get; set; }

		/// <summary>
		/// See <see cref="IWindowForm.SetSite"/> method in <see cref="IWindowForm"/> interface.
		/// </summary>
		public void SetSite( IViewSite formSite ) { _FormSite = formSite; }

		/// <summary>
		/// See <see cref="IWindowForm.QueryShutdown"/> method in <see cref="IWindowForm"/> interface.
		/// </summary>
		public ShutdownStatus QueryShutdown( ShutdownMode shutdownMode )
		{
			// The wizard never blocks shutdown.
			return ShutdownStatus.Done;
		}

		/// <summary>
		/// See <see cref="IWindowForm.Shutdown"/> method in <see cref="IWindowForm"/> interface.
		/// </summary>
		public void Shutdown() { SettingsObject = null; }

		/// <summary>
		/// See <see cref="IWindowForm.OnBeforeShutdown"/> event in <see cref="IWindowForm"/> interface.
		/// </summary>
		public event CancelEventHandler OnBeforeShutdown;

		/// <summary>
		/// See <see cref="IWindowForm.OnAfterShutdown"/> event in <see cref="IWindowForm"/> interface.
		/// </summary>
		public event EventHandler OnAfterShutdown;

#endregion

  	/// <summary>
  	/// Follow-up work runs only after OK; Cancel or closing the wizard opens nothing else.
  	/// </summary>
  	protected virtual DialogResult DoShowDialog()
		{
			DialogResult dr = ShowDialog();
			if(dr == DialogResult.OK)
			{
			  _DoAdditionalTasks();
			}
			return dr;
		}
 
		private void _DoAdditionalTasks()
		{
			// Holds the same instance as this, so the properties read through it are the wizard's
			// own.
			Wizard InternetMailAccountDetectionWizardForm = this;

      if ( InternetMailAccountDetectionWizardForm.OpenAdvancedSettings )
      {
        // The form manager is shut down in the finally block on every path, including the early
        // return.
        IFormManager formManager = SettingsObject.Session.ViewSite.CreateFormManager();
        try
        {
          // A new object gets a fresh form with the password filled in; an existing one is
          // reopened by its id.
          if ( SettingsObject.IsNew )
          {
            IWindowForm windowForm = formManager.CreateNewForm( this, false, SettingsObject );
            if (windowForm == null)
            {
              // No form was created, so there is nothing to show.
              return;
            }

            IDefaultWindowForm defaultWindowForm = windowForm as IDefaultWindowForm;
            if ( defaultWindowForm != null )
            {
              // The password can only be set when the window is the default kind and holds the
              // external address in-place form; otherwise the form opens without it.
              IInplaceFormView[] forms = defaultWindowForm.InplaceFormCollectionContainer.FindFormView( ExternalInternetMailAddressForm.UniqueName );
              if ( forms != null && forms.Length > 0 && forms[0] != null )
              {
                IExternalInternetMailAddressForm externalInternetMailAddressForm = forms[0].InplaceForm as IExternalInternetMailAddressForm;
                if ( externalInternetMailAddressForm != null )
                {
                  externalInternetMailAddressForm.SetPassword( InternetMailAccountDetectionWizardForm.POP3Password );
                }
              }
            }
            windowForm.ShowModal( this );
          }
          else
          {
            IWindowForm windowForm1 = formManager.OpenForm( SettingsObject.Session, null, SettingsObject.Id, this, false );					
            windowForm1.ShowModal( this );
          }
        }
        finally
        {
          formManager.Shutdown();
        }
      }
		}

#region  IWindowForm Members

		/// <summary>
		/// See <see cref="IWindowForm.ShowModal"/> method in <see cref="IWindowForm"/> interface.
		/// </summary>
		public DialogResult ShowModal() { return DoShowDialog(); }

		/// <summary>
		/// See <see cref="IWindowForm.ShowModal"/> method in <see cref="IWindowForm"/> interface.
		/// </summary>
		public DialogResult ShowModal( IWin32Window parent ) { return DoShowDialog(); }

#endregion

#region IWindowForm Members

		public Form Form
		{
			get { return this; }
		}

		void IWindowForm.Show()
		{
			base.Show();
		}

		void IWindowForm.Show( IWin32Window parent )
		{
			base.Show( parent );
		}

		void IWindowForm.Activate()
		{
			Activate();
		}

#endregion
	} // end of class Wizard

} // end of namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard
