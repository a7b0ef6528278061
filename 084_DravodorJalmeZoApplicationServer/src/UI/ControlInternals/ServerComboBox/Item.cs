/*
 * Combo items for server choices. Item adds a hot-track tooltip to the base drawing.
 * ServerAliasItem pairs a display name with a connection string, and the display name alone drives
 * its equality, hashing and sorting through ToString. _HotTrack is not serialized, so deserialized
 * items have none and show no tooltip.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox
{
    [Serializable]
    internal class Item : ItemBase
    {
        [NonSerialized]
        private IHotTrack _HotTrack;

        protected Item(IHotTrack hotTrack)
        {
            _HotTrack = hotTrack;
        }

        protected Item()
        { }

        protected void TrackHotToolTip(ComboBox comboBox, DrawItemEventArgs e)
        {
            // Only the selected row is tracked. Its full text appears at the row's top-left when
            // it is wider than the row, and otherwise the tooltip is hidden.
            if ((e.State & DrawItemState.Selected) != 0 &&
                _HotTrack != null)
            {
                if (IsOutOfBounds(comboBox, e))
                    _HotTrack.Show(
                        ToString(), e.Bounds.Location);
                else
                    _HotTrack.Hide();
            }
        }

        protected override void Draw(ComboBox comboBox, DrawItemEventArgs e)
        {
            base.Draw(comboBox, e);
            TrackHotToolTip(comboBox, e);
        }
    }

    [Serializable]
    internal class ServerAliasItem : Item, IConnectionStringSupplier
    {
        private string _DisplayName;
        private string _ConnectionString;

        public ServerAliasItem(string displayName, string connectionString)
        {
            _DisplayName = displayName;
            _ConnectionString = connectionString;
        }

        public override string ToString()
        {
            return _DisplayName;
        }

        public string ConnectionString
        {
            get { return _ConnectionString; }
        }
    }
}
