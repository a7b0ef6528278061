/*
 * The wizard's last page reports how many documents were moved and lets the user start another
 * run. When it is shown, it reads DocumentsCount from the owning NomenclatureTransferWizard and
 * formats it into the label. When it is validated, a checked "again" box cancels finishing and
 * sends the wizard back to SelectPage.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace Dravodor.JalmeZo.NomenclatureTransfer.Plugin.Wizard.Pages
{
	/// <summary>
	/// Summary description for FinishPage.
	/// </summary>
	public class FinishPage : Dravodor.FUIS.Wizard.Page
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
  		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.CheckBox _CheckBox_Again;
		private System.Windows.Forms.Label _Label;

        /// <summary>
        /// »нициализирует новый экземпл€р класса <see cref="FinishPage"/>
        /// </summary>
		public FinishPage()
		{
			// Besides creating the controls, this call subscribes the PageShown and ValidatePage
			// handlers below, so neither handler runs before it.
			InitializeComponent();
		}
		
		/// <summary>
		/// ѕроверка.
		/// </summary>
		/// <param name="sender">—обытие</param>
		/// <param name="e">ƒанные события</param>
		private void FinishPage_ValidatePage(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this._CheckBox_Again.Checked)
			{
				// Cancelling validation keeps the wizard from closing on this finishing page, and
				// the jump to SelectPage starts a new selection instead.
				e.Cancel = true;
				this.Master.MoveTo(typeof(SelectPage));
			}
		}

		/// <summary>
		/// ‘ормирует информацию о количестве перенесенных документов.
		/// </summary>
		/// <param name="sender">—обытие</param>
		/// <param name="e">ƒанные события</param>
		private void FinishPage_PageShown(object sender, Dravodor.FUIS.Wizard.Page.ShowEventArgs e)
		{
            NomenclatureTransferWizard wizard = this.Master as NomenclatureTransferWizard;
            // Outside a NomenclatureTransferWizard the label keeps its resource text.
            if (null == wizard)
            {
                return;
            }
            // DocumentsCount is written by ProgressPage.Perform only after a committed transfer.
            this._Label.Text = String.Format(Resources.TreatedDocuments, wizard.DocumentsCount);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinishPage));
            this._CheckBox_Again = new System.Windows.Forms.CheckBox();
            this._Label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _CheckBox_Again
            // 
            this._CheckBox_Again.AccessibleDescription = null;
            this._CheckBox_Again.AccessibleName = null;
            resources.ApplyResources(this._CheckBox_Again, "_CheckBox_Again");
            this._CheckBox_Again.BackgroundImage = null;
            this._CheckBox_Again.Font = null;
            this._CheckBox_Again.Name = "_CheckBox_Again";
            this._CheckBox_Again.UseVisualStyleBackColor = true;
            // 
            // _Label
            // 
            this._Label.AccessibleDescription = null;
            this._Label.AccessibleName = null;
            resources.ApplyResources(this._Label, "_Label");
            this._Label.Font = null;
            this._Label.Name = "_Label";
            // 
            // FinishPage
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this._Label);
            this.Controls.Add(this._CheckBox_Again);
            this.Finished = true;
            this.Font = null;
            this.Name = "FinishPage";
            this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
            this.PageShown += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.FinishPage_PageShown);
            this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.FinishPage_ValidatePage);
            this.Controls.SetChildIndex(this._CheckBox_Again, 0);
            this.Controls.SetChildIndex(this._Label, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
