namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Settings
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using RoutesRoot = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutesRoot;

    /// <summary>
    /// Page of the routes root: whether routes may be deleted in the documents (attribute "Right to
    /// delete routes in the documents"); the new value holds for the routes started afterwards. The check
    /// box bears the attribute's display name. Built in code.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class RoutesSettingsForm : BasePropertiesControl
    {
        /// <summary>
        /// Identity under which the host registers this form.
        /// </summary>
        public static string UniqName = typeof(RoutesSettingsForm).FullName;

        private readonly CheckBox _RightDeleteRoutesCheckBox;
        private bool _InitialRightDeleteRoutes;
        private bool _Loading;

        public RoutesSettingsForm()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
            panel.Controls.Add(new Label { Text = Resources.RoutesSettingsForm_Description, AutoSize = true, Margin = new Padding(3, 3, 3, 12) });
            _RightDeleteRoutesCheckBox = new CheckBox { Text = RoutesRoot.Attributes.RightDeleteRoutesInDocuments.Name, AutoSize = true };
            panel.Controls.Add(_RightDeleteRoutesCheckBox);
            Controls.Add(panel);

            _RightDeleteRoutesCheckBox.CheckedChanged += _RightDeleteRoutesCheckBox_CheckedChanged;
        }

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            _Loading = true;
            try
            {
                var attribute = ObjectHolder.Category[RoutesRoot.Attributes.RightDeleteRoutesInDocuments.Tag];
                if (attribute != null)
                    _RightDeleteRoutesCheckBox.Text = attribute.DisplayName;

                // Deleting routes stays forbidden while the property is absent.
                var right = ObjectHolder[RoutesRoot.Attributes.RightDeleteRoutesInDocuments.Tag];
                _InitialRightDeleteRoutes = right != null && right.Exists && right.BoolValue;
                _RightDeleteRoutesCheckBox.Checked = _InitialRightDeleteRoutes;
            }
            finally
            {
                _Loading = false;
            }
        }

        private void _RightDeleteRoutesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!_Loading)
                ProcessValueChanged<bool>(RoutesRoot.Attributes.RightDeleteRoutesInDocuments.Tag, _InitialRightDeleteRoutes, _RightDeleteRoutesCheckBox.Checked);
        }
    }
}
