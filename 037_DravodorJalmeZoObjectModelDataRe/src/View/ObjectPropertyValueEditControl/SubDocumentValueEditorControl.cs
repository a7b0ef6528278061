/*
 * Edits an OID attribute that points to another object: a read-only text box shows the target's
 * display name, and the button beside it either creates a new object or opens the current one.
 * Value is the shared state. Assigning an OID, a formatted OID string or null raises the
 * cancellable OnValueChanging, updates the stored OID and text, and then raises OnValueChanged.
 * Creating an object shows a modal form through a form manager, and when that object is saved its
 * Id is written back into Value. A context menu, built when it is first opened, offers open,
 * create, delete and copy.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditorControl;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl
{
    public partial class SubDocumentValueEditorControl : UserControl, IObjectPropertyValueEditControl
    {
        /// <summary>
        /// Must be set before any OID is assigned or any object is opened or created, since session
        /// access and the property tag both come from it.
        /// </summary>
        IAttributeDescriptionHolder _Attribute;
        /// <summary>
        /// Null means no object is referenced, and Value reports null in that case.
        /// </summary>
        OID? _CreatedObjectOID;
        ErrorProvider _ErrorProvider;
        ContextMenuStrip _ContextMenuStrip;
        ToolStripItem _ToolStripItemOpen;
        ToolStripItem _ToolStripItemCreate;
        ToolStripItem _ToolStripItemDelete;
        ToolStripSeparator _ToolStripSeparator;
        ToolStripItem _ToolStripItemCopy;
        bool _ReadOnly;

        public SubDocumentValueEditorControl()
        {
            InitializeComponent();
            _CreateContextMenuStrip();
            _ReoladButtonIconAndState();
        }
        void _CreateContextMenuStrip()
        {
            _ContextMenuStrip = new ContextMenuStrip();
            // A placeholder keeps the strip non-empty so that it opens; _InitializeMenu swaps in
            // the real items on the first Opening.
            _ContextMenuStrip.Items.Add("dummy");
            _ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(_ContextMenuStrip_Opening);
            _ContextMenuStrip.Opened += new EventHandler(_ContextMenuStrip_Opened);
            _TextBox.ContextMenuStrip = _ContextMenuStrip;
        }
        void _ContextMenuStrip_Opened(object sender, EventArgs e)
        {
            // Open needs a real OID and an enabled button, and in read-only mode the button is
            // disabled when there is no OID. Delete also needs text, so an empty value cannot be
            // cleared again.
            _ToolStripItemOpen.Enabled = Value is OID && _Button_Create.Enabled;
            _ToolStripItemCreate.Enabled = !ReadOnly;
            _ToolStripItemDelete.Enabled = !ReadOnly && !string.IsNullOrEmpty(_TextBox.Text) && _Button_Create.Enabled;
            _ToolStripItemCopy.Enabled = !string.IsNullOrEmpty(_TextBox.Text);
        }
        void _ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _InitializeMenu();
        }
        void _InitializeMenu()
        {
            // The first created item acts as the flag that the menu is already built, so later
            // openings keep the same items and handlers.
            if (_ToolStripItemOpen != null)
                return;

            _ContextMenuStrip.Items.Clear();

            _ToolStripItemOpen = new ToolStripMenuItem();
            _ToolStripItemOpen.Text = Resources.Open;
            _ToolStripItemOpen.Image = Resources.image_Open;
            _ToolStripItemOpen.Click += new EventHandler(_ToolStripItemOpen_Click);
            _ContextMenuStrip.Items.Add(_ToolStripItemOpen);

            _ToolStripItemCreate = new ToolStripMenuItem();
            _ToolStripItemCreate.Text = Resources.CreateNew;
            _ToolStripItemCreate.Image = Resources.image_CreateNew;
            _ToolStripItemCreate.Click += new EventHandler(_ToolStripItemCreate_Click);
            _ContextMenuStrip.Items.Add(_ToolStripItemCreate);

            _ToolStripItemDelete = new ToolStripMenuItem();
            _ToolStripItemDelete.Text = Resources.Delete;
            _ToolStripItemDelete.Image = Resources.image_Delete;
            _ToolStripItemDelete.Click += new EventHandler(_ToolStripItemDelete_Click);
            _ContextMenuStrip.Items.Add(_ToolStripItemDelete);

            _ToolStripSeparator = new ToolStripSeparator();
            _ContextMenuStrip.Items.Add(_ToolStripSeparator);

            _ToolStripItemCopy = new ToolStripMenuItem();
            _ToolStripItemCopy.Text = Resources.Copy;
            _ToolStripItemCopy.Image = Resources.image_Copy;
            _ToolStripItemCopy.Click += new EventHandler(_ToolStripItemCopy_Click);
            _ContextMenuStrip.Items.Add(_ToolStripItemCopy);
        }
        void _ToolStripItemOpen_Click(object sender, EventArgs e)
        {
            OpenFormCurrentObject();
        }
        void OpenFormCurrentObject()
        {
            // A subscriber can set Cancel to replace the default open behaviour, and in that case
            // nothing below runs.
            if (OnOpenButtonClick != null)
            {
                System.ComponentModel.CancelEventArgs ea = new System.ComponentModel.CancelEventArgs();
                OnOpenButtonClick(this, ea);
                if (ea.Cancel)
                    return;
            }

            if (Value is OID == false || Attribute == null)
                return;

            // A FormManager that has been assigned is used; otherwise a temporary one is created
            // from the session's ViewSite and is not stored.
            IFormManager formManager = FormManager ?? ((ISessionHolder)Attribute).Session.ViewSite.CreateFormManager();
            formManager.OpenForm(((ISessionHolder)Attribute).Session, null, (DS.OID)Value, null, true);
        }
        /// <summary>
        /// Event occurs on open button click
        /// </summary>
        public event System.ComponentModel.CancelEventHandler OnOpenButtonClick;

        void _ToolStripItemCreate_Click(object sender, EventArgs e)
        {
            _CreateObject();
        }
        void _ToolStripItemDelete_Click(object sender, EventArgs e)
        {
            // Clearing goes through the Value setter, so OnValueChanging can still veto it. The
            // button icon is refreshed here because the null path of the setter does not refresh
            // it.
            Value = null;
            _ReoladButtonIconAndState();
        }
        void _ToolStripItemCopy_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(_TextBox.Text);
        }
        #region IObjectPropertyValueEditControl Members

        public System.Windows.Forms.Control EditControl
        {
            get { return this; }
        }
        /// <summary>
        /// Returns formatted control value
        /// </summary>
        public string FormattedValue
        {
            set { _TextBox.Text = value; }
            // The getter trims while the setter stores the raw text, so setting "  Doc  " reads
            // back as "Doc".
            get { return _TextBox.Text.Trim(); }
        }
        public DS.ObjectProperty ObjectPropertyValue
        {
            get
            {
                // Reading this with no OID throws rather than returning an empty property, so
                // callers should check Value first.
                if (_CreatedObjectOID.HasValue == false)
                    throw new InvalidOperationException("No object was selected.");
                return ObjectPropertyBuilder.Create(_CreatedObjectOID.Value, Attribute.Tag);
            }
            set { throw new Exception("The method or operation is not implemented."); }
        }
        /// <summary>
        /// Mapped object value.
        /// </summary>
        public object Value
        {
            get
            {
                return _CreatedObjectOID.HasValue ? (object)_CreatedObjectOID.Value : null;
            }
            set
            {
                if (value is OID)
                {
                    OID oid = (OID)value;
                    // Without an Attribute there is no session to look up a display name, so the
                    // OID is ignored silently.
                    if (Attribute == null)
                        return;
                    // Assigning the OID that is already held returns early, so neither change
                    // event fires for a repeat value.
                    if (Value != null && Value is OID && Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals((OID)Value, oid))
                        return;
                    bool cancel;
                    FireOnValueChanging(value, out cancel);
                    if (cancel)
                        return;
                    _CreatedObjectOID = oid;
                    // The OID is stored before the lookup, so an exception from the lookup leaves
                    // the new OID in place with the old text.
                    ObjectDescriptor objectDescriptor = _GetObjectDescriptorFromOID(_CreatedObjectOID.Value);
                    _TextBox.Text = objectDescriptor.DisplayName;
                    _ReoladButtonIconAndState();
                }
                else if (value is string)
                {
                    try
                    {
                        // A formatted string is parsed and re-assigned as an OID, so events fire
                        // once, from the nested call. Any exception from parsing or from that
                        // nested assignment lands in the catch below.
                        OID oid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString((string)value);
                        Value = oid;
                    }
                    catch
                    {
                        // An empty or null string counts as clearing the value; any other
                        // unparsable text is reported as a wrong type.
                        if (string.IsNullOrEmpty((string)value))
                        {
                            Value = null;
                            return;
                        }

                        throw new InvalidOperationException("Value of DS.OID type expected.");
                    }
                    // Returning here stops the outer call from raising OnValueChanged a second
                    // time after the nested assignment has already raised it.
                    return;
                }
                else if (value == null)
                {
                    // The null path raises OnValueChanging even when the value is already null,
                    // unlike the OID path's equality check.
                    bool cancel;
                    FireOnValueChanging(value, out cancel);
                    if (cancel)
                        return;
                    _TextBox.Text = string.Empty;
                    _CreatedObjectOID = null;
                }
                else
                {
                    throw new InvalidOperationException("Value of DS.OID type expected.");
                }
                // Only the OID and null paths reach this line; a cancelled change returns before
                // it.
                FireOnValueChanged();
            }
        }
        protected virtual void FireOnValueChanged()
        {
            if (OnValueChanged != null)
                OnValueChanged(this, EventArgs.Empty);
        }
        protected ObjectDescriptor _GetObjectDescriptorFromOID(OID objectOID)
        {
            using (IObjectHolder objectHolder = Attribute.Session.OpenObject(objectOID))
            {
                // The DisplayName property is fetched first, and if it has a value it is used
                // directly.
                objectHolder.ReSetFetchedAttributes(PropertyTags.DisplayName);
                if (objectHolder[PropertyTags.DisplayName].Exists)
                    return new ObjectDescriptor(objectHolder.Id, objectHolder[PropertyTags.DisplayName].StringValue);
                // If there is no DisplayName value, the category's display attribute is fetched so
                // that the holder's computed DisplayName can use it. The holder is disposed when
                // the using block ends.
                if (objectHolder.Category != null && objectHolder.Category.DisplayAttribute != null)
                    objectHolder.ReSetFetchedAttributes(objectHolder.Category.DisplayAttribute);
                return new ObjectDescriptor(objectHolder.Id, objectHolder.DisplayName);
            }
        }
        protected virtual void FireOnValueChanging(object newValue, out bool cancel)
        {
            // Cancel starts false, so with no subscribers every change goes ahead.
            ValueChangingCancelEventArgs ea = new ValueChangingCancelEventArgs(false, newValue);
            if (OnValueChanging != null)
                OnValueChanging(this, ea);
            cancel = ea.Cancel;
        }
        /// <summary>
        /// Attribute description related to the attribute value propert.
        /// Same as Attribute description in binding manager.
        /// </summary>
        public IAttributeDescriptionHolder Attribute
        {
            get { return _Attribute; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Attribute");
                // Only attributes whose tag type is the OID type are accepted; any other type is
                // rejected before it is stored.
                if (value.Tag.Type != DS.ptOID.ConstVal)
                    throw new InvalidOperationException("Only OID attribute format supported.");

                _Attribute = value;
            }
        }
        public System.Windows.Forms.ErrorProvider ErrorProvider
        {
            get
            {
                if (_ErrorProvider == null)
                {
                    _ErrorProvider = new ErrorProvider();
                    _ErrorProvider.SetIconAlignment(this, ErrorIconAlignment.MiddleRight);
                    // The negative padding pulls the icon 16 pixels inward from the control's
                    // right edge.
                    _ErrorProvider.SetIconPadding(this, -16);
                }
                return _ErrorProvider;
            }
        }
        public void Clear()
        {
        }
        public event EventHandler OnValueChanged;
        public event Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditorControl.ValueChangingCancelEventHandler OnValueChanging;

        #endregion
        /// <summary>
        /// Need to re initialze button icon with read only        
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _ReadOnly;
            }
            set
            {
                // Changing ReadOnly re-applies the button icon, its enabled state and the
                // background colour at once.
                _ReadOnly = value;
                _ReoladButtonIconAndState();
            }
        }

        void _ReoladButtonIconAndState()
        {
            // The button is re-enabled first and then disabled only in the read-only case with no
            // OID, so each call starts from a known state.
            _Button_Create.Enabled = true;
            if (ReadOnly)
            {
                _Button_Create.Image = Resources.image_Open;
                BackColor = System.Drawing.SystemColors.Control;
                if (!(Value is OID))
                    _Button_Create.Enabled = false;
            }
            else
            {
                BackColor = System.Drawing.SystemColors.Window;
                // In edit mode empty text means create and any text means open.
                // _Button_Create_Click uses the same text test to choose its action.
                _Button_Create.Image = string.IsNullOrEmpty(_TextBox.Text) ? Resources.image_CreateNew : Resources.image_Open;
            }
        }

        public IFormManager FormManager
        {
            get;
            set;
        }
        public IObjectHolder ParentObjectHolder
        {
            get;
            set;
        }
        void _Button_Create_Click(object sender, EventArgs e)
        {
            // Read-only mode always opens, and editable mode opens when text is present and
            // otherwise creates a new object.
            if (ReadOnly || !string.IsNullOrEmpty(_TextBox.Text))
                OpenFormCurrentObject();
            else
                _CreateObject();
        }
        void _CreateObject()
        {
            if (FormManager == null)
                FormManager = _Attribute.Session.ViewSite.CreateFormManager();
            IObjectHolder objectHolder;
            using (IWindowForm windowForm = FormManager.CreateNewForm(ParentObjectHolder, _Attribute, null, null, false, out objectHolder))
            {
                // A null form means creation did not start, so the method returns without
                // refreshing the button.
                if (windowForm == null)
                    return;
                // Subscribing before ShowModal ensures that saving inside the modal form already
                // updates Value. The form is disposed when the using block ends.
                objectHolder.AfterSave += CreatedObject_AfterSave;
                windowForm.ShowModal();
            }
            // After the modal form closes, the icon switches to Open if a saved object set the
            // text.
            _ReoladButtonIconAndState();
        }
        void CreatedObject_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            IObjectHolder createdObject = sender as IObjectHolder;
            // This goes through the Value setter's OID path, so the display name is loaded and the
            // change events fire.
            Value = createdObject.Id;
        }

        void _TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // The text box is read-only, so Delete and Backspace are the only keys that clear the
            // value, and only while the control is editable.
            if (ReadOnly || (e.KeyCode != Keys.Delete && e.KeyCode != Keys.Back))
                return;
            Value = null;
        }
    }
}
