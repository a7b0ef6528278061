/*
 * Dialog that wraps a CategoriesList so the user can pick one category to create, keeping its
 * size, position and column widths in per-user settings. The constructor loads those settings, and
 * Dispose saves them unless SaveSettings is false. ChooseCategoryToCreate drives the whole flow on
 * this instance. It gathers hidden OIDs and fills the list either from a document folder's allowed
 * types or from a container attribute's category, then appends AdditionalsCategory rows. With a
 * single candidate it returns that category without showing the dialog; with more it shows the
 * dialog modally.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using TSchedule = Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category
{
	public partial class ChildCategoriesForm : Form, IPersistComponentSettings
	{
		protected CategoriesList _ChildCategoriesView;
		protected Button _ButtonOK;
		protected Button _ButtonCancel;
		private Settings _Settings;

		private bool _SaveSettings = true;

		public ChildCategoriesForm()
		{
			InitializeComponent();
            FontApplier.ApplyFont(this);
			_Settings = new Settings();
			// The key is set before loading so the values read belong to this form type; after
			// changing SettingsKey later, LoadComponentSettings is needed to read the other
			// values.
			_Settings.SettingsKey = typeof(ChildCategoriesForm).FullName;

			_InternalLoadComponentSettings();

		}

		public void InitializeFormParentCategory(IJalmeZoSession session, DS.OID categoryOID)
		{
			_ChildCategoriesView.InitializeFormParentCategory(session, categoryOID);
		}

		public void Initialize(IJalmeZoSession sessionHolder, params DS.OID[] categoryOIDs)
		{
			_ChildCategoriesView.Initialize(sessionHolder, categoryOIDs);	
		}

		public DS.OID[] SelectedCategories
		{
			get
			{
				return _ChildCategoriesView.SelectedCategories;
			}
		}

		public CategoriesList CategoriesView
		{
			get { return _ChildCategoriesView; }
		}

		/// <summary>
		/// OIDs that ChooseCategoryToCreate hides in addition to those from the user's settings;
		/// they must be set before that call to take effect.
		/// </summary>
		public DS.OID[] HideCategories
		{
			get;
			set;
		}
		
		private void _ChildCategoriesView_ItemSelectionChanged(object sender, CategoriesList.CategoriesViewItemSelectionChangedEventArgs e)
		{
			// OK stays enabled only while at least one row is selected.
			_ButtonOK.Enabled = ((_ChildCategoriesView.SelectedCategories != null) 
				&& (_ChildCategoriesView.SelectedCategories.Length !=0));
		}

		private void _ChildCategoriesView_DoubleClick(object sender, EventArgs e)
		{
			// A double click closes the modal dialog with OK only when a row is selected;
			// otherwise it does nothing.
			if ((_ChildCategoriesView.SelectedCategories != null)
				&& (_ChildCategoriesView.SelectedCategories.Length > 0))
			{
				DialogResult = DialogResult.OK;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (SaveSettings)
				{
					SaveComponentSettings();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region IPersistComponentSettings Members

		private void _InternalLoadComponentSettings()
		{
			Size = _Settings.CategoriesFormSize;
			Location = _Settings.CategoriesFormLocation;

			// A stored location of (0, 0) is treated as never saved, so the form centres on screen
			// instead.
			if ((Location.X == 0) && (Location.Y == 0))
			{
				StartPosition = FormStartPosition.CenterScreen;
			}

			// Column indices follow the designer order: 0 display name, 1 description, 2 unique
			// name.
			_ChildCategoriesView.ChildCategoriesList.Columns[0].Width = _Settings.CategoriesListNameWidth;
			_ChildCategoriesView.ChildCategoriesList.Columns[2].Width = _Settings.CategoriesListUniqueNameWidth;
			_ChildCategoriesView.ChildCategoriesList.Columns[1].Width = _Settings.CategoriesListDescriptionWidth;
		}

		public void LoadComponentSettings()
		{
			_Settings.Reload();
			_InternalLoadComponentSettings();
		}

		public void ResetComponentSettings()
		{
			_Settings.Reset();
			_InternalLoadComponentSettings();
		}


		public void SaveComponentSettings()
		{
			// Size is stored only in the normal window state, so a maximized or minimized size
			// does not replace the last normal one; location is stored in every state.
			if (WindowState == FormWindowState.Normal)
			{
				_Settings.CategoriesFormSize = Size;
			}
			_Settings.CategoriesFormLocation = Location;

			_Settings.CategoriesListNameWidth = _ChildCategoriesView.ChildCategoriesList.Columns[0].Width;
			_Settings.CategoriesListUniqueNameWidth = _ChildCategoriesView.ChildCategoriesList.Columns[2].Width;
			_Settings.CategoriesListDescriptionWidth = _ChildCategoriesView.ChildCategoriesList.Columns[1].Width;

			_Settings.Save();
		}

		public bool SaveSettings
		{
			get
			{
				return _SaveSettings;
			}
			set
			{
				_SaveSettings = value;
			}
		}

		public string SettingsKey
		{
			get
			{
				return _Settings.SettingsKey;
			}
			set
			{
				_Settings.SettingsKey = value;
			}
		}

		#endregion

		public ICategoryDescriptionHolder ChooseCategoryToCreate(IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute, params IWin32Window[] parentWindow)
		{
			if (parentObject == null)
				throw new ArgumentNullException("parentObject");

			if (containerAttribute == null)
				throw new ArgumentNullException("containerAttribute");

			// The document-types property is used only when the container attribute is the
			// folder's Documents attribute and the property exists; then its child objects are the
			// candidates. Otherwise the attribute's contained category and its children are used,
			// and a missing contained category throws.
			IObjectPropertyHolder hidenRulePropHolder = parentObject[JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentTypesAvailableToCreate.Tag];
			bool isDocumentContanerAttribute = false;
			if (hidenRulePropHolder != null)
			{
				isDocumentContanerAttribute = ApplicationServer.Converters.PropertyTag.Equals(
					JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
					containerAttribute.Tag);
			}

			using (new Dravodor.FUIS.SystemWaitCursor())
			{
				ICategoryDescriptionHolder result = null;
				ChildCategoriesForm formCetegories = this;


				// Hidden OIDs are merged from the user's disabled-for-creation setting and from
				// HideCategories. They must reach the list before it is initialized, because
				// filtering happens only as OIDs are appended.
				TSchedule.OIDSet hideOIDs = new TSchedule.OIDSet();
				string[] hideOIDsAsStrings = parentObject.Session.UserSettingsManager.Settings.DisabledForCreationCategories;
				if ((hideOIDsAsStrings != null) && (hideOIDsAsStrings.Length != 0))
					hideOIDs.AddRange(Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromStrings(hideOIDsAsStrings));

				if ((HideCategories != null) && (HideCategories.Length != 0))
					hideOIDs.AddRange(HideCategories);

				if (hideOIDs.Count > 0)
				{
					_ChildCategoriesView.HideOIDs = hideOIDs.ToArray();
				}

				if (((hidenRulePropHolder != null) && (isDocumentContanerAttribute) && (hidenRulePropHolder.Exists)))
				{
					using (IObjectContainer objectsContainer = hidenRulePropHolder.OpenChildrenObjectsContainer())
					{
						formCetegories.Initialize(parentObject.Session, objectsContainer.GetObjectOIDs(objectsContainer.Count, false));
					}
				}
				else if (containerAttribute.ContainedCategory == null)
					throw new ArgumentException("containerAttribute.ContainedCategory is null", "containerAttribute");
				else
					formCetegories.InitializeFormParentCategory(parentObject.Session, containerAttribute.ContainedCategory.Id);

				_FillAdditionalsCategory();

				// Items counts only OIDs loaded by the initialize calls, after hidden and abstract
				// ones are removed; AdditionalsCategory rows are not counted. With one candidate
				// it is returned without showing the dialog.
				if (formCetegories.CategoriesView.Items.Length == 0)
				{
					MessageBox.Show(Resource.NoCategoriesAvalibleToCreate, "JalmeZo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					return null;
				}
				if (formCetegories.CategoriesView.Items.Length == 1)
				{
					result = parentObject.Session.CategoriesManager.GetCategories(formCetegories.CategoriesView.Items[0])[0];
				}
				else
				{
					// Only the first parentWindow entry is used as owner; with none, null is
					// passed to ShowDialog.
					IWin32Window parentFormWindow = (((parentWindow != null) && (parentWindow.Length > 0)) ? parentWindow[0] : null);
					if ((formCetegories.ShowDialog(parentFormWindow) != DialogResult.OK)
						|| (formCetegories.SelectedCategories == null)
						|| (formCetegories.SelectedCategories.Length == 0))
					{
						return null;
					}
					// Only the first selected category is returned, even if several are selected.
					result = parentObject.Session.CategoriesManager.GetCategories(formCetegories.SelectedCategories[0])[0];
				}

				return result;
			}
		}

		/// <summary>
		/// Appends the caller-supplied rows after loading; they are shown but not added to Items.
		/// </summary>
		private void _FillAdditionalsCategory()
		{
			if (AdditionalsCategory != null)
			{
				for (int i = 0; i < AdditionalsCategory.Length; i++)
				{
					_ChildCategoriesView.AddItem(AdditionalsCategory[i]);
				}
			}
		}


		#region Additionals catalog

		public CategoriesListItem[] AdditionalsCategory
		{
			get;
			set;
		}

		#endregion
	}
}
