/*
 * Modal wizard that exports or imports the object it is built from. It holds the state its pages
 * fill in: object, deployers from the object's session, chosen action, file names, transfer flags,
 * depth and excluded categories. On load the sequence holds a welcome page and the
 * ChooseActionPage, which then sets the pages that follow. Four values persist through a Settings
 * instance keyed by SettingsKey; they are loaded into the fields and saved back from them.
 */
using System;
using System.Windows.Forms;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment
{
	internal class Wizard : Dravodor.FUIS.Wizard.Master
	{
		public enum ActionType
		{
			/// <summary>
			/// Stays None until ChooseActionPage validation sets Export or Import.
			/// </summary>
			None = 0,
			Export,
			Import,
		}

		public OID ObjectID;
		public IXmlObjectDeployer Deployer;
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IDeployer CategoryDeployer;

		public IObjectHolder ObjectHolder;

		public ActionType ChoosedActionType = ActionType.None;
		public string ObjectDumpFileName;
		public string SchemeDumpFileName;
		public bool TransferObjectData;
		public bool TransferCategoryData;
		public bool ImplicitChildren;
		public bool DeepLevelEnabled;
		public int DeepLevel = 1;
		public CategoryNameAndAttributeNames[] Categories2exclude;

		/// <summary>
		/// Holds the ChooseActionPage instance created on load.
		/// </summary>
		public Dravodor.FUIS.Wizard.Page FirstPageAfterRestart;

		private System.ComponentModel.IContainer components = null;
		
		public Wizard(IObjectHolder objectHolder) {
			ObjectHolder = objectHolder;
			ObjectID = objectHolder.Id;
			// Both deployers come from the object's session at construction, so the holder must
			// also implement ISessionHolder.
			Deployer = ((ISessionHolder)objectHolder).Session.ObjectDataManager.XmlObjectDeployer;
			CategoryDeployer = ((ISessionHolder)objectHolder).Session.ObjectDataManager.CategoriesManager.Deployer;
			
			this.InitializeComponent();
			FontApplier.ApplyFont(this);
		}

		void Wizard_Load(object sender, EventArgs e) {
			this.SetSequence(new Page[] {
				new Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment.Pages.WelcomePage(),
				FirstPageAfterRestart = new Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment.Pages.ChooseActionPage()				
			});
		}

		/// <summary>
		/// Field initializers run before the constructor body, so this object exists when
		/// InitializeComponent calls LoadComponentSettings.
		/// </summary>
		private Settings _Settings = new Settings();

		public override void LoadComponentSettings() {
			base.LoadComponentSettings();

			// The base settings load first, then Reload rereads the stored values and discards
			// unsaved changes before they are copied into the fields.
			_Settings.Reload();

			ObjectDumpFileName = _Settings.ObjectDumpFileName;
			SchemeDumpFileName = _Settings.SchemeDumpFileName;
			TransferObjectData = _Settings.TransferObjectData;
			TransferCategoryData = _Settings.TransferCategoryData;
		}

		public override void ResetComponentSettings() {
			// Only the stored values reset; the public fields keep their current values until the
			// next load.
			_Settings.Reset();
			base.ResetComponentSettings();
		}

		public override void SaveComponentSettings() {
			base.SaveComponentSettings();

			_Settings.ObjectDumpFileName = ObjectDumpFileName;
			_Settings.SchemeDumpFileName = SchemeDumpFileName;
			_Settings.TransferObjectData = TransferObjectData;
			_Settings.TransferCategoryData = TransferCategoryData;

			// Only these four values persist; depth, child and exclusion choices start fresh each
			// time.
			_Settings.Save();
		}

		public override string SettingsKey {
			get { return base.SettingsKey; }
			// The key is applied to both the base and _Settings, so both read and write under the
			// same key.
			set { _Settings.SettingsKey = base.SettingsKey = value; }
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard));
			this.WizardTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// Wizard
			// 
			this.AllowClose = global::Dravodor.FUIS.Wizard.AllowClose.AlwaysAllow;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "Wizard";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.Wizard_Load);
			this.WizardTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
			((System.Configuration.IPersistComponentSettings)(this)).LoadComponentSettings();
			this.ResumeLayout(false);
		}
	}
}
