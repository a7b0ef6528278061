/*
 * Shows the contents of a signatures container as a grid and lets the user reorder the rows.
 * LoadView builds four read-only columns, the last a hidden priority column, and _Sort orders rows
 * by it ascending. The increment and decrement actions swap the priorities of the selected row and
 * its neighbour on the server. Reload then re-sorts and restores the selection by OID.
 * UpdateActionsButtons enables each action only when the needed neighbour exists, found by briefly
 * moving the container's position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

using OID = DS.OID;
using TemplateLibrary = Dravodor.TemplateLibrary;
using SortOrder = System.Windows.Forms.SortOrder;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;


namespace Dravodor.JalmeZo.Messaging.Plugin.Signature
{
    /// <summary>
    /// Внутренняя форма, отображающая содержимое контейнера подписей.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class SignaturesContainerInplaceForm : ObjectContainerInplaceForm
    {
        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        public static string UniqueName = typeof(SignaturesContainerInplaceForm).FullName;

        private IContainer components;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="SignaturesContainerInplaceForm"/>.
        /// </summary>
        public SignaturesContainerInplaceForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Moves the selected signature one row down. With three rows, index 1 swaps with index 2.
        /// Index 2 gives nextIndex 3, which is not below Count, so nothing happens. With no
        /// selection the index is -1 and the second test returns.
        /// </summary>
        private void _ActionDecrementPriority_Perform()
        {
            int firstSelectedIndex = ObjectContainerView.Selection.GetFirstSelectedIndex();
            int nextIndex = firstSelectedIndex + 1;

            if (nextIndex >= ObjectContainerView.ObjectContainer.Count || firstSelectedIndex == -1)
            {
                return;
            }

            _ChangePriority(firstSelectedIndex, nextIndex);
        }

        /// <summary>
        /// Moves the selected signature one row up. Index 0 or no selection (-1) returns, since
        /// there is no row above; index 2 swaps with index 1.
        /// </summary>
        private void _ActionIncrementPriority_Perform()
        {
            int firstSelectedIndex = ObjectContainerView.Selection.GetFirstSelectedIndex();
            int nextIndex = firstSelectedIndex - 1;

            if (firstSelectedIndex <= 0 || firstSelectedIndex == -1)
            {
                return;
            }

            _ChangePriority(firstSelectedIndex, nextIndex);
        }

        /// <summary>
        /// Writes the two row indexes as the new priorities. Example: selected at 2 and neighbour
        /// at 1, the selected object receives priority 1 and the neighbour priority 2. The values
        /// are row positions, not the stored priorities, so the swap follows the displayed order
        /// that _Sort keeps ascending by priority.
        /// </summary>
        private void _ChangePriority(int firstSelectedIndex, int nextIndex)
        {
            OID selectedOID = ObjectContainerView.Selection.GetObjectOID(firstSelectedIndex);
            OID nextObjectOID = ObjectContainerView.Selection.GetObjectOID(nextIndex);
            Dictionary<OID, ObjectProperty[]> oid2Props = new Dictionary<OID, ObjectProperty[]>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            ObjectProperty ps;

            ps = ObjectPropertyBuilder.Create(nextIndex, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Signature.Attributes.Priority.Tag);
            oid2Props[selectedOID] = new [] { ps };

            ps = ObjectPropertyBuilder.Create(firstSelectedIndex, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Signature.Attributes.Priority.Tag);
            oid2Props[nextObjectOID] = new [] { ps };

            // Keys and values come from the same dictionary and go in one SetProperties call.
            // Reload then re-reads the container so the new order appears.
            ObjectHolder.Session.ObjectDataManager.SetProperties(TemplateLibrary.Sets.GetKeyArray(oid2Props),
                                                                 TemplateLibrary.Sets.GetValueArray(oid2Props));

            Reload();
        }

        private void _Sort()
        {
            // Until LoadView has added its four columns there is no priority column, so sorting is
            // skipped.
            if (_ObjectContainerControl.Columns.Count < 4)
            {
                return;
            }

            // Index 3 is the hidden priority column added last in LoadView; reordering the columns
            // there breaks this lookup.
            IDataGridViewFieldSettings column1 = _ObjectContainerControl.Columns[3] as IDataGridViewFieldSettings;

            _ObjectContainerControl.Sort(new[] { column1 },
                                         new[] { SortOrder.Ascending });
        }

        /// <summary>
        /// On the first row only decrement is enabled, and on the last only increment. With no
        /// selection both neighbours are null and both actions are disabled. An action missing from
        /// the manager is skipped, and the view adjustment menu is hidden whenever it exists.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();

            IObjectHolder previousObject;
            IObjectHolder selectedObject;
            IObjectHolder nextObject;

            _GetCurrentSelection(out previousObject, out selectedObject, out nextObject);

            IAction decrementPriority = _FindActionByName(ActionNames.SignatureDecrementPriority);

            if (null != decrementPriority)
            {
                decrementPriority.Enabled = null != nextObject;
            }

            IAction incrementPriority = _FindActionByName(ActionNames.SignatureIncrementPriority);

            if (null != incrementPriority)
            {
                incrementPriority.Enabled = null != previousObject;
            }

            if (_ActionAdjustViewMenu != null)
            {
                _ActionAdjustViewMenu.Visible = false;
            }
        }

        private IAction _FindActionByName(string name)
        {
            return _ActionManager == null ? null : _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Finds the selected object and its neighbours by moving the container's position to each
        /// index and querying one object there. The outputs start as null and stay null at the
        /// edges or with no selection. The finally block restores the original position even if a
        /// query throws.
        /// </summary>
        private void _GetCurrentSelection(out IObjectHolder prevObject, out IObjectHolder selectedObject, out IObjectHolder nextObject)
        {
            prevObject = null;
            selectedObject = null;
            nextObject = null;

            int index = _ObjectContainerControl.Selection.GetFirstSelectedIndex();

            if (index < 0)
                return;

            int position = _ObjectContainerControl.ObjectContainer.Position;

            try
            {
                _ObjectContainerControl.ObjectContainer.Position = index;

                _QueryCurrentObject(ref selectedObject);
                
                if (index < _ObjectContainerControl.ObjectContainer.Count - 1)
                {
                    _ObjectContainerControl.ObjectContainer.Position = index + 1;

                    _QueryCurrentObject(ref nextObject);
                }

                if (index > 0)
                {
                    _ObjectContainerControl.ObjectContainer.Position = index - 1;

                    _QueryCurrentObject(ref prevObject);
                }
            }
            finally
            {
                _ObjectContainerControl.ObjectContainer.Position = position;
            }
        }

        private void _QueryCurrentObject(ref IObjectHolder obj)
        {
            // Only the first returned object is used. A null or empty result leaves obj unchanged,
            // and the caller has set it to null.
            IObjectHolder[] objects = _ObjectContainerControl.ObjectContainer.QueryObjects(1, false);

            if (objects != null && objects.Length != 0)
                obj = objects[0];
        }

        /// <summary>
        /// Перезагрузка данных формы.
        /// </summary>
        public override void Reload()
        {
            // The selection is kept as an OID because row indexes can change after the reload and
            // sort. Unspecified means nothing was selected, and then no selection is restored.
            OID oid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

            int index = _ObjectContainerControl.Selection.GetFirstSelectedIndex();

            if (index >= 0)
            {
                oid = _ObjectContainerControl.Selection.GetObjectOID(index);
            }

            base.Reload();

            _Sort();

            if (!oid.IsUnspecified())
            {
                _ObjectContainerControl.Selection.SetSelection(new[] { oid });
            }
        }

        /// <summary>
        /// Форма отображена видима пользователю.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // Keeps the enabled state of the priority actions in step with the grid selection.
            _ObjectContainerControl.SelectionChanged += _ObjectContainerControl_SelectionChanged;
        }

        private void _ObjectContainerControl_SelectionChanged(object sender, EventArgs e)
        {
            UpdateActionsButtons();
        }

        /// <summary>
        /// Открываемый атрибут контейнера.
        /// </summary>
        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                // Without a holder null is returned. Otherwise the getter reads the Signatures
                // attribute from the holder's category on each call, and the setter only forwards
                // to the base.
                if (null == ObjectHolder)
                {
                    return null;
                }

                return ObjectHolder.Category[
                    JalmeZo.ApplicationServer.Messaging.Schema.UserFoldersStorage.Attributes.Signatures.Tag];
            }
            set { base.ContainerAttribute = value; }
        }

        protected override void LoadView()
        {
            // Off the UI thread, the call is re-issued through SynchronizeInvoker and this
            // invocation returns, so the column work runs only on the control's thread.
            if (InvokeRequired)
            {
                TemplateLibrary.SynchronizeInvoker.Invoke(this, new TemplateLibrary.SynchronizeInvoker.VoidInvoker(LoadView));

                return;
            }

            // Columns are cleared first so a repeated load does not add a second set.
            _ObjectContainerControl.Columns.Clear();

            // Тип подписи
            IDataGridViewFieldSettings column0 = _ObjectContainerControl.Columns.Add(
                ContainerAttribute.ContainedCategory[
                    JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID]);

            // Every column is read-only, fixed-size and not sortable by header, so the only
            // ordering is the priority sort from _Sort.
            column0.DataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            column0.DataGridViewColumn.ReadOnly = true;
            column0.Resizable = false;
            
            // Имя
            IDataGridViewFieldSettings column1 = _ObjectContainerControl.Columns.Add(
                ContainerAttribute.ContainedCategory[
                    JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName]);

            column1.DataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            column1.DataGridViewColumn.ReadOnly = true;
            column1.Resizable = false;

            // Тело
            IDataGridViewFieldSettings column2 = _ObjectContainerControl.Columns.Add(
                ContainerAttribute.ContainedCategory[
                    Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Signature.Attributes.StringBody.Tag]);

            column2.DataGridViewColumn.AutoSizeMode =
                DataGridViewAutoSizeColumnMode.Fill;
            column2.DataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            column2.DataGridViewColumn.ReadOnly = true;
            column2.Resizable = false;

            // Приоритет (Атрибут скрыт,ф-ло сортировки по этому атрибуту)
            IDataGridViewFieldSettings column3 = _ObjectContainerControl.Columns.Add(
                ContainerAttribute.ContainedCategory[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Signature.Attributes.Priority.Tag]);

            column3.DataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            column3.DataGridViewColumn.ReadOnly = true;
            column3.Resizable = false;
            // Priority is hidden but must stay the fourth column, since _Sort finds it at index 3.
            column3.Visible = false;

            _Sort();
        }

        public override void ActionPerform(string actionUniqueName)
        {
            // The base handler runs for every action, including the two priority actions handled
            // below.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionNames.SignatureIncrementPriority)
            {
                _ActionIncrementPriority_Perform();
                return;
            }

            if (actionUniqueName == ActionNames.SignatureDecrementPriority)
            {
                _ActionDecrementPriority_Perform();
                return;
            }
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
