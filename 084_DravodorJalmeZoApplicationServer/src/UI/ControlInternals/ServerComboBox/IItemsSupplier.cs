using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox
{
  // The interface allows the object of the class that implements it to add
  // items to the ServerComboBox.
  internal interface IItemsSupplier
  {
    /// <summary>
    /// Adds entries to the combo box; the hotTrack lets them show tooltips.
    /// </summary>
    void FillItems(ComboBox comboBox, IHotTrack hotTrack);
  }
}
