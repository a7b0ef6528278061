namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    using System;
    using System.Windows.Forms;

    using DocCardField = View.DocumentCard.IDocumentCardField;
    using FUIS.ControlsGrid;
    using Data;
    using ApplicationServer;
    using ApplicationServer.UserSettings;
    using FUIS.ControlsGrid.Interface;
    using System.Text;
    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
    

    /// <summary>
    /// Default data source for card cells: it reads values for display, allows every row and value
    /// change, and builds cells through ControlsGridCellFactory.
    /// </summary>
    class DefaultDocumentCardDataSite : IDocumentCardDataSite
    {
        #region Поля

        /// <summary>
        /// This tag is not read from the object; it stands for the object's own id, which is
        /// returned as text.
        /// </summary>
        private DS.TPropertyTag TagOID = Converters.PropertyTag.FromString("0xF00D0F00");
        #endregion Поля
        #region функции обработки свойств карточки ее обработка (проверки и т.д.)

        /// <summary>
        /// обработчик события запроса значения ячейки.
        /// если объекта или свойства нет, возвращается null, 
        /// иначе возвращается значение свойства
        /// </summary>
        public object QueryCellValue(IObjectHolder dataObject, DocCardField documentCardField, DataGridViewCellValueEventArgs e)
        {
            // A missing object or field gives an empty cell, not an error.
            if (dataObject == null || documentCardField == null)
                return null;

            // A missing property also gives null, except for the id tag, so the checks below can
            // assume it exists.
            if (!dataObject[documentCardField.Attribute.Tag].Exists &&
                !Converters.PropertyTag.Equals(documentCardField.Attribute.Tag, TagOID))
                return null;

            // For an OID property that is not the id tag, the stored OID is returned as it is, not
            // as text.
            if (documentCardField.Attribute.Tag.Type == DS.ptOID.ConstVal)
            {
                if (Converters.PropertyTag.Equals(
                    documentCardField.Attribute.Tag,
                    TagOID))
                {
                    return Converters.OID.ToString(dataObject.Id);
                }

                if (dataObject[documentCardField.Attribute.Tag].Exists)
                    return dataObject[documentCardField.Attribute.Tag].OID;
            }

            // String properties are returned in their normalised multiline form, not the raw
            // value.
            if (documentCardField.Attribute.Tag.Type == DS.ptString8.ConstVal)
            {
                return dataObject[documentCardField.Attribute.Tag].NormalizedMultiLineStringValue;
            }

            // Binary RTF text is decoded as UTF-8 for display. Other binary formats fall through
            // to the raw Value.
            if (documentCardField.Attribute.Tag.Type == DS.ptBinary.ConstVal &&
                documentCardField.Attribute.Format ==
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.Text)
            {
                return Encoding.UTF8.GetString(dataObject[documentCardField.Attribute.Tag].BinaryValue);
            }

            return dataObject[documentCardField.Attribute.Tag].Value;
        }

        /// <summary>
        /// обработчик события вставления новой строки
        /// </summary>
        /// <param name="cancel">
        /// если вызов по каким-то причинам отменен, то строка не добавляется
        /// </param>
        public void BeforeRowAdd(IObjectHolder dataObject, DocCardField rowField, out bool cancel)
        {
            // No check is made here, so every row add is allowed.
            cancel = false;
        }

        /// <summary>
        /// обработчик события добавления строки, в результате которого создается новая строка
        /// </summary>
        public void AfterRowAdd(IObjectHolder dataObject, DocCardField rowField, ControlsGridRow row, int rowIndex)
        {
        }

        /// <summary>
        /// обработчик события записи данных в ячейку грида (перезаписи данных в ячейке и т.д.)
        /// </summary>
        public void AfterValueChanged(IObjectHolder dataObject, DocCardField documentCardField)
        {
        }

        /// <summary>
        /// обработчик события записи данных в ячейку карточки (перезаписи данных в ячейке и т.д.)
        /// этот метод выполняется прежде чем данные попадут в ячейку. 
        /// </summary>
        public void BeforeValueChanged(IObjectHolder dataObject, DocCardField documentCardField, out bool cancel)
        {
            // Every value change is allowed.
            cancel = false;
        }

        #endregion функции обработки свойств карточки ее обработка (проверки и т.д.)
        #region обработчики создания ячеек

        public IControlsGridCellLabel CreateControlsGridCellLabel(DocCardField documentCardField)
        {
            // Both cell methods read documentCardField.Attribute with no null check, so a null
            // field throws here, unlike in QueryCellValue.
            return ControlsGridCellFactory.CreateControlsGridCellLabel(documentCardField.Attribute);
        }

        public IControlsGridCellEdit CreateControlsGridCellEdit(
            DocCardField documentCardField,
            IUserSettingsManager settingsManager)
        {
            return ControlsGridCellFactory.CreateControlsGridCellEdit(documentCardField.Attribute, settingsManager);
        }

        #endregion обработчики создания ячеек
    }
}
