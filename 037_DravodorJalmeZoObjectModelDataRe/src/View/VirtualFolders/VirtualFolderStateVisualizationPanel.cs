/*
 * Shows the name of the first filter attached to a loaded container object, and raises
 * ChangeButtonClick when its button is pressed. LoadObject looks up the filter on a pool thread
 * and opens the filter object to read its display name. It then marshals SetMessage and Show back
 * to the UI thread through InvokeIfRequired. The label text set in the designer acts as the
 * message template. It is cached the first time SetMessage runs, so later calls still format from
 * that template and not from the previous message.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.TemplateLibrary;

#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders
{
	public class VirtualFolderStateVisualizationPanel : UserControl
	{
		#region Fields

		private string _MessageFormat;

		private static readonly object _ChangeButtonClickEventKey = new object();

		#endregion

		#region CTOR

		public VirtualFolderStateVisualizationPanel()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Подгружает объект классификатор каталога и настраивает панель согласно его состоянию.
		/// </summary>
		/// <param name="loadedObject"> Объект каталога. </param>
		public void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			#region Arguments validation

			// A missing or unsaved object cannot have filters, so the panel hides at once without
			// starting the background lookup.
			if(loadedObject == null || loadedObject.IsNew)
			{
				Hide();
				return;
			}

			#endregion

			MonitoredThreadPoolLocalized.QueueUserWorkItem(
				delegate
				{
					try
					{
						var session = loadedObject.Session;
						IManager manager = session.VirtualContainersManager;
						OID containerOID = loadedObject.Id;
						TPropertyTag filterTag = contextContainerAttribute.Tag;
						// When several filters are returned, only the first is shown; none hides
						// the panel.
						OID[] filterOIDs = manager.GetFilterOIDs(containerOID, filterTag);
						if(filterOIDs.Length == 0)
						{
							InvokeIfRequired(()=>Hide());
							return;
						}
						OID filterOID = filterOIDs[0];
						using(IObjectHolder filter = session.OpenObject(filterOID))
						{
							// Only the category's display attribute is requested, which is enough
							// to read DisplayName.
							filter.ReSetFetchedAttributes(new IAttributeDescriptionHolder[]
								{
									filter.Category.DisplayAttribute
								});
							string name = filter.DisplayName;
							InvokeIfRequired(() => SetMessage(name));
						}

						// DisableShowing lets the owner keep the panel hidden while the label text
						// is still updated.
						if(!DisableShowing)
						{
							InvokeIfRequired(()=>Show());
						}
					}
					catch(Exception ex)
					{
						// Errors are traced, and the panel is hidden so it shows no stale filter.
						// Hiding can fail too (the panel may be disposed), and nothing may escape
						// this pool thread.
						System.Diagnostics.Trace.WriteLine(ex.ToString());
						try
						{
							InvokeIfRequired(()=>Hide());
						}
						catch(Exception hideEx)
						{
							System.Diagnostics.Trace.WriteLine(hideEx.ToString());
						}
					}
				},
				"LoadObject");
		}

		public bool DisableShowing { get; set; }

		/// <summary>
		/// Sets the message.
		/// </summary>
		/// <param name="filterName">Name of the filter.</param>
		public void SetMessage(string filterName)
		{
			// The label's text is captured before it is first overwritten, so the template
			// survives later calls.
			if(_MessageFormat == null)
			{
				_MessageFormat = _InfoLabel.Text;
			}

			const string txtLeftQuotes = "\"";
			const string txtRightQuotes = "\"";
			string msg = string.Format(_MessageFormat, filterName);
			// Collapses doubled quotes that appear when the template already quotes {0} and the
			// name carries its own quotes. For example, a template of Filter "{0}" and a name of
			// "Sales" format to Filter ""Sales"", which becomes Filter "Sales".
			msg = msg.Replace(txtLeftQuotes + txtRightQuotes, txtLeftQuotes);
			msg = msg.Replace("»»", "»");
			msg = msg.Replace("««", "«");
			msg = msg.Replace("““", "“");
			msg = msg.Replace("„„", "„");
			msg = msg.Replace("””", "”");
			msg = msg.Replace("““", "“");
			_InfoLabel.Text = msg;

		}

		#endregion

		/// <summary>
		/// Runs the action directly on the UI thread; from any other thread it is passed to
		/// SynchronizeInvoker so the controls are touched on their own thread.
		/// </summary>
		private void InvokeIfRequired(SynchronizeInvoker.VoidInvoker action)
		{
			if(InvokeRequired)
			{
				SynchronizeInvoker.Invoke(this, action);
			}
			else
			{
				action();
			}
		}

		#region Event Handlers

		private void _ChangeButton_Click(object sender, EventArgs e)
		{
			OnChangeButtonClick();
		}

		#endregion

		#region Особые события

		public event EventHandler ChangeButtonClick
		{
			// Handlers are kept in the control's Events list under a static key, instead of in a
			// delegate field.
			add { Events.AddHandler(_ChangeButtonClickEventKey, value); }
			remove { Events.RemoveHandler(_ChangeButtonClickEventKey, value); }
		}

		protected virtual void OnChangeButtonClick()
		{
			// When no handler is subscribed, a click does nothing.
			var eh = (EventHandler)Events[_ChangeButtonClickEventKey];
			if(eh == null)
			{
				return;
			}
			eh(this, EventArgs.Empty);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VirtualFolderStateVisualizationPanel));
            this._ChangeButton = new System.Windows.Forms.Button();
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._InfoLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _ChangeButton
            // 
            resources.ApplyResources(this._ChangeButton, "_ChangeButton");
            this._ChangeButton.Name = "_ChangeButton";
            this._ChangeButton.UseVisualStyleBackColor = true;
            this._ChangeButton.Click += new System.EventHandler(this._ChangeButton_Click);
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _InfoLabel
            // 
            resources.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.AutoEllipsis = true;
            this._InfoLabel.Name = "_InfoLabel";
            // 
            // VirtualFolderStateVisualizationPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._InfoLabel);
            this.Controls.Add(this._PictureBox);
            this.Controls.Add(this._ChangeButton);
            this.DoubleBuffered = true;
            this.Name = "VirtualFolderStateVisualizationPanel";
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _ChangeButton;
		private System.Windows.Forms.PictureBox _PictureBox;
		private System.Windows.Forms.Label _InfoLabel;
	}
}
