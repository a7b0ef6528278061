/*
 * Extends the simple settings control with one checkbox and a stored date, date-time or time
 * format. The Format setter loads a format and sets the checkbox and its recorded baseline
 * together. Checkbox changes raise the base value-changed notification. Dirty combines the base
 * state with whether the checkbox now differs from that baseline. FillObjectHolder writes through
 * the base class and then takes the current checkbox state as the new baseline, so Dirty reflects
 * only checkbox edits made since the last load or save.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls
{
    public class DateTimeSettingsControl : SimpleSettingsControl
    {
        /// <summary>
        /// Checkbox state recorded when Format was last set or the holder was last filled;
        /// DontUseUTCDirty compares the live checkbox against it.
        /// </summary>
        private bool _InitializeDontUseUTCTimeValue = false;
        /// <summary>
        /// Last date, date-time or time format given to the Format setter; any other value leaves
        /// it unchanged.
        /// </summary>
        private AttributeFormat _Format;

        public DateTimeSettingsControl()
        {
            this.InitializeComponent();
            // Ticking or clearing the checkbox raises the base class's value-changed notification.
            this._CheckBoxDontUseUTC.CheckedChanged += delegate(object a, EventArgs b)
            {
                this._FireValueChanged();
            };
        }

        /// <summary>
        /// The getter hands back the stored format as its integer value.
        /// </summary>
        public override int Format
        {
            get
            {
                bool isChecked = this._CheckBoxDontUseUTC.Checked;
                if (isChecked == true)
                {
                    if (this._Format == AttributeFormat.Date)
                    {
                        return (int)AttributeFormat.Date;
                    }
                    else if (this._Format == AttributeFormat.DateTime)
                    {
                        return (int)AttributeFormat.DateTime;
                    }
                    else if (this._Format == AttributeFormat.Time)
                    {
                        return (int)AttributeFormat.Time;
                    }
                    else
                    {
                        return (int)this._Format;
                    }
                }
                else
                {
                    return (int)this._Format;
                }
            }
            set
            {
                // Casts the integer back to AttributeFormat; a value other than date, date-time or
                // time keeps the previous _Format.
                AttributeFormat format = (AttributeFormat)value;
                bool isChecked = false;
                if (format == AttributeFormat.Date || format == AttributeFormat.DateTime || format == AttributeFormat.Time)
                {
                    this._Format = format;
                }
                else if (format == AttributeFormat.Date)
                {
                    this._Format = AttributeFormat.Date;
                    isChecked = true;
                }
                else if (format == AttributeFormat.DateTime)
                {
                    this._Format = AttributeFormat.DateTime;
                    isChecked = true;
                }
                else if (format == AttributeFormat.Time)
                {
                    this._Format = AttributeFormat.Time;
                    isChecked = true;
                }
                // Setting the checkbox and its baseline in one step means loading a format does
                // not by itself make Dirty true, though changing Checked here still raises
                // value-changed through the constructor's handler.
                this._InitializeDontUseUTCTimeValue = this._CheckBoxDontUseUTC.Checked = isChecked;
            }
        }

        public override short TagType
        {
            get
            {
                return (short)DS.ptTime.ConstVal;
            }
        }

        private bool DontUseUTCDirty
        {
            get
            {
                // True only when the checkbox differs from its baseline: with baseline false,
                // ticking the box gives true, and clearing it again gives false.
                return this._CheckBoxDontUseUTC.Checked == this._InitializeDontUseUTCTimeValue ? false : true;
            }
        }

        public override bool Dirty
        {
            get
            {
                return base.Dirty || this.DontUseUTCDirty == true;
            }
        }

        public override void FillObjectHolder(IObjectHolder objectHolder)
        {
            base.FillObjectHolder(objectHolder);
            // After the base class writes its values, the current checkbox state becomes the
            // baseline, so DontUseUTCDirty stays false until the box changes again.
            this._InitializeDontUseUTCTimeValue = this._CheckBoxDontUseUTC.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateTimeSettingsControl));
            this._CheckBoxDontUseUTC = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _CheckBoxDontUseUTC
            // 
            resources.ApplyResources(this._CheckBoxDontUseUTC, "_CheckBoxDontUseUTC");
            this._CheckBoxDontUseUTC.Name = "_CheckBoxDontUseUTC";
            this._CheckBoxDontUseUTC.UseVisualStyleBackColor = true;
            // 
            // DateTimeSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._CheckBoxDontUseUTC);
            this.Name = "DateTimeSettingsControl";
            this.Controls.SetChildIndex(this._RequiredFieldCheckBox, 0);
            this.Controls.SetChildIndex(this._MinLabel, 0);
            this.Controls.SetChildIndex(this._MinTextBox, 0);
            this.Controls.SetChildIndex(this._MaxLabel, 0);
            this.Controls.SetChildIndex(this._MaxTextBox, 0);
            this.Controls.SetChildIndex(this._CheckBoxDontUseUTC, 0);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox _CheckBoxDontUseUTC;
        #endregion
    }
}
