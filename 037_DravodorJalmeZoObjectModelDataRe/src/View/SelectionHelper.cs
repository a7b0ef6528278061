/*
 * Lets a caller open an object browser, pick one or more objects and check them against a required
 * category. The browser form is created on first access of BrowserForm, which hooks form
 * installation, form activation and tree selection events. Each activation finds the active object
 * container form, passes it the multi-select mode and any earlier selection, and listens for its
 * choose event. On that event the selected OIDs are read and their categories checked through the
 * session's categories manager. Only a valid selection sets SelectionOccured and closes the
 * browser.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DS;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.Properties;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.Collections;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
	internal class SelectionHelper: ISelectionHelper
	{
		private IViewSite _ViewSite;
		private IBrowserForm                      _BrowserForm;
		private bool                              _IncludeSuperCategories;
		private ICategoryDescriptionHolder         _ContainedCategory;
		/// <summary>
		/// Holds either the preselection given through SelectedOIDs or the OIDs read back when the
		/// user chooses; the list is replaced, never merged.
		/// </summary>
		private List<DS.OID>                       _SelectedOIDs = new List<DS.OID>();
		private bool                              _MultiSelect = true;
		private bool                              _SelectionOccured;
		/// <summary>
		/// The container whose SelectedObjectsChoosed event is currently subscribed, so the handler
		/// can be removed before another container is hooked.
		/// </summary>
		private IObjectContainerInplaceForm       _CurrentContainer;
		private IInplaceFormCollectionContainer   _CurrentFormsCollectionForm;
		/// <summary>
		/// Only the keys matter; an empty dictionary means every form may be installed.
		/// </summary>
		private Dictionary<string, object>        _VisibleFormsDictionary = new Dictionary<string, object>();


		/// <summary>
		/// Form names that FormsSupport_BeforeInstallForm lets through; setting replaces the whole
		/// set, and null throws instead of clearing it.
		/// </summary>
		public string[] VisibleAttributesInForms
		{
			get { return _VisibleFormsDictionary.GetKeyArray(); }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				_VisibleFormsDictionary.Clear();
				_VisibleFormsDictionary.FillDictionary(value);
			}
		}

		internal SelectionHelper(IViewSite viewSite)
		{
			// check parameters
			if (viewSite == null)
			{
				throw new ArgumentNullException("viewSite");
			}

			// save initial parameters
			_ViewSite               = viewSite;
			_IncludeSuperCategories = true;


			_InitializeFormsCollectionContainer();
		}

		private void _InitializeFormsCollectionContainer()
		{
			// Nothing to hook until the BrowserForm property has created the form; reading that
			// property below does not create it again because the field is already set.
			if (_BrowserForm == null)  return;

			IInplaceFormCollectionContainer container = BrowserForm.CurrentViewForm;
			if (container == null)  return;


			_CurrentFormsCollectionForm = container;
			_CurrentFormsCollectionForm.ActiveFormChanged += _CurrentFormsCollectionForm_ActiveFormChanged;


			// trigger event
			_CurrentFormsCollectionForm_ActiveFormChanged(_CurrentFormsCollectionForm, EventArgs.Empty);
		}

		/// <summary>
		/// The handler is removed but the field is kept, so a later form activation subscribes
		/// again through _InitializeFormsCollectionContainer.
		/// </summary>
		private void selectionContext_BeforeSelect(object sender, CancelEventArgs e)
		{
			// unsubscribe from event in order to avoid problems in dispose method
			if (_CurrentFormsCollectionForm != null)
			{
				_CurrentFormsCollectionForm.ActiveFormChanged -= _CurrentFormsCollectionForm_ActiveFormChanged;
			}
		}

		private void _CurrentFormsCollectionForm_ActiveFormChanged(object sender, EventArgs e)
		{
			if (_CurrentFormsCollectionForm == null) return;

			ISelectionProvider2 provider = _CurrentFormsCollectionForm as ISelectionProvider2;
			if (provider != null)
			{
				provider.SelectionMode = MultiSelect ? SelectionModeEnum.MultiSelect : SelectionModeEnum.SingleSelect;
			}


			// Only the first active form view is examined; other views are ignored.
			IInplaceFormView[] fv = _CurrentFormsCollectionForm.ActiveFormViews;
			if (fv == null || fv.Length == 0 || fv[0] == null) return;

			IInplaceForm f = fv[0].InplaceForm;
			if (f == null) return;

			IObjectContainerInplaceForm container = f as IObjectContainerInplaceForm;
			if (container == null) return;


			if (container.ContainerAttribute != null && container.ContainerAttribute.ContainedCategory != null)
			{
				ISelectionProvider s = container as ISelectionProvider;

				// unsubscribe if subscribed before
				if (_CurrentContainer != null)
				{
					ISelectionProvider p = _CurrentContainer as ISelectionProvider;
					if (p != null)
					{
						p.SelectedObjectsChoosed -= selectionProvider_SelectedObjectsChoosed;
					}

					_CurrentContainer = null;
				}


				if (s != null)
				{
					// An empty list leaves the container's own selection untouched.
					if (_SelectedOIDs.Count != 0)
					{
						s.ResetSelection();

						s.SetSelection(_SelectedOIDs.ToArray());
					}

					// establish chick validation event
					s.SelectedObjectsChoosed += selectionProvider_SelectedObjectsChoosed;
					_CurrentContainer        = container;


					// Keeps the grid's own multi-select flag in line with the provider's
					// SelectionMode set above.
					_CurrentContainer.ObjectContainerView.DataGridView.MultiSelect = _MultiSelect;
				}
			}
		}

		private void selectionProvider_SelectedObjectsChoosed(object sender, CancelEventArgs e)
		{
			if (_BrowserForm == null)  return;

			ISelectionProvider s = sender as ISelectionProvider;
			if (s != null)
			{
				// Walks the selection as a chain of indices: each call returns the next selected
				// index until a negative value ends the loop.
				int current = s.GetFirstSelectedIndex();
				if (current == -1)  return;


				_SelectedOIDs.Clear();

				do
				{
					DS.OID id = s.GetObjectOID(current);

					_SelectedOIDs.Add(id);


					int next = s.GetNextSelectedIndex(current);

					current = next;
				}
				while (current >= 0);
			}


			IJalmeZoSession session = null;
			if (_CurrentContainer.ObjectContainerView.ObjectContainer.ContainerAttribute != null)
			{
				session = _CurrentContainer.ObjectContainerView.ObjectContainer.ContainerAttribute.Session;
			}
			else if (_ContainedCategory != null)
			{
				session = _ContainedCategory.Session;
			}

			if (session == null) return;


			// Without a restricting category the target is the root object category.
			OID catOid = _ContainedCategory != null ? _ContainedCategory.Id : Categories.CategoryObjectOID;


			OID[] selIds   = SelectedOIDs;
			int   selCount = selIds.Length;

			OID[] targets  = new OID[selCount];
			// Each selected object is paired with the same target category, so the two arrays
			// passed to IsOrInheritedFrom have equal length.
			for (int i = 0; i < selCount; i++) targets[i] = catOid;

			OID[] catIds = session.CategoriesManager.GetObjectsCategoryOIDs(selIds);
			bool[] checkResult = session.CategoriesManager.IsOrInheritedFrom(catIds, targets);

			// The choose event is cancelled in every case from here on; on success the helper
			// closes the browser itself.
			e.Cancel = true;

			for (int i = 0; i < checkResult.Length; i++)
			{
				// With IncludeSuperCategories false an object must have exactly the target
				// category. For example, if the target is C, an object of C passes, but one of a
				// category inheriting from C passes only when IncludeSuperCategories is true. One
				// bad object rejects the whole selection.
				if (!checkResult[i] || (!IncludeSuperCategories && !catIds[i].Equals(catOid)))
				{
					MessageBox.Show(Dravodor.JalmeZo.ObjectModel.Properties.Resources.SelectionHelperCannotSelectThisObject, Dravodor.JalmeZo.ObjectModel.Properties.Resources.SelectionHelperMsgBoxCaptiom, MessageBoxButtons.OK, MessageBoxIcon.Hand);

					return;
				}
			}


			_SelectionOccured = true;

			// The browser stays open if the user cancels the save-changes query, though
			// SelectionOccured is already true.
			if (_BrowserForm.QueryShutdown(ShutdownMode.QuerySaveChanges) != ShutdownStatus.UserCancel)
			{
				_BrowserForm.Shutdown();
			}
		}


		#region ISelectionHelper Members

		public bool SelectionOccured
		{
			get
			{
				return _SelectionOccured;
			}
		}

		/// <summary>
		/// Changing the restriction resets SelectionOccured, so an earlier result does not count
		/// for the new category.
		/// </summary>
		public void SetSelectionRestrictCategory(ICategoryDescriptionHolder categoryDescriptionHolder, bool includeSuperCategories)
		{
			if (categoryDescriptionHolder == null)
			{
				throw new ArgumentNullException("categoryDescriptionHolder");
			}

			_ContainedCategory      = categoryDescriptionHolder;
			_IncludeSuperCategories = includeSuperCategories;
			_SelectionOccured       = false;
		}

		public bool MultiSelect
		{
			get { return _MultiSelect; }

			set { _MultiSelect = value; }
		}

		public bool IncludeSuperCategories
		{
			get { return _IncludeSuperCategories; }
		}

		public ICategoryDescriptionHolder SelectionRestrictCategory
		{
			get { return _ContainedCategory; }
		}

		/// <summary>
		/// The getter returns a copy, so callers cannot change the internal list; the setter resets
		/// SelectionOccured, and a null value makes AddRange throw after the list is already
		/// cleared.
		/// </summary>
		public OID[] SelectedOIDs
		{
			get { return _SelectedOIDs.ToArray(); }

			set
			{
				_SelectionOccured = false;


				_SelectedOIDs.Clear();
				_SelectedOIDs.AddRange(value);
			}
		}

		/// <summary>
		/// Creates the form lazily and wires its events once, on that first access only.
		/// </summary>
		public IBrowserForm BrowserForm
		{
			get
			{
				if (_BrowserForm == null)
				{
					_BrowserForm = _ViewSite.CreateBrowserForm();
					_BrowserForm.FormsSupport.BeforeInstallForm += FormsSupport_BeforeInstallForm;
					_BrowserForm.FormsSupport.InplaceFormActivated += FormsSupport_InplcaeFormActivated;


					ISelectionContext ctx = _BrowserForm.ObjectsTree;
					if (ctx != null)
					{
						ctx.BeforeSelect += selectionContext_BeforeSelect;
					}
				}

				return _BrowserForm;
			}
		}

		private void FormsSupport_InplcaeFormActivated(object sender, EventArgs e)
		{
			_InitializeFormsCollectionContainer();
		}

		private void FormsSupport_BeforeInstallForm(object sender, BeforeInstallFormEventArgs e)
		{
			if (_VisibleFormsDictionary.Count == 0)
			{
				// it's OK -> all forms are avaliable
				return;
			}


			// init
			string fullFormName      = e.FormInfo.UniqueName;
			// Only the last backslash-separated part of the unique name is matched, so
			// "Group\Details" is checked as "Details".
			string[] formNameComps   = fullFormName.Split('\\');
			string onlyFormName      = formNameComps[formNameComps.Length - 1];

			// check
			e.Cancel = !_VisibleFormsDictionary.ContainsKey(onlyFormName);
		}

		#endregion

		#region IDispose Members

		
		public void Dispose()
		{
			Dispose(true);
		}


		/// <summary>
		/// Only an explicit Dispose releases the browser form; the finalizer path touches no
		/// managed objects, which may already be finalized.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Disposable.TryDisposeAndClear(ref _BrowserForm);
			}
		}

		~SelectionHelper()
		{
		    Dispose(false);
		}

		
		#endregion //IDispose Members
	}
}
