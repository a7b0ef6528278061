/*
 * Supplies the known-servers section of the server combo box's drop-down list. On each fill, it
 * builds one Item per entry in KnownConnectionStringsRegistry.ConnectionStrings. It then appends
 * the shared header row followed by those items. While the items are built, the owning form shows
 * a wait cursor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.KnownServers.ServerComboBox
{
    [ToolboxItem(false)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "That's not a problem because it is experimental.")]
    [Browsable(false)]
    public partial class ServerComboBoxKnownServersManager : Component, IItemsSupplier
    {
        public ServerComboBoxKnownServersManager()
        {
            InitializeComponent();
        }

        public ServerComboBoxKnownServersManager(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        #region INTERFACE IItemsSupplier

        void IItemsSupplier.FillItems(ComboBox comboBox, IHotTrack hotTrack)
        {
            var Form = comboBox.FindForm();
            var OldCursor = Form.Cursor;
            // The previous cursor is saved so the finally block can restore it, even when reading
            // the registry throws.
            Form.Cursor = Cursors.WaitCursor;

            try
            {
                Item[] Items = Item.FromConnectionStrings(hotTrack, KnownConnectionStringsRegistry.ConnectionStrings);

                // The header is added only when at least one known server exists, so an empty
                // registry adds nothing.
                if (Items.Length > 0)
                {
                    comboBox.Items.Add(DelimiterItem.Instance);
                    comboBox.Items.AddRange(Items);
                }
            }
            finally
            {
                Form.Cursor = OldCursor;
            }
        }

        #endregion
    } // ServerComboBoxKnownServersManager
} // Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.KnownServers.ServerComboBox
