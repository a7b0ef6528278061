/*
 * Presents the dictionaries attribute of a library object in an in-place container form and
 * adjusts its actions. ContainerAttribute takes that attribute from the holder's category.
 * UpdateActionsButtons disables object creation while the object is new. DeleteSelectedObjects
 * first asks LibraryHelper.RemoveDictionaries to detach the selected items from the holder, and
 * runs the base deletion only when that call reports success.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DictionariesContainer
{
    /// <summary>
    /// Контейнер словарей библиотеки
    /// </summary>
    public class DictionariesContainerForm : ObjectContainerInplaceForm
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Public and assignable; FormUniqueName reads it on each call, so changing it changes the
        /// key reported by every instance.
        /// </summary>
        public static string UniqueName = typeof(DictionariesContainerForm).FullName;

        public DictionariesContainerForm() : base()
        {
            InitializeComponent();
        }

        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }
        
        ///<summary>
        ///Возвращает атрибут словарей библиотеки. null - оболочка объекта не задана
        ///</summary>
        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                // Without an object holder there is no category to query, so callers get null
                // instead of an exception.
                if (ObjectHolder == null)
                {
                    return null;
                }
                return ObjectHolder.Category[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Attributes.Dictionaries.Tag];
            }
        }

        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();

            // Yields null when there is no action manager or no action with this name; in that
            // case the buttons stay as the base class left them.
            IAction action = _FindActionByName(View.ObjectContainer.InplaceForm.Actions.CreateObject);
            if (action != null)
            {
                // For an object that is still new (IsNew true), Enabled becomes false, so creating
                // dictionaries is unavailable until that state changes.
                action.Enabled = !IsNew;
            }
        }
        
        /// <summary>
        /// Ищет действие по имени. Возвращает null, если не существует действия с заданным именем
        /// </summary>
        /// <param name="name">Имя действия</param>
        /// <returns>действие. null - не существует действия с заданным именем</returns>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindAction(name);
        }

        ///<summary>
        ///Удаление выбранных словарей из библиотеки
        ///</summary>        
        public override void DeleteSelectedObjects()
        {
            //Получаем провайдер выбора и список выбранных OID
            ISelectionProvider selectionProvider = _ObjectContainerControl.Selection;
            int index = selectionProvider.GetFirstSelectedIndex();
            // -1 means nothing is selected, so the method returns before RemoveDictionaries is
            // ever called.
            if (index == -1)
            {
                return;
            }
            // Used as a set: keys are compared with OID.EqualityComparer, so a repeated OID keeps
            // one entry, and the values stay null.
            Dictionary<DS.OID, object> selectedObjectIds = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
            int j;
            // Walks the selection from the first index, stepping with GetNextSelectedIndex until
            // it returns a negative value; for selected rows 0, 2 and 5, the keys for those three
            // rows are stored, and the next call ends the loop.
            do
            {
                selectedObjectIds[selectionProvider.GetObjectOID(index)] = null;
                j = selectionProvider.GetNextSelectedIndex(index);
                index = j;
            }
            while (j >= 0);

            // When removal from the holder reports failure, the base deletion is skipped and the
            // container rows stay as they were.
            if (!LibraryHelper.RemoveDictionaries(ObjectHolder, TemplateLibrary.Sets.GetKeyArray<DS.OID, object>(selectedObjectIds)))
            {
                return;
            }

            base.DeleteSelectedObjects();
            // Once the container is empty after deletion, the selection is reset as well.
            if (_ObjectContainerControl.ObjectContainer.Count == 0)
            {
                selectionProvider.ResetSelection();
                return;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            //
            //DictionariesContainerForm
            //
        }

        #endregion System.Components.Designer generated code                    
    }
}
