/*
 * Lays out and drives a form for composing a search out of conditions on category attributes,
 * joined by And or Or into one MultiOperatorExpression. A field menu is built from the Session's
 * categories and attributes: they are filtered, de-duplicated, grouped by category and sorted, and
 * attributes of two tag types get submenus that are filled only when opened. Picking a field
 * creates an ExpressionBuilder, fills the operation combo box and chooses a value editor. Add
 * appends the built expression to both the list box and the MultiOperatorExpression, and Remove
 * takes it back into the edit row. Session must be set before Load, and a private layout engine
 * places every child control by hand.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.ComponentModel;

using Dravodor.FUIS.ErrorUI;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors;
using Dravodor.JalmeZo.ObjectModel.Data.Searching;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI
{
    /// <summary>
    /// The list box items and _MultiOperatorExpression.Expressions are kept in step by index: each
    /// add and remove touches both at the same position. The HintListItem placeholder is listed
    /// only while no condition is, so it never shifts an index.
    /// </summary>
    public class SearchBuilderControl : UserControl, ISearchBuilder
    {
        /// <summary>
        /// Computes every child's bounds in one pass from top to bottom, keeping a running y for
        /// the current row; widths mostly come from the designer, and x positions are taken either
        /// from the left margin or back from the right edge.
        /// </summary>
        private class SearchBuilderControlLayoutEngine : LayoutEngine
        {
            /// <summary>
            /// One engine serves every SearchBuilderControl; it keeps no state of its own and reads
            /// everything from the container it is given.
            /// </summary>
            private static SearchBuilderControlLayoutEngine _Instance;
            public static SearchBuilderControlLayoutEngine Instance
            {
                get
                {
                    if (_Instance == null) _Instance = new SearchBuilderControlLayoutEngine();
                    return _Instance;
                }
            }

            /// <summary>
            /// Only a visible SearchBuilderControl is laid out; for anything else false is returned
            /// and nothing moves. Returning true tells WinForms the parent's layout should run
            /// again, which matters because this pass can change the control's own Height.
            /// </summary>
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                var c = container as SearchBuilderControl;
                if (c == null || !c.Visible) return false;
                // Масштабирование для экранов с высоким разрешением
                var dpi = 0;
                // Without a Session the DPI stays 0, so the lower-resolution offsets below are
                // used; with one, a Graphics object is created briefly just to read the horizontal
                // DPI and is then disposed.
                if (c.Session != null)
                {
                    using (var g = c.CreateGraphics())
                    {
                        dpi = (int)g.DpiX;
                    }
                }
                // At 120 DPI or more the height is forced to the value the constructor derived, 76
                // pixels less than the designed height; below that the height is left as it is.
                if (dpi >= 120)
                {// 120 DPI
                    c.Height = c._ControlHeight120DPI;
                       }
                // y is the top of the current row, indent the left margin, s the height given to
                // the union label and d the height given to both radio buttons.
                int y = 0;
                int indent = 6;
                int s = 20;
                int d = 17;

                // 1
                c.label1.SetBounds(indent, y, c.Width, c.label1.Height);
                y += c.label1.Height + 3;

                // The condition list has a fixed height of 120 pixels and spans from the margin to
                // the right edge, whatever the control's height.
                var height = 120;
                c._ExpressionsListBox.SetBounds(indent, y, c.Width - indent, height);
                y += height;

                // The union row runs left to right: label, And button, Or button, each placed at
                // the previous one's right edge with no gap.
                var x = indent;
                // УСЛОВИЯ В КОМБИНАЦИИ
                c._ConditionUnionLabel.SetBounds(x, y, c._ConditionUnionLabel.Width, s);
                x += c._ConditionUnionLabel.Width;
                // And
                c._ConditionUnionAndRadioButton.SetBounds(x, y, c._ConditionUnionAndRadioButton.Width, d);
                x += c._ConditionUnionAndRadioButton.Width;
                // Or
                c._ConditionUnionOrRadioButton.SetBounds(x, y, c._ConditionUnionOrRadioButton.Width, d);


                // Прорисовка кнопок (Очистить, Удалить)
                x = c.Width - c._ResetConditionsButton.Width - c._RemoveConditionButton.Width - 10;
                // Reset sits left of Remove with a 10-pixel gap, and Remove touches the right
                // edge; with width 530, Reset 80 and Remove 30 wide, Reset starts at 410 and
                // Remove at 500.
                c._ResetConditionsButton.SetBounds(x, y, c._ResetConditionsButton.Width, c._ResetConditionsButton.Height);
                x = c.Width - c._RemoveConditionButton.Width;
                c._RemoveConditionButton.SetBounds(x, y, c._RemoveConditionButton.Width, c._RemoveConditionButton.Height);

                // Прорисовка меток (Как хотите сравнить) 
                // 2
                y += 25;
                // label2 starts 25 pixels below the union row.
                c.label2.SetBounds(indent, y, c.label2.Width, 20);

                // label3's x is label2's width plus 20 and its y is 10 pixels lower. Its width is
                // the control width less that same amount, so it reaches the right edge.
                var lw = c.label2.Width + 20;
                var ly = y + 10;
                var lh = c.Width - c.label2.Width - 20;
                c.label3.SetBounds(lw, ly, lh, c.label3.Height);

                y += 23;

                // y advances by the checkbox height even when ShowHiddenAttributesButtonVisible
                // hides it, so the space stays reserved.
                c._CheckBox_ShowHiddenAttributes.SetBounds(indent, y, c._CheckBox_ShowHiddenAttributes.Width, c._CheckBox_ShowHiddenAttributes.Height);
                y += c._CheckBox_ShowHiddenAttributes.Height + 5;

                // Прорисовка панели с полями
                var label4Y = y + 5;
                // label4Y, taken 5 pixels below the tool strip's top, is the row used further down
                // for label4 and label5.
                c._FieldToolStrip.SetBounds(indent, y, c._FieldToolStrip.Width, c._FieldToolStrip.Height);
                // The 2-pixel _FieldPanel is placed over the last 2 pixels of the tool strip, at
                // the strip's width, and brought to the front so it is drawn over the strip.
                var fieldPanelY = y + c._FieldToolStrip.Height - 2;
                // y moves only by _FieldToolStripIndent (0, 5 or 10 from the constructor), not by
                // the strip height; the later y += 30 supplies the rest of the gap.
                y += c._FieldToolStripIndent;
                c._FieldPanel.SetBounds(indent, fieldPanelY, c._FieldToolStrip.Width, 2);
                c._FieldPanel.BringToFront();

                // Прорисовка поля выполнения Условия
                // смещение выравнваемых надписей к полю для различных разрешений
                int c_1;
                // c_1 and c_2 are the x positions of label4 and label5. They are measured back
                // from the right edge, so they move with the control's width just as the
                // right-hand controls of the edit row do.
                int c_2;
                // At 120 DPI the offsets are fixed, and the text size setting is not consulted.
                if (dpi >= 120)
                {// 120 DPI
                    c_1 = (c.Width - 432);
                    c_2 = (c.Width - 252);
                }
                else
                {// легкое разрешение 72 DPI
                    c_1 = (c.Width - 328);
                    c_2 = (c.Width - 190);
                    var scale = ApplicationSettings.ProcessorAcceleration.Settings.Default.InterfaceElementsTextSize;
                    // Text sizes above 8 pick larger offsets, and anything above 12 is treated as
                    // 12. With width 700 and size 10, label4 goes to 265 and label5 to 450, while
                    // sizes of 8 and below keep 372 and 510.
                    if (scale > 8)// применение масштабирования
                    {
                        if (scale > 12) scale = 12; // для 13,14 и более масштабы применяем только 12-го размера
                        switch (scale)
                        {
                            case 9:
                                {
                                    c_1 = (c.Width - 385);
                                    c_2 = (c.Width - 220);
                                    break;
                                }
                            case 10:
                                {
                                    c_1 = (c.Width - 435);
                                    c_2 = (c.Width - 250);
                                    break;
                                }
                            case 11:
                                {
                                    c_1 = (c.Width - 490);
                                    c_2 = (c.Width - 285);
                                    break;
                                }
                            case 12:
                                {
                                    c_1 = (c.Width - 490);
                                    c_2 = (c.Width - 285);
                                    break;
                                }
                        }

                    }
                }
                // Both captions share label4Y, so they sit on one line.
                c.label4.SetBounds(c_1, label4Y, c.label4.Width, c.label4.Height);
                c.label5.SetBounds(c_2, label4Y, c.label5.Width, c.label5.Height);

                // The edit row starts 30 pixels below the tool strip row.
                y += 30;

                // The constructor stores the designed combo width plus 5. Reapplying it on each
                // pass undoes any other change to the width, and 0 means it was never computed.
                if (c._ConditionComboBoxWidth > 0)
                {//_ConditionComboBoxWidth расчитанано в конструкторе
                    c._ConditionComboBox.Width = c._ConditionComboBoxWidth;
                }

                // The field text box takes whatever width is left. 25 pixels cover the three
                // 5-pixel gaps between the four controls plus 10 more at the right; with width
                // 700, editor 200, combo 150 and button 25, w is 700-200-150-25-6-25 = 294.
                int w = c.Width - c._ValueEditorPanel.Width - c._ConditionComboBox.Width - c._SelectFieldFromListButton.Width - indent - 25;

                // Each control starts 5 pixels after the previous one ends, so the value editor
                // panel ends 10 pixels short of the right edge.
                int x2 = indent;
                c._FieldNameTextBox.SetBounds(x2, y, w, c._FieldNameTextBox.Height);

                x2 += w + 5;
                c._SelectFieldFromListButton.SetBounds(x2, y, c._SelectFieldFromListButton.Width, c._SelectFieldFromListButton.Height);

                x2 += c._SelectFieldFromListButton.Width + 5;
                c._ConditionComboBox.SetBounds(x2, y, c._ConditionComboBox.Width, c._ConditionComboBox.Height);

                x2 += c._ConditionComboBox.Width + 5;
                c._ValueEditorPanel.SetBounds(x2, y, c._ValueEditorPanel.Width, c._ValueEditorPanel.Height);

                // The button row begins 5 pixels below the tallest control of the edit row.
                y += Math.Max(
                    Math.Max(c._FieldNameTextBox.Height, c._SelectFieldFromListButton.Height),
                    Math.Max(c._ConditionComboBox.Height, c._ValueEditorPanel.Height)) + 5;

                // Кнопки
                x2 = c.Width - c._CheckBoxSubobjectsSearch.Width - c._SearchButton.Width - c._AddConditionButton.Width - 5;
                // The subobjects checkbox sits 3 pixels lower than the two buttons. The three are
                // packed against the right edge in the order checkbox, Search, Add, and hidden
                // ones still reserve their width.
                int y1 = y + 3;

                // Search and Add both get the height of the tallest of the three, so the two
                // buttons match.
                int ButtomH = Math.Max(
                    Math.Max(c._CheckBoxSubobjectsSearch.Height, c._SearchButton.Height),
                    c._AddConditionButton.Height);

                c._CheckBoxSubobjectsSearch.SetBounds(x2, y1, c._CheckBoxSubobjectsSearch.Width, c._CheckBoxSubobjectsSearch.Height);
                x2 = c.Width - c._SearchButton.Width - c._AddConditionButton.Width - 5;
                c._SearchButton.SetBounds(x2, y, c._SearchButton.Width, ButtomH);
                x2 = c.Width - c._AddConditionButton.Width;
                c._AddConditionButton.SetBounds(x2, y, c._AddConditionButton.Width, ButtomH);

                return true;

            }
        }

        /// <summary>
        /// Records values the layout engine needs: the 120-DPI height and the combo width are taken
        /// once from the designed sizes, and the tool strip indent is taken from the text size
        /// setting.
        /// </summary>
        public SearchBuilderControl()
        {
            InitializeComponent();

            FontApplier.ApplyFont(this);

            // Derived once here, so later changes to Height do not alter it; with a designed
            // height of 400, the 120-DPI height is 324.
            _ControlHeight120DPI = Height - 76; //на 76 пикселей ниже чем на 72 DPI
            _ConditionComboBoxWidth = _ConditionComboBox.Width + 5;
            // Sizes 10 and 11 give an indent of 5, and 12 and above give 10; 0 and sizes up to 9
            // leave the field at 0.
            var scale = ApplicationSettings.ProcessorAcceleration.Settings.Default.InterfaceElementsTextSize;
            if (scale != 0)
                if (scale > 9)
                {
                    if (scale > 12) scale = 12; //для масштабов 13-14 и так далее применяем 12-й
                    switch (scale)
                    {
                        case 10:
                        case 11: { _FieldToolStripIndent = 5; break; }
                        case 12: { _FieldToolStripIndent = 10; break; }
                        default: { break; }
                    }
                }
        }

        /// <summary>
        /// Replaced at the end of every successful Load with a new instance built on the current
        /// Session, so a value assigned before Load does not survive it; it is not set when loading
        /// throws.
        /// </summary>
        public ExpressionTranslatorDefaultSite ExpressionTranslatorDefaultSite { get; set; }

        private int _ControlHeight120DPI;
        private int _FieldToolStripIndent;

        /// <summary>
        /// Order matters here. The union radio buttons must be settled before _LoadData, because
        /// with no Expression assigned _LoadMultiOperatorExpression creates a new one and copies
        /// its operator from those buttons. The design-time guard keeps these steps, which
        /// dereference Session, out of the designer.
        /// </summary>
        private void SearchBuilderControl_Load(object sender, EventArgs e)
        {
            if (DesignMode) return;

            var oldCursor = Cursor.Current;
            // The wait cursor is restored in the finally block even when loading throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                _HideUnimplementedFeatures();
                _ApplyConditionUnionFlags();
                _ClearExpression();
                _LoadData();
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
            ExpressionTranslatorDefaultSite = new ExpressionTranslatorDefaultSite(Session);
        }

        private void _HideUnimplementedFeatures()
        {
            _SelectFromListFieldToolStripMenuItem.Visible = false;
            _SelectFieldFromListButton.Enabled = false;
        }

        /// <summary>
        /// The menu item carries its FieldReferenceExpression in Tag, where the click and drop-down
        /// handlers read it back. The parent reference means each item built inside a submenu
        /// points back to the item it was opened from.
        /// </summary>
        private ToolStripMenuItem _CreateMenuItemFromAttribute(IAttributeDescriptionHolder attribute, FieldReferenceExpression parentFieldReferenceExpression)
        {
            var menuItem = new ToolStripMenuItem(attribute.DisplayName);

            var fieldReferenceExpression = new FieldReferenceExpression
            {
                FieldCategoryNameName = attribute.ParentCategory.Name,
                FieldDisplayName = attribute.DisplayName,
                FieldFormat = attribute.Format,
                FieldTag = attribute.Tag,
                FieldUniqueName = attribute.Name,

                ParentFieldReferenceExpression = parentFieldReferenceExpression
            };

            menuItem.Tag = fieldReferenceExpression;
            menuItem.Click += _FieldMenuItem_Click;

            _CreateVirtualSubMenuItemForObjectAttribute(menuItem, fieldReferenceExpression);

            return menuItem;
        }

        /// <summary>
        /// Only attributes whose tag type is one of the two listed values get a submenu. A
        /// placeholder child makes the item show as expandable, and the real children replace it
        /// when the submenu opens.
        /// </summary>
        private void _CreateVirtualSubMenuItemForObjectAttribute(ToolStripMenuItem parentMenuItem, FieldReferenceExpression fieldReferenceExpression)
        {
            if (fieldReferenceExpression.FieldTag.Type != 3840 && fieldReferenceExpression.FieldTag.Type != 7936) return;

            parentMenuItem.DropDownItems.Add("##dummy##");
            parentMenuItem.DropDownOpening += _FieldMenuItem_DropDownOpening;
        }

        /// <summary>
        /// Each opening rebuilds the submenu, because _InternalLoadAttributes clears the items
        /// first. The children come from the attribute's ContainedCategory, with the current item's
        /// expression as their parent; if the attribute can't be resolved, the placeholder stays.
        /// </summary>
        private void _FieldMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            if (menuItem == null) return;

            var fieldReferenceExpression = menuItem.Tag as FieldReferenceExpression;
            if (fieldReferenceExpression == null) return;

            var attribute = SearchRestrictionBuilder.ResolveAttributeFromFieldReferenceExpression(Session, fieldReferenceExpression);
            if (attribute == null) return;

            _InternalLoadAttributes(menuItem.DropDownItems, new[] { attribute.ContainedCategory }, null, fieldReferenceExpression);
        }

        /// <summary>
        /// Builds one item per attribute in the given order, so the caller's sort carries over to
        /// the menu.
        /// </summary>
        private ToolStripMenuItem[] _CreateMenuItemsFromAttributes(IList<IAttributeDescriptionHolder> attributes, FieldReferenceExpression parentFieldReferenceExpression)
        {
            int attributeCount = attributes.Count;
            var menuItems = new ToolStripMenuItem[attributeCount];

            for (int i = 0; i != attributeCount; ++i)
            {
                menuItems[i] = _CreateMenuItemFromAttribute(attributes[i], parentFieldReferenceExpression);
            }

            return menuItems;
        }

        /// <summary>
        /// Binary fields are never offered for searching.
        /// </summary>
        private bool _IsConsideredAttribute(IAttributeDescriptionHolder attribute)
        {
            return attribute.Format != AttributeFormat.Binary;
        }

        private void _LoadData()
        {
            _LoadAttributes();
            _LoadMultiOperatorExpression();
        }

        /// <summary>
        /// Collects category attributes first, then the explicit ones, skipping binary attributes
        /// and any attribute OID already taken. For category A with x and y plus the explicit list
        /// x and z, the result is x, y, z. When both inputs are null or empty, every category of
        /// the Session is used.
        /// </summary>
        private IList<IAttributeDescriptionHolder> _GetAttributesToLoad(ICategoryDescriptionHolder[] categories, IAttributeDescriptionHolder[] attributes)
        {
            var foundAttributes = new List<IAttributeDescriptionHolder>();

            // Вывести все категории, если не указаны категории и атрибуты
            if ((categories == null || categories.Length == 0) && (attributes == null || attributes.Length == 0))
            {
                categories = Session.CategoriesManager.GetCategories();
            }

            // Убрать дубликаты атрибутов при объединении категорий и атрибутов
            var processedAttributes = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);

            // Получить атрибуты категорий
            if (categories != null)
            {
                // The dictionary serves as a set of attribute OIDs; its values are always null,
                // and the first occurrence of an attribute wins.
                foreach (var category in categories)
                {
                    foreach (var attr in category.Attributes)
                    {
                        if (!_IsConsideredAttribute(attr)) continue;
                        var attrOID = attr.AttributeDescription.AttributeOID;
                        if (processedAttributes.ContainsKey(attrOID)) continue;
                        processedAttributes.Add(attrOID, null);
                        foundAttributes.Add(attr);
                    }
                }
            }

            // Получить явные указанные атрибуты
            if (attributes != null)
            {
                foreach (var attr in attributes)
                {
                    if (!_IsConsideredAttribute(attr)) continue;
                    var attrOID = attr.AttributeDescription.AttributeOID;
                    if (processedAttributes.ContainsKey(attrOID)) continue;
                    processedAttributes.Add(attrOID, null);
                    foundAttributes.Add(attr);
                }
            }

            // Показывать ли скрытые атрибуты
            if (foundAttributes.Count > 0 && !ShowHiddenAttributes)
            {
                // The filter pairs descriptions with foundAttributes by position, so it expects
                // one description per attribute in the same order. A null or empty answer leaves
                // the list unfiltered.
                var attrDescr = Session.CategoriesManager.GetAttributesDescription2(foundAttributes.ToArray());
                if (attrDescr != null && attrDescr.Length > 0)
                {
                    var notHiddenAttributes = new List<IAttributeDescriptionHolder>();
                    for (int attrIndex = 0; attrIndex < attrDescr.Length; attrIndex++)
                    {
                        if (!attrDescr[attrIndex].Hidden) notHiddenAttributes.Add(foundAttributes[attrIndex]);
                    }
                    foundAttributes = notHiddenAttributes;
                }
            }

            return foundAttributes;
        }

        /// <summary>
        /// Fills the root field menu from Categories and Attributes, and disables the drop-down
        /// button when no attribute is left. It runs on Load, on toggling the hidden-attribute
        /// checkbox and from ReloadAttributes.
        /// </summary>
        private void _LoadAttributes()
        {
            var atLeastOneAttributeLoaded = _InternalLoadAttributes(_FieldContextMenuStrip.Items, Categories, Attributes, null);
            _FiledToolStripDropDownButton.Enabled = atLeastOneAttributeLoaded;
        }

        /// <summary>
        /// Returns whether any attribute was added. Categories are keyed with
        /// SortedCategoryDescriptionHolderComparer, so they come out ordered by display name, and
        /// two categories with the same display name fall into one group under the first one seen.
        /// </summary>
        private bool _InternalLoadAttributes(ToolStripItemCollection items, ICategoryDescriptionHolder[] categories, IAttributeDescriptionHolder[] attributes, FieldReferenceExpression parentFieldReferenceExpression)
        {
            var sortedCategories = new SortedDictionary<ICategoryDescriptionHolder, List<IAttributeDescriptionHolder>>(new SortedCategoryDescriptionHolderComparer());
            // Clearing also removes a submenu's placeholder and the item the designer put into the
            // root menu.
            items.Clear();

            foreach (var attr in _GetAttributesToLoad(categories, attributes))
            {
                var category = attr.ParentCategory;
                List<IAttributeDescriptionHolder> attributesGroupedByCategory;
                if (!sortedCategories.TryGetValue(category, out attributesGroupedByCategory))
                {
                    attributesGroupedByCategory = new List<IAttributeDescriptionHolder>();
                    sortedCategories.Add(category, attributesGroupedByCategory);
                }
                attributesGroupedByCategory.Add(attr);
            }

            // Отсортировать атрибуты
            foreach (KeyValuePair<ICategoryDescriptionHolder, List<IAttributeDescriptionHolder>> pair in sortedCategories)
            {
                // Attributes inside each group are sorted by display name using the culture-aware
                // string CompareTo.
                pair.Value.Sort((a, b) => a.DisplayName.CompareTo(b.DisplayName));
            }

            // Создать меню категорий
            var sourceCategoriesCount = sortedCategories.Count;

            // With nothing to show, the items stay empty and false is returned.
            if (sourceCategoriesCount == 0) return false;

            // A single category is not shown as its own level, and its attributes go straight into
            // items. With several, each category becomes an item whose drop-down holds its
            // attributes.
            if (sourceCategoriesCount == 1)
            {
                // Добавляем атрибуты к корню меню
                List<IAttributeDescriptionHolder> sortedAttributes = null;
                foreach (var sortedCategory in sortedCategories)
                {
                    sortedAttributes = sortedCategory.Value;
                    break;
                }
                var attrMenuItems = _CreateMenuItemsFromAttributes(sortedAttributes, parentFieldReferenceExpression);

                items.AddRange(attrMenuItems);
            }
            else if (sourceCategoriesCount > 1)
            {
                var resultCategories = new ToolStripMenuItem[sourceCategoriesCount];

                int resultCategoryIndex = 0;
                foreach (var sortedCategory in sortedCategories)
                {
                    var category = sortedCategory.Key;
                    var sortedAttributes = sortedCategory.Value;

                    var resultCategory = new ToolStripMenuItem(category.DisplayName);
                    var resultCategoryMenus = resultCategory.DropDownItems;
                    var attrMenuItems = _CreateMenuItemsFromAttributes(sortedAttributes, parentFieldReferenceExpression);

                    resultCategoryMenus.AddRange(attrMenuItems);
                    resultCategories[resultCategoryIndex] = resultCategory;
                    ++resultCategoryIndex;
                }

                items.AddRange(resultCategories);
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the list box from _MultiOperatorExpression. When none is assigned, a new empty
        /// one is created and takes its operator from the radio buttons. Otherwise the radio
        /// buttons are set from its operator, and a change there runs the CheckedChanged handlers,
        /// which write the same operator back and raise ExpressionChanged.
        /// </summary>
        private void _LoadMultiOperatorExpression()
        {
            _ExpressionsListBox.Items.Clear();
            // The edit row is reset too, so a condition being edited is dropped.
            _ClearExpression();
            if (_MultiOperatorExpression == null)
            {
                _MultiOperatorExpression = new MultiOperatorExpression();
                _SaveMultiOperatorExpressionOperator();
            }
            else
            {
                _LoadMultiOperatorExpressionOperator();
                if (_MultiOperatorExpression.Expressions != null)
                {
                    foreach (var e in _MultiOperatorExpression.Expressions)
                    {
                        _ExpressionsListBox.Items.Add(SearchBuilderService.VisualizeExpression(e));
                    }
                }
                // Nothing stays selected, which keeps Remove disabled.
                _ExpressionsListBox.SelectedIndex = -1;
            }
            // Adds the hint when no condition was listed, and raises ExpressionChanged.
            _OnExpressionListChanged();
        }

        /// <summary>
        /// Any state where And is not checked stores Or, including when neither button is checked.
        /// </summary>
        private void _SaveMultiOperatorExpressionOperator()
        {
            if (_MultiOperatorExpression == null) return;

            if (_ConditionUnionAndRadioButton.Checked)
            {
                _MultiOperatorExpression.Operator = MultiOperator.And;
            }
            else
            {
                _MultiOperatorExpression.Operator = MultiOperator.Or;
            }
        }

        /// <summary>
        /// Every operator other than And checks the Or button.
        /// </summary>
        private void _LoadMultiOperatorExpressionOperator()
        {
            if (_MultiOperatorExpression.Operator == MultiOperator.And)
            {
                _ConditionUnionAndRadioButton.Checked = true;
            }
            else
            {
                _ConditionUnionOrRadioButton.Checked = true;
            }
        }

        /// <summary>
        /// The Tag is a FieldReferenceExpression set when the item was built. The root menu strip
        /// is closed afterwards, not just the submenu.
        /// </summary>
        private void _FieldMenuItem_Click(object sender, EventArgs e)
        {
            var fieldReferenceExpression = (FieldReferenceExpression)((ToolStripMenuItem)sender).Tag;
            _LoadExpression(fieldReferenceExpression);
            _FieldContextMenuStrip.Close();
        }

        /// <summary>
        /// Fills the edit row in one of three ways: null clears it, a FieldReferenceExpression
        /// selects that field with the first operation, and any other expression is split by the
        /// builder into field, operation and value. _InLoadExpression mutes the combo box handler
        /// while the combo is refilled, so the editors are updated once afterwards with
        /// fieldIsReselected set.
        /// </summary>
        private void _LoadExpression(Expression expression)
        {
            bool isRightExpressionEditable = false;

            _InLoadExpression = true;
            try
            {
                // Returns inside the try, so the finally block still clears _InLoadExpression, but
                // _UpdateEditControls is skipped for an empty row.
                if (expression == null)
                {
                    _FieldNameTextBox.ResetText();
                    _FieldNameTextBox.Tag = null;
                    _ExpressionBuilder = null;
                    _ConditionComboBox.Items.Clear();
                    _ConditionComboBox.Enabled = false;
                    _AddConditionButton.Enabled = false;
                    // A text editor stands in while no field is picked. Clearing the key makes the
                    // next field pick build a new editor, since no built key is null.
                    _SetValueEditControl(new TextValueEditorControl());
                    _ValueEditorPanel.Enabled = false;
                    _ValueEditControlKey = null;
                    return;
                }

                var fieldReferenceExpression = expression as FieldReferenceExpression;
                if (fieldReferenceExpression != null)
                {
                    _FieldNameTextBox.Text = fieldReferenceExpression.ToString();
                    _FieldNameTextBox.Tag = fieldReferenceExpression;

                    _ExpressionBuilder = SearchBuilderService.CreateExpressionBuilder(fieldReferenceExpression);
                    _FillConditionCombobox();
                }
                else
                {
                    _ExpressionBuilder = SearchBuilderService.CreateExpressionBuilder(expression);
                    // The builder's left side must be a FieldReferenceExpression; the cast throws
                    // for anything else.
                    fieldReferenceExpression = (FieldReferenceExpression)_ExpressionBuilder.LeftExpression;

                    _FieldNameTextBox.Text = fieldReferenceExpression.ToString();
                    _FieldNameTextBox.Tag = fieldReferenceExpression;
                    _FillConditionCombobox();
                    // The builder's operation is looked up among AvailableOperations by IndexOf;
                    // when it is not found, the index is -1 and no operation is selected.
                    int index = _ConditionComboBox.Items.IndexOf(_ExpressionBuilder.SelectedOperation);
                    _ConditionComboBox.SelectedIndex = index;
                    if (_ExpressionBuilder.SelectedOperation.IsRightExpressionEditable)
                    {
                        isRightExpressionEditable = true;
                    }
                }
            }
            finally
            {
                _InLoadExpression = false;
            }
            // Editors are updated after the flag is cleared. The value is loaded only after that,
            // because _UpdateEditControls resets the old editor's value and can replace the
            // editor.
            _UpdateEditControls(true);
            if (isRightExpressionEditable)
            {
                _ValueEditControl.LoadExpressionValue(_ExpressionBuilder.RightExpression);
            }
            _UpdateAddConditionButtonState();
        }

        /// <summary>
        /// Lists the builder's operations and selects the first. For the eight object and
        /// dictionary formats, the first operation is removed unless the attribute resolves and its
        /// DictionaryOID equals UserDictionary.OID or UsersAndGroupsDictionaryOID; the code relies
        /// on that first entry being the one to drop. BeginUpdate and EndUpdate keep the combo from
        /// redrawing during the change.
        /// </summary>
        private void _FillConditionCombobox()
        {
            _ConditionComboBox.BeginUpdate();
            try
            {
                _ConditionComboBox.Items.Clear();
                _ConditionComboBox.Items.AddRange(_ExpressionBuilder.AvailableOperations);
                switch (_ExpressionBuilder.LeftExpressionFormat)
                {
                    case AttributeFormat.ObjectReference:
                    case AttributeFormat.ObjectReferences:
                    case AttributeFormat.ObjectContainer:
                    case AttributeFormat.ObjectParent:
                    case AttributeFormat.ObjectReferencesSingleLine:
                    case AttributeFormat.LinkedDocumentsSingleLine:
                    case AttributeFormat.MultiDitionary:
                    case AttributeFormat.ChildDocument:
                        {
                            var attrDescr = SearchRestrictionBuilder.ResolveAttributeFromFieldReferenceExpression(Session, _ExpressionBuilder.LeftExpression as FieldReferenceExpression);
                            if (attrDescr != null && attrDescr.AttributeDescription != null)
                            {
                                // An empty or unspecified dictionary OID also drops the first
                                // operation.
                                if (DS.OIDExtensions.IsEmptyOrUnspecified(attrDescr.AttributeDescription.DictionaryOID))
                                {
                                    _ConditionComboBox.Items.RemoveAt(0); // удаляем "содержит" при всех 0
                                }
                                else
                                {
                                    if (!DS.OIDExtensions.IsEquals(attrDescr.AttributeDescription.DictionaryOID, UserDictionary.OID) &&
                                        !DS.OIDExtensions.IsEquals(attrDescr.AttributeDescription.DictionaryOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.UsersAndGroupsDictionaryOID))
                                    {
                                        _ConditionComboBox.Items.RemoveAt(0); // Удаляем "содержит", если не заполнено (не Users и не Users and Groups)
                                    }
                                }
                            }
                            else
                            {
                                _ConditionComboBox.Items.RemoveAt(0); // удаляем "содержит" при всех 0
                            }
                            break;
                        }
                }

                // Setting the index raises SelectedIndexChanged, which is ignored, because this
                // method runs only inside _LoadExpression while _InLoadExpression is set.
                _ConditionComboBox.SelectedIndex = 0;
            }
            finally
            {
                _ConditionComboBox.EndUpdate();
            }
        }

        private void _SelectFieldFromList_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Нажаль ця функція ще не реалізована.");
        }

        /// <summary>
        /// Must be set before the control loads. Layout uses it to decide whether to read the DPI,
        /// and loading and attribute resolution go through it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IJalmeZoSession Session { get; set; }

        /// <summary>
        /// Ignored while _LoadExpression refills the combo; otherwise the editors are updated for
        /// the newly chosen operation, with the field unchanged.
        /// </summary>
        private void _ConditionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_InLoadExpression) return;
            _UpdateEditControls(false);
        }

        /// <summary>
        /// Operations that take no value enable both buttons at once. Otherwise Add needs a
        /// non-empty editor, and Search does too when the list only shows the hint, so with no
        /// conditions listed and an empty value, Search stays disabled.
        /// </summary>
        private void _UpdateAddConditionButtonState()
        {
            var operation = _ConditionComboBox.SelectedItem as SearchBuilderOperation;
            if (operation != null && !operation.IsRightExpressionEditable)
            {
                _AddConditionButton.Enabled = true;
                _SearchButton.Enabled = true;
                return;
            }
            _AddConditionButton.Enabled = _ValueEditControl != null && !_ValueEditControl.IsEmpty;

            _SearchButton.Enabled = true;
            if (_ExpressionsListBox.Items.Count > 0)
            {
                if (_ExpressionsListBox.Items[0] is HintListItem)
                    _SearchButton.Enabled = (_ValueEditControl != null && !_ValueEditControl.IsEmpty);
            }
        }

        /// <summary>
        /// Called with true after a field is loaded and with false after only the operation
        /// changed. The value editor is rebuilt only when its key changes, so switching between
        /// operations of the same shape keeps what was typed.
        /// </summary>
        private void _UpdateEditControls(bool fieldIsReselected)
        {
            if (fieldIsReselected)
            {
                _ExpressionsListBox.SelectedIndex = -1;
                _ConditionComboBox.Enabled = true;

                if (_ValueEditControl != null)
                {
                    // The old editor's value is cleared because it is kept for the new field when
                    // the key matches.
                    _ValueEditControl.ResetValue();
                }
            }
            _UpdateAddConditionButtonState();

            var operation = (SearchBuilderOperation)_ConditionComboBox.SelectedItem;
            bool visible = operation.IsRightExpressionEditable;
            _ValueEditorPanel.Enabled = visible;

            // Switching to an operation without a value keeps the current editor, only disabled,
            // instead of rebuilding it.
            if (!fieldIsReselected && !visible && _ValueEditControl != null)
            {
                return;
            }

            var attrDescr = SearchRestrictionBuilder.ResolveAttributeFromFieldReferenceExpression(Session, _ExpressionBuilder.LeftExpression as FieldReferenceExpression);

            var format = _ExpressionBuilder.LeftExpressionFormat;
            var key = new StringBuilder();
            // The key joins the format, IsRange and IsDays, plus the attribute OID when the editor
            // depends on the exact attribute; ObjectReference with no range and no days gives
            // "ObjectReferenceFalseFalse".
            key.Append(format).Append(operation.IsRange).Append(operation.IsDays);
            if (ValueEditorComposer.IsCompleteAttributeDependency(attrDescr))
            {
                key.Append(OID.ToString(attrDescr.AttributeDescription.AttributeOID));
            }

            var newKey = key.ToString();
            // The same key means the existing editor already fits, so it is kept.
            if (newKey == _ValueEditControlKey) return;

            var composer = new ValueEditorComposer
            {
                Attribute = attrDescr,
                Format = format,
                IsRange = operation.IsRange,
                IsDays = operation.IsDays,

            };
            _SetValueEditControl(composer.CreateValueEditorControl());
            _ValueEditControlKey = newKey;
        }

        /// <summary>
        /// Null means the next field pick must build a new editor.
        /// </summary>
        private string _ValueEditControlKey;

        /// <summary>
        /// The panel holds only the current editor. The old editor is unsubscribed and disposed
        /// after the new one is in place, so its events no longer reach this control.
        /// </summary>
        private void _SetValueEditControl(ValueEditorBaseControl editControl)
        {
            var oldValueEditControl = _ValueEditControl;
            _ValueEditControl = editControl;
            _ValueEditControl.Dock = DockStyle.Fill;
            _ValueEditorPanel.Controls.Clear();
            _ValueEditorPanel.Controls.Add(_ValueEditControl);
            _ValueEditControl.ValueChanged += _ValueEditControl_ValueChanged;
            if (oldValueEditControl != null)
            {
                oldValueEditControl.ValueChanged -= _ValueEditControl_ValueChanged;
                oldValueEditControl.Dispose();
            }

            _UpdateAddConditionButtonState();
        }

        /// <summary>
        /// Any edit marks the row as new input, so EnsureThatFillingCompleted adds it even right
        /// after a removal.
        /// </summary>
        private void _ValueEditControl_ValueChanged(object sender, EventArgs e)
        {
            _UpdateAddConditionButtonState();
            _ConditionWasRemoved = false;
        }

        private ValueEditorBaseControl _ValueEditControl;

        /// <summary>
        /// Builds the expression from the current operation and value, and appends it to the list
        /// box and to _MultiOperatorExpression in the same order. If the hint was showing, the new
        /// item lands at index 1 and _OnExpressionListChanged removes the hint, leaving both lists
        /// aligned at index 0.
        /// </summary>
        private void _AddConditionButton_Click(object sender, EventArgs e)
        {
            var operation = (SearchBuilderOperation)_ConditionComboBox.SelectedItem;
            _ExpressionBuilder.SelectedOperation = operation;
            _ExpressionBuilder.RightExpression = _ValueEditControl.BuildExpression();

            var expression = _ExpressionBuilder.BuildExpression();
            _ExpressionsListBox.Items.Add(SearchBuilderService.VisualizeExpression(expression));
            _MultiOperatorExpression.AddExpressions(expression);

            _OnExpressionListChanged();
            _ExpressionsListBox.SelectedIndex = -1;

            // The edit row is then emptied for the next condition.
            _ClearExpression();
        }

        private ExpressionBuilder _ExpressionBuilder;

        /// <summary>
        /// Set only while _LoadExpression runs, to mute the combo box handler.
        /// </summary>
        private bool _InLoadExpression;
        private void _ClearExpression()
        {
            _LoadExpression(null);
        }

        #region ConditionUnionFlags
        /// <summary>
        /// Created on Load when none was assigned, so it is non-null after Load; _Clear and
        /// _AddConditionButton_Click use it without a null check.
        /// </summary>
        private MultiOperatorExpression _MultiOperatorExpression;
        /// <summary>
        /// With the default of no flags, And is chosen.
        /// </summary>
        private SearchBuilderConditionUnionFlags _ConditionUnionFlags;

        /// <summary>
        /// Flags are applied only while neither radio button is checked, so a choice already made
        /// or loaded is not overwritten; later flags take effect on a full Clear.
        /// </summary>
        private void _ApplyConditionUnionFlags()
        {
            if (!_ConditionUnionAndRadioButton.Checked && !_ConditionUnionOrRadioButton.Checked)
            {
                _ResetConditionUnionRadioButtons();
            }
        }

        /// <summary>
        /// PreferOr checks Or, and any other flags check And. The CheckedChanged handlers then
        /// store the operator and raise ExpressionChanged.
        /// </summary>
        private void _ResetConditionUnionRadioButtons()
        {
            if ((_ConditionUnionFlags & SearchBuilderConditionUnionFlags.PreferOr) != 0)
            {
                _ConditionUnionOrRadioButton.Checked = true;
            }
            else
            {
                _ConditionUnionAndRadioButton.Checked = true;
            }
        }
        #endregion

        #region ISearchBuilder Members
        /// <summary>
        /// Read on each attribute load, so a new value shows after ReloadAttributes or the next
        /// Load.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ICategoryDescriptionHolder[] Categories { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IAttributeDescriptionHolder[] Attributes { get; set; }

        /// <summary>
        /// Setting the same value does nothing.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public SearchBuilderConditionUnionFlags ConditionUnionFlags
        {
            get
            {
                return _ConditionUnionFlags;
            }
            set
            {
                if (_ConditionUnionFlags == value) return;

                _ConditionUnionFlags = value;
                _ApplyConditionUnionFlags();
            }
        }

        /// <summary>
        /// The getter returns the live object, which later edits keep changing. The setter skips
        /// the same reference, throws InvalidCastException for any other Expression type, and
        /// rebuilds the list. Setting null makes a new empty expression, so the getter then returns
        /// a different object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Expression Expression
        {
            get
            {
                return _MultiOperatorExpression;
            }
            set
            {
                if (value == _MultiOperatorExpression) return;
                _MultiOperatorExpression = (MultiOperatorExpression)value;
                _LoadMultiOperatorExpression();
            }
        }

        /// <summary>
        /// Clears the conditions, the edit row and the union choice, then raises Cleared.
        /// </summary>
        public void Clear()
        {
            _Clear(false);
        }

        public event EventHandler Cleared;

        public event EventHandler ExpressionChanged;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasConditions
        {
            get
            {
                // The hint item alone doesn't count as a condition.
                return (_ExpressionsListBox.Items.Count > 0 && !(_ExpressionsListBox.Items[0] is HintListItem));
            }
        }

        /// <summary>
        /// Возвращает значение, показывающее, нужно ли показывать скрытые поля.
        /// </summary>
        public bool ShowHiddenAttributes
        {
            get
            {
                // Reads the checkbox even when it is hidden, so hidden attributes stay filtered
                // unless it is checked.
                return _CheckBox_ShowHiddenAttributes.Checked;
            }
        }

        #endregion

        /// <summary>
        /// conditionsOnly, used by the Reset button, keeps the edit row and the And/Or choice,
        /// while Clear resets both. ExpressionChanged and then Cleared are raised in either case.
        /// </summary>
        private void _Clear(bool conditionsOnly)
        {
            _ExpressionsListBox.Items.Clear();
            _MultiOperatorExpression.Clear();
            _OnExpressionListChanged();
            if (!conditionsOnly)
            {
                _ClearExpression();
                _ResetConditionUnionRadioButtons();
            }
            OnCleared();
        }

        #region Events

        /// <summary>
        /// Raised by every list change and every union change.
        /// </summary>
        protected virtual void OnExpressionChanged()
        {
            if (ExpressionChanged != null)
            {
                ExpressionChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnCleared()
        {
            if (Cleared != null)
            {
                Cleared(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only a Yes answer clears; the dialog title is the parent form's text, or an empty string
        /// without a parent form.
        /// </summary>
        private void _ResetConditionsButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Resource.RemoveAllConditionsConfirmationQuestion, ParentForm != null ? ParentForm.Text : string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) != DialogResult.Yes) return;
            _Clear(true);
        }
        #endregion

        /// <summary>
        /// Keeps the hint invariant: an empty list gets the hint, a hint followed by real items
        /// loses it, and a hint alone counts as no conditions. The list box and Reset button are
        /// disabled while only the hint shows, so the user can't select or remove it.
        /// ExpressionChanged is raised on every call.
        /// </summary>
        private void _OnExpressionListChanged()
        {
            var hasConditions = _ExpressionsListBox.Items.Count > 0;
            var items = _ExpressionsListBox.Items;

            if (!hasConditions)
            {
                items.Add(HintListItem.Instance);
            }
            else if (items[0] is HintListItem)
            {
                if (items.Count > 1)
                {
                    items.RemoveAt(0);

                }
                else
                {
                    hasConditions = false;
                }
            }
            _ResetConditionsButton.Enabled = hasConditions;
            _UpdateRemoveConditionButtonState();

            _ExpressionsListBox.Enabled = hasConditions;

            OnExpressionChanged();
        }

        #region HintListItem class
        /// <summary>
        /// A single shared instance, shown through ToString and recognised by its type.
        /// </summary>
        private sealed class HintListItem
        {
            private HintListItem()
            {
            }

            public override string ToString()
            {
                return Resource.FillConditionBelowAndAddToList;
            }

            public static HintListItem Instance = new HintListItem();
        }
        #endregion

        #region SortedCategoryDescriptionHolderComparer class
        /// <summary>
        /// The same instance compares equal; otherwise display names decide, so distinct categories
        /// with equal names are treated as one key.
        /// </summary>
        private sealed class SortedCategoryDescriptionHolderComparer : IComparer<ICategoryDescriptionHolder>
        {
            public int Compare(ICategoryDescriptionHolder x, ICategoryDescriptionHolder y)
            {
                if (x == y) return 0;
                return x.DisplayName.CompareTo(y.DisplayName);
            }
        }
        #endregion

        private void _ExpressionsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _UpdateRemoveConditionButtonState();
        }

        private void _UpdateRemoveConditionButtonState()
        {
            // Remove is enabled only while a list entry is selected.
            _RemoveConditionButton.Enabled = (_ExpressionsListBox.SelectedIndex != -1);
        }

        private void _RemoveConditionButton_Click(object sender, EventArgs e)
        {
            _RemoveCondition();
        }

        /// <summary>
        /// Removes the selected condition from both lists at the same index, then loads it back
        /// into the edit row so it can be changed. Three shapes are checked: a binary expression
        /// with a field on the left, a unary expression over a field, and a unary expression over
        /// such a binary one. If that field no longer resolves in the Session, the condition is
        /// only removed; either way _ConditionWasRemoved is set.
        /// </summary>
        private void _RemoveCondition()
        {
            int selectedIndex = _ExpressionsListBox.SelectedIndex;
            if (selectedIndex == -1) return;
            _ExpressionsListBox.Items.RemoveAt(selectedIndex);
            // Read before RemoveExpressionAt, while the index still points at it.
            var expression = _MultiOperatorExpression.Expressions[selectedIndex];
            _MultiOperatorExpression.RemoveExpressionAt(selectedIndex);
            _OnExpressionListChanged();

            var binaryOperatorExpression = expression as BinaryOperatorExpression;
            if (binaryOperatorExpression != null)
            {
                var fieldReferenceExpression = binaryOperatorExpression.LeftExpression as FieldReferenceExpression;
                if (fieldReferenceExpression != null)
                {
                    var attrDescr = SearchRestrictionBuilder.ResolveAttributeFromFieldReferenceExpression(Session, fieldReferenceExpression);
                    if (attrDescr == null)
                    {
                        _ConditionWasRemoved = true;
                        return; // Skip reloading
                    }
                }
            }
            var unaryOperatorExpression = expression as UnaryOperatorExpression;
            if (unaryOperatorExpression != null)
            {
                var fieldReferenceExpression = unaryOperatorExpression.Expression as FieldReferenceExpression;
                if (fieldReferenceExpression != null)
                {
                    var attrDescr = SearchRestrictionBuilder.ResolveAttributeFromFieldReferenceExpression(Session, fieldReferenceExpression);
                    if (attrDescr == null)
                    {
                        _ConditionWasRemoved = true;
                        return; // Skip reloading
                    }
                }
                binaryOperatorExpression = unaryOperatorExpression.Expression as BinaryOperatorExpression;
                if (binaryOperatorExpression != null)
                {
                    fieldReferenceExpression = binaryOperatorExpression.LeftExpression as FieldReferenceExpression;
                    if (fieldReferenceExpression != null)
                    {
                        var attrDescr = SearchRestrictionBuilder.ResolveAttributeFromFieldReferenceExpression(Session, fieldReferenceExpression);
                        if (attrDescr == null)
                        {
                            _ConditionWasRemoved = true;
                            return; // Skip reloading
                        }
                    }

                }
            }
            _LoadExpression(expression);
            // Set after _LoadExpression, where any ValueChanged raised while loading would clear
            // it, so a reloaded condition is not re-added by EnsureThatFillingCompleted until the
            // user edits it.
            _ConditionWasRemoved = true;
        }

        /// <summary>
        /// Both handlers run when the choice switches, once for the button unchecked and once for
        /// the one checked, so ExpressionChanged is raised twice per switch.
        /// </summary>
        private void _ConditionUnionAndRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            _SaveMultiOperatorExpressionOperator();
            OnExpressionChanged();
        }

        private void _ConditionUnionOrRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            _SaveMultiOperatorExpressionOperator();
            OnExpressionChanged();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (DesignMode) return;
            // The field tool strip follows the control's background.
            _FieldToolStrip.BackColor = BackColor;
        }

        private void _ExpressionsListBox_DoubleClick(object sender, EventArgs e)
        {
            // Double-click removes like the Remove button, loading the condition into the edit
            // row.
            _RemoveCondition();
        }

        /// <summary>
        /// DefaultValue only affects designer serialization; the starting visibility comes from the
        /// resources.
        /// </summary>
        [DefaultValue(false)]
        public bool SearchButtonVisible
        {
            get
            {
                return _SearchButton.Visible;
            }
            set
            {
                _SearchButton.Visible = value;
            }
        }

        [DefaultValue(false)]
        public bool ShowHiddenAttributesButtonVisible
        {
            get
            {
                return _CheckBox_ShowHiddenAttributes.Visible;
            }
            set
            {
                _CheckBox_ShowHiddenAttributes.Visible = value;
            }
        }

        public event EventHandler SearchButtonPressed;

        protected virtual void OnSearchButtonPressed()
        {
            if (SearchButtonPressed != null)
            {
                SearchButtonPressed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Adds a complete pending condition before a search. It is skipped only when conditions
        /// already exist and the row still holds an untouched condition that was just removed;
        /// removing the only condition and pressing Search adds it back, since HasConditions is
        /// then false.
        /// </summary>
        public bool EnsureThatFillingCompleted()
        {
            if (_AddConditionButton.Enabled)
            {
                if (!HasConditions || !_ConditionWasRemoved)
                    _AddConditionButton.PerformClick();
            }
            return true;
        }

        /// <summary>
        /// Errors from building the pending condition are shown in a dialog titled with the parent
        /// form's text, and SearchButtonPressed is then not raised.
        /// </summary>
        private void _SearchButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (!EnsureThatFillingCompleted()) return;
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, ParentForm != null ? ParentForm.Text : string.Empty);
                return;
            }
            
            OnSearchButtonPressed();
        }

        public bool SearchInSubObjects
        {
            get
            {
                return _CheckBoxSubobjectsSearch.Checked;
            }
            set
            {
                _CheckBoxSubobjectsSearch.Checked = value;
            }
        }

        public bool SearchInSubObjectsVisible
        {
            get
            {
                return _CheckBoxSubobjectsSearch.Visible;
            }
            set
            {
                _CheckBoxSubobjectsSearch.Visible = value;
            }
        }

        private void _CheckBox_ShowHiddenAttributes_CheckedChanged(object sender, EventArgs e)
        {
            // Rebuilds the field menu with or without hidden attributes.
            _LoadAttributes();
        }

        /// <summary>
        /// Перезагружает атрибуты.
        /// </summary>
        public void ReloadAttributes()
        {
            _LoadAttributes();
        }

        public void ExpandFields()
        {
            // Opens the field menu as if the drop-down button were clicked.
            _FiledToolStripDropDownButton.ShowDropDown();
        }

        public override LayoutEngine LayoutEngine
        {
            get
            {
                // All child placement goes through SearchBuilderControlLayoutEngine.
                return SearchBuilderControlLayoutEngine.Instance;
            }
        }

        /// <summary>
        /// Zero until the constructor sets it; the layout applies it only when it is positive.
        /// </summary>
        private int _ConditionComboBoxWidth;


        /// <summary>
        /// True after a condition is removed, until the value editor changes.
        /// </summary>
        private bool _ConditionWasRemoved;

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private Label label1;
        private ListBox _ExpressionsListBox;
        private Button _RemoveConditionButton;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private ComboBox _ConditionComboBox;
        private TextBox _FieldNameTextBox;
        private Button _AddConditionButton;
        private Button _ResetConditionsButton;
        private ToolStrip _FieldToolStrip;
        private Panel _FieldPanel;
        private ContextMenuStrip _FieldContextMenuStrip;
        private ToolStripMenuItem _SelectFromListFieldToolStripMenuItem;
        private Button _SelectFieldFromListButton;
        private ToolTip _ToolTip;
        private ToolStripTreeDropDownButton _FiledToolStripDropDownButton;
        private Panel _ValueEditorPanel;
        private Label _ConditionUnionLabel;
        private RadioButton _ConditionUnionOrRadioButton;
        private RadioButton _ConditionUnionAndRadioButton;
        private Button _SearchButton;
        private CheckBox _CheckBoxSubobjectsSearch;
        private CheckBox _CheckBox_ShowHiddenAttributes;

        /// <summary>
        /// components owns the context menu and the tool tip; the child controls are disposed by
        /// the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer code: text, sizes and positions for each control come from the resource file,
        /// and the event handlers are wired here. The field drop-down button uses
        /// _FieldContextMenuStrip, the menu that attribute loading fills, as its drop-down; the
        /// minimum width is 530 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new ComponentResourceManager(typeof(SearchBuilderControl));
            label1 = new Label();
            _ExpressionsListBox = new ListBox();
            _RemoveConditionButton = new Button();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            label5 = new Label();
            _ConditionComboBox = new ComboBox();
            _FieldNameTextBox = new TextBox();
            _AddConditionButton = new Button();
            _ResetConditionsButton = new Button();
            _FieldToolStrip = new ToolStrip();
            _FiledToolStripDropDownButton = new ToolStripTreeDropDownButton();
            _FieldContextMenuStrip = new ContextMenuStrip(components);
            _SelectFromListFieldToolStripMenuItem = new ToolStripMenuItem();
            _SelectFieldFromListButton = new Button();
            _ToolTip = new ToolTip(components);
            _ValueEditorPanel = new Panel();
            _ConditionUnionOrRadioButton = new RadioButton();
            _ConditionUnionAndRadioButton = new RadioButton();
            _ConditionUnionLabel = new Label();
            _CheckBoxSubobjectsSearch = new CheckBox();
            _SearchButton = new Button();
            _CheckBox_ShowHiddenAttributes = new CheckBox();
            _FieldPanel = new Panel();
            _FieldToolStrip.SuspendLayout();
            _FieldContextMenuStrip.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // _ExpressionsListBox
            // 
            resources.ApplyResources(_ExpressionsListBox, "_ExpressionsListBox");
            _ExpressionsListBox.Name = "_ExpressionsListBox";
            _ExpressionsListBox.SelectedIndexChanged += _ExpressionsListBox_SelectedIndexChanged;
            _ExpressionsListBox.DoubleClick += _ExpressionsListBox_DoubleClick;
            // 
            // _RemoveConditionButton
            // 
            resources.ApplyResources(_RemoveConditionButton, "_RemoveConditionButton");
            _RemoveConditionButton.Image = Properties.Resources.ArrowDown_16x16;
            _RemoveConditionButton.Name = "_RemoveConditionButton";
            _RemoveConditionButton.UseVisualStyleBackColor = true;
            _RemoveConditionButton.Click += _RemoveConditionButton_Click;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.BorderStyle = BorderStyle.Fixed3D;
            label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // _ConditionComboBox
            // 
            resources.ApplyResources(_ConditionComboBox, "_ConditionComboBox");
            _ConditionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _ConditionComboBox.FormattingEnabled = true;
            _ConditionComboBox.Name = "_ConditionComboBox";
            _ConditionComboBox.SelectedIndexChanged += _ConditionComboBox_SelectedIndexChanged;
            // 
            // _FieldNameTextBox
            // 
            resources.ApplyResources(_FieldNameTextBox, "_FieldNameTextBox");
            _FieldNameTextBox.Name = "_FieldNameTextBox";
            // 
            // _AddConditionButton
            // 
            resources.ApplyResources(_AddConditionButton, "_AddConditionButton");
            _AddConditionButton.AutoEllipsis = true;
            _AddConditionButton.Image = Properties.Resources.ArrowUp_16x16;
            _AddConditionButton.Name = "_AddConditionButton";
            _AddConditionButton.UseVisualStyleBackColor = true;
            _AddConditionButton.Click += _AddConditionButton_Click;
            // 
            // _ResetConditionsButton
            // 
            resources.ApplyResources(_ResetConditionsButton, "_ResetConditionsButton");
            _ResetConditionsButton.Name = "_ResetConditionsButton";
            _ResetConditionsButton.UseVisualStyleBackColor = true;
            _ResetConditionsButton.Click += _ResetConditionsButton_Click;
            // 
            // _FieldToolStrip
            // 
            resources.ApplyResources(_FieldToolStrip, "_FieldToolStrip");
            _FieldToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            _FieldToolStrip.Items.AddRange(new ToolStripItem[] { _FiledToolStripDropDownButton });
            _FieldToolStrip.Name = "_FieldToolStrip";
            _FieldToolStrip.RenderMode = ToolStripRenderMode.System;
            // 
            // _FiledToolStripDropDownButton
            // 
            _FiledToolStripDropDownButton.AutoToolTip = false;
            _FiledToolStripDropDownButton.BackColor = System.Drawing.SystemColors.Control;
            _FiledToolStripDropDownButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            _FiledToolStripDropDownButton.DropDown = _FieldContextMenuStrip;
            resources.ApplyResources(_FiledToolStripDropDownButton, "_FiledToolStripDropDownButton");
            _FiledToolStripDropDownButton.Name = "_FiledToolStripDropDownButton";
            // 
            // _FieldContextMenuStrip
            // 
            _FieldContextMenuStrip.Items.AddRange(new ToolStripItem[] { _SelectFromListFieldToolStripMenuItem });
            _FieldContextMenuStrip.Name = "_FieldContextMenuStrip";
            _FieldContextMenuStrip.OwnerItem = _FiledToolStripDropDownButton;
            resources.ApplyResources(_FieldContextMenuStrip, "_FieldContextMenuStrip");
            // 
            // _SelectFromListFieldToolStripMenuItem
            // 
            _SelectFromListFieldToolStripMenuItem.Name = "_SelectFromListFieldToolStripMenuItem";
            resources.ApplyResources(_SelectFromListFieldToolStripMenuItem, "_SelectFromListFieldToolStripMenuItem");
            _SelectFromListFieldToolStripMenuItem.Click += _SelectFieldFromList_Click;
            // 
            // _SelectFieldFromListButton
            // 
            resources.ApplyResources(_SelectFieldFromListButton, "_SelectFieldFromListButton");
            _SelectFieldFromListButton.Name = "_SelectFieldFromListButton";
            _ToolTip.SetToolTip(_SelectFieldFromListButton, resources.GetString("_SelectFieldFromListButton.ToolTip"));
            _SelectFieldFromListButton.UseVisualStyleBackColor = true;
            _SelectFieldFromListButton.Click += _SelectFieldFromList_Click;
            // 
            // _ValueEditorPanel
            // 
            resources.ApplyResources(_ValueEditorPanel, "_ValueEditorPanel");
            _ValueEditorPanel.Name = "_ValueEditorPanel";
            // 
            // _ConditionUnionOrRadioButton
            // 
            resources.ApplyResources(_ConditionUnionOrRadioButton, "_ConditionUnionOrRadioButton");
            _ConditionUnionOrRadioButton.Name = "_ConditionUnionOrRadioButton";
            _ConditionUnionOrRadioButton.TabStop = true;
            _ConditionUnionOrRadioButton.UseVisualStyleBackColor = true;
            _ConditionUnionOrRadioButton.CheckedChanged += _ConditionUnionOrRadioButton_CheckedChanged;
            // 
            // _ConditionUnionAndRadioButton
            // 
            resources.ApplyResources(_ConditionUnionAndRadioButton, "_ConditionUnionAndRadioButton");
            _ConditionUnionAndRadioButton.Name = "_ConditionUnionAndRadioButton";
            _ConditionUnionAndRadioButton.TabStop = true;
            _ConditionUnionAndRadioButton.UseVisualStyleBackColor = true;
            _ConditionUnionAndRadioButton.CheckedChanged += _ConditionUnionAndRadioButton_CheckedChanged;
            // 
            // _ConditionUnionLabel
            // 
            _ConditionUnionLabel.AutoEllipsis = true;
            resources.ApplyResources(_ConditionUnionLabel, "_ConditionUnionLabel");
            _ConditionUnionLabel.Name = "_ConditionUnionLabel";
            // 
            // _CheckBoxSubobjectsSearch
            // 
            resources.ApplyResources(_CheckBoxSubobjectsSearch, "_CheckBoxSubobjectsSearch");
            _CheckBoxSubobjectsSearch.Name = "_CheckBoxSubobjectsSearch";
            _CheckBoxSubobjectsSearch.UseVisualStyleBackColor = true;
            // 
            // _SearchButton
            // 
            resources.ApplyResources(_SearchButton, "_SearchButton");
            _SearchButton.Name = "_SearchButton";
            _SearchButton.UseVisualStyleBackColor = true;
            _SearchButton.Click += _SearchButton_Click;
            // 
            // _CheckBox_ShowHiddenAttributes
            // 
            resources.ApplyResources(_CheckBox_ShowHiddenAttributes, "_CheckBox_ShowHiddenAttributes");
            _CheckBox_ShowHiddenAttributes.Name = "_CheckBox_ShowHiddenAttributes";
            _CheckBox_ShowHiddenAttributes.UseVisualStyleBackColor = true;
            _CheckBox_ShowHiddenAttributes.CheckedChanged += _CheckBox_ShowHiddenAttributes_CheckedChanged;
            // 
            // _FieldPanel
            // 
            resources.ApplyResources(_FieldPanel, "_FieldPanel");
            _FieldPanel.Name = "_FieldPanel";
            _FieldPanel.TabStop = true;
            // 
            // SearchBuilderControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_CheckBox_ShowHiddenAttributes);
            Controls.Add(_FieldNameTextBox);
            Controls.Add(_SearchButton);
            Controls.Add(_ValueEditorPanel);
            Controls.Add(_SelectFieldFromListButton);
            Controls.Add(_CheckBoxSubobjectsSearch);
            Controls.Add(_AddConditionButton);
            Controls.Add(_ExpressionsListBox);
            Controls.Add(_ResetConditionsButton);
            Controls.Add(_ConditionComboBox);
            Controls.Add(label5);
            Controls.Add(label1);
            Controls.Add(_RemoveConditionButton);
            Controls.Add(label4);
            Controls.Add(_ConditionUnionOrRadioButton);
            Controls.Add(_ConditionUnionAndRadioButton);
            Controls.Add(_ConditionUnionLabel);
            Controls.Add(label2);
            Controls.Add(label3);
            Controls.Add(_FieldPanel);
            Controls.Add(_FieldToolStrip);
            MinimumSize = new System.Drawing.Size(530, 0);
            Name = "SearchBuilderControl";
            Load += SearchBuilderControl_Load;
            _FieldToolStrip.ResumeLayout(false);
            _FieldToolStrip.PerformLayout();
            _FieldContextMenuStrip.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

    }
}
