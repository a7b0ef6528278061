/*
 * Shows a modal settings dialog built from the plugin manager's global settings pages, listed in a
 * navigation list and shown one at a time in the main panel. Each page control is created only
 * when its list item is first selected, then cached. Apply is enabled while any created page is
 * dirty. OK and Apply check CanSave on every created page before any page saves. Form size and
 * page settings are loaded and saved through IPersistComponentSettings under one shared
 * SettingsKey, and ApplicationSettingsFormHelper runs that sequence around ShowDialog. A custom
 * layout engine places the list, panel and buttons from the form's current size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;
using System.Configuration;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings
{
    public class ApplicationSettingsForm : Form, IPersistComponentSettings
    {
        /// <summary>
        /// Used to check page licenses while the list is built and handed to each page's
        /// Initialize, so it must be set before _Initialize runs.
        /// </summary>
        readonly IJalmeZoSession _JalmeZoSession;

        /// <summary>
        /// Base window title; activating a page shows it as "base - page name".
        /// </summary>
        string _SettingsText;

        /// <summary>
        /// Has one key per listed page. The value stays null until the page is first selected, and
        /// every loop over this map skips null values, so pages never opened are never loaded,
        /// validated or saved.
        /// </summary>
        readonly Dictionary<IGlobalSettingsInfo, IGlobalSettingsControl> _GlobalSettingsInfosOnControls = new Dictionary<IGlobalSettingsInfo, IGlobalSettingsControl>();

        /// <summary>
        /// Lets validation move the selection back to a page that refuses to save.
        /// </summary>
        readonly Dictionary<IGlobalSettingsInfo, ListViewItem> _SettingsInfoOnListViewItem = new Dictionary<IGlobalSettingsInfo, ListViewItem>();

        /// <summary>
        /// Target of Reset to default; set when a page is created and again when it is activated.
        /// </summary>
        IGlobalSettingsControl _CurrentSelectedGlobalSettingsControl;

        /// <summary>
        /// The page control currently shown, hidden before another page is shown.
        /// </summary>
        Control _VisibleControl;

        /// <summary>
        /// This form's own instance, not Settings.Default; it stores the window size and holds the
        /// SettingsKey that is copied to the pages.
        /// </summary>
        readonly Settings _Settings = new Settings();

        private System.ComponentModel.IContainer components = null;

        private ImageList _ImageList;

        private ListView _NavigationListView;

        private Panel _MainPanel;

        private Button _ResetToDefaultButton;

        private Button _OKButton;

        private Button _CancelButton;

        private Button _ApplyButton;

        public ApplicationSettingsForm(IJalmeZoSession jalmeZoSession)
        {
            InitializeComponent();

            FontApplier.ApplyFont(this);

            // A stored value of 0 or 1–9 keeps the designer width of the navigation list. Values
            // from 10 up widen it 5 px per step and are capped at 12: for example 11 gives 125 and
            // 14 is clamped to 12, giving 130.
            int TextSize = ProcessorAcceleration.Settings.Default.InterfaceElementsTextSize;

            if (TextSize != 0)
            {
                if (TextSize > 9)
                {
                    if (TextSize > 12)
                        TextSize = 12;

                    int listViewWidth = 115;

                    switch (TextSize)
                    {
                        case 10:
                            listViewWidth = 120;
                            break;
                        case 11:
                            listViewWidth = 125;
                            break;
                        case 12:
                            listViewWidth = 130;
                            break;
                    }

                    _NavigationListView.Size = new Size(listViewWidth, _NavigationListView.Size.Height);
                }
            }

            // Assigned before _Initialize because _IsLicenseKey calls into the session.
            _JalmeZoSession = jalmeZoSession;

            // Every selection change activates the selected page, including changes made by
            // _SelectItem during validation.
            _NavigationListView.SelectedIndexChanged += new EventHandler(_NavigationListView_SelectedIndexChanged);

            _Initialize();

            // Apply is enabled only while some created page reports Dirty.
            _UpdateButtons();

            _SettingsText = this.Text;
        }

        void _NavigationListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            _ActivateSelectedControl();
        }

        void _ActivateSelectedControl()
        {
            _ActivateControl(_GetSelectedSettingsInfo());
        }

        /// <summary>
        /// A null info, or no control for it, leaves the current page and title unchanged.
        /// </summary>
        void _ActivateControl(IGlobalSettingsInfo globalSettingsInfo)
        {
            IGlobalSettingsControl globalSettingsControl = GetActivatedSelectedControl(globalSettingsInfo);
            if (globalSettingsControl == null)
            {
                return;
            }

            _CurrentSelectedGlobalSettingsControl = globalSettingsControl;
            Text = String.Format("{0} - {1}", _SettingsText, globalSettingsInfo.DisplayName);

            _ShowControl(globalSettingsControl.SettingsControl);

            globalSettingsControl.Activate();
        }

        /// <summary>
        /// Returns the cached control or creates it. _InitializeControl runs only on first
        /// creation, so settings are loaded once and DirtyChanged gets one handler per control.
        /// Entries seeded with null by _Initialize read as null from TryGetValue, which sends them
        /// down the creation path.
        /// </summary>
        IGlobalSettingsControl GetActivatedSelectedControl(IGlobalSettingsInfo selectedSettingsInfo)
        {
            if (selectedSettingsInfo == null)
            {
                return null;
            }

            IGlobalSettingsControl globalSettingsControl;
            _GlobalSettingsInfosOnControls.TryGetValue(selectedSettingsInfo, out globalSettingsControl);
            if (globalSettingsControl == null)
            {
                globalSettingsControl = selectedSettingsInfo.CreateInstance();
                _GlobalSettingsInfosOnControls[selectedSettingsInfo] = globalSettingsControl;
                _InitializeControl(globalSettingsControl);
            }

            return globalSettingsControl;
        }

        void _InitializeControl(IGlobalSettingsControl globalSettingsControl)
        {
            // This is set when a page control is first created, and again each time a page is
            // activated. Reset to default acts on this control.
            _CurrentSelectedGlobalSettingsControl = globalSettingsControl;
            // Docked to fill the panel; _ShowControl handles visibility.
            _AppendControlToMainPanel(globalSettingsControl.SettingsControl);

            IPersistComponentSettings persistComponentSettings = globalSettingsControl.SettingsControl as IPersistComponentSettings;
            if (persistComponentSettings != null)
            {
                // The key is copied here because the SettingsKey setter only reaches pages that
                // already exist. This gives a page created later the same scope before it loads.
                persistComponentSettings.SettingsKey = SettingsKey;
                persistComponentSettings.LoadComponentSettings();
            }

            // Runs after the persisted settings have been loaded into the control.
            globalSettingsControl.Initialize(_JalmeZoSession);
            globalSettingsControl.DirtyChanged += new EventHandler(globalSettingsControl_DirtyChanged);
        }

        void globalSettingsControl_DirtyChanged(object sender, EventArgs e)
        {
            _UpdateButtons();
        }

        void _UpdateButtons()
        {
            bool dirty = Dirty;
            _ApplyButton.Enabled = dirty;
        }

        /// <summary>
        /// Pages that were never opened have null entries and count as clean.
        /// </summary>
        public bool Dirty
        {
            get
            {
                foreach (KeyValuePair<IGlobalSettingsInfo, IGlobalSettingsControl> item in _GlobalSettingsInfosOnControls)
                {
                    if (item.Value != null && item.Value.Dirty)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Returns null unless exactly one item is selected. When _SelectItem clears the selection,
        /// the change it raises therefore activates nothing.
        /// </summary>
        IGlobalSettingsInfo _GetSelectedSettingsInfo()
        {
            if (_NavigationListView.SelectedIndices.Count != 1)
            {
                return null;
            }

            return _NavigationListView.SelectedItems[0].Tag as IGlobalSettingsInfo;
        }

        /// <summary>
        /// Lists pages in the order given by GlobalSettingsInfosByPriority. Each listed page is
        /// seeded with a null control and an image keyed by its UniqueName. The first listed item
        /// is selected at the end; if no page passes the filter, nothing is selected.
        /// </summary>
        void _Initialize()
        {
            IGlobalSettingsInfo[] globalSettingsInfos = PluginManagment.GlobalSettingsInfosByPriority;
            ListViewItem firstListViewItem = null;

            foreach (IGlobalSettingsInfo globalSettingsInfo in globalSettingsInfos)
            {
                IGlobalSettingsInfo2 globalSettingsInfo2 = globalSettingsInfo as IGlobalSettingsInfo2;

                // Infos without IGlobalSettingsInfo2 are always listed; the others need a license
                // value that parses as true.
                if (globalSettingsInfo2 == null
                    || _IsLicenseKey(globalSettingsInfo2))
                {
                    _GlobalSettingsInfosOnControls[globalSettingsInfo] = null;
                    _ImageList.Images.Add(globalSettingsInfo.UniqueName, globalSettingsInfo.Image);

                    ListViewItem listViewItem = new ListViewItem()
                    {
                        Name = globalSettingsInfo.UniqueName,
                        ImageKey = globalSettingsInfo.UniqueName,
                        Text = globalSettingsInfo.DisplayName,
                        ToolTipText = globalSettingsInfo.Description,
                        Tag = globalSettingsInfo
                    };

                    if (firstListViewItem == null)
                    {
                        firstListViewItem = listViewItem;
                    }

                    _NavigationListView.Items.Add(listViewItem);
                    _SettingsInfoOnListViewItem[globalSettingsInfo] = listViewItem;
                }
            }

            _SelectItem(firstListViewItem);
        }

        /// <summary>
        /// Returns true only when the license value parses as Boolean true, which Boolean.TryParse
        /// accepts case-insensitively. An empty or whitespace value, an unparsable value or any
        /// exception gives false, which hides the page.
        /// </summary>
        bool _IsLicenseKey(IGlobalSettingsInfo2 globalSettingsInfo2)
        {
            bool result = false;

            try
            {
                string value = _JalmeZoSession.GetLicenseValue(globalSettingsInfo2.LicenseKey);
                if (!String.IsNullOrWhiteSpace(value))
                {
                    Boolean.TryParse(value, out result);
                    return result;
                }
                else
                    return result;
            }
            catch
            {
                return result;
            }
        }

        void _AppendControlToMainPanel(Control control)
        {
            control.Dock = DockStyle.Fill;
            _MainPanel.Controls.Add(control);
        }

        void _ShowControl(Control control)
        {
            // Hides the previous page first so only one page in the panel is visible.
            _HideVisibleControl();

            if (!control.Visible)
                control.Visible = true;

            _VisibleControl = control;
        }

        void _HideVisibleControl()
        {
            if (_VisibleControl == null)
            {
                return;
            }

            _VisibleControl.Visible = false;
        }

        #region IPersistComponentSettings Members


        /// <summary>
        /// Page settings are loaded only for pages created so far; later pages load in
        /// _InitializeControl.
        /// </summary>
        public void LoadComponentSettings()
        {
            _LoadSettings();

            foreach (KeyValuePair<IGlobalSettingsInfo, IGlobalSettingsControl> globalSettingsInfoOnControl in _GlobalSettingsInfosOnControls)
            {
                if (globalSettingsInfoOnControl.Value != null)
                {
                    IPersistComponentSettings persistControlComponentSettings = globalSettingsInfoOnControl.Value.SettingsControl as IPersistComponentSettings;
                    if (persistControlComponentSettings != null)
                    {
                        persistControlComponentSettings.LoadComponentSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Clears the stored values, then reapplies the resulting size and resets each created
        /// page.
        /// </summary>
        public void ResetComponentSettings()
        {
            _Settings.Reset();

            _LoadSettings();

            foreach (KeyValuePair<IGlobalSettingsInfo, IGlobalSettingsControl> globalSettingsInfoOnControl in _GlobalSettingsInfosOnControls)
            {
                if (globalSettingsInfoOnControl.Value != null)
                {
                    IPersistComponentSettings persistControlComponentSettings = globalSettingsInfoOnControl.Value.SettingsControl as IPersistComponentSettings;
                    if (persistControlComponentSettings != null)
                    {
                        persistControlComponentSettings.ResetComponentSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Any exception while reading or applying the stored size is swallowed, which keeps the
        /// current size.
        /// </summary>
        void _LoadSettings()
        {
            try
            {
                Size settingsFormSize = _Settings.SettingsFormSize;
                this.Size = settingsFormSize;
            }
            catch
            {
            }
        }


        /// <summary>
        /// Created pages save their persisted settings before _Settings.Save writes the form's own
        /// values.
        /// </summary>
        public void SaveComponentSettings()
        {
            _Settings.SettingsFormSize = Size;

            foreach (KeyValuePair<IGlobalSettingsInfo, IGlobalSettingsControl> globalSettingsInfoOnControl in _GlobalSettingsInfosOnControls)
            {
                if (globalSettingsInfoOnControl.Value != null)
                {
                    IPersistComponentSettings persistControlComponentSettings = globalSettingsInfoOnControl.Value.SettingsControl as IPersistComponentSettings;
                    if (persistControlComponentSettings != null)
                    {
                        persistControlComponentSettings.SaveComponentSettings();
                    }
                }
            }

            _Settings.Save();
        }

        public bool SaveSettings { get; set; }

        public string SettingsKey
        {
            get
            {
                return _Settings.SettingsKey;
            }
            // Passes the new key on to pages that already exist; pages created later pick it up in
            // _InitializeControl.
            set
            {
                _Settings.SettingsKey = value;

                foreach (KeyValuePair<IGlobalSettingsInfo, IGlobalSettingsControl> globalSettingsInfoOnControl in _GlobalSettingsInfosOnControls)
                {
                    if (globalSettingsInfoOnControl.Value != null)
                    {
                        IPersistComponentSettings persistControlComponentSettings = globalSettingsInfoOnControl.Value.SettingsControl as IPersistComponentSettings;
                        if (persistControlComponentSettings != null)
                        {
                            persistControlComponentSettings.SettingsKey = value;
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Does nothing until a page has been created.
        /// </summary>
        void _ResetToDefaultButton_Click(object sender, EventArgs e)
        {
            if (_CurrentSelectedGlobalSettingsControl != null)
            {
                _CurrentSelectedGlobalSettingsControl.ResetToDefault();
            }
        }

        void _OKButton_Click(object sender, EventArgs e)
        {
            // _OKButton has DialogResult OK; the dialog is kept open when validation stops the save.
            if (Dirty && !_ValidateCanSave())
            {
                DialogResult = DialogResult.None;
                return;
            }

            // If nothing is dirty, the dialog still closes with OK and nothing is saved.
            _SaveChanges();
        }

        /// <summary>
        /// Every created page must pass CanSave before any page's SaveChanges is called, so one
        /// blocking page prevents all saves. After saving, Apply is refreshed from the pages' new
        /// Dirty state.
        /// </summary>
        void _SaveChanges()
        {
            if (!Dirty)
            {
                return;
            }

            if (!_ValidateCanSave())
            {
                return;
            }

            foreach (KeyValuePair<IGlobalSettingsInfo, IGlobalSettingsControl> globalSettingsInfoOnControl in _GlobalSettingsInfosOnControls)
            {
                if (globalSettingsInfoOnControl.Value != null)
                {
                    globalSettingsInfoOnControl.Value.SaveChanges();
                }
            }

            _UpdateButtons();
        }

        /// <summary>
        /// Selects the first blocking page it finds that has a list item, which activates and shows
        /// it, and reports failure. A blocking page with no list item is passed over.
        /// </summary>
        bool _ValidateCanSave()
        {
            foreach (KeyValuePair<IGlobalSettingsInfo, IGlobalSettingsControl> globalSettingsInfoOnControl in _GlobalSettingsInfosOnControls)
            {
                if (globalSettingsInfoOnControl.Key != null
                    && globalSettingsInfoOnControl.Value != null
                    && !globalSettingsInfoOnControl.Value.CanSave)
                {
                    ListViewItem listViewItem;
                    _SettingsInfoOnListViewItem.TryGetValue(globalSettingsInfoOnControl.Key, out listViewItem);

                    if (listViewItem != null)
                    {
                        _SelectItem(listViewItem);

                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A null item is ignored. Clearing first raises a change with no selection, which
        /// activates nothing; setting Selected then activates the page.
        /// </summary>
        void _SelectItem(ListViewItem listViewItem)
        {
            if (listViewItem == null)
            {
                return;
            }

            _NavigationListView.SelectedIndices.Clear();
            listViewItem.Selected = true;
        }

        void _ApplyButton_Click(object sender, EventArgs e)
        {
            _SaveChanges();
        }

        /// <summary>
        /// The button's DialogResult Cancel closes the dialog, and no page's SaveChanges is called.
        /// </summary>
        void _CancelButton_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationSettingsForm));
            this._NavigationListView = new System.Windows.Forms.ListView();
            this._ImageList = new System.Windows.Forms.ImageList(this.components);
            this._MainPanel = new System.Windows.Forms.Panel();
            this._ResetToDefaultButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._ApplyButton = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this._NavigationListView.HideSelection = false;
            this._NavigationListView.LargeImageList = this._ImageList;
            resources.ApplyResources(this._NavigationListView, "_NavigationListView");
            this._NavigationListView.MultiSelect = false;
            this._NavigationListView.Name = "_NavigationListView";
            this._NavigationListView.ShowItemToolTips = true;
            this._NavigationListView.UseCompatibleStateImageBehavior = false;

            this._ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_ImageList.ImageStream")));
            this._ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this._ImageList.Images.SetKeyName(0, "");

            resources.ApplyResources(this._MainPanel, "_MainPanel");
            this._MainPanel.Name = "_MainPanel";

            resources.ApplyResources(this._ResetToDefaultButton, "_ResetToDefaultButton");
            this._ResetToDefaultButton.Name = "_ResetToDefaultButton";
            this._ResetToDefaultButton.UseVisualStyleBackColor = true;
            this._ResetToDefaultButton.Click += new System.EventHandler(this._ResetToDefaultButton_Click);

            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);

            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);

            resources.ApplyResources(this._ApplyButton, "_ApplyButton");
            this._ApplyButton.Name = "_ApplyButton";
            this._ApplyButton.UseVisualStyleBackColor = true;
            this._ApplyButton.Click += new System.EventHandler(this._ApplyButton_Click);

            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._ApplyButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._ResetToDefaultButton);
            this.Controls.Add(this._NavigationListView);
            this.Controls.Add(this._MainPanel);
            this.Name = "ApplicationSettingsForm";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Replaces the default layout with the fixed positioning in
        /// ApplicationSettingsFormLayoutEngine.
        /// </summary>
        public override LayoutEngine LayoutEngine
        {
            get { return ApplicationSettingsFormLayoutEngine.Instance; }
        }

        /// <summary>
        /// One shared instance, created on first access to Instance.
        /// </summary>
        class ApplicationSettingsFormLayoutEngine : LayoutEngine
        {
            static ApplicationSettingsFormLayoutEngine _LayoutEngine;

            public static ApplicationSettingsFormLayoutEngine Instance
            {
                get
                {
                    if (_LayoutEngine == null)
                    {
                        _LayoutEngine = new ApplicationSettingsFormLayoutEngine();
                    }

                    return _LayoutEngine;
                }
            }

            /// <summary>
            /// Does nothing while the form is hidden. Returning false tells the framework the
            /// parent does not need another layout pass.
            /// </summary>
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                ApplicationSettingsForm form = container as ApplicationSettingsForm;

                if (form == null || !form.Visible)
                {
                    return false;
                }

                // Example: with a 640×480 form, a 23 px button and a 23 px caption, the list and
                // panel are 480−23−23−30 = 404 px tall. With a 115 px list, the panel is
                // 640−115−20 = 505 px wide.
                int mainPanelHeight = form.Height  - form._ResetToDefaultButton.Height - SystemInformation.CaptionHeight - 30;
                form._NavigationListView.SetBounds(0, 0, form._NavigationListView.Width, mainPanelHeight);                

                int mainPanelWidth = form.Width - form._NavigationListView.Width - 20;       
                form._MainPanel.SetBounds(form._NavigationListView.Width, 0, mainPanelWidth, mainPanelHeight);
                // Puts the panel behind the list and buttons in z-order.
                form._MainPanel.SendToBack();

                // With the numbers above, buttonsTop is 409, 5 px below the bottom of the panel.
                int buttonsTop = form.Height - form._ResetToDefaultButton.Height - SystemInformation.CaptionHeight - 25;
                form._ResetToDefaultButton.SetBounds(12, buttonsTop, form._ResetToDefaultButton.Width, form._ResetToDefaultButton.Height);

                // Right-aligns Cancel, Apply and OK with 5 px gaps. With 75 px buttons on a 640 px
                // form, Cancel is at 545, Apply at 465 and OK at 385.
                int cancelLeft = form.Width - form._CancelButton.Width - 20;
                int applyLeft = form.Width - form._CancelButton.Width - form._ApplyButton.Width - 25;
                int okLeft = form.Width - form._CancelButton.Width - form._ApplyButton.Width - form._OKButton.Width - 30;

                form._OKButton.SetBounds(okLeft, buttonsTop, form._OKButton.Width, form._OKButton.Height);
                form._ApplyButton.SetBounds(applyLeft, buttonsTop, form._ApplyButton.Width, form._ApplyButton.Height);
                form._CancelButton.SetBounds(cancelLeft, buttonsTop, form._CancelButton.Width, form._CancelButton.Height);

                return true;
            }
        }
    }


    /// <summary>
    /// Settings class backed by ApplicationSettingsBase, whose storage goes through the provider
    /// named in the attribute. Its only setting is the dialog size.
    /// </summary>
    [global::System.Configuration.SettingsProviderAttribute(typeof(Dravodor.FUIS.Settings.CachedSettingsProvider))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {

        /// <summary>
        /// Shared thread-synchronized instance; the form uses its own instance instead of this one.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Per-user value that falls back to 640×480.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("640, 480")]
        public global::System.Drawing.Size SettingsFormSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["SettingsFormSize"]));
            }
            set
            {
                this["SettingsFormSize"] = value;
            }
        }        
    }

    /// <summary>
    /// Static SettingsKey is shared by every dialog this helper opens.
    /// </summary>
    public class ApplicationSettingsFormHelper
    {
        public static string SettingsKey { get; set; }

        /// <summary>
        /// Order matters: the key is set before loading so the dialog loads from the right scope.
        /// Settings are saved after ShowDialog whatever the result, so the window size is kept even
        /// on Cancel. The using block disposes the form afterwards.
        /// </summary>
        public static DialogResult ShowDialog(IJalmeZoSession jalmeZoSession)
        {
            using (ApplicationSettingsForm applicationSettingsForm = new ApplicationSettingsForm(jalmeZoSession))
            {
                applicationSettingsForm.SettingsKey = SettingsKey;
                applicationSettingsForm.LoadComponentSettings();

                DialogResult result = applicationSettingsForm.ShowDialog();

                applicationSettingsForm.SaveComponentSettings();

                return result;
            }
        }

        /// <summary>
        /// Returns the form without setting a key or loading settings; the caller owns and disposes
        /// it.
        /// </summary>
        public static Form OpenNewApplicationSettingsForm(IJalmeZoSession jalmeZoSession)
        {
            return new ApplicationSettingsForm(jalmeZoSession);
        }
    }
}
