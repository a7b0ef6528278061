/*
 * Shows one access-control group's name and description, and opens that group's properties form
 * modally from its button. Initialize must be called after construction: it fetches the group
 * through the parent holder's session, fills both labels and wires the button. A click reuses the
 * stored session and OID to open the group object, load it into a window form and show that form.
 */
using System;
using System.ComponentModel;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.FUIS;
using String = System.String;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserGroupControl
{
	[ToolboxItem(false)]
	[Browsable(false)]
	public class UserGroupEditControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label _DescriptionLabel;
		private System.Windows.Forms.GroupBox _UsersGroupBox;
		private System.Windows.Forms.Button _OpenGroupButton;
		private System.Windows.Forms.Label _NameLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private IObjectHolder _ParentHolder;
		private DS.OID _GroupOID;


		public UserGroupEditControl()
		{
			InitializeComponent();
		}


		public void Initialize(IObjectHolder parentHolder, DS.OID groupOID)
		{
			_ParentHolder = parentHolder;
			_GroupOID = groupOID;

			// The lookup must return at least one entry, and the first entry's GroupOID must equal
			// the requested one; otherwise Initialize throws before any label changes.
			GroupInfo[] gi = _ParentHolder.Session.AccessControlManager.GroupManagment.GetGroupInfos(new DS.OID[] { _GroupOID });
			if(gi == null || gi.Length == 0 || !OID.Equals(gi[0].GroupOID, _GroupOID))
				throw new ApplicationException("Group not found");

			if(!String.IsNullOrEmpty(gi[0].Description))
				_DescriptionLabel.Text = gi[0].Description;
			else
				_DescriptionLabel.Text = Resource.NoGroupDescriptionText;
			_NameLabel.Text = gi[0].Name;

			// The button does nothing until Initialize has run, and each call adds another
			// subscription.
			_OpenGroupButton.Click += _OpenGroupButton_Click;
		}


		void _OpenGroupButton_Click(object sender, EventArgs e)
		{
			_ShowPropertiesForm();
		}


		private void _ShowPropertiesForm()
		{
			// The wait cursor covers opening the object and showing the modal form, and is
			// restored on every exit, including the early returns.
			using(new SystemWaitCursor())
			{
				if(!OID.IsEmptyOrUnspecified(_GroupOID))
				{
					using(IObjectHolder holder = _ParentHolder.Session.OpenObject(_GroupOID))
					{
						// The form comes from the opened object's category, which must implement
						// IInfoManagerSupport or the cast throws; a form that is not also an
						// IPersistObject is disposed without being shown.
						using(IWindowForm propForm = (IWindowForm)((IInfoManagerSupport)holder.Category).FormInfoManager.OpenForm(FormContext.Window, null))
						{
							if (propForm == null)
								return;

							IPersistObject page = propForm as IPersistObject;
							if(page == null)
								return;

							propForm.SetSite(_ParentHolder.Session.ViewSite);

							IObjectSite parentSite;
							_ParentHolder.Session.ViewSite.GetObjectSite(page, holder, out parentSite);

							page.LoadObject(holder, null, parentSite);

							propForm.Form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
							// ShowModal blocks until the user closes the form; the using blocks
							// then dispose the form, then the holder.
							propForm.ShowModal();
						}
					}
				}
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserGroupEditControl));
			this._DescriptionLabel = new System.Windows.Forms.Label();
			this._UsersGroupBox = new System.Windows.Forms.GroupBox();
			this._OpenGroupButton = new System.Windows.Forms.Button();
			this._NameLabel = new System.Windows.Forms.Label();
			this._UsersGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _DescriptionLabel
			// 
			this._DescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._DescriptionLabel.AutoEllipsis = true;
			this._DescriptionLabel.Location = new System.Drawing.Point(87, 40);
			this._DescriptionLabel.Name = "_DescriptionLabel";
			this._DescriptionLabel.Size = new System.Drawing.Size(330, 34);
			this._DescriptionLabel.TabIndex = 1;
			this._DescriptionLabel.Text = "Here will be a description of the group";
			// 
			// _UsersGroupBox
			// 
			this._UsersGroupBox.Controls.Add(this._NameLabel);
			this._UsersGroupBox.Controls.Add(this._OpenGroupButton);
			this._UsersGroupBox.Controls.Add(this._DescriptionLabel);
			this._UsersGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._UsersGroupBox.Location = new System.Drawing.Point(0, 0);
			this._UsersGroupBox.Name = "_UsersGroupBox";
			this._UsersGroupBox.Size = new System.Drawing.Size(423, 77);
			this._UsersGroupBox.TabIndex = 2;
			this._UsersGroupBox.TabStop = false;
			// 
			// _OpenGroupButton
			// 
			this._OpenGroupButton.Image = ((System.Drawing.Image)(resources.GetObject("_OpenGroupButton.Image")));
			this._OpenGroupButton.Location = new System.Drawing.Point(6, 16);
			this._OpenGroupButton.Name = "_OpenGroupButton";
			this._OpenGroupButton.Size = new System.Drawing.Size(66, 55);
			this._OpenGroupButton.TabIndex = 2;
			this._OpenGroupButton.UseVisualStyleBackColor = true;
			// 
			// _NameLabel
			// 
			this._NameLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._NameLabel.AutoEllipsis = true;
			this._NameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this._NameLabel.Location = new System.Drawing.Point(90, 16);
			this._NameLabel.Name = "_NameLabel";
			this._NameLabel.Size = new System.Drawing.Size(327, 17);
			this._NameLabel.TabIndex = 3;
			this._NameLabel.Text = "Here will be a name of the group";
			// 
			// UserGroupEditControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._UsersGroupBox);
			this.Name = "UserGroupEditControl";
			this.Size = new System.Drawing.Size(423, 77);
			this._UsersGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
