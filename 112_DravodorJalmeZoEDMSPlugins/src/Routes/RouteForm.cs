/*
 * Extends the route designer form with a route-closed notification flag, a show-all-parents
 * action, and copying of content from the route's linked document into new task points. The flag
 * is read first from the form's pending ModifiedProperties and otherwise from the stored route
 * attribute. Setting it records a change or a deletion through the base form and mirrors the value
 * onto the menu action's check mark. ActionPerform lets the base handle an action first, then
 * dispatches the two added actions by name. Whether the route is closed is derived only from its
 * finish date.
 */
using System.ComponentModel;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form;
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Action = Dravodor.FUIS.Action;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes
{
	[ToolboxItem(false)]
	[Browsable(false)]
	public class RouteForm : DesignerForm
	{
		#region Constructor
		/// <summary>
		/// Конструктор формы
		/// </summary>
		public RouteForm()
		{
			InitializeComponent();
		}
		
		#region JalmeZo.Business logic.Routes.Route.Forms.FormUniqueName
		/// <summary>
		/// Имя формы.
		/// </summary>
		/// <value>Имя формы.</value>
		public static readonly string UniqueName = typeof (RouteForm).FullName;
		#endregion
		#endregion

		#region Behavior
		#region JalmeZo.Business logic.Routes.Route.Forms.DesignerForm.GetFormUniqueName
		/// <summary>
		/// Возвращает уникальное имя формы, чтобы запомнить ее геометрию.
		/// </summary>
		/// <value>Имя формы</value>
		protected override string FormUniqueName
		{
			// RouteFormInfo returns this same value as its unique name, so both refer to the form
			// by its full type name.
			get { return RouteForm.UniqueName; }
		}
		#endregion
		#endregion

		#region IDesignerForm Members

		#region JalmeZo.Business logic.Routes.Route.Forms.DesignerForm.Actions.ActionNotifyStepClosed.Perform
		/// <summary>
		/// Toggles the flag by inverting the action's current check mark; the setter then writes
		/// the new value back to the check mark. If no action is found, nothing changes.
		/// </summary>
		private void _ActionNotifyStepClosed_Perform()
		{
			Action notifyAboutClosingAction = _FindFUISActionByName(ActionNames.RouteClosedNotification);

			if (notifyAboutClosingAction != null)
			{
				this.RouteClosedNotification = !notifyAboutClosingAction.Checked;
			}
		}
		#endregion
		
		#region JalmeZo.Business logic.Routes.Route.Forms.DesignerForm.Actions.ActionNotifyStepClosed.Update
		/// <summary>
		/// The base updates run first. Then the notification action's enabled state and check mark
		/// are taken from the current flag, which includes a pending edit.
		/// </summary>
		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();
			Action notifyActionAction = _FindFUISActionByName(ActionNames.RouteClosedNotification);

			if (notifyActionAction != null)
			{
				notifyActionAction.Enabled = this.IsNotificationsEnabled;
				notifyActionAction.Checked = this.RouteClosedNotification;
			}
		}
		#endregion
		
		#endregion

		#region Properties
		#region JalmeZo.Business logic.Routes.Route.Forms.DesignerForm.Properties.RouteClosedNotification

		[Browsable(false)]
		public virtual bool RouteClosedNotification
		{
			get
			{
				object value = null;
				// A pending entry under this name takes precedence over the stored attribute, and
				// a pending null entry reads as false.
				if (ModifiedProperties.TryGetValue("Route closed notification", out value))
				{
					if (value == null)
					{
						return false;
					}
					return (bool)value;
				}

				return this.RealRouteClosedNotification;
			}
			set
			{
				// False is recorded as a deletion of the attribute rather than as a stored false;
				// RealRouteClosedNotification also reads an absent attribute as false.
				if (value == false)
				{
					this.ProcessValueDeleted(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.BaseRoute.Attributes.RouteClosedNotification.Tag);
				}
				else
				{
					// True is recorded as a change from the currently stored attribute value.
					this.ProcessValueChanged(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.BaseRoute.Attributes.RouteClosedNotification.Tag, this.RealRouteClosedNotification, value);
				}

				// Updating the check mark here keeps the menu in step even when the property is
				// set from code rather than through the action.
				Action notifyAboutClosingAction = _FindFUISActionByName(ActionNames.RouteClosedNotification);

				if (notifyAboutClosingAction != null)
				{
					notifyAboutClosingAction.Checked = value;
				}
			}
		}

		internal bool RealRouteClosedNotification
		{
			get
			{
				// This reads only the stored attribute and ignores pending edits; an absent or
				// non-existing attribute reads as false.
				IObjectPropertyHolder closedNotificationProperty = this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.BaseRoute.Attributes.RouteClosedNotification.Tag];
				if (closedNotificationProperty == null || closedNotificationProperty.Exists == false)
				{
					return false;
				}

				return closedNotificationProperty.BoolValue;
			}
		}
		#endregion
		
		#region JalmeZo.Business logic.Routes.Route.Forms.DesignerForm.Properties.NotificationsEnabled

		[Browsable(false)]
		private bool IsNotificationsEnabled
		{
			get
			{
				// The action is enabled for the author of an open route, or for a member of the
				// administrators group whatever the route state. The group check returns one
				// answer per group passed, so index 0 is the answer for the single group. Because
				// of short-circuiting, the session is only asked when the first condition is
				// false.
				return (this.IsRouteClosed == false && this.IsCurrentUserAuthor == true) ||
					this.ObjectHolder.Session.IsUserInGroups(new[] { Objects.AdministratorsGroupOID })[0];
			}
		}
		#endregion
		#endregion

		#region JalmeZo.Business logic.Routes.Route.Forms.DesignerForm.Properties.IsRouteClosed
		/// <summary>
		/// Маршрут закрыт?
		/// </summary>
		[Browsable(false)]
		public virtual bool IsRouteClosed
		{
			get
			{
				if (ObjectHolder == null)
				{
					throw new InvalidOperationException();
				}
				
				// A route counts as closed exactly when a finish date is present.
				return DateFinish != null;
			}
			set
			{
				// A new route cannot be marked closed or reopened.
				if (IsNew)
				{
					throw new InvalidOperationException();
				}

				// Setting true stamps the session's current UTC time converted to local time;
				// setting false clears the finish date through the DateFinish setter.
				if (value)
				{
					DateFinish = ObjectHolder.Session.Session.UTCTime.ToLocalTime();
				}
				else
				{
					DateFinish = null;
				}
			}
		}
		#endregion

		#region JalmeZo.Business logic.Routes.Route.Forms.DesignerForm.Properties.DateFinish
		/// <summary>
		/// Дата и время окончания маршрута.
		/// </summary>
		/// <value>Дата и время окончания маршрута.</value>
		[Browsable(false)]
		public virtual DateTime? DateFinish
		{
			get
			{
				if (ObjectHolder == null)
				{
					throw new InvalidOperationException();
				}
				
				IObjectPropertyHolder objProperty = ObjectHolder[Route.Attributes.FinishDate.Tag]; 
				// A missing attribute definition or an empty value both give null, which
				// IsRouteClosed reads as open.
				if (objProperty.Attribute == null || objProperty.Exists == false)
				{
					return null;
				}
				return objProperty.DateValue.ToLocalTime(); 
			}
			set
			{
				if (ObjectHolder == null)
				{
					throw new InvalidOperationException();
				}

				if (value != null)
				{
					// A non-null date is recorded as a change, with DateTime.MinValue passed as
					// the old value.
					this.ProcessValueChanged(Route.Attributes.FinishDate.Tag, DateTime.MinValue, value.Value);
				}
				else
				{
					// Clearing discards a pending finish-date edit instead of recording a
					// deletion. The earlier Dirty state is passed to RaiseDirtyChanged so that it
					// can report whether the form's dirty state changed.
					bool wasDirty = Dirty;
					ModifiedProperties.Remove(TagToName(Route.Attributes.FinishDate.Tag));
					RaiseDirtyChanged(wasDirty);
				}
			}
		}
		#endregion

		#region JalmeZo.Business logic.Routes.Route.Implementation.DesignerForm.FillNewObject.FillNewRoutePoint
		protected override void FillNewRoutePoint(global::Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder newRoutePoint)
		{
			base.FillNewRoutePoint(newRoutePoint);
			// Content is copied only when the route has a linked document and the new point's
			// category is the task category or inherits from it. The linked document is opened for
			// the copy and disposed by the using block.
			if (ObjectHolder[Route.Attributes.LinkedDocument.Tag].Exists &&
				ObjectHolder.Session.ObjectDataCategoriesManager.IsOrInheritedFrom(newRoutePoint.CategoryId, CA_Task.CategoryId)) 
			{
				using (IObjectHolder linkedDocument = ObjectHolder[Route.Attributes.LinkedDocument.Tag].OpenObject())
				{
					if (linkedDocument[PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT].Exists)
					{
						newRoutePoint[RoutePoint.Attributes.Content.Tag].StringValue = linkedDocument[PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT].StringValue;
					}
				}
			}
		}
		#endregion

		#region JalmeZo.Business logic.Routes.Route.Implementation.DesignerForm.FUIS.FindFUISActionByName
		/// <summary>
		/// Returns null when there is no action manager; every caller in this form then skips its
		/// action update.
		/// </summary>
		private Action _FindFUISActionByName(string name)
		{
			if (_ActionManager == null)
			{
				return null;
			}

			return _ActionManager.FindFUISAction(name);
		}
		#endregion

		#region JalmeZo.Business logic.Routes.Route.Forms.DesignerForm.Actions.ActionShowAllParents.Perform
		private void _ActionShowAllParents_Perform()
		{
			ShowParentsAndDeleteHelper showParentsAndDeleteHelper = new ShowParentsAndDeleteHelper(true);

			showParentsAndDeleteHelper.ShowAllParents(ObjectHolder.Session, ObjectHolder.Id, FormManager);
		}
		#endregion
		#region JalmeZo.Business logic.Routes.Route.Forms.DesignerForm.ActionPerform
		/// <summary>
		/// Обработчик выполнения действия.
		/// </summary>
		/// <param name="actionUniqueName">Уникальное имя действия.</param>
		public override void ActionPerform(string actionUniqueName)
		{
			// The base always sees the name first; only the two added names get extra handling
			// here, and any other name is left to the base.
			base.ActionPerform(actionUniqueName);

			if (actionUniqueName == ActionNames.RouteClosedNotification)
			{
				_ActionNotifyStepClosed_Perform();
				return;
			}

			if (actionUniqueName == ActionNames.ActionShowAllParentsName)
			{
				_ActionShowAllParents_Perform();
				return;
			}
		}
		#endregion
		#region Components
		private IContainer components = null;
		#endregion

		#region Actions and menus.Dispose
		/// <summary>
		/// Освобождает используемые ресурсы.
		/// </summary>
		/// <param name="disposing">Истина, если управляемые ресурсы должны быть удалены; иначе — ложь.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Метод, необходимый для создания инструментов. 
		/// Не создавайте графы блоков этого метода с помощью кода в окне графического редактора.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}
