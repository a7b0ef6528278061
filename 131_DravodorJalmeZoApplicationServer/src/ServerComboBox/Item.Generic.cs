/*
 * Base for server list items that, after the base drawing, shows a hot-track tooltip with the
 * item's text when the selected item does not fit, and hides it otherwise. The tracker is not
 * serialized, so deserialized items and items built without one never show a tooltip.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox
{
    [Serializable]
	class Item: Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox.ItemBase
	{
		#region Constructors
		protected Item(IHotTrack hotTrack)
		{
			_HotTrack = hotTrack;
		}
		protected Item()
		{
		}
		#endregion
		#region Protected
		protected void TrackHotToolTip(ComboBox comboBox, DrawItemEventArgs e)
		{
			// Unselected items leave the tooltip as it is.
			if((e.State & DrawItemState.Selected) != 0 && _HotTrack != null)
			{
				if(IsOutOfBounds(comboBox, e))
				{
					_HotTrack.Show(ToString(), e.Bounds.Location);
				}
				else
				{
					_HotTrack.Hide();
				}
			}
		}
		#endregion
		#region Protected override(ItemBase)
		protected override void Draw(ComboBox comboBox, DrawItemEventArgs e)
		{
			base.Draw(comboBox, e);
			TrackHotToolTip(comboBox, e);
		}
		#endregion
		[NonSerialized]
		private IHotTrack _HotTrack;
	}
}
