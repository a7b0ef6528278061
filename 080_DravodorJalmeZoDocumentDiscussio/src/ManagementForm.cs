/*
 * A settings page that loads, shows and saves one yes/no option, kept as a property of the
 * discussion-notification task type, that controls whether notifications are removed after being
 * read. ActivateRoutine reads the stored value into both the check box and a remembered baseline,
 * and Dirty compares the two. SaveRoutine writes the box's state back, and SaveCompleted then
 * makes that state the new baseline. Shutdown detaches the change handler that ActivateRoutine
 * attaches, so each activation attaches it once as long as activations and shutdowns alternate.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.DocumentDiscussion.Plugin
{
	[Browsable(false)]
	[ToolboxItem(false)]
	public partial class ManagementForm : BasePropertiesControl
	{
		public ManagementForm()
		{
			InitializeComponent();
		}

		protected override string FormUniqueName
		{
			get
			{
				return ManagementFormInfo.UniqueName;
			}
		}

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

			// The baseline is reset first, so a missing or non-existent property leaves it false.
			_DontRemoveNotificationsAfterRead = false;

			// Only one tag is requested, and only the first entry of the result is examined.
			var properties = Session.GetObjectProperties(
				ExternalModules.DocumentDiscussion.Schema.TaskType.TASK_TYPE_NOTIFICATION_DISCUSSION, new DS.TPropertyTag[]{TAG_DONT_CLOSE_NOTIFICATION});
			// With no property returned, the box is left as is, but the handler below is still
			// attached so toggling the box raises DirtyChanged.
			if (properties != null && properties.Length > 0)
			{
				var property = properties[0];
				// The box and the baseline get the same stored value, so Dirty starts out false
				// after loading.
				if (property != null && property.Exists)
					_CheckBoxDontRemoveChatNotifications.Checked = _DontRemoveNotificationsAfterRead = property.Property.GetbVal();
			}

			// The handler is attached after loading, so setting the box above raises no
			// DirtyChanged.
			_CheckBoxDontRemoveChatNotifications.CheckedChanged += _CheckBoxDontRemoveChatNotifications_CheckedChanged;
		}

		void _CheckBoxDontRemoveChatNotifications_CheckedChanged(object sender, EventArgs e)
		{
			RaiseDirtyChanged(EventArgs.Empty);
		}

		public override bool Dirty
		{
			get
			{
				// For example, if true was loaded and the user unchecks the box, this returns
				// true; if the user checks it again, the result falls back to the base class.
				if (Activated && _DontRemoveNotificationsAfterRead != _CheckBoxDontRemoveChatNotifications.Checked)
					return true;
				return base.Dirty;
			}
		}

		protected override void SaveRoutine()
		{
			base.SaveRoutine();

			if (Activated)
			{
				// The current state is written on every save while activated, whether or not it
				// changed.
				var property = Converters.Properties.ObjectPropertyBuilder.Create(_CheckBoxDontRemoveChatNotifications.Checked, TAG_DONT_CLOSE_NOTIFICATION);
				Session.ObjectDataManager.SetProperties(
					ExternalModules.DocumentDiscussion.Schema.TaskType.TASK_TYPE_NOTIFICATION_DISCUSSION, new DS.ObjectProperty[]{property});
			}
		}

		public override void SaveCompleted()
		{
			base.SaveCompleted();
			// The baseline moves only once the save has completed, after which Dirty is false
			// again until the next toggle.
			_DontRemoveNotificationsAfterRead = _CheckBoxDontRemoveChatNotifications.Checked;
		}

		public override void Shutdown()
		{
			base.Shutdown();

			// Without this, the next ActivateRoutine would attach a second handler, and each
			// toggle would raise DirtyChanged twice.
			_CheckBoxDontRemoveChatNotifications.CheckedChanged -= _CheckBoxDontRemoveChatNotifications_CheckedChanged;
			_DontRemoveNotificationsAfterRead = false;
		}

		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
		}

		/// <summary>
		/// The tag is built once from a fixed numeric id and is used both for reading and for
		/// writing.
		/// </summary>
		private static DS.TPropertyTag TAG_DONT_CLOSE_NOTIFICATION = global::Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(1600716811);

		/// <summary>
		/// Value last loaded or saved.
		/// </summary>
		private bool _DontRemoveNotificationsAfterRead;
	}
}
