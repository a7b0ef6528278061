/*
 * A component hidden from the designer and toolbox that fills the history slot among
 * ServerComboBoxSatellite's item suppliers. The satellite calls this component's FillItems first
 * on every drop-down, before the known-servers and locator suppliers. Like the other components,
 * it can be created alone or registered with a container through the second constructor.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History.ServerComboBox
{
    [ToolboxItem(false)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "That's not a problem because it is experimental.")]
    [Browsable(false)]
    public partial class ServerComboBoxHistoryManager : Component, IItemsSupplier
    {
        public ServerComboBoxHistoryManager()
        {
            InitializeComponent();
        }

        public ServerComboBoxHistoryManager(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        #region INTERFACE IItemsSupplier

        void IItemsSupplier.FillItems(ComboBox comboBox, IHotTrack hotTrack)
        {
        }

        #endregion
    } // ServerComboBoxHistoryManager
} // Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History.ServerComboBox
