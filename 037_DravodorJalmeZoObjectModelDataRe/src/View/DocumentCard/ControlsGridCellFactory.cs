/*
 * Builds the label cell and the editor cell for one document attribute in the controls grid, and
 * picks the cell class from the attribute's format. DefaultDocumentCardDataSite forwards its
 * cell-creation calls here. DocumentCardInplaceForm later checks the type of each created cell to
 * wire up editors and to run validation. Both methods return null for a null attribute. The editor
 * method also returns null for any format it has no cell for, so callers must cope with a missing
 * editor.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    using System;
    using System.Windows.Forms;

    using Data;
    using ApplicationServer;
    using ApplicationServer.UserSettings;
    using JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
    using FUIS.ControlsGrid;
    using FUIS;
    using FUIS.ControlsGrid.Interface;
    using ObjectProperties;
    using ObjectPropertyValueEditControl;
    using Cells;

    /// <summary>
    /// понадобится в редакторе групповых действий над документами, позволит избежать дублирования кода
    /// </summary>
    public static class ControlsGridCellFactory
    {
        #region Методы фабрики

        /// <summary>
        /// фабрика для создания ячеек данного атрибута. Метод является пошаблонным реализацией паттерна фабрика,
        /// тип создаваемой ячейки зависит от атрибута и неограничено.
        /// </summary>
        /// <param name="attribute">
        /// информация об атрибуте документа, для которого нужно создать ячейку
        /// </param>
        /// <returns>
        /// созданная ячейка
        /// </returns>
        public static IControlsGridCellLabel CreateControlsGridCellLabel(IAttributeDescriptionHolder attribute)
        {
            if (attribute == null)
                return null;
            switch (attribute.Format)
            {
                // Date, time, reference and multi-dictionary formats get a link-style label. Every
                // other format, including any unknown one, falls to default and gets a plain
                // label.
                case AttributeFormat.Date:
                case AttributeFormat.ObjectReference:
                case AttributeFormat.Time:
                case AttributeFormat.DateTime:
                case AttributeFormat.DateUTC:
                case AttributeFormat.TimeUTC:
                case AttributeFormat.DateTimeUTC:
                case AttributeFormat.ObjectReferences:
                case AttributeFormat.MultiDitionary:
                    // The label text is the attribute's display name followed by a colon, for
                    // example "Amount:".
                    return new ControlsGridCellLinkLabel(attribute.DisplayName + ":");
                default:
                    return new ControlsGridCellLabel(attribute.DisplayName + ":");
            }
        }

        /// <summary>
        /// фабрика для создания ячеек данного атрибута. Метод является пошаблонным реализацией паттерна фабрика,
        /// тип создаваемой ячейки зависит от атрибута и неограничено.
        /// </summary>
        /// <param name="attribute">
        /// информация об атрибуте документа, для которого нужно создать ячейку
        /// </param>
        /// <returns>
        /// созданная ячейка
        /// </returns>
        public static IControlsGridCellEdit CreateControlsGridCellEdit(IAttributeDescriptionHolder attribute, IUserSettingsManager settingsManager)
        {
            if (attribute == null)
                return null;

            IControlsGridCellEdit result;

            // Each supported format maps to exactly one cell class. A format not listed here falls
            // to default and yields null, which also leaves AccessibleName unset.
            switch (attribute.Format)
            {
                case AttributeFormat.String:
                    result = new ControlsGridCellTextBox();
                    break;

                case AttributeFormat.StringMultiLine:
                case AttributeFormat.Text:
                    result = new ControlsGridCellTextBoxMultiLine();
                    break;

                case AttributeFormat.Boolean:
                    result = new ControlsGridCellCheckBox();
                    break;

                case AttributeFormat.Currency:
                    result = new ControlsGridCellCurrency();
                    break;

                // A double attribute whose tag type equals the single-precision constant gets a
                // cell typed as float, with the float maximum and minimum. Any other double uses
                // the cell's parameterless constructor.
                case AttributeFormat.Double:
                    // для отловки исключения 
                    if (attribute.Tag.Type == DS.ptR4.ConstVal)
                        result = new ControlsGridCellDecimal(typeof(float), float.MaxValue, float.MinValue);
                    else
                        result = new ControlsGridCellDecimal();
                    break;

                // Each integer format is limited to its own CLR range; for example Int16
                // allows only -32768 to 32767.
                case AttributeFormat.Int16:
                    result = new ControlsGridCellDecimal(typeof(Int16), Int16.MaxValue, Int16.MinValue);
                    break;

                case AttributeFormat.Int32:
                    result = new ControlsGridCellDecimal(typeof(Int32), Int32.MaxValue, Int32.MinValue);
                    break;

                case AttributeFormat.Int64:
                    result = new ControlsGridCellDecimal(typeof(Int64), Int64.MaxValue, Int64.MinValue);
                    break;

                case AttributeFormat.Time:
                case AttributeFormat.TimeUTC:
                    // Time and date-time pickers use the user's format pattern when a settings
                    // manager is given and null when it is not. Plain dates always use the
                    // picker's own default format.
                    string timePattern = settingsManager != null ? settingsManager.Settings.TimeFormatPattern : null;
                    result = new ControlsGridCellDateTimePicker(ControlsGridCellDateTimePickerFormat.Time, timePattern);
                    break;

                case AttributeFormat.DateTime:
                case AttributeFormat.DateTimeUTC:
                    string dateTimePattern = settingsManager != null ? settingsManager.Settings.DateTimeFormatPattern : null;
                    result = new ControlsGridCellDateTimePicker(ControlsGridCellDateTimePickerFormat.DateAndTime, dateTimePattern);
                    break;

                // UTC and local variants of each date or time format share the same picker mode.
                case AttributeFormat.Date:
                case AttributeFormat.DateUTC:
                    result = new ControlsGridCellDateTimePicker(ControlsGridCellDateTimePickerFormat.Date);
                    break;

                // Reference, multi-reference and child-document cells are given the attribute
                // itself rather than a type and range.
                case AttributeFormat.ObjectReference:
                    result = new ControlsGridCellObjectPropertyValueEdit(attribute);
                    break;

                case AttributeFormat.ObjectReferences:
                case AttributeFormat.MultiDitionary:
                    result = new ControlsGridCellObjectPropertyMultiValueEdit(attribute);
                    break;

                case AttributeFormat.ChildDocument:
                    result = new ControlsGridCellObjectPropertySubDocument(attribute);
                    break;

                // Null here leaves the row without an editor.
                default:
                    result = null;
                    break;
            }
            // поставим доступное имя у ячейки
            if (result != null && !string.IsNullOrWhiteSpace(attribute.DisplayName))
                result.AccessibleName = attribute.DisplayName;

            return result;
        }

        #endregion Методы фабрики
    }
}
