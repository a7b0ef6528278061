/*
 * A modal dialog that lets the user pick which weekdays count as days off. Its load handler fills
 * a drop-down list with nine fixed choices, each pairing display text with one or two DayOfWeek
 * values, and the caller reads the pick back through SelectedItem. OK and Cancel set the dialog
 * result, and Enter and Escape trigger them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.Calendar.Plugin
{
    internal class ApplyHolidayForm : Form
    {
        private IContainer components = (IContainer)null;
        private Button _ButtonCancel;
        private Button _ButtonOK;
        private PictureBox pictureBox1;
        private Label _LabelMain;
        private Label label1;
        private ComboBox _ComboBoxHolidays;

        public ApplyHolidayForm()
        {
            this.InitializeComponent();
        }

        private void ApplyHolidayForm_Load(object sender, EventArgs e)
        {
            // Add returns the new item's index, so num holds the position of the
            // Saturday-and-Sunday entry, which becomes the default choice.
            int num = this._ComboBoxHolidays.Items.Add((object)new HolidayItem(Resources.HolidaySatAndSun, new DayOfWeek[2]
      {
        DayOfWeek.Saturday,
        DayOfWeek.Sunday
      }));
            this._ComboBoxHolidays.Items.Add((object)new HolidayItem(Resources.HolidayFriAndSat, new DayOfWeek[2]
      {
        DayOfWeek.Friday,
        DayOfWeek.Saturday
      }));
            this._ComboBoxHolidays.Items.Add((object)new HolidayItem(Resources.HolidayMonday, new DayOfWeek[1]
            {
        DayOfWeek.Monday
            }));
            this._ComboBoxHolidays.Items.Add((object)new HolidayItem(Resources.HolidayTuesday, new DayOfWeek[1]
            {
        DayOfWeek.Tuesday
            }));
            this._ComboBoxHolidays.Items.Add((object)new HolidayItem(Resources.HolidayWednesday, new DayOfWeek[1]
            {
        DayOfWeek.Wednesday
            }));
            this._ComboBoxHolidays.Items.Add((object)new HolidayItem(Resources.HolidayThursday, new DayOfWeek[1]
            {
        DayOfWeek.Thursday
            }));
            this._ComboBoxHolidays.Items.Add((object)new HolidayItem(Resources.HolidayFriday, new DayOfWeek[1]
            {
        DayOfWeek.Friday
            }));
            this._ComboBoxHolidays.Items.Add((object)new HolidayItem(Resources.HolidaySaturday, new DayOfWeek[1]
            {
        DayOfWeek.Saturday
            }));
            this._ComboBoxHolidays.Items.Add((object)new HolidayItem(Resources.HolidaySunday, new DayOfWeek[1]
            {
        DayOfWeek.Sunday
            }));
            // Preselecting an entry means SelectedItem is not null when the user presses OK
            // without touching the list.
            this._ComboBoxHolidays.SelectedIndex = num;
        }

        internal HolidayItem SelectedItem
        {
            get
            {
                // The DropDownList style blocks free text, so the selected object is one of the
                // HolidayItem entries added on load, or null if none is selected.
                return (HolidayItem)this._ComboBoxHolidays.SelectedItem;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ApplyHolidayForm));
            this._ButtonCancel = new Button();
            this._ButtonOK = new Button();
            this.pictureBox1 = new PictureBox();
            this._LabelMain = new Label();
            this.label1 = new Label();
            this._ComboBoxHolidays = new ComboBox();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();
            componentResourceManager.ApplyResources((object)this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = DialogResult.Cancel;
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            componentResourceManager.ApplyResources((object)this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = DialogResult.OK;
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            componentResourceManager.ApplyResources((object)this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = (Image)Resources.image_Magic;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            componentResourceManager.ApplyResources((object)this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            componentResourceManager.ApplyResources((object)this.label1, "label1");
            this.label1.Name = "label1";
            componentResourceManager.ApplyResources((object)this._ComboBoxHolidays, "_ComboBoxHolidays");
            this._ComboBoxHolidays.DropDownStyle = ComboBoxStyle.DropDownList;
            this._ComboBoxHolidays.FormattingEnabled = true;
            this._ComboBoxHolidays.Name = "_ComboBoxHolidays";
            this.AcceptButton = (IButtonControl)this._ButtonOK;
            componentResourceManager.ApplyResources((object)this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = (IButtonControl)this._ButtonCancel;
            this.Controls.Add((Control)this._ComboBoxHolidays);
            this.Controls.Add((Control)this.label1);
            this.Controls.Add((Control)this._LabelMain);
            this.Controls.Add((Control)this.pictureBox1);
            this.Controls.Add((Control)this._ButtonOK);
            this.Controls.Add((Control)this._ButtonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = nameof(ApplyHolidayForm);
            this.Load += new EventHandler(this.ApplyHolidayForm_Load);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
