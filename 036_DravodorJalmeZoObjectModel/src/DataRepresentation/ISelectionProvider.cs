/*
 * Index-based row selection: walk the selected indices, map an index to an object OID, set the
 * selection by OIDs, select all or reset.
 */
using System.ComponentModel;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  public interface ISelectionProvider
  {
    bool AreAllSelected { get; }
    
    int GetFirstSelectedIndex();
    int GetSelectedRowCount();
    int GetNextSelectedIndex(int startIndex);

    OID GetObjectOID(int selectedIndex);

    void SetSelection(OID[] objectOIDs);
    void SelectAll();

    void ResetSelection();

    /// <summary>
    /// Cancelable, so a handler can set Cancel on the event args.
    /// </summary>
    event CancelEventHandler SelectedObjectsChoosed; //RowDoubleClick + ENTER
  }
}
