using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox
{
  // This interface is used to show a tool tip for an item
  // that is located in some position in the ServerComboBox.
  internal interface IHotTrack
  {
    // This call will show the text at a location.
    void Show(string text, Point location);

    // This call will hide the tool tip.
    void Hide();
  }
}
