// No part held a form implementing ISelectRouteTemplateForm, which 037's route page (RouteInplaceForm3) and 112's "send several
// documents on a route" ask ViewSite.BusinessLogic for; written from the interface and its callers: the route templates of the
// document type (RouteTemplatesContainerControl: personal, department and shared), "do not start", "close the card", OK/Cancel.
using System;
using System.Configuration;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SelectForm
{
    /// <summary>
    /// The dialog in which the user picks the route templates to send documents on.
    /// </summary>
    public class SelectRouteTemplateForm : Form, ISelectRouteTemplateForm, IPersistComponentSettings
    {
        readonly RouteTemplatesContainerControl _Templates = new RouteTemplatesContainerControl();
        readonly CheckBox _CheckBoxDontStartRoute = new CheckBox();
        readonly CheckBox _CheckBoxCloseParentForm = new CheckBox();
        readonly Button _ButtonOK = new Button();
        readonly Button _ButtonCancel = new Button();

        public SelectRouteTemplateForm(IJalmeZoSession session, DS.OID documentTypeOID)
        {
            Text = Resources.SelectRouteTemplateForm_Text;
            ClientSize = new System.Drawing.Size(508, 560);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            _Templates.Name = "_RouteTemplates";
            _Templates.Location = new System.Drawing.Point(0, 0);
            _Templates.Size = new System.Drawing.Size(508, 488);
            _Templates.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            _CheckBoxDontStartRoute.Name = "_CheckBoxDontStartRoute";
            _CheckBoxDontStartRoute.Text = Resources.SelectRouteTemplateForm_DontStartRoute;
            _CheckBoxDontStartRoute.SetBounds(12, 494, 240, 22);
            _CheckBoxDontStartRoute.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _CheckBoxCloseParentForm.Name = "_CheckBoxCloseParentForm";
            _CheckBoxCloseParentForm.Text = Resources.SelectRouteTemplateForm_CloseParentForm;
            _CheckBoxCloseParentForm.SetBounds(256, 494, 240, 22);
            _CheckBoxCloseParentForm.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

            _ButtonOK.Name = "_ButtonOK";
            _ButtonOK.Text = Resources.SelectRouteTemplateForm_OK;
            _ButtonOK.DialogResult = DialogResult.OK;
            _ButtonOK.SetBounds(340, 526, 75, 25);
            _ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _ButtonCancel.Name = "_ButtonCancel";
            _ButtonCancel.Text = Resources.SelectRouteTemplateForm_Cancel;
            _ButtonCancel.DialogResult = DialogResult.Cancel;
            _ButtonCancel.SetBounds(421, 526, 75, 25);
            _ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            AcceptButton = _ButtonOK;
            CancelButton = _ButtonCancel;

            Controls.AddRange(new Control[] { _Templates, _CheckBoxDontStartRoute, _CheckBoxCloseParentForm, _ButtonOK, _ButtonCancel });

            // Every user chooses among the shared and his department's templates as well as his own.
            _Templates.LoadControl(session, documentTypeOID, true);
            _Templates.ObjectContainerView.SelectionChanged += (sender, e) => _UpdateButtons();
            _UpdateButtons();
        }

        // OK is offered once a template is chosen.
        void _UpdateButtons()
        {
            _ButtonOK.Enabled = _Templates.ObjectContainerView.Selection.GetSelectedRowCount() > 0;
        }

        public Form Form
        {
            get { return this; }
        }

        public bool CloseAfterExecutionVisible
        {
            set { _CheckBoxCloseParentForm.Visible = value; }
        }

        public bool CloseParentForm
        {
            get { return _CheckBoxCloseParentForm.Visible && _CheckBoxCloseParentForm.Checked; }
        }

        public bool DontStartRoute
        {
            get { return _CheckBoxDontStartRoute.Checked; }
        }

        public DS.OID[] SelectedRouteOIDs
        {
            get { return SelectionProviderHelper.GetSelectedOIDs(_Templates.ObjectContainerView.Selection).ToArray(); }
        }

        public IFormManager FormManager
        {
            get { return _Templates.FormManager; }
            set { _Templates.FormManager = value; }
        }

        #region IPersistComponentSettings: the list last shown (personal, department or shared)

        public bool SaveSettings
        {
            get { return _Templates.SaveSettings; }
            set { _Templates.SaveSettings = value; }
        }

        public string SettingsKey
        {
            get { return _Templates.SettingsKey; }
            set { _Templates.SettingsKey = value; }
        }

        public void LoadComponentSettings()
        {
            _Templates.LoadComponentSettings();
        }

        public void ResetComponentSettings()
        {
            _Templates.ResetComponentSettings();
        }

        public void SaveComponentSettings()
        {
            _Templates.SaveComponentSettings();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _Templates.Shutdown();
            base.Dispose(disposing);
        }
    }
}
