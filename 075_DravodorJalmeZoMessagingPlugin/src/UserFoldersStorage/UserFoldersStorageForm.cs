/*
 * Properties page for a user's private folder storage: a title, picture and group box laid out
 * from resources, with the group box handed to a FolderItemManager. The manager is created on
 * every Activate from the session, the hosting browser form and the storage object's id. It is
 * disposed on Shutdown after the base form shuts down.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.Messaging.Plugin.UserFoldersStorage
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class UserFoldersStorageForm : BasePropertiesControl
    {
        #region Properties
        /// <summary>Gets the unique form name.</summary>
        protected override String FormUniqueName
        {
            // Reads the static name from UserFoldersStorageFormInfo, so the form and its
            // registration share one identifier.
            get { return UserFoldersStorageFormInfo.UniqueName; }
        }

        /// <summary>Called when this <see cref="Form"/> becomes an active view.</summary>
        public override void Activate()
        {
            base.Activate();
            // Created after base activation. The as cast yields null when the context form is not
            // an IBrowserForm, and that null goes to the manager.
            _FolderItemManager = new FolderItemManager(((ISessionHolder)ObjectHolder).Session, ViewSite.ContextForm as IBrowserForm, _GroupBox, ObjectHolder.Id);
        }

        /// <summary>Terminates possible resources in-use by this <see cref="Form"/>.</summary>
        public override void Shutdown()
        {
            base.Shutdown();
            // Runs after base.Shutdown; the field is passed by reference to TryDisposeAndClear.
            Disposable.TryDisposeAndClear(ref _FolderItemManager);
        }
        #endregion Properties
        #region Public methods
        /// <summary>Creates and initializes the <see cref="UserFoldersStorageForm"/>.</summary>
        public UserFoldersStorageForm()
        {
            InitializeComponent();
        }

        /// <summary>Performs the specified operation over the current target object.</summary>
        /// <param name="actionUniqueName">The unique name of the action to perform.</param>
        public override void ActionPerform(String actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
        #endregion Public methods
        #region Private fields
        /// <summary>
        /// Owned by this form: created in Activate and released in Shutdown.
        /// </summary>
        private IFolderItemManager _FolderItemManager;
        #endregion Private fields

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The group box passed to FolderItemManager. Its layout, like that of the picture and
        /// title, comes from the form's resources.
        /// </summary>
        private System.Windows.Forms.GroupBox _GroupBox;
        private System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.Label _LabelTitle;

		// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserFoldersStorageForm));
            this._GroupBox = new System.Windows.Forms.GroupBox();
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._LabelTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _GroupBox
            // 
            resources.ApplyResources(this._GroupBox, "_GroupBox");
            this._GroupBox.Name = "_GroupBox";
            this._GroupBox.TabStop = false;
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _LabelTitle
            // 
            resources.ApplyResources(this._LabelTitle, "_LabelTitle");
            this._LabelTitle.Name = "_LabelTitle";
            // 
            // UserFoldersStorageForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._LabelTitle);
            this.Controls.Add(this._PictureBox);
            this.Controls.Add(this._GroupBox);
            this.Name = "UserFoldersStorageForm";
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
