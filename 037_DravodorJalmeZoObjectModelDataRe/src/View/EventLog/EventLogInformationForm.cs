/*
 * A read-only panel for one event log entry. On activation it shows the object's display name as
 * the caption and reads the source and message attributes. The message is stored as bytes and
 * decoded as UTF-16 with Encoding.Unicode. It then enables the copy action only when there is
 * message text, and shows the category icon scaled to 48x48. EventLogInformationFormActions
 * registers the copy action under ActionCopyName, and ActionPerform routes that name to a
 * clipboard copy of the message.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using static Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.EventLog
{
    [ToolboxItem(false)]
    [Browsable(false)]

    public partial class EventLogInformationForm : BasePropertiesControl
    {
        #region Fields
        public static string UniqueName = typeof(EventLogInformationForm).FullName;

        public static string ActionCopyName = "CopyAction";

        #endregion

        #region Construction

        public EventLogInformationForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        private void _CopyAction_Perform()
        {
            // Clipboard.SetText rejects an empty string, which is why _SetCopyButtonState keeps
            // this action disabled when the message box is empty.
            Clipboard.SetText(_MessageTextBox.Text);
        }

        private void _SetCopyButtonState()
        {
            // Gets null when there is no action manager or no such action, and then the action
            // state is left untouched.
            IAction action = _FindActionByName(ActionCopyName);
            if (action != null)
            {
                // Disabled first, then re-enabled only for a non-empty message, so an empty
                // message always leaves the button off.
                action.Enabled = false;
                if (!string.IsNullOrEmpty(_MessageTextBox.Text))
                    action.Enabled = true;
                    
            }
        }

        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
                return (null);

            return (_ActionManager.FindAction(name));
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            // Caption
            _CaptionTextBox.Text = ObjectHolder.DisplayName;
            // Source
            if (ObjectHolder[Attributes.Source.Tag].Exists == true)
                _SourceTextBox.Text = ObjectHolder[Attributes.Source.Tag].StringValue;
            // Message
            if (ObjectHolder[Attributes.Content.Tag].Exists == true)
                _MessageTextBox.Text = Encoding.Unicode.GetString(ObjectHolder[Attributes.Content.Tag].BinaryValue);

            // Must run after the message box is filled, because the enabled state is computed from
            // its text.
            _SetCopyButtonState();

            _LoadIcon();
        }

        protected virtual void _LoadIcon()
        {
            if (ObjectHolder == null) return;

            // A null bitmap leaves the current picture in place; otherwise the icon is resized to
            // 48x48 before it is shown.
            System.Drawing.Bitmap bitmap = ObjectModel.DataRepresentation.View.Category.IconManager.LoadIcon(ObjectHolder.Category);
            if (bitmap != null)
                this._PictureBox.Image = ObjectModel.DataRepresentation.View.Category.IconManager.FixSize(bitmap, new System.Drawing.Size(48, 48)); 
        }

        public override void ActionPerform(string actionUniqueName)
        {
            // The base class handles its own actions first; only a name equal to ActionCopyName
            // triggers the copy.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionCopyName)
            {
                _CopyAction_Perform();

                return;
            }
        }

        #endregion

    }

    public static class EventLogInformationFormActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> ret = new List<IActionInfo>();

                // The base panel's actions come first and the copy action is appended. A new array
                // is built on every read.
                ret.AddRange(BasePropertiesControlActions.ActionInfos);

                ActionInfo info = new ActionInfo(
                    EventLogInformationForm.ActionCopyName,
                    Resource.CopyMessage, Resource.CopyMessage, Resource.imageCopy,
                    -1, ToolStripItemDisplayStyle.Image, true,
                    StandardMenuNames.MenuItemFile, null, true, Shortcut.None, -1);

                ret.Add(info);

                return ret.ToArray();
            }
        }
    }
}
