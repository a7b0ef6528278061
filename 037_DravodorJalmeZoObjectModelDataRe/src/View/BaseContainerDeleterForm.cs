using System;
using System.Collections.Generic;

using DS;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Properties;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.FUIS.ErrorUI;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
	/// <summary>
	/// This class is used to delete object stored i a container
	/// </summary>
	public abstract class BaseContainerDeleterForm : BasePropertiesControl
	{
		/// <summary>
		/// Defines a possibility to get objects in a BasePropertiesControl
		/// and release objects resources that is connected to the objects.
		/// </summary>
		public event DeleteingEntityEventHandler DeleteingEntity;

		/// <summary>
		/// Used by derived classes to register themself
		/// </summary>
		protected delegate void ObjectDeleter(OID oid2delete);

		/// <summary>
		/// Dictionary containing registered forms for object deleting
		/// </summary>
		private Dictionary<string,ObjectDeleter> _RegisteredForms =
			new Dictionary<string,ObjectDeleter>();

		/// <summary>
		/// Dictionary containing current found forms - forms that have been installed into our inplace form view.
		/// </summary>
		private Dictionary<IObjectContainerInplaceForm,ObjectDeleter> _FoundForms =
			new Dictionary<IObjectContainerInplaceForm,ObjectDeleter>();

		/// <summary>
		/// Constructor
		/// </summary>
		public BaseContainerDeleterForm() : base()
		{
			// Runs before derived constructors, so RegisterForms cannot rely on fields set by a
			// derived constructor.
			RegisterForms();
		}

		#region object deleting

		/// <summary>
		/// Derived class should register its forms which it contains
		/// </summary>
		protected abstract void RegisterForms();

		/// <summary>
		/// Reass inplace form view for instaled forms
		/// </summary>
		/// <param name="inplaceFormView"></param>
		public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
		{
			// Forms are looked up only after installation, since FindInplaceForm needs the
			// installed view; names not found are ignored.
			foreach (KeyValuePair<string,ObjectDeleter>pair in _RegisteredForms)
			{
				IObjectContainerInplaceForm containerForm = this.FindInplaceForm<IObjectContainerInplaceForm>(pair.Key);
				if (containerForm != null)
				{
					// Calling this twice subscribes twice and deletes twice per request.
					containerForm.BeforeDeleteSelectedObjects+= new CancelEventHandler(_ContainerForm_BeforeDeleteSelectedObjects);
					_FoundForms[containerForm] = pair.Value;
				}
			}
		}

		/// <summary>
		/// Registers a form for object deleting
		/// </summary>
		/// <param name="name">name of the inplace form that implements IObjectContainerInplaceForm</param>
		/// <param name="objectDeleter">deleter that is calles for deleting each object</param>
		protected virtual void RegisterForm(string name,ObjectDeleter objectDeleter)
		{
			_RegisteredForms[name] = objectDeleter;
		}

		/// <summary>
		/// Executed when forms inplace form container BeforeDeleteSelectedObjects event is fired.
		/// </summary>
		/// <param name="sender">inplace form that fires this event</param>
		/// <param name="e">cancel event arguments</param>
		private void _ContainerForm_BeforeDeleteSelectedObjects(object sender, CancelEventArgs e)
		{
			IObjectContainerInplaceForm containerForm = sender as IObjectContainerInplaceForm;
			if (containerForm == null) return;
			ObjectDeleter deleter = null;
			if (!_FoundForms.TryGetValue(containerForm,out deleter))
			{
				//not fired by us we do not scope this - so return
				return;
			}
			// A registered null deleter blocks nothing: the default delete goes ahead.
			if (deleter == null) return;//do not delete anything

			// The default delete is cancelled even when the user then answers No, so No means
			// nothing is deleted.
			e.Cancel = true;//we will delete objects manually


			if (DialogResult.Yes != MessageBox.Show(Resources.DeleteConfirmation, Resources.MsgBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
			{
				//do not continue deleting				
			}
			else
			{
				_RemoveObjects(containerForm, deleter);
				// Reloaded after deletion, whether or not individual deletions failed, to show the
				// current contents.
				containerForm.Reload(); //This will update the whole Listing control.
			}
		}

		/// <summary>
		/// Deletes objects via progress form
		/// </summary>
		/// <param name="containerForm">inplace form view with binded ObjectContainerView object that contains objects for deleting</param>
		/// <param name="deleter">deleter delegate</param>
		private void _RemoveObjects(IObjectContainerInplaceForm containerForm,ObjectDeleter deleter)
		{

			ISelectionProvider provider = containerForm.ObjectContainerView.Selection;
			List<OID> actors2delete = new List<OID>();

			#region compose actors for deleting
			// Selection indexes are collected before the progress form starts, since deletion
			// could change the selection.
			int index = provider.GetFirstSelectedIndex();
			if (index != -1)
			{
				while (index != -1)
				{
					actors2delete.Add(provider.GetObjectOID(index));
					index = provider.GetNextSelectedIndex(index);
				}
			}
			#endregion
			ProgressExecutor exec = new ProgressExecutor();
			exec.ManualProgress = true;
			exec.ProgressString = Resources.ProgressString;
			try
			{
				exec.ExecuteWithProgressForm(containerForm.ObjectContainerView.Control, 
				delegate()
				{
					OID[] actor2DeleteArray = actors2delete.ToArray();
					for (int i = 0;i < actor2DeleteArray.Length;i++)
					{
						// Percent before deleting item i, e.g. 3 of 4 items gives 0, 25, 50, 75;
						// 100 is never set here.
						exec.Progress = (i * 100) / actor2DeleteArray.Length;
						DeleteingEntityEventArgs args = new DeleteingEntityEventArgs(actor2DeleteArray[i], exec);
						this.OnDeleteingEntity(args);
						// A handler can veto a single entity without stopping the loop.
						if (!args.Cancel)
						{
							deleter(actor2DeleteArray[i]);
						}							
					}//end for
				}
				);
			}
			catch (Exception ex)
			{
				Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resources.MsgBoxCaption);
			}
		}

		/// <summary>
		/// Control that is created in this control
		/// </summary>
		public override Control Control
		{
			get
			{
				return null;
			}
		}

		public override bool DeleteAllowed
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Removes all installed event handlers from inplace forms
		/// </summary>
		public override void Shutdown()
		{
			base.Shutdown ();
			// Detaches from every form found at install time so the closed control is no longer
			// called.
			foreach (KeyValuePair<IObjectContainerInplaceForm,ObjectDeleter> pair in _FoundForms)
			{
				pair.Key.BeforeDeleteSelectedObjects -= new CancelEventHandler(_ContainerForm_BeforeDeleteSelectedObjects);
			}
			_FoundForms.Clear();
		}

		/// <summary>
		/// Raises the event.
		/// </summary>
		protected virtual void OnDeleteingEntity(DeleteingEntityEventArgs e)
		{
			if (DeleteingEntity != null)
			{
				DeleteingEntity(this,e);
			}
		}
		#endregion
	}

	/// <summary>
	/// Arguments for a DeleteingEntity event
	/// </summary>
	public class DeleteingEntityEventArgs : CancelEventArgs
	{
		/// <summary>
		/// Constructor for creating a new instance of the
		/// DeleteingEntityEventArgs class.
		/// </summary>
		/// <param name="entityId">The entity object which we try to delete.</param>
		/// <param name="progressInfo">The progressinfo that is used to set
		/// current progress of the deteling for every entity object.</param>
		public DeleteingEntityEventArgs(OID entityId, IProgressInfo progressInfo)
		{
			EntityId = entityId;
			ProgressInfo = progressInfo;
		}
		/// <summary>
		/// The progressinfo that is used to set
		/// current progress of the deteling for every entity object.
		/// </summary>
		public IProgressInfo ProgressInfo
		{
			get;
			private set;
		}

		/// <summary>
		/// The entity object which we try to delete.
		/// </summary>
		public OID EntityId
		{
			get;
			private set;
		}
	}
}
