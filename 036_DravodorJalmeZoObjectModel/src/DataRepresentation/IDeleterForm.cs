/*
 * A deleter dialog: Initialize takes the object OIDs and a session, and ShowDialog shows it
 * modally, with or without a parent, and returns a DialogResult.
 */
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  public interface IDeleterForm
  {
    void Initialize(OID[] objectOIDs, IJalmeZoSession jalmeZoSession);
    DialogResult ShowDialog();
    DialogResult ShowDialog(IWin32Window parent);
  }
}
