namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors
{
	partial class RangeValueEditorControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._DelimiterLabel = new System.Windows.Forms.Label();
			this._TableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.ColumnCount = 3;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._TableLayoutPanel.Controls.Add(this._DelimiterLabel, 1, 0);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 1;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.Size = new System.Drawing.Size(259, 20);
			this._TableLayoutPanel.TabIndex = 0;
			// 
			// _DelimiterLabel
			// 
			this._DelimiterLabel.AutoSize = true;
			this._DelimiterLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._DelimiterLabel.Location = new System.Drawing.Point(119, 0);
			this._DelimiterLabel.Margin = new System.Windows.Forms.Padding(0);
			this._DelimiterLabel.Name = "_DelimiterLabel";
			this._DelimiterLabel.Size = new System.Drawing.Size(20, 20);
			this._DelimiterLabel.TabIndex = 0;
			this._DelimiterLabel.Text = "—";
			this._DelimiterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// RangeValueEditorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this._TableLayoutPanel);
			this.Name = "RangeValueEditorControl";
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.Label _DelimiterLabel;
	}
}
