/*
 * A dialog for keeping a list of .pfx certificate file paths and choosing one as current. On load
 * it fills the list from stored settings and selects the saved path. The add, remove and selection
 * handlers keep the OK and Remove buttons and a file-name box in step with the list. OK writes the
 * whole list and the selected path back to the settings, saves them and closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography;
using System.Data;

using Dravodor.JalmeZo.Cryptography.Storage;

namespace MiroRia
{
public class ConfigurationUIForm : System.Windows.Forms.Form
{
  public ConfigurationUIForm()
  {
    // rm supplies the localized texts for the duplicate-file warning.
    rm = new System.Resources.ResourceManager("MiroRia.Resource", System.Reflection.Assembly.GetExecutingAssembly());
    InitializeComponent();
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing)
    {
      if (components != null) 
		  {
			  components.Dispose(); 
		  }
    }
    base.Dispose(disposing);
  }

    /*
    *
    *
    * GUI INTERFACE
    *
    *
    */
    private System.Windows.Forms.GroupBox _DefaultCertificateGroupBox;
    private System.Windows.Forms.Button _AddCertificateButton;
    private System.Windows.Forms.Button _CancelButton;
    private System.Windows.Forms.Button _OKButton;
    private System.Windows.Forms.OpenFileDialog _PathCertificateDialog;
    private System.Windows.Forms.Button _RemoveCertificateButton;
    private System.Windows.Forms.ListBox listBox1;
    private System.Windows.Forms.TextBox textBox1;
    private System.ComponentModel.Container components;
	private System.Resources.ResourceManager rm;

#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationUIForm));
      this._DefaultCertificateGroupBox = new System.Windows.Forms.GroupBox();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.listBox1 = new System.Windows.Forms.ListBox();
      this._RemoveCertificateButton = new System.Windows.Forms.Button();
      this._AddCertificateButton = new System.Windows.Forms.Button();
      this._CancelButton = new System.Windows.Forms.Button();
      this._OKButton = new System.Windows.Forms.Button();
      this._PathCertificateDialog = new System.Windows.Forms.OpenFileDialog();
      this._DefaultCertificateGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // _DefaultCertificateGroupBox
      // 
      resources.ApplyResources(this._DefaultCertificateGroupBox, "_DefaultCertificateGroupBox");
      this._DefaultCertificateGroupBox.Controls.Add(this.textBox1);
      this._DefaultCertificateGroupBox.Controls.Add(this.listBox1);
      this._DefaultCertificateGroupBox.Controls.Add(this._RemoveCertificateButton);
      this._DefaultCertificateGroupBox.Controls.Add(this._AddCertificateButton);
      this._DefaultCertificateGroupBox.Name = "_DefaultCertificateGroupBox";
      this._DefaultCertificateGroupBox.TabStop = false;
      // 
      // textBox1
      // 
      resources.ApplyResources(this.textBox1, "textBox1");
      this.textBox1.Name = "textBox1";
      this.textBox1.ReadOnly = true;
      // 
      // listBox1
      // 
      resources.ApplyResources(this.listBox1, "listBox1");
      this.listBox1.FormattingEnabled = true;
      this.listBox1.Name = "listBox1";
      this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
      // 
      // _RemoveCertificateButton
      // 
      resources.ApplyResources(this._RemoveCertificateButton, "_RemoveCertificateButton");
      this._RemoveCertificateButton.Name = "_RemoveCertificateButton";
      this._RemoveCertificateButton.UseVisualStyleBackColor = true;
      this._RemoveCertificateButton.Click += new System.EventHandler(this._RemoveCertificateButton_Click);
      // 
      // _AddCertificateButton
      // 
      resources.ApplyResources(this._AddCertificateButton, "_AddCertificateButton");
      this._AddCertificateButton.Name = "_AddCertificateButton";
      this._AddCertificateButton.UseVisualStyleBackColor = true;
      this._AddCertificateButton.Click += new System.EventHandler(this._PathCertificateButton_Click);
      // 
      // _CancelButton
      // 
      resources.ApplyResources(this._CancelButton, "_CancelButton");
      this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._CancelButton.Name = "_CancelButton";
      this._CancelButton.UseVisualStyleBackColor = true;
      this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
      // 
      // _OKButton
      // 
      resources.ApplyResources(this._OKButton, "_OKButton");
      this._OKButton.Name = "_OKButton";
      this._OKButton.UseVisualStyleBackColor = true;
      this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
      // 
      // ConfigurationUIForm
      // 
      this.AcceptButton = this._OKButton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._CancelButton;
      this.Controls.Add(this._OKButton);
      this.Controls.Add(this._CancelButton);
      this.Controls.Add(this._DefaultCertificateGroupBox);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ConfigurationUIForm";
      this.Load += new System.EventHandler(this.ConfigurationUIForm_Load);
      this._DefaultCertificateGroupBox.ResumeLayout(false);
      this._DefaultCertificateGroupBox.PerformLayout();
      this.ResumeLayout(false);
		}
#endregion

	private void ConfigurationUIForm_Load(Object sender, System.EventArgs e) 
			 {
				 if (!DesignMode)
				 {
					 // OK starts disabled and is enabled only by the selection handler when an
					 // item is selected, so the OK handler has a selected item to read.
					 _OKButton.Enabled = false;
					 String[] paths = StorableSettings.Instance.Value.PathCertificates;
					 if (paths != null)
					 {
						 listBox1.Items.AddRange(paths);
					 }
					 if (StorableSettings.Instance.Value.PathCertificate != null)
					 {
						 // If the saved path is not one of the items, nothing is selected and OK
						 // stays disabled.
						 listBox1.SelectedItem = StorableSettings.Instance.Value.PathCertificate;
					 }
				 }
			 }

	private void _OKButton_Click(Object sender, System.EventArgs e) 
			 {
				 // Items are copied in display order, so the saved list matches what the user
				 // sees.
				 Int32 c = listBox1.Items.Count;
				 String[] certificates = new String[c];
				 for (Int32 i = 0; i < c; i++)
				 {
					 certificates[i] = listBox1.Items[i].ToString();
				 }

				 StorableSettings.Instance.Value.PathCertificate = listBox1.SelectedItem.ToString();
				 StorableSettings.Instance.Value.PathCertificates = certificates;
				 StorableSettings.Instance.Save();
				 Close();
			 }

	private void _CancelButton_Click(Object sender, System.EventArgs e) 
			 {
				 Close();
			 }

	private void _PathCertificateButton_Click(Object sender, System.EventArgs e)
			 {
			   // A new dialog is built on each click, with a filter that shows only .pfx files.
			   _PathCertificateDialog = new OpenFileDialog();
			   _PathCertificateDialog.Filter = "*.pfx|*.pfx";
			   if (_PathCertificateDialog.ShowDialog(this) == DialogResult.OK)
			   {
				   String file = _PathCertificateDialog.FileName;

					 // Duplicates are found by exact, case-sensitive comparison of full paths; a
					 // match shows a warning and adds nothing.
					 for (Int32 i = 0, c = listBox1.Items.Count; i < c; i++)
					 {
						 if (listBox1.Items[i].ToString() == file)
						 {
							 MessageBox.Show(rm.GetString("CertificateAdded"), rm.GetString("Title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							 return;
						 }
					 }

					 listBox1.Items.Add(file);
					 
					 // Selecting the new last item fires the selection handler, which enables OK
					 // and shows the file name.
					 listBox1.SelectedIndex = listBox1.Items.Count - 1;

			   }
			 }

	private void _RemoveCertificateButton_Click(Object sender, System.EventArgs e) 
			 {
				 Int32 i = listBox1.SelectedIndex;
				 if (i > -1)
				 {
					 listBox1.Items.RemoveAt(listBox1.SelectedIndex);
					 // The selection moves to the previous item: removing index 2 of 4 selects
					 // index 1, and removing index 0 selects the new first item if any remain.
					 i--;
					 if (i > -1)
					 {
						 listBox1.SelectedIndex = i;
					 }
					 else if (listBox1.Items.Count > 0)
					 {
						 listBox1.SelectedIndex = 0;
					 }
				 }
			 }
	private void listBox1_SelectedIndexChanged(Object sender, System.EventArgs e) 
			 {
				 // The box shows only the file name, so a path ending in \a.pfx shows "a.pfx".
				 if (listBox1.SelectedIndex > -1)
				 {
					 _OKButton.Enabled = true;
					 _RemoveCertificateButton.Enabled = true;
					 textBox1.Text = Path.GetFileName(listBox1.SelectedItem.ToString());
				 }
				 else
				 {
					 _OKButton.Enabled = false;
					 _RemoveCertificateButton.Enabled = false;
					 textBox1.Text = "";
				 }
			 }
	}
}
