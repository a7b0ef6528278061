/*
 * Lets the user pick objects from a given set of OIDs, view each one's properties and delete the
 * checked ones through the session. Initialize must run before the form is shown, because it calls
 * InitializeComponent and fills the list box so that item i and _ObjectOIDs[i] always refer to the
 * same object. Checking items records OID-to-index pairs in _ObjectOIDsToRemove, which also
 * decides whether Apply is enabled. Apply deletes those objects in batches inside a transaction,
 * then drops them from both the list and the array to keep the two aligned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Fui = Dravodor.FUIS;
using TL = Dravodor.TemplateLibrary;
using ApplicationServer = Dravodor.JalmeZo.ApplicationServer;
using Conv = Dravodor.JalmeZo.ApplicationServer.Converters;
using DravodorDcData = Dravodor.JalmeZo.ObjectModel.Data;
using DravodorDcRepView = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using DravodorDcAplSrv = Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DeleteForm
{
  public partial class DeleterForm : Form, IDeleterForm
  {
    /// <summary>
    /// Property type codes compared against TPropertyTag.Type in _ShowObjectProperties to choose
    /// how a value is rendered.
    /// </summary>
    private const int PropertyTypeObject = 0x0F00;
    private const int PropertyTypeObjectMV = 0x1F00;
    private const int PropertyTypeByteArray = 0x0102;

    /// <summary>
    /// Parallel to the list box items; every index into the list is also used as an index into this
    /// array.
    /// </summary>
    private DS.OID[] _ObjectOIDs;
    private DravodorDcData.IJalmeZoSession _JalmeZoSession;
    /// <summary>
    /// Index whose properties are currently shown, or -1 when none are. It lets a repeated
    /// SelectedIndexChanged for the same item skip reloading.
    /// </summary>
    private int _CurrentSelectedIndex = -1;
    /// <summary>
    /// Maps each checked OID to its list index at the time it was checked. These indices stay valid
    /// because the list only shrinks in Apply, which also clears this map.
    /// </summary>
    private Dictionary<DS.OID, int> _ObjectOIDsToRemove = new Dictionary<DS.OID, int>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
    
    /// <summary>
    /// Only applies the font here; controls are created later, in Initialize.
    /// </summary>
    public DeleterForm()
    {
      FontApplier.ApplyFont(this);
    }

    #region IDeleterForm Members

    public void Initialize(DS.OID[] objectOIDs, DravodorDcData.IJalmeZoSession jalmeZoSession)
    {
      InitializeComponent();

      _ObjectOIDs = objectOIDs;
      _JalmeZoSession = jalmeZoSession;

      // Nothing is checked yet, so there is nothing to delete or copy.
      _ButtonApply.Enabled = false;
      _CopyToolStripMenuItem.Enabled = false;

      _InitializeDeadObjectsList();
    }

    private void _InitializeDeadObjectsList()
    {
      for (int i = 0; i < _ObjectOIDs.Length; i++)
      {
        _DeadObjectOIDsCheckedListBox.Items.Add(ApplicationServer.Converters.OID.ToString(_ObjectOIDs[i]));
      }
    }

    System.Windows.Forms.DialogResult IDeleterForm.ShowDialog()
    {
      return this.ShowDialog();
    }

    System.Windows.Forms.DialogResult IDeleterForm.ShowDialog(IWin32Window parent)
    {
      return this.ShowDialog(parent);
    }

    #endregion

    #region Events handlers

    private void _DeadObjectOIDsCheckedListBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (_DeadObjectOIDsCheckedListBox.SelectedIndex < 0)
      {
        _CopyToolStripMenuItem.Enabled = false;
        return;
      }

      if (_CurrentSelectedIndex != _DeadObjectOIDsCheckedListBox.SelectedIndex)
      {
        _CopyToolStripMenuItem.Enabled = true;

        _CurrentSelectedIndex = _DeadObjectOIDsCheckedListBox.SelectedIndex;

        // Uses the parallel array rather than parsing the displayed string.
        DS.OID oID = _ObjectOIDs[_DeadObjectOIDsCheckedListBox.SelectedIndex];
        _ShowObjectProperties(oID);
      }
    }
    private void _ShowObjectProperties(DS.OID objectOID)
    {
      using (var attrDescrHolder = _JalmeZoSession.OpenObject(objectOID))
      {
        // Queries a single OID, so only row 0 of the result is used; a null row means the object
        // was not found.
        DS.TPropertyTag[][] _ObjectAttributes = _JalmeZoSession.ObjectDataManager.GetAllPropertiesTags(new DS.OID[] { objectOID });
        if (_ObjectAttributes[0] == null)
        {
          throw new DravodorDcAplSrv.ObjectDataManagment.ObjectNotExists();
        }

        _PropsTextBox.Clear();
        _PropsTextBox.AppendText(string.Format("--- {0} ---", attrDescrHolder.DisplayName) + "\r\n");
        for (int i = 0; i < _ObjectAttributes[0].Length; i++)
        {
          string text = string.Empty;
          DS.TPropertyTag attrTag = _ObjectAttributes[0][i];
          // Falls back to the tag's string form when the category has no description for it.
          DravodorDcData.IAttributeDescriptionHolder attrDescr = attrDescrHolder.Category[attrTag];
          DravodorDcData.IObjectPropertyHolder attrValue = attrDescrHolder[attrTag];

          string propName = attrDescr != null ? attrDescr.DisplayName : DravodorDcAplSrv.Converters.PropertyTag.ToString(attrTag);
          // Multi-valued object references and byte arrays (checked after stripping the MU flag)
          // get a fixed message instead of their value.
          if (attrTag.Type == PropertyTypeObjectMV)
          {
            text += string.Format("{0}: {1}", propName, Resource.MvOID);
          }
          else if (DravodorDcAplSrv.Converters.PropertyTag.TypeRemoveMUFlag(attrTag.Type) == PropertyTypeByteArray)
          {
            text += string.Format("{0}: {1}", propName, Resource.ByteArray);
          }
          else if (attrTag.Type == PropertyTypeObject)
          {
            // A single object reference is resolved by opening the target and fetching only its
            // display name, giving "name: OID (display name)".
            using (DravodorDcData.IObjectHolder refObjectHolder = _JalmeZoSession.OpenObject(attrValue.OID))
            {
              ((DravodorDcData.IFetchedAttributes)refObjectHolder).ReSetFetchedAttributes(new string[] { "Display name" });
              text += string.Format("{0}: {1} ({2})", propName, ApplicationServer.Converters.OID.ToString(refObjectHolder.Id), refObjectHolder.DisplayName);
            }
          }
          else
          {
            text += string.Format("{0}: {1}", propName, attrValue.ToString());
          }

          if (!String.IsNullOrEmpty(text))
          {
            _PropsTextBox.AppendText(text + "\r\n");
          }
        }
      }
    }

    private void _ButtonApply_Click(object sender, EventArgs e)
    {
      using (new Fui.SystemWaitCursor())
      {
        DS.OID[] objectsToRemove = TL.Sets.GetKeyArray(_ObjectOIDsToRemove);
        int progress = 0;
        ProgressExecutor executor = new ProgressExecutor();
        // Only sets manual progress when more than one batch of 100 will be needed.
        executor.ManualProgress = (objectsToRemove.Length > 100);
        executor.ProgressString = Resource.GRAFDELETEINPROGRESS;
        FontApplier.ApplyFont(executor.ProgressForm.Form);
        executor.ExecuteWithProgressForm(this, delegate
        {
          using (ApplicationServer.ITransaction transaction = _JalmeZoSession.TransactionManager.BeginTransactionIfNotExist())
          {
            int removedObjects = 0;
            do
            {
              executor.Progress = progress;
              // Batch size is the smaller of 100 and what remains. For 250 OIDs the batches are
              // 100, 100 and 50, and progress becomes 40, 80 and then 100. Apply is enabled only
              // while the map is non-empty, so the length is at least 1 here.
              int temp = ((objectsToRemove.Length - removedObjects) > 100) ? 100 : (objectsToRemove.Length - removedObjects);

              DS.OID[] localObjectsToRemove = new DS.OID[temp];
              Array.Copy(objectsToRemove, removedObjects, localObjectsToRemove, 0, temp);
              removedObjects += temp;

              // OIDs that no longer exist are filtered out, so only existing objects are passed to
              // DeleteObjects.
              bool[] existance = _JalmeZoSession.ObjectDataManager.GetExistance(localObjectsToRemove);

              // disallow remove nonexistance objects
              List<DS.OID> harryTrueman = new List<DS.OID>();
              for (int i = 0; i < existance.Length; i++)
              {
                if (existance[i])
                {
                  harryTrueman.Add(localObjectsToRemove[i]);
                }
              }

              if (harryTrueman.Count > 0)
              {
                _JalmeZoSession.Session.ObjectDataManager.DeleteObjects(harryTrueman.ToArray());
              }
              progress = (removedObjects * 100) / objectsToRemove.Length;
            }
            while (removedObjects < objectsToRemove.Length);

            if (transaction != null)
            {
              transaction.Commit();
            }
          }
        });

        // A SortedDictionary gives the checked list indices in ascending order, with no
        // duplicates.
        SortedDictionary<int, object> map = new SortedDictionary<int, object>();
        foreach (KeyValuePair<DS.OID, int> pair in _ObjectOIDsToRemove)
        {
          map[pair.Value] = null;
        }
        _ObjectOIDsToRemove.Clear();

        int[] indicies = new int[map.Count];
        int id = 0;
        foreach (KeyValuePair<int, object> pair in map)
        {
          indicies[id] = pair.Key;
          id++;
        }

        List<DS.OID> remainingOIDs = new List<DS.OID>(_ObjectOIDs);
        // Removes from the highest index down so that each removal does not shift the positions
        // still to be removed. For indices 1 and 3, index 3 goes first and then index 1.
        for (id = indicies.Length - 1; id >= 0; id--)
        {
          _DeadObjectOIDsCheckedListBox.Items.RemoveAt(indicies[id]);
          remainingOIDs.RemoveAt(indicies[id]);
        }
        _ObjectOIDs = remainingOIDs.ToArray();

        _PropsTextBox.Clear();
        // Resetting to -1 makes the next selection reload its properties even if it lands on the
        // same index number.
        _CurrentSelectedIndex = -1;
      }

      _UpdateButtonState();
    }


    private void _ButtonSelectionResetAll_Click(object sender, EventArgs e)
    {
      // Each SetItemChecked raises ItemCheck, which keeps _ObjectOIDsToRemove and the Apply button
      // in sync.
      for (int i = 0; i < _DeadObjectOIDsCheckedListBox.Items.Count; i++)
      {
        _DeadObjectOIDsCheckedListBox.SetItemChecked(i, false);
      }
    }

    private void _ButtonSelectAll_Click(object sender, EventArgs e)
    {
      for (int i = 0; i < _DeadObjectOIDsCheckedListBox.Items.Count; i++)
      {
        _DeadObjectOIDsCheckedListBox.SetItemChecked(i, true);
      }
    }

    /// <summary>
    /// ItemCheck fires before the state changes, so e.NewValue is the state being applied. Checking
    /// an item again just overwrites its entry in the map.
    /// </summary>
    private void _DeadObjectOIDsCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      if (e.NewValue == CheckState.Checked)
      {
        _ObjectOIDsToRemove[_ObjectOIDs[e.Index]] = e.Index;
      }
      else
      {
        _ObjectOIDsToRemove.Remove(_ObjectOIDs[e.Index]);
      }

      _UpdateButtonState();
    }

    private void _UpdateButtonState()
    {
      _ButtonApply.Enabled = _ObjectOIDsToRemove.Count > 0;
    }

    #endregion

    private void _ButtonDoSearchOID_Click(object sender, EventArgs e)
    {
      // The text is parsed only to check that it is a valid OID. Any exception from parsing is
      // treated as invalid input.
      string oidString = _TextBoxOIDToSearch.Text.Trim();
      try
      {
        Conv.OID.FromString(oidString); // validating search string
      }
      catch
      {
        MessageBox.Show(Resource.InvalidSearchOID, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
        // if validating of string not fail then do search

        for (int i = 0; i < _DeadObjectOIDsCheckedListBox.Items.Count; i++)
        {
          // Matching is an exact string comparison against the converter's ToString output, so a
          // valid OID written in another form finds nothing. Only the first match is selected.
          string item = _DeadObjectOIDsCheckedListBox.Items[i] as string;
          if (!string.IsNullOrEmpty(item))
          {
            if (item.Equals(oidString))
            {
              // Setting SelectedIndex raises SelectedIndexChanged, which shows the found object's
              // properties.
              _DeadObjectOIDsCheckedListBox.SelectedIndex = i;
              break;
            }
          }
        }
    }

    private void _CopyToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Copies the converted OID of the selected item and does nothing when no item is selected.
      if (_DeadObjectOIDsCheckedListBox.SelectedItem != null)
      {
        Clipboard.SetText(Conv.OID.ToString(_ObjectOIDs[_DeadObjectOIDsCheckedListBox.SelectedIndex]));
      }
    }

  }
}
