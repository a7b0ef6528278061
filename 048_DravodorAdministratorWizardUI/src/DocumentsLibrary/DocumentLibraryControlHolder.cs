/*
 * Settings page for the documents library. On its first show it builds one DocumentLibraryControl
 * from the main form's session, the tool strip provider given to the constructor and the main
 * form's action manager. It docks the control to fill and adds it to the main form. Every show
 * makes the tools menu visible and asks the main form to display that same control instance. Url
 * stays empty until the control exists and then comes from the control.
 */
namespace Dravodor.AdministratorWizard.UI.DocumentsLibrary
{
    using System.Drawing;
    using System.Windows.Forms;

    using Dravodor.AdministratorWizard.UI.SettingsControls;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

    public class DocumentLibraryControlHolder : BaseSettingsControlHolder
    {
        private DocumentLibraryControl _DocumentLibraryControl;

        private IToolStripProvider _Provider;

        public DocumentLibraryControlHolder(IMainForm mainForm, IToolStripProvider provider)
            : base(mainForm)
        {
            _Provider = provider;
        }

        public override string UniqueName
        {
            get
            {
                return typeof(DocumentLibraryControlHolder).FullName;
            }
        }

        public override string DisplayName
        {
            get
            {
                return Dravodor.AdministratorWizard.Resource.DocumentsLibrary;
            }
        }

        public override string Description
        {
            get
            {
                return Dravodor.AdministratorWizard.Resource.DocumentsLibrary;
            }
        }

        public override Image Image
        {
            get
            {
                return Dravodor.AdministratorWizard.Resource.DocumentLibrary;
            }
        }

        private void _CreateDocumentsLibraryControlIfNeed()
        {
            // This runs before the early return, so the tools menu is made visible on every show,
            // not only the first.
            _MainForm.ToolsMenuVisible = true;
            if (_DocumentLibraryControl != null)
            {
                return;
            }

            _DocumentLibraryControl = new DocumentLibraryControl(_MainForm.DravodorAdministrativeSession, _Provider, _MainForm.ActionManagerInternal);
            _DocumentLibraryControl.Dock = DockStyle.Fill;
            // The control is added to the main form once, because later calls return early at the
            // null check above.
            _MainForm.AddControl(_DocumentLibraryControl);
        }

        public override Control ShowControl()
        {
            _CreateDocumentsLibraryControlIfNeed();
            _MainForm.ShowControl(_DocumentLibraryControl);
            return _DocumentLibraryControl;
        }

        public override string Url
        {
            get
            {
                // Before the first ShowControl there is no control, so an empty string is returned
                // instead of dereferencing null.
                if (_DocumentLibraryControl == null)
                {
                    return string.Empty;
                }

                return _DocumentLibraryControl.Url;
            }
        }
    }
}
