/*
 * Provides a panel with a check box, a button and a label. The check box and button are exposed so
 * a host page can wire their events and toggle them. The host passes an array of file extensions
 * to UpdateExtLabel, which joins them with commas and shows the result through a resource format
 * string.
 */
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FileHandlingSettings
{
    public class AllowedFileExtensionsControl : UserControl
    {
        private IContainer components;
        private Button _ConfigureButton;
        private CheckBox _EnabledCheckBox;
        private Label _LabelFileTypes;

        public AllowedFileExtensionsControl()
        {
            InitializeComponent();
        }

        public Button ConfigureButton
        {
            get
            {
                return _ConfigureButton;
            }
        }

        public CheckBox EnableCheckBox
        {
            get
            {
                return _EnabledCheckBox;
            }
        }

        /// <summary>
        /// Joins the entries with ", ", adding a separator only once something has been written, so
        /// {"pdf", "doc"} gives "pdf, doc" and {"", "doc"} gives "doc". A null or empty array
        /// returns an empty string.
        /// </summary>
        private string _ComposeTextForLabel(string[] values)
        {
            if ((values != null) && (values.Length > 0))
            {
                var sb = new StringBuilder();

                for (int i = 0; i < values.Length; i++)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(values[i]);
                }

                return sb.ToString();
            }

            return string.Empty;
        }

        public void UpdateExtLabel(string[] fileExts)
        {
            string labelText = _ComposeTextForLabel(fileExts);
            // When the joined text is empty, the label is cleared instead of showing the resource
            // format with nothing in it.
            string fileTypes = string.IsNullOrEmpty(labelText) ? string.Empty : string.Format(Resource.ExtensionsText, labelText);

            _LabelFileTypes.Text = fileTypes;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllowedFileExtensionsControl));
            this._ConfigureButton = new System.Windows.Forms.Button();
            this._EnabledCheckBox = new System.Windows.Forms.CheckBox();
            this._LabelFileTypes = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _ConfigureButton
            // 
            resources.ApplyResources(this._ConfigureButton, "_ConfigureButton");
            this._ConfigureButton.Name = "_ConfigureButton";
            this._ConfigureButton.UseVisualStyleBackColor = true;
            // 
            // _EnabledCheckBox
            // 
            resources.ApplyResources(this._EnabledCheckBox, "_EnabledCheckBox");
            this._EnabledCheckBox.Name = "_EnabledCheckBox";
            this._EnabledCheckBox.UseVisualStyleBackColor = true;
            // 
            // _LabelFileTypes
            // 
            resources.ApplyResources(this._LabelFileTypes, "_LabelFileTypes");
            this._LabelFileTypes.AutoEllipsis = true;
            this._LabelFileTypes.Name = "_LabelFileTypes";
            // 
            // AllowedFileExtensionsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._LabelFileTypes);
            this.Controls.Add(this._ConfigureButton);
            this.Controls.Add(this._EnabledCheckBox);
            this.Name = "AllowedFileExtensionsControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
