/*
 * Collects source folder unique names, one per line, and either a destination folder or a delete
 * option, then runs MoveProcessor.Process on the BackgroundWorker. The form passes itself to the
 * processor as ICancelProcessing and ITrace. The processor therefore polls CancellationRequested,
 * a volatile flag set by Stop or by closing the form, and logs through Verbose/Error. Those
 * messages go into _LogList under _LockRoot and are marshalled to the list box with BeginInvoke.
 * Session and MoveProcessor must be assigned before the selection buttons or Start are used, and
 * Load must run before anything logs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ServerManagement.Plugin.Folders;
using Dravodor.FUIS.ErrorUI;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders.Move
{
  /// <summary>Форма переноса папок</summary>
  internal partial class MoveFolderForm : Form, ICancelProcessing, ITrace
  {
    /// <summary>
    /// Session and MoveProcessor are not set here, so the code that creates the form has to assign
    /// them before the form is used.
    /// </summary>
    public MoveFolderForm()
    {
      InitializeComponent();
    }

    /// <summary>Обработчик перемещения</summary>
    public MoveFoldersProcessor MoveProcessor { get; set; }

    /// <summary>Клиентская сессия</summary>
    public IJalmeZoSession Session { get; set; }

    /// <summary>Отмена процесса</summary>
    public bool CancellationRequested
    {
      // Read from the worker thread while the UI thread writes it, which is why the backing field
      // is volatile.
      get { return _CancellationRequested; }
    }

    private void _RadioButtonMoveToNewFolder_CheckedChanged(object sender, EventArgs e)
    {
      _UpdateControls();
    }

    private void _RadioButtonDeleteFolders_CheckedChanged(object sender, EventArgs e)
    {
      _UpdateControls();
    }

    /// <summary>
    /// Called from the radio handlers, after Start, on Load and on completion. The destination
    /// field is enabled only in move mode, and Start, Stop and Close follow whether a run is in
    /// progress.
    /// </summary>
    private void _UpdateControls()
    {
      bool isDeletingSet = _RadioButtonDeleteFolders.Checked;

      _TextBoxDestFolder.Enabled = !isDeletingSet;
      _LabelDestFolder.Enabled = !isDeletingSet;

      _ButtonStart.Enabled = !_BackgroundWorker.IsBusy;
      _ButtonStop.Enabled = _BackgroundWorker.IsBusy;
      _ButtonClose.Enabled = !_BackgroundWorker.IsBusy;
    }

    private void _ButtonStart_Click(object sender, EventArgs e)
    {
      // Prevents a second run while one is still active; RunWorkerAsync would throw if the worker
      // is busy.
      if (_BackgroundWorker.IsBusy)
        return;

      // Each text line becomes one unique name as typed; an empty box yields a zero-length array
      // and triggers the warning below.
      string[] foldernames = _TextBoxSrcFolders.Lines;
      if (foldernames == null || foldernames.Length == 0)
      {
        MessageBox.Show(this, Resources.SpecifyFoldersUniqueNames,
          Resources.SpecifyFoldersForProcessing, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      var settings = new MoveSettings { FoldersUniqueNames = foldernames };
      if (_RadioButtonMoveToNewFolder.Checked)
      {
        string destFoldername = _TextBoxDestFolder.Text;
        // A blank destination means moving to the root, but only after the user confirms; the root
        // is expressed as a null DestFolderUniqueName.
        if (string.IsNullOrWhiteSpace(destFoldername))
        {
          if (MessageBox.Show(this, Resources.MoveToRootWarning, Resources.ConfirmOperation,
            MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            return;

          destFoldername = null;
        }

        settings.DestFolderUniqueName = destFoldername;
      }
      else
      {
        // In delete mode the destination text is ignored and DestFolderUniqueName stays unset.
        settings.RemoveFolders = true;
        settings.RemoveOnlyEmpty = _CheckBoxRemoveOnlyEmpty.Checked;
      }

      // Clears the previous run's log so a later clipboard copy holds only this run; the worker
      // has not started yet, so nothing else is appending.
      _LogList.Clear();
      _ListBoxLog.Items.Clear();

      // The settings travel as the worker argument and are cast back in DoWork.
      _BackgroundWorker.RunWorkerAsync(settings);

      _UpdateControls();
    }

    private void _BackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
    {
      // Closing the form only raises the cancel flag and does not wait, so the run can finish
      // after disposal.
      if (IsDisposed)
        return;
      _UpdateControls();

      // Reset here so the next run does not start already cancelled.
      _CancellationRequested = false;
      if (e.Error != null)
      {
        // On failure the error goes both to the log and to a dialog, and the "Done" message is
        // skipped.
        _Log(e.Error.ToString());
        ExceptionForm.ShowException(e.Error, Resources.Error);
        return;
      }
      MessageBox.Show(this, Resources.Done, Resources.Done, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// Runs on a pool thread; any exception thrown by Process surfaces as e.Error in
    /// RunWorkerCompleted.
    /// </summary>
    private void _BackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
      var settings = (MoveSettings)e.Argument;
      MoveProcessor.Process(settings, this, this);
    }

    private void MoveFolderForm_Load(object sender, EventArgs e)
    {
      // The log list exists only after Load, and both _Log and the clipboard copy depend on it.
      _LogList = new List<string>();
      _UpdateControls();
    }

    /// <summary>
    /// With arguments, "{0} moved" and ["A"] give "A moved". A bad format such as "{1}" with one
    /// argument logs the raw text instead. Without arguments the message is used as is, so braces
    /// stay literal.
    /// </summary>
    private void _Log(string msg, params object[] args)
    {
      string logmsg;
      if (args != null && args.Length != 0)
      {
        try
        {
          logmsg = string.Format(msg, args);
        }
        catch (Exception)
        {
          logmsg = msg;
        }
      }
      else
        logmsg = msg;

      // The lock serialises list appends from the worker with the clipboard copy on the UI thread.
      lock (_LockRoot)
      {
        _LogList.Add(logmsg);
        // After disposal the message is still kept in the list, but the list box is no longer
        // touched.
        if (IsDisposed || Disposing)
          return;

        if (InvokeRequired)
        {
          // BeginInvoke queues the line for the UI thread in order without blocking the worker.
          try
          {
            BeginInvoke(new MethodInvoker(() =>
            {
              // Selecting the new item keeps the list scrolled to the latest line.
              int itemIndex = _ListBoxLog.Items.Add(logmsg);
              _ListBoxLog.SelectedIndex = itemIndex;
            }));
          }
          catch (InvalidOperationException)
          {
          }
        }
        else
        {
          // Direct path when already on the UI thread, for example from RunWorkerCompleted.
          int itemIndex = _ListBoxLog.Items.Add(logmsg);
          _ListBoxLog.SelectedIndex = itemIndex;
        }
      }
    }

    /// <summary>
    /// All four ITrace members feed the same log, with no distinction between verbose and error
    /// lines.
    /// </summary>
    public void Verbose(string message)
    {
      _Log(message);
    }

    public void Verbose(string message, params object[] args)
    {
      _Log(message, args);
    }

    public void Error(string message)
    {
      _Log(message);
    }

    public void Error(string message, params object[] args)
    {
      _Log(message, args);
    }

    private void _ButtonStop_Click(object sender, EventArgs e)
    {
      // Only raises the flag; the run ends when the processor next checks it, and the buttons
      // change on completion.
      _CancellationRequested = true;
    }

    private void MoveFolderForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      _CancellationRequested = true;
    }

    /// <summary>
    /// Appends the unique names of picked folders to the source box while skipping names already
    /// listed. For example, a box holding "A" and a selection yielding A and B ends as "A",
    /// newline, "B".
    /// </summary>
    private void _ButtonSelectSrcFolders_Click(object sender, EventArgs e)
    {
      // Карта существующих имен
      var uniqueNamesMap = new Dictionary<string, object>();
      if (!string.IsNullOrEmpty(_TextBoxSrcFolders.Text))
      {
        string[] strs = _TextBoxSrcFolders.Lines;
        if (strs != null)
          foreach (var str in strs)
            uniqueNamesMap[str] = null;
      }

      // Выбор папок
      var folderSelector = new FoldersSelector(Session);

      var idArray =
        folderSelector.SelectFolders(
          this, 
          Resources.SelectFolderForOperation, 
          Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders.Schema.Objects.UsersHomeFolders);

      // A null or empty selection leaves the box unchanged and also avoids the loader's exception
      // on empty input.
      if (idArray == null || idArray.Length == 0)
        return;

      // Загрузка уникальных имен
      var unl = new UniqNamesLoader(Session.ObjectDataManager);
      // The loader returns null rather than an empty array when no names resolve.
      string[] names = unl.LoadUniqueNames(idArray);
      if (names != null)
      {
        // Select only names that is not already present
        var filteredNames = new List<string>();
        foreach (string name in names)
          if (!uniqueNamesMap.ContainsKey(name))
            filteredNames.Add(name);

        if (filteredNames.Count > 0)
        {
          // A separator is added only when text already exists, so the box never starts with a
          // blank line.
          if (!string.IsNullOrEmpty(_TextBoxSrcFolders.Text))
            _TextBoxSrcFolders.Text += Environment.NewLine;

          string namesString = string.Join(Environment.NewLine, filteredNames);
          _TextBoxSrcFolders.Text += namesString;
        }
      }
    }

    /// <summary>
    /// Fills the destination with the unique name of the first picked folder; any further picks are
    /// ignored.
    /// </summary>
    private void _ButtonSelectDestFolder_Click(object sender, EventArgs e)
    {
      // Выбор папок
      var folderSelector = new FoldersSelector(Session);

      var idArray =
        folderSelector.SelectFolders(
          this, 
          Resources.SelectDestFolder,
          Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders.Schema.Objects.UsersHomeFolders);

      if (idArray != null && idArray.Length > 0)
      {
        // Загрузка уникальных имен
        var unl = new UniqNamesLoader(Session.ObjectDataManager);
        string[] names = unl.LoadUniqueNames(new[] { idArray[0] });
        if (names != null && names.Length > 0)
          _TextBoxDestFolder.Text = names[0];
      }
    }

    private void _CopyLogToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        // Holding the lock keeps the worker from appending while the list is joined.
        lock (_LockRoot)
        {
          if (_LogList!= null)
            Clipboard.SetText(string.Join(Environment.NewLine, _LogList));
        }
      }
      catch (Exception ex)
      {
        ExceptionForm.ShowException(ex, Resources.Error);
      }
    }

    #region private

    /// <summary>
    /// Accumulates every logged line for the clipboard copy, including lines logged after the form
    /// closed.
    /// </summary>
    private List<string> _LogList;
    private volatile bool _CancellationRequested;
    private object _LockRoot = new object();

    #endregion
  }
}
