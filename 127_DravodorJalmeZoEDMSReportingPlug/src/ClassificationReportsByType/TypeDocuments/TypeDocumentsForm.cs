/*
 * Edits a report object's list of document types in an inplace container grid. When at least one
 * type is chosen, it also lets the user pick one dictionary-document field that every chosen type
 * has. ActivateRoutine wires the combo box, reads the saved field tag and builds the field list
 * through _ReloadFieldsList. The combo selection feeds Dirty and CanSave through
 * _UpdateAttributeComboBoxState. Adding or deleting types goes through ResetObjectHolder, which
 * clears the saved field and rebuilds the list when the number of types changes. SaveCompleted
 * writes the chosen field's tag back, and the nested layout engine shows the label and combo only
 * while document types exist.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ClassificationReportsByType.TypeDocuments
{
	using System;
	using String = System.String;
	using System.Linq;
	using System.Collections.Generic;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Forms.Layout;
	using Microsoft.Win32;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
	using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ObjectModel.Data.Views;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
	using Dravodor.TemplateLibrary;
	using Resource = Dravodor.JalmeZo.EDMS.Reporting.Plugin.ClassificationReportsByType.Resource;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using DS;
	using OID = DS.OID;
	using ReportAttributes = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ClassificationReportsByType.Attributes;
	using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
	using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
	using BusinessLogic = Dravodor.JalmeZo.ExternalModules.BusinessLogic;
	using InplaceForm = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
	using PreviewInplaceContainerForm = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;


	[System.ComponentModel.Browsable(false)]
	[System.ComponentModel.ToolboxItem(false)]
	public partial class TypeDocumentsForm : PreviewInplaceContainerForm.PreviewInplaceContainerForm
	{
		public static string UniqueName = typeof(TypeDocumentsForm).FullName;

		/// <summary>
		/// The combo item whose tag equals _FirstValueTag; set when a rebuild finds the saved tag
		/// and by SaveCompleted, and cleared only in ResetObjectHolder.
		/// </summary>
		private AttributeHolder _FirstValue;
		/// <summary>
		/// Tag of the field saved on the object in TagDictionaryField as an int; each selection is
		/// compared with it to decide whether the combo is dirty.
		/// </summary>
		private TPropertyTag _FirstValueTag;

		public TypeDocumentsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Describes the DocumentTypes attribute of the object's category; LoadView builds its
		/// columns from that attribute's contained category. Returns null while no object is
		/// loaded.
		/// </summary>
		public override IAttributeDescriptionHolder ContainerAttribute
		{
			get
			{
                if (ObjectHolder == null)
                {
                    return null;
                }

				var docTypeAttribute = ObjectHolder.Category[ReportAttributes.DocumentTypes.Tag];
				return docTypeAttribute;
			}
		}

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

            // Paired with _UnAdviseOnControlsEvents in Shutdown, so the handler is attached once
            // per activation.
            _AdviseOnControlsEvents();

			var docTypeHolder = ObjectHolder[ReportAttributes.DocumentTypes.Tag];
			var dictionaryHolder = ObjectHolder[ReportAttributes.TagDictionaryField.Tag];
			// The saved field is optional; without it no saved tag is read here.
			if (dictionaryHolder != null && dictionaryHolder.Exists)
			{
				_FirstValueTag = PropertyTag.FromInt32(dictionaryHolder.IntValue);
			}

			// Without document types the combo is cleared and left empty, with the label visible.
			if (docTypeHolder.Exists)
			{
				_ReloadFieldsList(docTypeHolder.OIDs);
			}
			else
			{
				_ReloadFieldsList(null);
			}

            // Runs after the rebuild so the error mark reflects whether the saved field could be
            // reselected.
            _UpdateAttributeComboBoxState();

            // The form keeps the search panel suppressed (see SearchPanelVisible), so its action
            // is hidden too.
            var actionSearch = _FindActionByName(InplaceForm.Actions.Search);
            if (actionSearch != null)
            {
                actionSearch.Visible = false;
            }
		}

        /// <summary>
        /// Returns null while the action manager does not exist, so every caller checks the result.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindAction(name);
        }

		/// <summary>
		/// Remembers the value callers asked for, so the getter reports it even though the base
		/// panel is kept hidden.
		/// </summary>
		private bool _BaseSearchPanelVisible;
		public override bool SearchPanelVisible
		{
			get
			{
				return _BaseSearchPanelVisible;
			}
			set
			{
				_BaseSearchPanelVisible = value;
				// Whatever is requested, the underlying search panel is forced off.
				base.SearchPanelVisible = false;
			}
		}

		/// <summary>
		/// Returns false only when document types exist but no field is selected; then it shows an
		/// error icon and marks the combo dirty. With no document types it clears the combo's dirty
		/// flag, and with a selection it leaves the flag unchanged. It always raises DirtyChanged,
		/// so CanSave, which calls it, has visible side effects.
		/// </summary>
		private bool _UpdateAttributeComboBoxState()
		{
			bool result = true;
			_ErrorProvider.SetError(_AttributeComboBox, String.Empty);

			if (!NotDocumentTypes)
			{
				if (_AttributeComboBox.SelectedItem == null)
				{
					_ErrorProvider.SetError(_AttributeComboBox, Resource.SelectDictionaryFieldText);
					// Negative padding pulls the error icon back over the combo's right edge,
					// since the layout leaves only about 4 pixels to the right of the combo.
					_ErrorProvider.SetIconPadding(_AttributeComboBox, -30);
					result = false;
					_DirtyAttributeComboBox = true;
				}
			} else
			{
				_DirtyAttributeComboBox = false;
			}

			RaiseDirtyChanged(EventArgs.Empty);

			return result;
		}

		#region Control events
		private void _AdviseOnControlsEvents()
		{
			_AttributeComboBox.SelectedValueChanged += _AttributeComboBox_SelectedValueChanged;
		}

		private bool _DirtyAttributeComboBox = false;
		/// <summary>
		/// Re-validates, then marks the combo dirty only when the chosen field differs from the
		/// saved tag, so picking the saved field again makes it clean. A cleared selection returns
		/// early, leaving the flag as validation set it.
		/// </summary>
		private void _AttributeComboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			_UpdateAttributeComboBoxState();

			var choice = _AttributeComboBox.SelectedItem as AttributeHolder;

			if (choice == null) return;

			if (PropertyTag.Equals(_FirstValueTag, choice.AttributeDescription.Tag))
			{
				_DirtyAttributeComboBox = false;
			}
			else
			{
				_DirtyAttributeComboBox = true;
			}

			RaiseDirtyChanged(EventArgs.Empty);
		}

		#endregion

		#region Overrides

		/// <summary>
		/// True when the base form has changes, or the field selection is missing or differs from
		/// the saved one.
		/// </summary>
		public override bool Dirty
		{
			get
			{
				return base.Dirty || _DirtyAttributeComboBox;
			}
		}

		public override bool CanSave
		{
			get
			{
				// Short-circuits: validation and its error icon run only when the base form
				// already allows saving.
				return base.CanSave && _UpdateAttributeComboBoxState();
			}
		}

		#endregion

		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();

            IAction actionAppendReferences = _FindActionByName(InplaceForm.Actions.AppendReferences);
			if (actionAppendReferences != null)
			{
				// Enabled is reset on every refresh, so the IsNew check decides it anew each time.
				actionAppendReferences.Enabled = true;

				if (IsNew)
				{
					actionAppendReferences.Enabled = false;
				}
				
			}

			// The adjust-view menu is hidden on every refresh, since LoadView fixes the columns.
			if (_ActionAdjustViewMenu != null)
			{
				_ActionAdjustViewMenu.Visible = false;
			}
		}

#region LoadView
		// Load, save
		protected override void LoadView()
		{
            // LoadView may be called off the UI thread; it re-enters itself on the form's thread
            // and returns, so the columns are only touched there.
            if (InvokeRequired)
            {
                SynchronizeInvoker.Invoke(this, new SynchronizeInvoker.VoidInvoker(delegate() {
                    LoadView();
                }));
                return;
            }

			// Columns are rebuilt from scratch on each load: a code column for the contained
			// object's category and a name column that fills the rest. Both are read-only and
			// neither can be sorted or resized.
			_ObjectContainerControl.Columns.Clear();

            // ContainerAttribute is used without a check, so LoadView needs a loaded object.
            var codeColumn = _ObjectContainerControl.Columns.Add(ContainerAttribute.ContainedCategory[ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID]);
            codeColumn.DataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            codeColumn.DataGridViewColumn.ReadOnly = true;
			codeColumn.Resizable = false;

			var nameColumn = _ObjectContainerControl.Columns.Add(ContainerAttribute.ContainedCategory[ObjectDataManagment.Schema.PropertyTags.DisplayName]);
			nameColumn.DataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			nameColumn.DataGridViewColumn.ReadOnly = true;
			nameColumn.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			nameColumn.Resizable = false;
		}

        protected override void SaveView()
        {
        }
#endregion LoadView

		#region Other

		/// <summary>
		/// Typed view of the combo selection; null when nothing is selected or the item is not an
		/// AttributeHolder.
		/// </summary>
		private AttributeHolder SelectedValue
		{
			get
			{
				return _AttributeComboBox.SelectedItem as AttributeHolder;
			}
			set
			{
				_AttributeComboBox.SelectedItem = value;
			}
		}

#endregion

		#region UnAdviseEvents
		private void _UnAdviseOnControlsEvents()
		{
			_AttributeComboBox.SelectedValueChanged -= _AttributeComboBox_SelectedValueChanged;
		}
		#endregion

		/// <summary>
		/// Fills the combo with fields that every given document type has, matched by tag. A field
		/// counts only if it is not hidden and its contained category is, or inherits from, the
		/// dictionary-document category. Each early return leaves the combo empty and sets a label
		/// message chosen by whether one or several types were given. Example: types A and B both
		/// have such a field with tag T, and only A has tag U. T is offered; U is not, because its
		/// set of owning types has 1 entry against 2 types.
		/// </summary>
		private void _ReloadFieldsList(OID[] documentTypeOIDs)
		{
			_AttributeComboBox.Items.Clear();
			_LabelInfo.Visible = true;
			// With no types the combo stays empty and the label keeps its current text.
			if (documentTypeOIDs == null || documentTypeOIDs.Length == 0) return;

			var descriptions = ObjectHolder.Session.CategoriesManager.GetCategoriesDescription(documentTypeOIDs);

			// Maps each field tag to the set of document types, used as a key set, that own a
			// qualifying field with that tag.
			var commonAttributesTags = new Dictionary<TPropertyTag, Dictionary<OID, object>>(PropertyTag.EqualityComparer.Instance);
			// Last description seen for each tag; it supplies the display name shown in the combo.
			var commonAttributes = new Dictionary<TPropertyTag, AttributeDescription>(PropertyTag.EqualityComparer.Instance);
			var attributeDescriptionDictionaryIDs = new Dictionary<AttributeDescription, OID>(); //// с каким доком ид связан атрибут
            // Keyed by OID, so an attribute shared by several types is fetched only once.
            var attributesIDs = new Dictionary<OID, AttributeDescription2>(Converters.OID.EqualityComparer.Instance);

			foreach (var categoryDescription in descriptions)
			{
				foreach (var containerAttribute in categoryDescription.ContainerAttributes)
				{
					// Collects distinct attribute OIDs; their values are filled in after one
					// batched lookup.
					attributesIDs[containerAttribute.AttributeOID] = null;
				}
			}

			if (attributesIDs.Count == 0)
			{
				_LabelInfo.Text = documentTypeOIDs.Length == 1 ? Resource.NotDictionaryFieldInTypeDocumentText : Resource.NotCoincidingDictionatyFieldText;
				return;
			}

			var attribOIDs = Sets.GetKeyArray(attributesIDs);
			var containerAttributes = ObjectHolder.Session.CategoriesManager.GetAttributesDescription2(attribOIDs);

			// Relies on GetAttributesDescription2 returning descriptions in the same order as
			// attribOIDs.
			for (int i = 0; i < attribOIDs.Length; i++) attributesIDs[attribOIDs[i]] = containerAttributes[i];

			foreach (var description in descriptions)
			{
				var containersDescriptions = new List<AttributeDescription>();

				if (description.ContainerAttributes.Length != 0)
                    containersDescriptions.AddRange(description.ContainerAttributes);

				if (containersDescriptions.Count != 0) // цикл по всем строковым атрибутам
				{
					foreach (var item in containersDescriptions)
					{
						AttributeDescription2 attributeDescription2;
						if (attributesIDs.TryGetValue(item.AttributeOID, out attributeDescription2)) 
						{
							// Hidden attributes are never offered.
							if (!attributeDescription2.Hidden)
							{
								// Records which document type owns this description, for the
								// ownership count below.
								attributeDescriptionDictionaryIDs[item] = description.CategoryOID;
								commonAttributes[item.Tag] = item;
							}
						}
					}
				}
			} // foreach


			if (attributeDescriptionDictionaryIDs.Count == 0)
			{
				if (documentTypeOIDs.Length == 1)
				{
					_LabelInfo.Text = Resource.NotDictionaryFieldInTypeDocumentText;
				}
				else
				{
					_LabelInfo.Text = Resource.NotCoincidingDictionatyFieldText;
				}
				return;
			}

			var containerAttributeDescriptions = Sets.GetKeyArray(attributeDescriptionDictionaryIDs);

			// Batch-reads each kept attribute's ContainedCategory; the results are used by index,
			// matched with containerAttributeDescriptions by position.
			attribOIDs = containerAttributeDescriptions.Select(item => item.AttributeOID).ToArray();
			var containedCategory = ObjectHolder.Session.GetObjectsProperties(attribOIDs, new TPropertyTag[] { ObjectDataManagment.Categories.Schema.PropertyTags.ContainedCategory });

			var oids = new List<OID>();
			var indexedContainerAttributeDescription = new List<AttributeDescription>();
			var newClass = new List<OID>();
			for (int i = 0; i < containedCategory.Length; i++)
			{
				var property = containedCategory[i];
				// Attributes without a contained category are dropped; oids,
				// indexedContainerAttributeDescription and newClass stay aligned index by index.
				if (property[0].Exists)
				{
					oids.Add(property[0].Property.GetoidVal());
					indexedContainerAttributeDescription.Add(containerAttributeDescriptions[i]);
					// Every contained category is tested against the same target, the
					// dictionary-document category.
					newClass.Add(BusinessLogic.Schema.DictionaryDocument.Category.OID);
				}
			}

			if (oids.Count == 0)
			{
				if (documentTypeOIDs.Length == 1)
				{
					_LabelInfo.Text = Resource.NotDictionaryFieldInTypeDocumentText;
				}
				else
				{
					_LabelInfo.Text = Resource.NotCoincidingDictionatyFieldText;
				}
				return;
			}
			// The result is read as one flag per index of oids.
			var isInherited = ObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(oids.ToArray(), newClass.ToArray());

			for (int i = 0; i < oids.Count; i++)
			{
				if (!isInherited[i]) continue;
				OID parentId;
				if (!attributeDescriptionDictionaryIDs.TryGetValue(indexedContainerAttributeDescription[i], out parentId))
					continue;
				TPropertyTag key = indexedContainerAttributeDescription[i].Tag;
				Dictionary<OID, object> dic;

				if (!commonAttributesTags.TryGetValue(key, out dic))
				{
					dic = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
					commonAttributesTags[key] = dic;
				}
				// Used as a key set, so a type is counted once per tag however many of its fields
				// share that tag.
				dic[parentId] = null;
			}

			// посмотреть что за тэг, какой атрибут и поместить в кобо бокс
			var summator = new List<AttributeHolder>();
			foreach (var item in commonAttributesTags)
			{
				if (item.Value == null) continue;
				// Keeps only tags owned by every given type; the count comparison assumes
				// documentTypeOIDs holds no duplicates.
				if (item.Value.Count != documentTypeOIDs.Length) continue;
				TPropertyTag tag = item.Key;
				AttributeDescription attribute;

				if (!commonAttributes.TryGetValue(tag, out attribute)) continue;

				AttributeHolder holder = new AttributeHolder { Name = (attribute.DisplayName), AttributeDescription = attribute };
				// Remembers the item matching the saved tag so it can be preselected below.
				if (PropertyTag.Equals(_FirstValueTag, holder.AttributeDescription.Tag))
				{
					_FirstValue = holder;
				}
				summator.Add(holder);
			}

			if (summator.Count == 0)
			{
				if (documentTypeOIDs.Length == 1)
				{
					_LabelInfo.Text = Resource.NotDictionaryFieldInTypeDocumentText;
				}
				else
				{
					_LabelInfo.Text = Resource.NotCoincidingDictionatyFieldText;
				}
				return;
			}
			_AttributeComboBox.Items.AddRange(summator.ToArray());
			// Reselects the saved field. Otherwise the label changes from the red set in the
			// designer to black and asks the user to pick a field.
			if (_FirstValue != null)
			{
				SelectedValue = _FirstValue;
			}
			else
			{
				_LabelInfo.ForeColor = Color.Black;
				_LabelInfo.Text = Resource.SelectDictionaryFileldForSearchText;
			}
			
		}

		#region Layout

        /// <summary>
        /// True when no object is loaded or it has no DocumentTypes value; drives validation,
        /// layout and saving.
        /// </summary>
        public bool NotDocumentTypes
        {
            get
            {
                if (ObjectHolder == null)
                {
                    return true;
                }

                IObjectPropertyHolder documentTypes = ObjectHolder[ReportAttributes.DocumentTypes.Tag];
                return documentTypes == null || !documentTypes.Exists;
            }
        }
		/// <summary>
		/// Places the form's controls; one shared instance serves all forms, as it keeps no
		/// per-form state.
		/// </summary>
		private sealed class TypeDocumentsFormLayoutEngine : LayoutEngine
		{
			private static TypeDocumentsFormLayoutEngine _Instance;
			
			public static TypeDocumentsFormLayoutEngine Instance 
			{
				get
				{
					// Created lazily on first use.
					if (_Instance == null)
					{
						_Instance = new TypeDocumentsFormLayoutEngine();
					}
					return _Instance;
				}
			}

			public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
			{
				TypeDocumentsForm form = container as TypeDocumentsForm;
				if (form == null)
				{
					return false;
				}

				// Example: with a 13-pixel label and a 21-pixel combo, the combo starts at 29 and
				// the grid at 60, taking Height - 60. All three are Width - 10 wide, starting 6
				// pixels from the left.
				int top = 6;
				int left = 6;
				int width = form.Width - 10;

                if (form.NotDocumentTypes)
                {
                    // Если нет типа документов, то обычный вид.
                    form.ObjectContainerControl.SetBounds(0, 0, form.Width, form.Height);
                }
                else
                {
                    // Если есть тип документов, то отображаем доп. компоненты.
                    form._LabelInfo.SetBounds(left, top, width, form._LabelInfo.Height);
                    top += form._LabelInfo.Height + 10;
                    form._AttributeComboBox.SetBounds(left, top, width, form._AttributeComboBox.Height);
                    top += form._AttributeComboBox.Height + 10;
                    form.ObjectContainerControl.SetBounds(left, top, width, form.Height - top);
                }

				return true;
			}
		}
        #endregion Layout

		#region Methods

        /// <summary>
        /// Records the number of document types before the base call, so ResetObjectHolder can tell
        /// whether the list changed.
        /// </summary>
        public override void AppendObjectsReferences()
        {
            int oldCountDocumentTypes = 0;
            var oldDocTypeHolder = ObjectHolder[ReportAttributes.DocumentTypes.Tag];
            if (oldDocTypeHolder != null && oldDocTypeHolder.Exists)
            {
                oldCountDocumentTypes = oldDocTypeHolder.OIDs.Length;
            }

            base.AppendObjectsReferences();
            
            ResetObjectHolder(oldCountDocumentTypes);
        }
        /// <summary>
        /// Same count-before, reset-after pattern as AppendObjectsReferences.
        /// </summary>
        public override void DeleteSelectedObjects()
        {
            int oldCountDocumentTypes = 0;
            var oldDocTypeHolder = ObjectHolder[ReportAttributes.DocumentTypes.Tag];
            if (oldDocTypeHolder != null && oldDocTypeHolder.Exists)
            {
                oldCountDocumentTypes = oldDocTypeHolder.OIDs.Length;
            }

            base.DeleteSelectedObjects();

            ResetObjectHolder(oldCountDocumentTypes);
        }


        /// <summary>
        /// Drops the cached DocumentTypes value so the holder re-reads it, then compares the old
        /// and new counts; only the counts are compared. On a change it deletes the saved field and
        /// forgets the remembered selection. It then redoes the layout, since the label and combo
        /// appear or disappear with the types, and rebuilds and re-validates the list.
        /// </summary>
        private void ResetObjectHolder(int oldCountDocumentTypes)
        {
            ObjectHolder.Session.CacheManager.ResetProperties(ObjectHolder.Id, new[] { ReportAttributes.DocumentTypes.Tag });

            int newCountDocumentTypes = 0;
            var newDocTypeHolder = ObjectHolder[ReportAttributes.DocumentTypes.Tag];
            newDocTypeHolder = ObjectHolder[ReportAttributes.DocumentTypes.Tag];
            if (newDocTypeHolder != null && newDocTypeHolder.Exists)
            {
                newCountDocumentTypes = newDocTypeHolder.OIDs.Length;
            }

            // Если были изменения в типе документов.
            if (!oldCountDocumentTypes.Equals(newCountDocumentTypes))
            {
                // Удаляем атрибут с полем сравенения и обнуляем переменные.
                ObjectHolder.Session.ObjectDataManager.DeleteProperties(new[] {ObjectHolder.Id}, new[] { new TPropertyTag[] { ReportAttributes.TagDictionaryField.Tag } });
                // Clears the in-memory saved tag to match the property deleted above.
                _FirstValueTag = new TPropertyTag();
                _FirstValue = null;

                // Layout runs before the rebuild because NotDocumentTypes may have flipped.
                LayoutEngine.Layout(this, null);

                // Перестраиваем список возможных атрибутов.
                if (newDocTypeHolder.Exists)
                {
                    _ReloadFieldsList(newDocTypeHolder.OIDs);
                }
                else
                {
                    _ReloadFieldsList(null);
                }

                _UpdateAttributeComboBoxState();

                //// Обнуление кэша нужно, чтобы быстрее обновился интерфейс,
                //// в случае удаления неподходящего атрибута.
                ObjectHolder.Session.CacheManager.ResetProperties(ObjectHolder.Id, new[] { ReportAttributes.TagDictionaryField.Tag });
            }
        }
		#endregion // Methods

		/// <summary>
		/// Every form uses the shared layout engine above instead of the default one.
		/// </summary>
		public override LayoutEngine LayoutEngine
		{
			get	{ return TypeDocumentsFormLayoutEngine.Instance; }
		}

		/// <summary>
		/// After the base save, stores the chosen field's tag as an int in TagDictionaryField and
		/// makes it the new reference for dirty checks. With no document types or no selection
		/// nothing is written, but the combo's dirty flag is cleared in every case.
		/// </summary>
		public override void SaveCompleted()
		{
            base.SaveCompleted();

			if (!NotDocumentTypes)
			{
				AttributeHolder holder = SelectedValue;
				if (holder != null)
				{
					ObjectHolder.Session.ObjectDataManager.SetProperties(ObjectHolder.Id, new ObjectProperty[]	
					{
						Converters.Properties.ObjectPropertyBuilder.Create(PropertyTag.ToInt32(holder.AttributeDescription.Tag), ReportAttributes.TagDictionaryField.Tag)
					});
					_FirstValueTag = holder.AttributeDescription.Tag;
					_FirstValue = holder;
				}
			}

			_DirtyAttributeComboBox = false;

		}


		/// <summary>
		/// Detaches the combo handler before the base shuts the form down.
		/// </summary>
		public override void Shutdown()
		{
			_UnAdviseOnControlsEvents();
			base.Shutdown();
		}

		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
		}
	}
}
