#region Using
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.Data;
using ASAC = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using AC = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.Properties;
using Dravodor.TemplateLibrary;
#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DelegateControl
{
	/// <summary>
	/// control for editing current ofiice's delegats.
	/// </summary>
	class DelegateControlForm : BasePropertiesControl
	{
		#region Fields
		/// <summary>
		/// delegatee container form.
		/// </summary>
		private IObjectContainerInplaceForm _DelegateesContainerForm;
		/// <summary>
		/// Private list container form.
		/// </summary>
		private IObjectContainerInplaceForm _PrivateListContainerForm;
        #endregion

		#region Constants

		/// <summary>
		/// Uniq name of the delegate control.
		/// </summary>
		public static String UniqName = "{5FDEAD8A-7928-4447-A5B7-EE8D94DA8A74}";

		#endregion

		#region BasePropertiesControl members

		/// <summary>
		/// Gets a Control associated with the current form instance.
		/// </summary>
		/// <value></value>
		public override Control Control
		{
			// This control supplies no visual of its own; it only hooks into container views found
			// on the form.
			get { return null; }
		}


		/// <summary>
		/// Implements the shutdown method.
		/// </summary>
		public override void Shutdown()
		{
			// Handlers are removed with new delegate instances; this works because delegate
			// equality compares target and method.
			base.Shutdown();
            

			if (_DelegateesContainerForm != null)
			{
				_DelegateesContainerForm.BeforeAppendObjectsReferences -= new CancelEventHandler(_DelegateesContainerForm_BeforeAppendObjectsReferences);
			}

			if (_PrivateListContainerForm != null)
			{
				_PrivateListContainerForm.BeforeAppendObjectsReferences -= new CancelEventHandler(_PrivateListContainerForm_BeforeAppendObjectsReferences);
			}

			_DelegateesContainerForm = null;
			_PrivateListContainerForm = null;
		}


        /// <summary>
        /// Subscribes to the object appending events of the delegatees and private list container views.
        /// </summary>
        /// <param name="inplaceFormView">Form view.</param>
        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
		{
			base.InstallInContainerComplete(inplaceFormView);

			// Either lookup may return null when the form has no view with that name or the view
			// is not an object container; Shutdown checks for this before unsubscribing.
			_DelegateesContainerForm = _FindFormViewAndSubscribe("Acting actors", 
				new CancelEventHandler(this._DelegateesContainerForm_BeforeAppendObjectsReferences));

			_PrivateListContainerForm = 
				_FindFormViewAndSubscribe("PersonalWorkersList", 
				new CancelEventHandler(this._PrivateListContainerForm_BeforeAppendObjectsReferences));
		}

		/// <summary>
		/// Searches for container view with the given name on the current form and subscribes to
		/// the object creation event.
		/// </summary>
		/// <param name="name">Container view name.</param>
		/// <param name="handler">Handler to subscribe from container view.</param>
		/// <returns>Returns container view inplace form object.</returns>
		private IObjectContainerInplaceForm _FindFormViewAndSubscribe(
			String name, CancelEventHandler handler)
		{
			IInplaceFormView[] results = InplaceFormCollectionContainer.FindFormView(name);

			IInplaceFormView formView = null;

			if(results != null && results.Length > 0)
			{
				// When several views share the name, only the first one is hooked.
				formView = results[0];
			}

			if (formView != null)
			{
				IObjectContainerInplaceForm containerInplaceForm = formView.InplaceForm as
					IObjectContainerInplaceForm;

				if (containerInplaceForm != null)
				{
					containerInplaceForm.BeforeAppendObjectsReferences += handler;
					return containerInplaceForm;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Handles the BeforeAppendObjectsReferences event for the PrivateListContainerForm.
		/// </summary>
		/// <param name="sender">Reference to the event sender (IObjectContainerInplaceForm).</param>
		/// <param name="e">Event arguments.</param>
		private void _PrivateListContainerForm_BeforeAppendObjectsReferences(object sender,
			CancelEventArgs e)
		{
			// The container's own append is cancelled and replaced by the actor picker below.
			e.Cancel = true;
            using(new SystemWaitCursor())
            {
                this._SelectActors(this._PrivateListContainerForm);
            }
		}

		/// <summary>
		/// Handles the BeforeAppendObjectsReferences event for the DelegateesContainerForm.
		/// </summary>
		/// <param name="sender">Reference to the event sender (IObjectContainerInplaceForm).</param>
		/// <param name="e">Event arguments.</param>
		private void _DelegateesContainerForm_BeforeAppendObjectsReferences(object sender,
			CancelEventArgs e)
		{
			e.Cancel = true;
            using(new SystemWaitCursor())
            {
                this._SelectActors(this._DelegateesContainerForm);
            }
		}
		
		/// <summary>
		/// Show forms for wizard selecting actors and append new actors to container.
		/// </summary>
		/// <param name="form">Objects container form.</param>
		private void _SelectActors(IObjectContainerInplaceForm form)
		{
			using(AC.ChooseActorsForm CAForm = new AC.ChooseActorsForm())
			{
				IObjectPropertyHolder propertyHolder = this.ObjectHolder[form.ContainerAttribute.Tag];

                using(IObjectContainer actors = propertyHolder.OpenChildrenObjectsContainer())
				{            
					// OIDs already in the container are collected into a set so they are not
					// offered again.
					Dictionary<DS.OID, object> currentAccord = Sets.CreateDictionary<DS.OID>((IList<DS.OID>)actors.GetObjectOIDs(0, false));
					foreach (ASAC.UserInfo UserInfo in ((ISessionHolder)this.ObjectHolder).Session.AccessControlManager.UserManagment.UserInfos)
					{
						// The object being edited is also left out, so it cannot be added to its
						// own list.
						if(!currentAccord.ContainsKey(UserInfo.UserOID) && !OIDConverter.Equals(UserInfo.UserOID,
						   this.ObjectHolder.Id))
						{
							CAForm.ActorsList.Items.Add(new AC.ActorsListItem(
								UserInfo.FullName, AC.ActorsListItemType.User, UserInfo.UserOID));
						}
					}
					if (CAForm.ActorsList.Items.Count > 0)
					{

						IWindowForm windowForm = this.ViewSite.ContextForm as IWindowForm;

						// With no window form as owner the dialog is never shown, and the code
						// goes on to read the current selection.
						if(windowForm != null && CAForm.ShowDialog(windowForm.Form) != DialogResult.OK)
						{	// Cancel
							return;
						}
						
						if (CAForm.ActorsList.SelectedItems.Count == 0)
						{	// No items selected in the dialog.
							return;
						}

						List<DS.OID> instances = new List<DS.OID>();

						for (Int32 selected = 0; selected < CAForm.ActorsList.SelectedItems.Count; selected++)
						{
							// Each list item carries the user OID in its Tag, set when the item is
							// built above.
							instances.Add((DS.OID)CAForm.ActorsList.SelectedItems[selected].Tag);
						}

						this.ObjectHolder.AddObjects(this.ObjectHolder.Category[form.ContainerAttribute.Tag],
							instances.ToArray());
						
						// The view is reloaded and the control marked dirty only after objects
						// were added; a cancel or an empty selection changes nothing.
						form.ObjectContainerView.Reload();
						this.RaiseDirtyChanged(EventArgs.Empty);
					}
					else
					{
						// An empty list means every user other than the edited object is already
						// in the container.
						ExceptionForm.ShowException(Resources.Msg_All_Delegates_Added, String.Empty, Resources.MsgBoxCaption);
					}
				}
			}
		}
        #endregion
    }
}
