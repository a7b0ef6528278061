/*
 * Shows the progress of a list of work items in a DataGridView, one row per item, with a progress
 * image in column 0 and the item text in column 1. The caller first supplies the item texts, then
 * marks rows complete or rewrites their text as work advances. Calls from other threads are sent
 * on to the grid's thread before they touch it. While any row is incomplete, a Windows Forms timer
 * keeps copying the picture box's current image into the incomplete rows.
 */
#region Using directives.
using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.InternetMail.Plugin;
using System.Collections.Generic;
using Dravodor.TemplateLibrary;
#endregion

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard.Pages
{
  internal class AsyncProgressCallback : System.MarshalByRefObject, DS.IAsyncProgressCallback
  {
    private DataGridView _DataGridView;
    private PictureBox _PictureBoxProcessing = new PictureBox();
    /// <summary>
    /// Row indices already marked complete, kept without duplicates so that its count can be
    /// compared with the row count to stop the timer.
    /// </summary>
    private List<int> _CompletedRows = new List<int>();
    private Timer _Timer = new Timer();

    public AsyncProgressCallback( DataGridView dataGridView, PictureBox pictureBox )
    {
      // The image list is static and shared by every instance, so each constructor clears and
      // refills it: index 0 is the in-progress image and index 1 the completed image.
      _ListOfImages.Clear();

      _DataGridView = dataGridView;

      _ListOfImages.AddRange( new Bitmap[] { Resource.progress, Resource.test_ok } );
     
      pictureBox.Image = _ListOfImages[0];

      _PictureBoxProcessing = pictureBox;
    }

    private void _Timer_Tick( object sender, System.EventArgs e )
    {
      // Example: with three rows where positions 0 and 2 are complete, each tick refreshes only
      // row 1. Once position 1 is reported, 3 equals 3 and the timer stops. The timer also stops
      // if IgnoreIncomingData is set or the grid is disposed.
      if ( _DataGridView.Rows.Count == _CompletedRows.Count || IgnoreIncomingData || _DataGridView.IsDisposed )
      {
        _Timer.Stop();
        return;
      }

      DataGridViewRowCollection rows = _DataGridView.Rows;
      for ( int i = 0; i < rows.Count; i++ )
      {
        if ( ! _CompletedRows.Contains( i ) )
        {
          _DataGridView.Rows[i].Cells[0].Value = _PictureBoxProcessing.Image;
          _DataGridView.InvalidateCell( 0, i );
        }
      }
    }

    private static readonly List<Image> _ListOfImages = new List<Image>();
    #region IAsyncProgressCallback Members

    public void SetPositionCompleteState( int position )
    {
      if ( _DataGridView.InvokeRequired )
      {
        SynchronizeInvoker.Invoke( _DataGridView, new SynchronizeInvoker.VoidInvoker( delegate
        {
          SetPositionCompleteState( position );
        } ) );
        return;
      }

      // Positions past the last row, and calls made after IgnoreIncomingData is set, are dropped.
      if ( _DataGridView.Rows.Count == 0 || position >= _DataGridView.Rows.Count || IgnoreIncomingData )
      {
        return;
      }

      _DataGridView.Rows[position].Cells[0].Value = _ListOfImages[1];
      if ( ! _CompletedRows.Contains( position ) )
      {
        _CompletedRows.Add( position );
      }
    }

    public void SetProgressItemDescription( int index, string description )
    {
      if ( _DataGridView.InvokeRequired )
      {
        SynchronizeInvoker.Invoke( _DataGridView, new SynchronizeInvoker.VoidInvoker( delegate
        {
          SetProgressItemDescription( index, description );
        } ) );
        return;
      }

      if ( index >= _DataGridView.Rows.Count || IgnoreIncomingData )
      {
        return;
      }

      _DataGridView.Rows[index].Cells[1].Value = description;
    }

    public void SetProgressItemsDescription( string[] position )
    {
      if ( _DataGridView.InvokeRequired )
      {
        SynchronizeInvoker.Invoke( _DataGridView, new SynchronizeInvoker.VoidInvoker( delegate
        {
          SetProgressItemsDescription( position );
        } ) );
        return;
      }		
      
      // Replacing the rows also resets completion tracking, so indices from the earlier list don't
      // count against the new one. This method does not check IgnoreIncomingData.
      _DataGridView.Rows.Clear();
      _CompletedRows.Clear();
      foreach ( string currentString in position )
      {
        _DataGridView.Rows.Add( _ListOfImages[0], currentString );
      }
      // Detaching before attaching leaves exactly one Tick handler when this method is called more
      // than once.
      _Timer.Tick -= new EventHandler( _Timer_Tick );
      _Timer.Tick += new EventHandler( _Timer_Tick );
      _Timer.Start();
    }

    public bool IgnoreIncomingData { get; set; }

    #endregion
  }
} // end of namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard.Pages
