/*
 * Shows the advertising form, owned by the given parent window.
 */
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  public interface IAdvertisingManager
  {
    void ShowAdvertisingForm(IWin32Window parentWindow);
  }
}
