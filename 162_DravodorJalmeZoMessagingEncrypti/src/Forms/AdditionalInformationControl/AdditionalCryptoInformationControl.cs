/*
 * Shows a crypto status banner docked at the top of a host control and removes it on request. The
 * banner picks its icon from the image type and keeps that type in Tag. The helper compares Tag
 * with the requested type to decide whether the existing banner can be reused. The helper prefers
 * its cached banner, then a child found in the host's Controls under the type name, and otherwise
 * creates a new one. Show sets the text and adds the banner only if it is not already a child.
 * Hide removes whichever banner the lookup finds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Dravodor.FUIS.Controls.AdditionalInformation;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms.AdditionalInformationControl
{
	/// <summary>
	/// Represents an <see cref="global::Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationControl"/> used to show encryption or signature information
	/// </summary>
	[ToolboxItem(false)]
	[Browsable(false)]
	public class AdditionalCryptoInformationControl : global::Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationControl
	{
		public AdditionalCryptoInformationControl(AdditionalInformationImageType imageType)
		{
			// Any value other than these two leaves the image and colours as the base control set
			// them.
			switch (imageType)
			{
				case AdditionalInformationImageType.Information:
					this.pictureBox1.Image = global::Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms.Resources.certificate_ok;
					// Both cases use SystemColors.Info; only the icon differs.
					this._BackColor = this.BackColor = SystemColors.Info;
					break;
				case AdditionalInformationImageType.Error:
					this.pictureBox1.Image = global::Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms.Resources.certificate_error;
					this._BackColor = this.BackColor = SystemColors.Info;
					break;
			}
			// Stores the label's current link area in the base field before links are disabled.
			base._LinkArea = this.Label.LinkArea;
			this.EnableLink = false;
			// GetAdditionalCryptoInformationControl compares this boxed type with Equals to detect
			// a change of image type.
			this.Tag = imageType;
		}

		/// <summary>
		/// Gets/sets the context menu. Always returns null.
		/// </summary>
		public override ContextMenuStrip ContextMenuStrip
		{
			get { return null; }
			// Assigned values are discarded.
			set
			{
			}
		}
	}

	public class AdditionalCryptoInformationHelper : AdditionalInformationControlHelper
	{
		/// <summary>
		/// Lookup key. A ControlCollection key matches a child's Name case-insensitively, so only a
		/// child named like this class is found.
		/// </summary>
		private static readonly String ControlName = typeof(AdditionalCryptoInformationControl).Name;
		private AdditionalCryptoInformationControl _AdditionalCryptoInformationControl;

		public AdditionalCryptoInformationHelper(Control control) : base(control)
		{
		}

		/// <summary>
		/// search in the collection if available
		/// </summary>
		/// <param name="additionalCryptoInformationControl"></param>
		/// <returns></returns>
		public Boolean FindCryptoInformationControl(out AdditionalCryptoInformationControl additionalCryptoInformationControl)
		{
			if (this.Control.Controls.ContainsKey(AdditionalCryptoInformationHelper.ControlName))
			{
				// The cast throws if a child of another type carries that name.
				additionalCryptoInformationControl = (AdditionalCryptoInformationControl)this.Control.Controls[AdditionalCryptoInformationHelper.ControlName];
				return true;
			}
			else
			{
				additionalCryptoInformationControl = null;
				return false;
			}
		}

		public override void Show(String message, AdditionalInformationImageType imageType)
		{
			// A cached or found banner of a different imageType is replaced by a new one.
			AdditionalCryptoInformationControl control = this.GetAdditionalCryptoInformationControl(imageType);
			control.Label.Text = message;
			// Keeps repeated Show calls of one type from adding the same banner twice. A
			// replacement banner is new, so it gets added here.
			if (!this.Control.Controls.Contains(control))
			{
				control.Dock = DockStyle.Top;
				this.Control.Controls.Add(control);
			}
			control.Label.Invalidate();
		}

		/// <summary>
		/// Returns the <see cref="AdditionalCryptoInformationControl"/> if already exist or creates a new one if necessary.
		/// </summary>
		/// <returns></returns>
		public AdditionalCryptoInformationControl GetAdditionalCryptoInformationControl(AdditionalInformationImageType imageType)
		{
			if (this._AdditionalCryptoInformationControl == null)
			{
				// The out argument writes straight into the field, so a failed lookup leaves it
				// null until the new banner is created.
				if (!this.FindCryptoInformationControl(out _AdditionalCryptoInformationControl))
				{
					this._AdditionalCryptoInformationControl = new AdditionalCryptoInformationControl(imageType);
				}
			}
			// Example: the cached banner is Information and Show(Error) is called. Tag differs, so
			// the old banner is removed and disposed, and a fresh Error banner is returned for
			// Show to add.
			if (!imageType.Equals(this._AdditionalCryptoInformationControl.Tag))
			{
				if (this.Control.Controls.Contains(this._AdditionalCryptoInformationControl))
				{
					this.Control.Controls.Remove(this._AdditionalCryptoInformationControl);
				}
				// Runs even when the banner was never added to the host.
				this._AdditionalCryptoInformationControl.Dispose();
				this._AdditionalCryptoInformationControl = new AdditionalCryptoInformationControl(imageType);
			}
			return this._AdditionalCryptoInformationControl;
		}

		public override void Hide()
		{
			AdditionalCryptoInformationControl additionalCryptoInformationControl = null;
			// Lookup is by name, not by cache. The cached field still references the removed
			// banner, so a later Show of the same type re-adds it.
			if (this.FindCryptoInformationControl(out additionalCryptoInformationControl))
			{
				this.Control.Controls.Remove(additionalCryptoInformationControl);
			}
		}
	}
}
