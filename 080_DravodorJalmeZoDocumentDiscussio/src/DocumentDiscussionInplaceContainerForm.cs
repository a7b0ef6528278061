/*
 * Hosts a document discussion inside a properties form: a read-only grid of messages, a recipient
 * picker with a link label, a message text box and a send button. On activation the grid is filled
 * from XML: either the document's discussion attribute, copied to a temporary file first, or an
 * embedded template with its rows cleared. The form then connects to the discussion manager
 * external module, which is sent a Notificable built over the grid; for a new document this waits
 * until the first successful save to the server. Sending, by button or Ctrl+Enter, checks the
 * recipients and the text before calling the manager. A custom layout engine places the controls,
 * and Shutdown undoes the subscriptions and deletes the temporary file.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Drawing;
using System.IO;
using System.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.TemplateLibrary.IO;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.TemplateLibrary;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion;
using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema;
using Dravodor.JalmeZo.DocumentDiscussion.Plugin.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using System.Windows.Forms.Layout;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Dravodor.JalmeZo.DocumentDiscussion.Plugin
{
    /// <summary>Форма хранения обсуждений документов</summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class DocumentDiscussionInplaceContainerForm : BasePropertiesControl
    {
        #region Nested types

        /// <summary>Реализует совмещенный макет элементов управления
        /// для элементов формы DocumentDiscussionInplaceContainerFormInplace
        /// Левый верхний угол формы - начало координат 
        /// </summary>
        private class DocumentDiscussionInplaceContainerFormLayoutEngine : LayoutEngine
        {
            /// <summary>
            /// Created on first access and shared by every form instance; the engine keeps no
            /// per-form state and reads everything from the container it is given.
            /// </summary>
            private static DocumentDiscussionInplaceContainerFormLayoutEngine _Instance;

            /// <summary>Возвращает экземпляр макета</summary>
            public static DocumentDiscussionInplaceContainerFormLayoutEngine Instance
            {
                get
                {
                    if (_Instance == null)
                        _Instance = new DocumentDiscussionInplaceContainerFormLayoutEngine();
                    return _Instance;
                }
            }

            /// <summary>Вызывается при необходимости "расположить" элементы управления родительской формы</summary>
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                // Layout is skipped for anything that is not this form, or while the form is
                // hidden.
                DocumentDiscussionInplaceContainerForm c = container as DocumentDiscussionInplaceContainerForm;
                if (c == null || !c.Visible)
                    return false;

                int x = 3;
                int y = 3;

                int widthSpace = 5;
                // The label's top is set to 5 rather than y, so it sits two pixels below the
                // editor.
                c._ToLabel.SetBounds(x, widthSpace, c._ToLabel.Width, c._ToLabel.Height);
                x += c._ToLabel.Width + 5;

                // The editor takes whatever width is left after the label, the button and 15
                // pixels of gaps. With a 600-pixel form, a 40-pixel label and an 80-pixel button
                // it gets 600-40-80-15 = 465 and starts at x = 3+40+5 = 48.
                int widthToLabelEditor = (c.Width - c._ToLabel.Width - c._SendButton.Width - 15);
                c._ToValueEditorControl.SetBounds(x, y, widthToLabelEditor, c._ToValueEditorControl.Height);

                // The button sits 5 pixels right of the editor (48+465+5 = 518 in the example) and
                // starts at the editor's top.
                int buttonXOrd = x + widthToLabelEditor + 5;
                int buttonY = y;
                int buttonHeigth = 50;
                
                // The text box spans the label and editor columns plus 6 pixels, 40+465+6 = 511 in
                // the example, so its right edge lines up near the editor's.
                int sendContentMessageBoxW = c._ToLabel.Width + widthToLabelEditor + 6;
                x = 3;
                y += c._ToValueEditorControl.Height + 5;
                c._ContentTextBox.SetBounds(x, y, sendContentMessageBoxW, buttonHeigth);
                // The button is made tall enough to cover both the editor row and the text box
                // row. With a 20-pixel editor, y becomes 3+20+5 = 28, so the height is 50+28-2 =
                // 76, reaching from y = 3 down to y = 79.
                int buttonHeight = buttonHeigth + y - 2;
                c._SendButton.SetBounds(buttonXOrd, buttonY, c._SendButton.Width, buttonHeight);

                x = 3;
                // The grid starts 5 pixels below the text box's actual height and takes all
                // remaining form height and the full form width.
                y += (c._ContentTextBox.Height + 5);
                int height = c.Height - y;
                c._DataGridView.SetBounds(x, y, c.Width, height);

                return true;
            }
        }

        /// <summary>
        /// Sequential layout lets this struct be passed by reference to the native PeekMessage
        /// call; the point is stored as two separate ints.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential)]
        struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int pt_x;
            public int pt_y;
        }

        #endregion

        #region Private methods

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the ErrorProvider and the ToolTip added in the constructor. The
            // context menu is not in it, so it is disposed separately.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && _ChoiceEmployeeMenu != null)
                _ChoiceEmployeeMenu.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentDiscussionInplaceContainerForm));
            this._DataGridView = new System.Windows.Forms.DataGridView();
            this._ToValueEditorControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceMultiValueEditorControl();
            this._SendButton = new System.Windows.Forms.Button();
            this._ContentTextBox = new System.Windows.Forms.TextBox();
            this._ToLabel = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this._DataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _DataGridView
            // 
            this._DataGridView.AllowUserToAddRows = false;
            this._DataGridView.AllowUserToDeleteRows = false;
            this._DataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._DataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this._DataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this._DataGridView, "_DataGridView");
            this._DataGridView.Name = "_DataGridView";
            this._DataGridView.ReadOnly = true;
            this._DataGridView.RowHeadersVisible = false;
            this._DataGridView.RowTemplate.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this._DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // _ToValueEditorControl
            // 
            resources.ApplyResources(this._ToValueEditorControl, "_ToValueEditorControl");
            this._ToValueEditorControl.ContentsRestriction = null;
            this._ToValueEditorControl.DisplayAttributeTag = null;
            this._ToValueEditorControl.Name = "_ToValueEditorControl";
            this._ToValueEditorControl.ReadOnly = false;
            this._ToValueEditorControl.RecursiveDictionaryQuery = false;
            this._ToValueEditorControl.UseObjectModelForm = new bool?(false);
            // 
            // _SendButton
            // 
            resources.ApplyResources(this._SendButton, "_SendButton");
            this._SendButton.Name = "_SendButton";
            this._SendButton.UseVisualStyleBackColor = true;
            // 
            // _ContentTextBox
            // 
            resources.ApplyResources(this._ContentTextBox, "_ContentTextBox");
            this._ContentTextBox.Name = "_ContentTextBox";
            // 
            // _ToLabel
            // 
            resources.ApplyResources(this._ToLabel, "_ToLabel");
            this._ToLabel.Name = "_ToLabel";
            this._ToLabel.TabStop = true;
            // 
            // DocumentDiscussionInplaceContainerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._ToLabel);
            this.Controls.Add(this._SendButton);
            this.Controls.Add(this._ToValueEditorControl);
            this.Controls.Add(this._ContentTextBox);
            this.Controls.Add(this._DataGridView);
            this.Name = "DocumentDiscussionInplaceContainerForm";
            ((System.ComponentModel.ISupportInitialize)(this._DataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Component Designer generated code

        #region Private event methods

        #region Event advices\unadvices

        /// <summary>Осуществить регистрацию на события</summary>
        private void _AdviseOnControlsEvents()
        {
            // Every handler hooked here is unhooked in _UnadviseOnControlsEvents, which Shutdown
            // calls; the two lists must be kept in step.
            _DataGridView.CellFormatting += _DataGridView_CellFormatting;
            _ToValueEditorControl.OnValueChanged += _ToValueEditorControl_OnValueChanged;
            _ToValueEditorControl.OnBeforeSelectionFormShow += Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm.DepartmentSelectionFormShow.BeforeSelectionFormShowHelper;
            _SendButton.Click += _SendButton_Click;
            _ContentTextBox.TextChanged += _ContentTextBox_TextChanged;
            _ToLabel.LinkClicked += _ToLabel_LinkClicked;
        }

        /// <summary>Отменить регистрацию на события</summary>
        private void _UnadviseOnControlsEvents()
        {
            _DataGridView.CellFormatting -= _DataGridView_CellFormatting;
            _ToValueEditorControl.OnValueChanged -= _ToValueEditorControl_OnValueChanged;
            _ToValueEditorControl.OnBeforeSelectionFormShow -= Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm.DepartmentSelectionFormShow.BeforeSelectionFormShowHelper;
            _SendButton.Click -= _SendButton_Click;
            _ContentTextBox.TextChanged -= _ContentTextBox_TextChanged;
            _ToLabel.LinkClicked -= _ToLabel_LinkClicked;
        }

        #endregion

        private void _DataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the column at index 3 holds a file-time value stored as text.
            if (e.ColumnIndex != 3)
                return;

            long fileTime;
            // A null or non-numeric value fails TryParse and is shown as an empty cell rather than
            // raising an error.
            if (!long.TryParse((string)e.Value, out fileTime))
            {
                e.Value = string.Empty;
                return;
            }
            // DateTime.FromFileTime converts the Windows file time into a local DateTime.
            e.Value = DateTime.FromFileTime(fileTime);
        }

        #endregion Private event methods

        #region Private methods

        /// <summary>Действия при активизации</summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // The recipient editor is bound to the employees attribute of the employee dictionary
            // category, found by CategoryEmployeeDictionary.
            IAttributeDescriptionHolder employeesAttrDescr = CategoryEmployeeDictionary[EmployeeDictionary.Attributes.Employees.Tag];
            _ToValueEditorControl.Attribute = employeesAttrDescr;
            _ToValueEditorControl.UseObjectModelForm = true;
            _ToValueEditorControl.DictionaryOID = UserDictionary.OID;
            _AdviseOnControlsEvents();
            _ToValueEditorControl.Focus();

            // A new document has no server id yet, so the discussion manager is connected only
            // after the first successful server save. An existing document is connected at once.
            if (IsNew)
                ObjectHolder.AfterSave += new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
            else
                _InitializeDiscussionManager();

            try
            {
                IObjectPropertyHolder objectPropertyHolder = ObjectHolder[DiscussionDocument.Attributes.Discussion.Tag];
                // Both null and Exists are checked before FilePath is read, because _GetFilePath
                // reads the same property holder without a null check. FilePath is null when the
                // stored stream is empty.
                if (objectPropertyHolder != null && objectPropertyHolder.Exists && FilePath != null)
                {
                    // Stored rows are kept (needClearRows is false). The temporary copy is deleted
                    // right after loading, which also resets _FilePath.
                    using (FileStream fileStream = File.Open(FilePath, FileMode.Open))
                        _SetDataSourceOfStream(fileStream, false);
                    _DeleteTempFiles();
                }
                else
                {
                    // With no stored discussion, the embedded template still supplies the table
                    // structure; its rows are cleared so the grid starts empty with its columns
                    // defined.
                    string streamString = Assembly.GetExecutingAssembly().GetName().Name + ".Resources.Template.xml";
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(streamString))
                        _SetDataSourceOfStream(stream, true);
                }
             }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, Resources.DocumentDiscussionOpeningError);
                // After a load error the column setup below is skipped, because the grid may not
                // have been bound.
                return;
            }

            // Each column is configured only if the loaded XML defined it, hence the null checks.
            // Sorting is turned off so the rows stay in stored order.
            DataGridViewColumn column = _DataGridView.Columns["f"];
            if (column != null)
            {
                column.HeaderText = Resources.HeaderFromText;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                column.MinimumWidth = 150;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            column = _DataGridView.Columns["fi"];
            if (column != null)
            {
                column.Visible = false;
            }
            column = _DataGridView.Columns["t"];
            if (column != null)
            {
                column.HeaderText = Resources.HeaderToText;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                column.MinimumWidth = 150;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            column = _DataGridView.Columns["c"];
            if (column != null)
            {
                column.HeaderText = Resources.HeaderDateSendText;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            column = _DataGridView.Columns["m"];
            if (column != null)
            {
                column.HeaderText = Resources.HeaderContentsText;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            // Sizes all columns to their contents; the column set to Fill then takes the remaining
            // width.
            _DataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        private void ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            // Only a successful save to the server counts. The handler then unhooks itself, so the
            // manager is connected only once; removing a new delegate instance works because
            // delegates compare by target and method.
            if (e.SavingToServer && e.Succeeded)
            {
                _InitializeDiscussionManager();
                ObjectHolder.AfterSave -= new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
            }
        }

        private void _SetDataSourceOfStream(Stream stream, bool needClearRows)
        {
            // A fresh DataSet is read each time and only its table named "r" is bound; the schema
            // comes from the XML itself.
            DataSet dataSet = new DataSet();
            dataSet.ReadXml(stream);
            DataTable dataTable = dataSet.Tables["r"];
            if (needClearRows)
                dataTable.Rows.Clear();

            _DataGridView.DataSource = dataTable;
        }

        /// <summary>Обновить действия доступности для кнопок (подклассы могут его переопределять)</summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();

            // All input controls stay disabled while the document is new, which matches
            // _DiscussionManager not being created until the first server save.
            _ContentTextBox.Enabled = _SendButton.Enabled = _ToLabel.Enabled = _ToValueEditorControl.Enabled = 
                !IsNew;
        }

        /// <summary>Хранятся атрибуты категории пользователей</summary>
        private ICategoryDescriptionHolder CategoryEmployeeDictionary
        {
            get
            {
                // The category is cached only when exactly one match is found. Zero or several
                // matches return null and repeat the lookup on the next access.
                if (_CategoryEmployeeDictionary == null)
                {
                    ICategoryDescriptionHolder[] categoryDescriptionHolders =
                        ObjectHolder.Session.CategoriesManager.FindCategories(new[] { "JalmeZo.Business logic.Employee dictionary" });
                    if (categoryDescriptionHolders == null || categoryDescriptionHolders.Length != 1)
                        return null;
                    _CategoryEmployeeDictionary = categoryDescriptionHolders[0];
                }
                return _CategoryEmployeeDictionary;
            }
        }

        /// <summary>Имя временного файла контента обсуждения</summary>
        public string FilePath
        {
            get
            {
                // A null result is not cached, so each read of FilePath asks the attribute again
                // and, for a non-empty stream, writes a new temporary file.
                if (_FilePath == null)
                    _FilePath = _GetFilePath();
                return _FilePath;
            }
        }

        private string _GetFilePath()
        {
            IObjectPropertyHolder objectPropertyHolder = ObjectHolder[DiscussionDocument.Attributes.Discussion.Tag];
            if (!objectPropertyHolder.Exists)
                return null;

            using (Stream readStream =
                 objectPropertyHolder.OpenStream(BinaryStreamAccessMode.Read, true))
            {
                if (readStream.Length == 0)
                    return null;

                // A new GUID names each copy, so separate forms or repeated reads never share a
                // file.
                string filePath = Path.Combine(TempFolder.CreateTempFolder("Dravodor-On-Line", "DISCUSS"),
                    Guid.NewGuid().ToString());
                using (FileStream writeStream = File.Create(filePath, 131072, FileOptions.None, null))
                using (StreamWriter temp = new StreamWriter(writeStream))
                {
                    temp.Flush();
                    // The attribute's stream is copied byte for byte into the file; the
                    // StreamWriter writes no text of its own.
                    StreamCopy.Copy(readStream, writeStream);
                    temp.Flush();
                    writeStream.Position = 0;
                }
                return filePath;
            }
        }

        /// <summary>Получить поток xml-схемы для БД</summary>
        private Stream _GetXmlStream()
        {
            // Returns the embedded schema resource; the caller owns the stream and must dispose
            // it.
            return Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.DocumentDiscussion.Plugin.DocumentDiscussionXmlSchema.xml");
        }

        /// <summary>Удалить временные файлы</summary>
        private void _DeleteTempFiles()
        {
            // _FilePath is cleared only when the delete succeeds. A failed delete is ignored and
            // leaves the path set, so a later call, such as the one in Shutdown, tries again.
            if (_FilePath != null)
            {
                try
                {
                    File.Delete(_FilePath);
                    _FilePath = null;
                }
                catch
                { }
            }
        }

        #endregion Private methods

        #region Private event methods

        private void _ToValueEditorControl_OnValueChanged(object sender, EventArgs e)
        {
            // The error mark is cleared only once at least one recipient is present; emptying the
            // editor leaves any existing mark alone.
            if (_ToValueEditorControl.Value == null || ((DS.OID[])_ToValueEditorControl.Value).Length == 0)
                return;

            _ErrorProvider.SetError(_ToValueEditorControl, string.Empty);
        }

        private void _ToLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _ShowChoiceEmployeeMenu();
        }

        private void _ShowChoiceEmployeeMenu()
        {
            // The employees offered come from DocumentDiscussionHelper for this document; with
            // none, no menu appears.
            ObjectDescriptor[] employeesInfos = new DocumentDiscussionHelper(ObjectHolder).EmployeesInfos;

            if (employeesInfos == null || employeesInfos.Length == 0)
                return;

            // Names typed into the editor are resolved before the menu opens.
            _ToValueEditorControl.ResolveNames();

            // A menu from an earlier click is disposed before being replaced, so only one menu is
            // owned at a time; Dispose releases the last one.
            if (_ChoiceEmployeeMenu != null)
                _ChoiceEmployeeMenu.Dispose();
            ContextMenu menu = _ChoiceEmployeeMenu = new ContextMenu();           
            for (int i = 0; i < employeesInfos.Length; i++)
            {

                MenuItem menuItem = new MenuItem(employeesInfos[i].DisplayName);
                // The item's Tag carries the employee's OID, which menuItem_Click reads back.
                menuItem.Tag = employeesInfos[i].OID;
                menuItem.Click += new EventHandler(menuItem_Click);
                menu.MenuItems.Add(menuItem);
            }
            menu.Show(_ToLabel, _ToLabel.Location);
        }

        private void menuItem_Click(object sender, EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem == null)
                return;

            // Picking an employee replaces the whole recipient list with that one employee; it
            // does not add to the list.
            _ToValueEditorControl.Value = new[] { (DS.OID)menuItem.Tag };
        }

        private void _ContentTextBox_TextChanged(object sender, EventArgs e)
        {
            // Any non-empty text clears the error, including whitespace, although _SendMessage
            // still rejects whitespace-only text.
            if (!String.IsNullOrEmpty(_ContentTextBox.Text))
                _ErrorProvider.SetError(_ContentTextBox, string.Empty);
        }

        private void _SendButton_Click(object sender, EventArgs e)
        {
            _SendMessage();
        }

        /// <summary>
        /// Key messages for child controls pass through here, so Ctrl+Enter sends from whichever
        /// control has focus. A negative GetKeyState value means the Control key is held down.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)       
        {
            // WM_KEYDOWN с нажатым Ctrl и клавишей Enter
            if (m.Msg == 0x0100 && WinApi.GetKeyState((int)Keys.ControlKey) < 0 && (Keys)(int)m.WParam == Keys.Enter)
            {
                // The queued key and character messages for this window are drained before
                // sending, so the Enter press is not also handled as ordinary input. Returning
                // true then marks the message as handled.
                RemovePendingMessages(0x0100, 0x0100); // WM_KEYDOWN
                RemovePendingMessages(0x0104, 0x0104); // WM_SYSKEYDOWN
                RemovePendingMessages(0x0102, 0x0102); // WM_CHAR
                RemovePendingMessages(0x0106, 0x0106); // WM_SYSCHAR
                RemovePendingMessages(0x0286, 0x0286); // WM_IME_CHAR

                _SendMessage();
                return true;
            }
            return base.ProcessKeyPreview(ref m);
        }

        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            // Reading Handle on a disposed control would fail, so nothing is done after disposal.
            if (IsDisposed)
                return;

            MSG msg = new MSG();
            IntPtr hWnd = Handle;
            // The loop body is empty on purpose: PeekMessage is called repeatedly for the given
            // message range until it returns false.
            while (PeekMessage(ref msg, new HandleRef(this, hWnd), msgMin, msgMax, 0x0001))
            {
            }
        }

        private void _SendMessage()
        {
            // If the recipient names cannot be resolved, sending stops without setting an error
            // here.
            if (!_ToValueEditorControl.ResolveNames())
                return;

            if (_ToValueEditorControl.Value == null || ((DS.OID[])_ToValueEditorControl.Value).Length == 0)
            {
                _ErrorProvider.SetError(_ToValueEditorControl, Resources.MustFillFieldToText);
                // The negative padding draws the error icon inside the control's right edge
                // instead of beside it.
                _ErrorProvider.SetIconPadding(_ToValueEditorControl, -70);
                return;
            }
            if (string.IsNullOrWhiteSpace(_ContentTextBox.Text))
            {
                _ErrorProvider.SetError(_ContentTextBox, Resources.MustFillFieldContentText);
                _ErrorProvider.SetIconPadding(_ContentTextBox, -20);
                return;
            }

            try
            {
                using (new SystemWaitCursor())
                {
                    // Sends to the document's id with the chosen recipient OIDs. The text box is
                    // cleared only if the call returns; on an exception the text stays so the user
                    // can retry.
                    _DiscussionManager.SendDiscussionMessage(ObjectHolder.Id, _ContentTextBox.Text, (DS.OID[])_ToValueEditorControl.Value);
                    _ContentTextBox.Text = string.Empty;
                }

            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, Resources.DocumentDiscussion);
            }
        }


        private void _InitializeDiscussionManager()
        {
            // The Notificable is made over the grid once and reused, so Shutdown can unsubscribe
            // the same instance that was subscribed.
            if (_Notificable == null)
                _Notificable = new Notificable(_DataGridView);

            // The manager is looked up by module name and interface name; the as cast gives null
            // if the module returns another type.
            if (_DiscussionManager == null)
                _DiscussionManager = ObjectHolder.Session.ExternalModuleManager.GetExternalModuleInterface("DocumentDiscussion",
                    typeof(IDiscussionManager).FullName) as IDiscussionManager;

            // This runs once per form: either from ActivateRoutine or from the first successful
            // server save, whose handler then unhooks itself.
            _DiscussionManager.SubscribeEvents(ObjectHolder.Id, _Notificable);

        }

        #endregion Private event methods

        #endregion Private methods

        #region Protected methods

        /// <summary>Обработать действие, предпринятое пользователем</summary>
        public override void ActionPerform(string actionUniqueName)
        {
            // No actions of its own; everything goes to the base control.
            base.ActionPerform(actionUniqueName);
        }

        #endregion Protected methods

        #region Public Properties

        public override LayoutEngine LayoutEngine
        {
            // Returning the shared engine sends all layout of this form through
            // DocumentDiscussionInplaceContainerFormLayoutEngine.Layout.
            get { return DocumentDiscussionInplaceContainerFormLayoutEngine.Instance; }
        }

        #endregion Public methods

        #region Protected properties

        /// <summary>Вернуть уникальное имя формы</summary>
        protected override string FormUniqueName
        {
            // Uses the same key that DocumentDiscussionInplaceContainerFormInfo.UniqueName returns
            // for this form.
            get { return DiscussionDocument.UniqueFormName; }
        }

        #endregion Protected methods

        #region Public Methods

        /// <summary>Вернуть иконку</summary>
        public override Icon FormIcon
        {
            get { return Resources.DocumentDiscussionImage; }
        }

        /// <summary>Осуществляет закрытие формы</summary>
        public override void Shutdown()
        {
            // Control events and AfterSave are unhooked first, and the temporary file is removed
            // before the manager is released.
            _UnadviseOnControlsEvents();
            if (ObjectHolder != null)
                ObjectHolder.AfterSave -= new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
            _DeleteTempFiles();
            try
            {
                // The subscription is removed before the manager is disposed. Any failure here is
                // swallowed so base.Shutdown still runs.
                if (_DiscussionManager != null)
                {
                    if (_Notificable != null)
                    {
                        _DiscussionManager.UnSubscribeEvents(ObjectHolder.Id, _Notificable);
                        _Notificable = null;
                    }
                    _DiscussionManager.Dispose();
                    _DiscussionManager = null;
                }
            }
            catch
            { }
            base.Shutdown();
        }

        #endregion Public methods

        #region Data

        private IContainer components;
        private DataGridView _DataGridView;
        private ErrorProvider _ErrorProvider;

        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceMultiValueEditorControl _ToValueEditorControl;
        private Button _SendButton;
        private ICategoryDescriptionHolder _CategoryEmployeeDictionary;
        private TextBox _ContentTextBox;
        private LinkLabel _ToLabel;
        private ContextMenu _ChoiceEmployeeMenu;
        private string _FilePath;
        /// <summary>
        /// Created with the form and added to components in the constructor, so it is disposed with
        /// them.
        /// </summary>
        private ToolTip _ToolTip = new ToolTip();
        private Notificable _Notificable;
        private IDiscussionManager _DiscussionManager;

        #region Import

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern bool PeekMessage([In, Out] ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);

        #endregion Import

        #endregion Data

        #region [Construct and destroy]

        public DocumentDiscussionInplaceContainerForm()
        {
            InitializeComponent();

            // components is created after InitializeComponent, which does not set it; the
            // ErrorProvider and ToolTip are registered here so Dispose can release them.
            components = new Container();
            _ErrorProvider = new ErrorProvider(components);
            components.Add(_ToolTip);
            _ToolTip.SetToolTip(_SendButton, Resources.SendButtonToolTipText);
        }

        #endregion
    }

}
