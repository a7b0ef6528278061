using System;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using GuiDS = Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using GuiView = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using ExternalModules = Dravodor.JalmeZo.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.Controllable
{
    partial class StatementOnControlForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatementOnControlForm));
            this._AutoSetCheckBox = new System.Windows.Forms.CheckBox();
            this._ControlLabel = new System.Windows.Forms.Label();
            this._ComboBoxControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._SupervisisoryPerson = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._SupervisoryPersonLabel = new System.Windows.Forms.Label();
            this._StatementOnControlGroupBox = new System.Windows.Forms.GroupBox();
            this._StatementOnControlGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _AutoSetCheckBox
            // 
            resources.ApplyResources(this._AutoSetCheckBox, "_AutoSetCheckBox");
            this._AutoSetCheckBox.Name = "_AutoSetCheckBox";
            this._AutoSetCheckBox.UseVisualStyleBackColor = true;
            this._AutoSetCheckBox.CheckedChanged += new System.EventHandler(this._AutoSetCheckBox_CheckedChanged);
            // 
            // _ControlLabel
            // 
            resources.ApplyResources(this._ControlLabel, "_ControlLabel");
            this._ControlLabel.Name = "_ControlLabel";
            // 
            // _ComboBoxControl
            // 
            resources.ApplyResources(this._ComboBoxControl, "_ComboBoxControl");
            this._ComboBoxControl.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_ComboBoxControl.ButtonImageEdit")));
            this._ComboBoxControl.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_ComboBoxControl.ButtonImageOpen")));
            this._ComboBoxControl.ContentsRestriction = null;
            this._ComboBoxControl.DisableAutoselect = false;
            this._ComboBoxControl.DisplayAttributeTag = null;
            this._ComboBoxControl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBoxControl.EnableSelectButton = false;
            this._ComboBoxControl.FormManager = null;
            this._ComboBoxControl.MinimumSize = new System.Drawing.Size(0, 21);
            this._ComboBoxControl.Name = "_ComboBoxControl";
            this._ComboBoxControl.ReadOnly = false;
            this._ComboBoxControl.RecursiveDictionaryQuery = false;
            this._ComboBoxControl.SelectButtonOnly = false;
            this._ComboBoxControl.SelectIfContentMatched = false;
            // 
            // _SupervisisoryPerson
            // 
            resources.ApplyResources(this._SupervisisoryPerson, "_SupervisisoryPerson");
            this._SupervisisoryPerson.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_SupervisisoryPerson.ButtonImageEdit")));
            this._SupervisisoryPerson.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_SupervisisoryPerson.ButtonImageOpen")));
            this._SupervisisoryPerson.ContentsRestriction = null;
            this._SupervisisoryPerson.DisableAutoselect = false;
            this._SupervisisoryPerson.DisplayAttributeTag = null;
            this._SupervisisoryPerson.FormManager = null;
            this._SupervisisoryPerson.MinimumSize = new System.Drawing.Size(0, 21);
            this._SupervisisoryPerson.Name = "_SupervisisoryPerson";
            this._SupervisisoryPerson.ReadOnly = false;
            this._SupervisisoryPerson.RecursiveDictionaryQuery = false;
            this._SupervisisoryPerson.SelectButtonOnly = false;
            this._SupervisisoryPerson.SelectIfContentMatched = false;
            // 
            // _SupervisoryPersonLabel
            // 
            resources.ApplyResources(this._SupervisoryPersonLabel, "_SupervisoryPersonLabel");
            this._SupervisoryPersonLabel.Name = "_SupervisoryPersonLabel";
            // 
            // _StatementOnControlGroupBox
            // 
            this._StatementOnControlGroupBox.Controls.Add(this._AutoSetCheckBox);
            this._StatementOnControlGroupBox.Controls.Add(this._SupervisisoryPerson);
            this._StatementOnControlGroupBox.Controls.Add(this._ControlLabel);
            this._StatementOnControlGroupBox.Controls.Add(this._SupervisoryPersonLabel);
            this._StatementOnControlGroupBox.Controls.Add(this._ComboBoxControl);
            resources.ApplyResources(this._StatementOnControlGroupBox, "_StatementOnControlGroupBox");
            this._StatementOnControlGroupBox.Name = "_StatementOnControlGroupBox";
            this._StatementOnControlGroupBox.TabStop = false;
            // 
            // StatementOnControlForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._StatementOnControlGroupBox);
            this.Name = "StatementOnControlForm";
            this.Load += new System.EventHandler(this.StatementOnControlForm_Load);
            this._StatementOnControlGroupBox.ResumeLayout(false);
            this._StatementOnControlGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private CheckBox _AutoSetCheckBox;
        private Label _ControlLabel;
        private ObjectReferenceValueEditorControl _ComboBoxControl;
        private ObjectReferenceValueEditorControl _SupervisisoryPerson;
        private Label _SupervisoryPersonLabel;
        private GroupBox _StatementOnControlGroupBox;

        /// <summary>
        /// Компоновка любит, когда все части формы в виде компонентов. Описан собственный метод расположения компонентов на форме.
        /// </summary>
        private class StatementOnControlFormLayoutEngine : LayoutEngine {
            private const int widthPadding = 5;
            private const int widthSppacerPadding = 10;
            private const int AutoPadding = 13;

            /// <summary>
            /// Экземпляр компоновщика.
            /// </summary>
            private static StatementOnControlFormLayoutEngine _Instance;
            /// <summary>
            /// Экземпляр компоновщика.
            /// </summary>
            public static StatementOnControlFormLayoutEngine Instance {
                get {
                    if (StatementOnControlFormLayoutEngine._Instance == null) {
                        StatementOnControlFormLayoutEngine._Instance = new StatementOnControlFormLayoutEngine();
                    }

                    return StatementOnControlFormLayoutEngine._Instance;
                }
            }

            /// <summary>
            /// Расположение компонентов на форме.
            /// </summary>
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs) {
                StatementOnControlForm panel = container as StatementOnControlForm;
                int leftTop = 17;
                int leftPadding = 6;

                panel._StatementOnControlGroupBox.SetBounds(panel.DisplayRectangle.X, panel.DisplayRectangle.Y, panel.Width, panel.Height);

                panel._AutoSetCheckBox.SetBounds(leftPadding, leftTop, panel._AutoSetCheckBox.Width, panel._AutoSetCheckBox.Height);
                leftTop += panel._AutoSetCheckBox.Height + widthPadding;

                panel._ControlLabel.SetBounds(leftPadding - 1, leftTop, panel._ControlLabel.Width, panel._ControlLabel.Height);
                leftTop += panel._ControlLabel.Height + widthPadding;

                panel._ComboBoxControl.SetBounds(leftPadding, leftTop, panel._StatementOnControlGroupBox.Width - AutoPadding, panel._ComboBoxControl.Height);
                leftTop += panel._ComboBoxControl.Height + widthSppacerPadding;

                panel._SupervisoryPersonLabel.SetBounds(leftPadding - 1, leftTop, panel._SupervisoryPersonLabel.Width, panel._SupervisoryPersonLabel.Height);
                leftTop += panel._SupervisoryPersonLabel.Height + widthPadding;

                panel._SupervisisoryPerson.SetBounds(leftPadding, leftTop, panel._StatementOnControlGroupBox.Width - AutoPadding, panel._SupervisisoryPerson.Height);

                return true;
            }
        }
    }
}
