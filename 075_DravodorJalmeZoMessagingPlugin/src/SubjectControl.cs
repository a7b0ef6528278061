/*
 * User control that pairs a subject label with a SubjectRichTextBox, and moves the label when the
 * box switches between read-only and editable.
 */
using System.Windows.Forms;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
internal class SubjectControl : UserControl
{
	public SubjectControl()
	{
		this.InitializeComponent();
		// Remembers the designer position of the label so that ReadOnly = false can put it back.
		_OriginalSubjectLocation = _LabelSubject.Location;
	}

	public bool ReadOnly
	{
		set
		{
			Subject.ReadOnly = value;

			System.Drawing.Point location;
			if (value)
			{
				// In read-only mode the label shifts to x = 4 and 3 pixels up; for example, a
				// designer Y of 10 gives (4, 7).
				location = new System.Drawing.Point(4, this._OriginalSubjectLocation.Y - 3);
			}
			else
			{
				location = _OriginalSubjectLocation;
			}

			_LabelSubject.Location = location;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
			components.Dispose();
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubjectControl));
		this._LabelPanel = new System.Windows.Forms.Panel();
		this._LabelSubject = new System.Windows.Forms.Label();
		this.Subject = new SubjectRichTextBox(components);
		this._LabelPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// _LabelPanel
		// 
		resources.ApplyResources(this._LabelPanel, "_LabelPanel");
		this._LabelPanel.Controls.Add(this._LabelSubject);
		this._LabelPanel.Name = "_LabelPanel";
		// 
		// _LabelSubject
		// 
		resources.ApplyResources(this._LabelSubject, "_LabelSubject");
		this._LabelSubject.Name = "_LabelSubject";
		// 
		// Subject
		//
		resources.ApplyResources(this.Subject, "Subject");
		this.Subject.BackColor = System.Drawing.SystemColors.Window;
		this.Subject.DetectUrls = false;
		this.Subject.Name = "Subject";
		// 
		// SubjectControl
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.Subject);
		this.Controls.Add(this._LabelPanel);
		this.Name = "SubjectControl";
		this._LabelPanel.ResumeLayout(false);
		this._LabelPanel.PerformLayout();
		this.ResumeLayout(false);

	}
	#endregion

	private System.ComponentModel.IContainer components;
	internal SubjectRichTextBox Subject;
	private Panel _LabelPanel;
	private Label _LabelSubject;

	internal Label SubjectLabel
	{
		get { return _LabelSubject; }
	}

	private System.Drawing.Point _OriginalSubjectLocation;
}
}
