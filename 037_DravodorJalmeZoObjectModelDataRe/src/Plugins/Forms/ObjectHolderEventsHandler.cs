/*
 * Shows a save operation in a main form's status strip. BeforeSaveChanges resets a label and a
 * progress bar and adds them to the strip, the Progress and Status setters update them while the
 * save runs, and AfterSaveChanges takes both items off the strip again. With a null strip neither
 * item is created, and every member then does nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	/// <summary>
	/// Shows the save progress and status of an object in the status bar.
	/// </summary>
	public class ObjectHolderEventsHandler : IObjectHolderEventsNotifier
	{
		/// <summary>
		/// Object constructor
		/// </summary>
		/// <param name="mainStatusStrip">the main form's status strip</param>
		public ObjectHolderEventsHandler(StatusStrip mainStatusStrip, Control control)
		{
			this._Control = control;
			this._MainStatusStrip = mainStatusStrip;
			// The label and bar exist only when there is a strip; the other members test the strip
			// or the bar for null to know whether there is anything to update.
			if (this._MainStatusStrip != null)
			{
				this._ToolStripProgressBar = new ToolStripProgressBar();
                this._ToolStripLabel = new ToolStripLabel();
			}
		}



		#region IObjectHolderEventsNotifier Members

		public void ObjectDisposed(IObjectHolder sender)
		{
		}

		public void BeforeSaveChanges(IObjectHolder sender, bool savingToServer)
		{
			// Resets the value and text left from the previous save before the same items are
			// added to the strip again.
			this._ClearStatusInfo();			

			if (this._MainStatusStrip != null)
			{
				this._MainStatusStrip.Items.AddRange(new ToolStripItem[] {
					this._ToolStripLabel, 
					this._ToolStripProgressBar
				});

				// A Maximum of 100 matches the Progress setter, which scales its fraction by 100.
				this._ToolStripProgressBar.Maximum = 100;
				this._ToolStripProgressBar.Step = 1;
				this._ToolStripProgressBar.Alignment = ToolStripItemAlignment.Right;
				this._MainStatusStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
				this._ToolStripProgressBar.ProgressBar.Refresh();
			}

		}

		public void AfterSaveChanges(IObjectHolder sender, bool succeeded, bool savingToServer)
		{
			this._RemoveStatusAndProgress();
		}

		public double Progress
		{
			set
			{
				if (this._ToolStripProgressBar != null)
				{
					// The value is a fraction of the whole: 0.37 becomes 37 of the Maximum of 100
					// set in BeforeSaveChanges.
					this._ToolStripProgressBar.Value = (int)(value * 100);
					this._ToolStripProgressBar.ProgressBar.Refresh();
				}
			}
		}

		public string Status
		{
			set
			{
				if (this._MainStatusStrip != null)
				{
					this._ToolStripLabel.Text = value;
					this._ToolStripProgressBar.ProgressBar.Refresh();
				}
			}
		}

		#endregion

		#region setting / removing logic

		/// <summary>
		/// Clear controls messages of status line - only those that this handler adds
		/// </summary>
		private void _ClearStatusInfo()
		{			
			if (this._ToolStripProgressBar != null && this._ToolStripLabel != null)
			{
				this._ToolStripProgressBar.ProgressBar.Value = 0;
				this._ToolStripLabel.Text = "";
				this._ToolStripProgressBar.ProgressBar.Refresh();
			}
		}

		/// <summary>
		/// Removes the status and progres bar
		/// </summary>
		private void _RemoveStatusAndProgress()
		{
			if (this._MainStatusStrip != null)
			{
				// The Contains checks make removal do nothing for items that are not on the strip,
				// as when no save was begun.
				if (this._MainStatusStrip.Items.Contains(this._ToolStripLabel))
				{
					this._MainStatusStrip.Items.Remove(this._ToolStripLabel);
				}				
				if (this._MainStatusStrip.Items.Contains(this._ToolStripProgressBar))
				{
					this._MainStatusStrip.Items.Remove(this._ToolStripProgressBar);
				}
				this._ToolStripProgressBar.ProgressBar.Refresh();
			}
		}

		private StatusStrip _MainStatusStrip;
		private ToolStripProgressBar _ToolStripProgressBar;
		private ToolStripLabel _ToolStripLabel;
		private Control _Control;
		#endregion
	}
}
