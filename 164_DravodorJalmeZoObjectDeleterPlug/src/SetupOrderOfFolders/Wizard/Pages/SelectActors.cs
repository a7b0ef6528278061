/*
 * Lets the user pick one or more actors from a department control and exposes them as
 * SelectedActors for later pages. The control is bound to the wizard's session the first time the
 * page is shown, and Next stays disabled until the selection is non-empty.
 */
using System;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2;
using Dravodor.FUIS;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.SetupOrderOfFolders.Wizard.Pages
{
    /// <summary>
    /// Страница выбора акторов для настройки для мастера.
    /// </summary>
    [ToolboxItem(false), System.ComponentModel.Browsable(false)]
    internal class SelectActors : Page
    {
        private IContainer components;

        public SelectActors() : base()
        {
            InitializeComponent();
        }

        private DepartmentControl2 _ActorsControl;
        /// <summary>
        /// Binding happens only while the control has no session, so returning to the page keeps
        /// the earlier selection and skips the reload.
        /// </summary>
        protected override void OnPageShown(Page.ShowEventArgs e)
        {
            SetupOrderOfFoldersWizard wizard = Master as SetupOrderOfFoldersWizard;
            if (wizard == null)
            {
                throw new ApplicationException("wizard = null");
            }
            base.OnPageShown(e);
            if (_ActorsControl.Session == null)
            {
                Master.NextEnabled = false;
                using (new SystemWaitCursor())
                {
                    _ActorsControl.Session = wizard.Session;
                    _ActorsControl.Refresh();
                }
            }
        }

        public DS.OID[] SelectedActors
        {
            get { return _ActorsControl.SelectedItems; }
        }
        /// <summary>
        /// Next is enabled for a non-empty selection and disabled when SelectedActors is null or
        /// empty.
        /// </summary>
        private void _ActorsControl_SelectionChanged(object sender, EventArgs e)
        {
            Master.NextEnabled = true;            
            if (SelectedActors == null || SelectedActors.Length == 0)
            {
                Master.NextEnabled = false;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectActors));
            this._ActorsControl = new DepartmentControl2();
            this.SuspendLayout();
            // 
            // _ActorsControl
            // 
            resources.ApplyResources(this._ActorsControl, "_ActorsControl");
            this._ActorsControl.DistributionListsVisiblity = true;
            this._ActorsControl.MultiSelect = true;
            this._ActorsControl.Name = "_ActorsControl";
            this._ActorsControl.SelectionChanged += new System.EventHandler(this._ActorsControl_SelectionChanged);
            // 
            // SelectActors
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ActorsControl);
            this.Name = "SelectActors";
            this.Controls.SetChildIndex(this._ActorsControl, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
