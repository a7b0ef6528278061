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
            // A null attribute gives a null cell, and callers must handle that.
            if (attribute == null)
                return null;
            // Date, time and choice formats get a link label, the rest get a plain one; both show
            // the name followed by a colon, such as "Author:".
            switch (attribute.Format)
            {
                case AttributeFormat.DataTimeGeneral:
                case AttributeFormat.SingleChoice:
                case AttributeFormat.DateTimeTime:
                case AttributeFormat.DateTimeShortWithTime:
                case AttributeFormat.DateTimeGeneralWithoutMemos:
                case AttributeFormat.DateTimeTimeWithoutMemos:
                case AttributeFormat.DateTimeShortWithTimeWithoutMemos:
                case AttributeFormat.MultiChoice:
                case AttributeFormat.MultiChoiceTypedLink:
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
            // Returns null for a null attribute and for any format not listed here, which leaves
            // that attribute without an editor.
            if (attribute == null)
                return null;

            IControlsGridCellEdit result;

            switch (attribute.Format)
            {
                case AttributeFormat.TextString:
                    result = new ControlsGridCellTextBox();
                    break;

                case AttributeFormat.TextStringMultiline:
                case AttributeFormat.TextStringMultilineRTF:
                    result = new ControlsGridCellTextBoxMultiLine();
                    break;

                case AttributeFormat.Boolean:
                    result = new ControlsGridCellCheckBox();
                    break;

                case AttributeFormat.NumericDecimalMonetary:
                    result = new ControlsGridCellCurrency();
                    break;

                // Float attributes get float limits, so a value that would overflow a float is
                // caught at input rather than on save.
                case AttributeFormat.NumericDecimal:
                    // для отловки исключения 
                    if (attribute.Tag.Type == DS.ptR4.ConstVal)
                        result = new ControlsGridCellDecimal(typeof(float), float.MaxValue, float.MinValue);
                    else
                        result = new ControlsGridCellDecimal();
                    break;

                // Each integer format is limited to its own CLR range; for example NumericWord
                // allows only -32768 to 32767.
                case AttributeFormat.NumericWord:
                    result = new ControlsGridCellDecimal(typeof(Int16), Int16.MaxValue, Int16.MinValue);
                    break;

                case AttributeFormat.NumericInteger:
                    result = new ControlsGridCellDecimal(typeof(Int32), Int32.MaxValue, Int32.MinValue);
                    break;

                case AttributeFormat.NumericLong:
                    result = new ControlsGridCellDecimal(typeof(Int64), Int64.MaxValue, Int64.MinValue);
                    break;

                case AttributeFormat.DateTimeTime:
                case AttributeFormat.DateTimeTimeWithoutMemos:
                    // With no settings manager the pattern is null and the picker uses its own
                    // default format.
                    string timePattern = settingsManager != null ? settingsManager.Settings.TimeFormatPattern : null;
                    result = new ControlsGridCellDateTimePicker(ControlsGridCellDateTimePickerFormat.Time, timePattern);
                    break;

                case AttributeFormat.DateTimeShortWithTime:
                case AttributeFormat.DateTimeShortWithTimeWithoutMemos:
                    string dateTimePattern = settingsManager != null ? settingsManager.Settings.DateTimeFormatPattern : null;
                    result = new ControlsGridCellDateTimePicker(ControlsGridCellDateTimePickerFormat.DateAndTime, dateTimePattern);
                    break;

                // The general date format never reads a user pattern, even when a settings manager
                // is given.
                case AttributeFormat.DataTimeGeneral:
                case AttributeFormat.DateTimeGeneralWithoutMemos:
                    result = new ControlsGridCellDateTimePicker(ControlsGridCellDateTimePickerFormat.Date);
                    break;

                case AttributeFormat.SingleChoice:
                    result = new ControlsGridCellObjectPropertyValueEdit(attribute);
                    break;

                case AttributeFormat.MultiChoice:
                case AttributeFormat.MultiChoiceTypedLink:
                    result = new ControlsGridCellObjectPropertyMultiValueEdit(attribute);
                    break;

                case AttributeFormat.Position:
                    result = new ControlsGridCellObjectPropertySubDocument(attribute);
                    break;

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
