/*
 * Modal dialog that lists the children of the selected object under one container attribute and,
 * once the user ticks the agreement box, reassigns each child to the selected object. It does this
 * either by setting the parent or, when the permissions box is ticked, by recursively changing the
 * owner through a business logic module. The Set click starts a second thread that runs the
 * progress window in its own message loop. The work then runs on the dialog's thread and pushes
 * each name and bar step into that window through Invoke. The progress window is shared through
 * _FormProgress and ThreadProgress, and a finally block closes it whatever the outcome.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging;

namespace Dravodor.JalmeZo.ChangeParentForObjects.Plugin {
    public partial class ChangeParentForObjectsForm : Form {

        /// <summary>
        /// Guards the read of _FormProgress in the progress setters, which take a snapshot under
        /// the lock and invoke outside it.
        /// </summary>
        private readonly object _LockProgress = new object();

        private IJalmeZoSession _JalmeZoSession;
        private IViewSite _ViewSite;
        private IAttributeDescriptionHolder _AttributeDescriptionHolder;
        private ISelectionContext _CurrentSelectionContext;
        private ChangeParentForObjects _FormProgress;
        /// <summary>
        /// Running total shown on the progress bar, reset to 0 at the start of each run.
        /// </summary>
        private Int32 _ProgStep;
        /// <summary>
        /// Cache for the children container, filled on the first read of the ObjectContainer
        /// property and cleared in _CloseForm.
        /// </summary>
        private IObjectContainer _ObjectContainer;


        /// <summary>
        /// The selection must hold at least one item, because its first object supplies the title,
        /// the children and the parent id.
        /// </summary>
        public ChangeParentForObjectsForm(IJalmeZoSession jalmeZoSession, IViewSite viewSite, IAttributeDescriptionHolder attributeDescriptionHolder, ISelectionContext currentSelectionContext) {
            this.InitializeComponent();
            FontApplier.ApplyFont(this);
            this._JalmeZoSession = jalmeZoSession;
            this._ViewSite = viewSite;
            this._AttributeDescriptionHolder = attributeDescriptionHolder;
            this._CurrentSelectionContext = currentSelectionContext;
            this._InitializeObjectContainerControl();
            // Both boxes start unticked, so the refresh that follows leaves the Set button
            // disabled until the user agrees.
            this._AgreeCheckBox.Checked = this._RemoveExplicitPermissionsCheckBox.Checked = false;
            this._RefreshButtonOkState();
            this.Text = string.Format(Resource.InfoText, currentSelectionContext[0].Object.DisplayName);
        }

        private void _InitializeObjectContainerControl() {
            // Takes the first category found for this name, and the four columns below are read
            // from it by property tag.
            ICategoryDescriptionHolder category = this._JalmeZoSession.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.Category" })[0];

            this._ObjectsContainerControl.Columns.Clear();
            this._ObjectsContainerControl.Columns.Add(category[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Icon]);
            this._ObjectsContainerControl.Columns.Add(category[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName]);
            this._ObjectsContainerControl.Columns.Add(category[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID]);
            this._ObjectsContainerControl.Columns.Add(category[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime]);
            // Index 1 is the display name column, added second, so it takes the remaining width.
            this._ObjectsContainerControl.Columns[1].DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this._ObjectsContainerControl.ColumnValueProvider = new ColumnValueProvider(this._ObjectsContainerControl.DefaultColumnValueProvider);
            // Reading the lazy property opens the container now, or yields null when no attribute
            // holder was passed.
            this._ObjectsContainerControl.ObjectContainer = this.ObjectContainer;
        }

        private void _RefreshButtonOkState() {
            this._SetButton.Enabled = this._AgreeCheckBox.Checked;
        }

        private void _AgreeCheckBox_CheckedChanged(object sender, EventArgs e) {
            this._RefreshButtonOkState();
        }

        private void _SetButton_Click(object sender, EventArgs e) {
            // Uses the context form when it is a window form, otherwise the parent form of an
            // IForm2 context; with neither, the click does nothing.
            IWindowForm parentsForm = (this._ViewSite.ContextForm as IWindowForm) ?? ((this._ViewSite.ContextForm as IForm2)?.ParentForm as IWindowForm);
            if (parentsForm == null)
                return;

            this._FormProgress = new ChangeParentForObjects();

            // Centres the progress window on the parent: a parent at X 100 and 800 wide with a
            // 300-wide progress window gives 100 + 400 - 150 = 350.
            int nLocationX = (parentsForm.Form.Size.Width / 2 + parentsForm.Form.Location.X) - this._FormProgress.Size.Width / 2;
            int nLocationY = (parentsForm.Form.Size.Height / 2 + parentsForm.Form.Location.Y) - this._FormProgress.Size.Height / 2;

            // The thread runs its own message loop, so the progress window keeps painting while
            // the dialog's thread is busy in SetParentProgress.
            this.ThreadProgress =
                new Thread(
                    delegate() {
                        try {
                            System.Windows.Forms.Application.Run(this._FormProgress);
                        }
                        catch (ThreadAbortException) {
                            // Reached when _CloseForm aborts this thread, so the window is closed
                            // from the thread that owns it.
                            this._FormProgress.Close();
                        }
                    }
                );
            this._FormProgress.Location = new Point(nLocationX, nLocationY);
            // Copies both cultures so that resources loaded on the new thread use the same
            // language as this one.
            this.ThreadProgress.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            this.ThreadProgress.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            // As a background thread it does not keep the process alive at exit.
            this.ThreadProgress.IsBackground = true;
            this.ThreadProgress.Start();
            // With a zero timeout Join returns at once and does not wait for the thread.
            this.ThreadProgress.Join(new TimeSpan(0));

            // Runs synchronously on the dialog's thread, and because the Set button's DialogResult
            // is OK, the modal dialog closes after this handler returns.
            SetParentProgress();
        }

        private Thread ThreadProgress { get; set; }

        public delegate void VoidInvoker();

        /// <summary>
        /// Write-only: sets the progress label on the progress window's thread and blocks until
        /// that is done.
        /// </summary>
        private string _ProgresString {
            set {
                ChangeParentForObjects progress;

                lock (this._LockProgress) {
                    if (this._FormProgress == null)
                        return;
                    progress = this._FormProgress;
                }

                if (progress == null)
                    return;

                // Until Application.Run has created the window, updates are dropped instead of
                // invoked.
                if (!progress.Created)
                    return;

                VoidInvoker del = delegate() {
                    progress.ProgressString.Text = value;
                };
                progress.Invoke(del, null);
            }
        }

        private int _ProgresStepAdd {
            set {
                ChangeParentForObjects progress;

                lock (this._LockProgress) {
                    if (this._FormProgress == null)
                        return;
                    progress = this._FormProgress;
                }

                if (progress == null)
                    return;

                if (!progress.Created)
                    return;

                // The total grows only when the window exists, so a step dropped above is never
                // counted later.
                this._ProgStep = this._ProgStep + value;
                VoidInvoker del = delegate() {
                    progress.ProgressBar.Value = this._ProgStep;
                };
                progress.Invoke(del, null);
            }
        }


        /// <summary>
        /// Opens the children container of the selected object's attribute once and caches it, and
        /// yields null when no attribute holder is set.
        /// </summary>
        private IObjectContainer ObjectContainer {
            get {
                if (this._AttributeDescriptionHolder == null)
                    return null;
                if (this._ObjectContainer == null)
                    this._ObjectContainer = this._CurrentSelectionContext[0].Object[this._AttributeDescriptionHolder.Tag].OpenChildrenObjectsContainer();
                return this._ObjectContainer;
            }
        }

        public void SetParentProgress() {
            this._ProgStep = 0;
            try {
            if (_AttributeDescriptionHolder == null) {
                return;
            }

            // Only an attribute that exists on the selected object is processed; otherwise control
            // falls through to the finally block.
            if (this._CurrentSelectionContext[0].Object[_AttributeDescriptionHolder.Tag].Exists) {

                // The restriction built from this fixed tag and the selected object's id is set
                // before anything is read, so the count and OIDs below are taken under it.
                TPropertyTag propertyTag = PropertyTag.FromString("0xF03B0F00");
                this.ObjectContainer.Restriction = 
                    new TableRestrictionHelper(
                        4,
                        new IRestrictionHelper[] {
                            new PropertyRestrictionHelper(
                                propertyTag, 
                                this._CurrentSelectionContext[0].Object.Id, 
                                5
                            )
                        }
                    );

                // The display names fetched next are indexed in step with these OIDs.
                DS.OID[] object_oids = this.ObjectContainer.GetObjectOIDs(this.ObjectContainer.Count, false);
                if (object_oids.Length != 0) {
                    string[] object_names = this._JalmeZoSession.ObjectDataManager.GetObjectDisplayNames(object_oids);
                    // Each step adds the change in (done * 100 / total), so the bar ends at 100
                    // for any number of objects.
                    if (_RemoveExplicitPermissionsCheckBox.Checked) {
                        // remove.

                        IBusinessLogic2 businessLogic2 = this._JalmeZoSession.Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", "Business logic 2") as IBusinessLogic2;
                        // Throwing here still closes the progress window in the finally block, and
                        // the exception then leaves the click handler.
                        if (businessLogic2 == null)
                            throw new InvalidOperationException("Failed to get IBusinessLogic2 interface!");

                        // Every child gets the owner of the selected object, which is passed with
                        // the selected id to the recursive owner change.
                        DS.OID oidOwner = this._JalmeZoSession.ObjectDataManager.AccessControlManager.GetOwner(this._CurrentSelectionContext[0].Object.Id);
                        for (int i = 0; i < object_oids.Length; ++i) {
                            this._ProgresString = object_names[i];
                            // With 3 objects the steps are 33 - 0 = 33, 66 - 33 = 33 and 100 - 66
                            // = 34.
                            this._ProgresStepAdd = (i + 1) * 100 / object_oids.Length - i * 100 / object_oids.Length;
                            businessLogic2.RecursiveChangeOwner(object_oids[i], oidOwner, this._CurrentSelectionContext[0].Object.Id, new TPropertyTag[0]);
                        }
                    } else {  
                        // In this branch the bar advances after each SetParent call, while the
                        // branch above advances it before each owner change.
                        for (int i = 0; i < object_oids.Length; ++i) {

                            this._ProgresString = object_names[i];
                            this._JalmeZoSession.ObjectDataManager.AccessControlManager.SetParent(object_oids[i], this._CurrentSelectionContext[0].Object.Id);
                            this._ProgresStepAdd = (i + 1) * 100 / object_oids.Length - i * 100 / object_oids.Length;
                        }
                    }
                }
            }
            } finally {
                // Closing runs on the progress window's thread once its window exists.
                this._CloseProgress();
            }
        }

        /// <summary>
        /// Sleeps 1 ms at a time while the progress thread is alive but its window has no handle
        /// yet; if the thread ends first without a handle, nothing is closed.
        /// </summary>
        private void _CloseProgress() {
            ChangeParentForObjects progress = this._FormProgress;
            Thread thread = this.ThreadProgress;
            while (thread != null && thread.IsAlive && !progress.IsHandleCreated)
                Thread.Sleep(1);
            if (progress.IsHandleCreated) {
                progress.Invoke(new ChangeParentForObjectsForm.VoidInvoker(delegate() {
                    progress.Close();
                }));
            }
        }

        private void _CancelButton_Click(object sender, EventArgs e) {
            this._CloseForm();
        }

        /// <summary>
        /// Aborting the progress thread raises ThreadAbortException inside it, and its handler
        /// closes the progress window.
        /// </summary>
        private void _CloseForm() {
            if (this.ThreadProgress != null)
                this.ThreadProgress.Abort();
            if (this._ObjectContainer != null)
                this._ObjectContainer = null;
            this.Close();
        }
    }
}
