using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.Reporting;
using Dravodor.JalmeZo.Reporting.Templates;
using Word = Microsoft.Office.Interop.Word;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    /// <summary>
    /// Класс для управления полями шаблона
    /// </summary>
    public class WordTemplateManager
    {
        /// <summary>
        /// Must be set before any insert method is called, because Selection goes through it.
        /// </summary>
        private IWinWordSession _WordSession;
        private TemplateFieldSettings _TemplateFieldSettings = new TemplateFieldSettings();
        /// <summary>
        /// Не ограничивать длину текстового значения.
        /// </summary>
        public bool DontTruncateLongStrings { get; set; }

        public WordTemplateManager()
        {
        }
        public WordTemplateManager(IWinWordSession wordSession)
        {
            _WordSession = wordSession;
        }
        /// <summary>
        /// Получить настройки документа
        /// </summary>
        public TemplateFieldSettings TemplateFieldSettings
        {
            get { return _TemplateFieldSettings; }
        }
        /// <summary>
        /// Получить и задать экземпляр сессии Word
        /// </summary>
        public IWinWordSession WordSession { get { return _WordSession; } set { _WordSession = value; } }

        /// <summary>
        /// Получить и задать текущий активный документ
        /// </summary>
        public Word.Document CurrentDocument { get; set; }
        /// <summary>
        /// Очистить настройки документа
        /// </summary>
        public void Clear()
        {
            if (_TemplateFieldSettings != null)
                _TemplateFieldSettings.Clear();
            else _TemplateFieldSettings = new TemplateFieldSettings();
        }
        #region Сохранение-загрузка XML
        /// <summary>
        /// Загрузить настройки документа из указанного файла
        /// </summary>
        public void Load(string XMLFileName)
        {
            // Replaces the settings object, so references taken earlier from TemplateFieldSettings
            // keep the old data.
            _TemplateFieldSettings = TemplateFieldSettings.DeserializeFromFile(XMLFileName);
        }
        /// <summary>
        /// Сохранить настройки документа в файл с указанным именем
        /// </summary>
        public void Save(string XMLFileName)
        {
            // Fields missing from the document are pruned only when settings already exist.
            if (_TemplateFieldSettings == null)
                _TemplateFieldSettings = new TemplateFieldSettings();
            else RemoveExtraFields();
            _TemplateFieldSettings.SerializeToFile(XMLFileName);
        }
        #endregion //Сохранение-загрузка XML
        #region Добавление полей
        /// <summary>
        /// Добавление нового поля.
        /// </summary>
        /// <param name="numbersInWords">
        /// Преобразовать числовое значение в пропись.
        /// Если число целочисленное, то указывается точность в "копейках".
        /// </param>
        /// <param name="addOfParent">
        /// Только для ITEM_OBJECT и NEW_ITEM_OBJECT.
        /// Извлекает значение атрибута у родительского объекта.
        /// Иначе значение атрибута извлекается у самого объекта.
        /// </param>
        /// <param name="parentCategoryName">
        /// Только для ITEM_OBJECT и NEW_ITEM_OBJECT.
        /// Полный путь к категории объекта-родителя, если указан AddOfParent.
        /// </param>
        public void AddNewField(string[] attributeUniqueNames, string[] categoryUniqueNames,
            bool numbersInWords, string customFormat, bool addOfParent, string parentCategoryName, bool insertCurrencySymbol)
        {
            if (Selection == null)
                return;

            // Определим список уже созданных полей шаблона и удалим не связанные с действительными
            RemoveExtraFields();

            WordDocumentHelper documentHelper = new WordDocumentHelper(CurrentDocument);

            // Получаем имя нового поля
            string fieldName = documentHelper.GetNextFreeFieldName();

            var range = Selection.Range;
            // Fields in the primary header or footer are refused with a warning, and nothing is
            // added to the settings.
            if (range.StoryType == Microsoft.Office.Interop.Word.WdStoryType.wdPrimaryFooterStory)
            {
                MessageBox.Show(Resources.CannotInsertFieldIntoFooterText, Resources.InsertField_Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.ServiceNotification);
                return;
            }
            if (range.StoryType == Microsoft.Office.Interop.Word.WdStoryType.wdPrimaryHeaderStory)
            {
                MessageBox.Show(Resources.CannotInsertFieldIntoHeaderText, Resources.InsertField_Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.ServiceNotification);
                return;
            }

            // The form field gets the generated name, which is the key that links the settings
            // entry to the document.
            Selection.FormFields.Add(Selection.Range, Word.WdFieldType.wdFieldFormTextInput).Name = fieldName;

            _TemplateFieldSettings.AddField(attributeUniqueNames, categoryUniqueNames, fieldName, numbersInWords, customFormat,
                addOfParent, parentCategoryName, insertCurrencySymbol);
        }
        public void AddNewList(string listTitle, string[] attributeUniqueNames, string[] categoryUniqueNames, ListFieldSettings[] fields, bool needInsertTableName, bool hideFieldNames)
        {
            if (Selection == null)
                return;

            // Определим список уже созданных полей шаблона и удалим не связанные с действительными
            RemoveExtraFields();

            if (needInsertTableName)
                Selection.TypeText(listTitle + Environment.NewLine);

            WordDocumentHelper documentHelper = new WordDocumentHelper(CurrentDocument);

            // Получаем имя нового поля
            string fieldName = documentHelper.GetNextFreeFieldName();

            Selection.FormFields.Add(Selection.Range, Word.WdFieldType.wdFieldFormTextInput).Name = fieldName;

            _TemplateFieldSettings.AddListField(attributeUniqueNames, categoryUniqueNames, new string[]{fieldName}, fields, hideFieldNames);
        }

        public bool AddNewTable(string tableTitle, string[] attributeUniqueNames, string[] categoryUnqiqueNames, TableFieldSettings[] fields, bool removeEmptyTable, bool needInsertTableName)
        {
            if (Selection == null)
                return false;

            if (needInsertTableName)
                Selection.TypeText(tableTitle);


            WordDocumentHelper documentHelper = new WordDocumentHelper(CurrentDocument);

            // Получаем имя новой таблицы
            string tableName = documentHelper.GetNextFreeTableName();

            int columnCount = fields.Length;
            // Rows 1 to 3 hold headers, unique names and the table name; WordTableHelper reads
            // them at those row numbers.
            int rowCount = 3; // в шаблоне разрешено только 3 строки

            // Screen updating is turned back on in the finally block below, even if an insert step throws.
            _WordSession.WordApp.ScreenUpdating = false;
            try
            {

            Word.Table table = documentHelper.AddTable(rowCount, columnCount, Selection);
            // Проведем рамки для сохранения вида таблицы при обновлении
            table.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;
            table.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;

            WordTableHelper tableHelper = new WordTableHelper(table);

            // Задаем имя таблицы
            Word.Cell tableNameCell = tableHelper.GetTableNameCell();
            if (tableNameCell != null)
                tableNameCell.Range.Text = tableName + "$";


            for (int i = 0; i < columnCount; ++i)
            {
                tableNameCell = tableHelper.GetColumnHeaderCell(i + 1);

                // Задаем заголовок колонки
                tableNameCell.Range.Text = fields[i].DisplayName;

                Word.ParagraphFormat headerParagraphFormat = tableNameCell.Range.ParagraphFormat;
                headerParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;
                tableNameCell.Range.ParagraphFormat = headerParagraphFormat;

                // Зададим внутреее представление COMAttribute;COMCategory
                tableNameCell = tableHelper.GetColumnUniqueNameCell(i + 1);

                // Задаем уникальное имя колонки
                tableNameCell.Range.Text = TemplateFieldSettings._ConvertArrayToPath(fields[i].AttributeUniqueNames) + "$";
            }

            // Selects the last cell and then moves right with Extend = 2, so the caret leaves the
            // table and the space after it stops the next insert from going into the table.
            tableNameCell = table.Cell(table.Rows.Count, columnCount);
            tableNameCell.Range.Select();
            object missing = System.Reflection.Missing.Value;
            object extend = 2;
            Selection.MoveRight(ref missing, ref extend, ref missing);
            Selection.TypeText(" ");

            }
            finally
            {
                _WordSession.WordApp.ScreenUpdating = true;
            }
            _TemplateFieldSettings.AddTabularField(tableName, attributeUniqueNames, categoryUnqiqueNames, fields, removeEmptyTable);
            return true;
        }
        #endregion //Добавление полей
        #region Удаление полей
        /// <summary>
        /// Удалить из настроек документа поля, отсутствующие в документе.
        /// </summary>
        public void RemoveExtraFields()
        {
            // Single fields are pruned first, then tables, then lists.
            RemoveExtraSingleFields();
            RemoveExtraTabularFields();
            RemoveExtraListFields();
        }

        /// <summary>
        /// Удалить перечисления, возможно в настройках документа присутствующие поля, удаленные из документа
        /// </summary>
        public void RemoveExtraSingleFields()
        {
            if (CurrentDocument == null)
                return;

            WordDocumentHelper documentHelper = new WordDocumentHelper(CurrentDocument);

            FieldInfo[] fieldInfos = _TemplateFieldSettings.Fields;
            List<string[]> attributeNames = new List<string[]>();
            List<bool> isNumbersInWords = new List<bool>();
            
            // A field with no names left in the document is collected and removed after the loop,
            // so the array is not changed while it is being walked.
            for (Int32 i = 0; i < fieldInfos.Length; ++i)
            {
                bool optimalField = true;

                for (int j = 0; j < fieldInfos[i].TemplateFieldNames.Length; ++j)
                {
                    string fieldName = fieldInfos[i].TemplateFieldNames[j];

                    if (documentHelper.GetFieldByName(fieldName) == null)
                        fieldInfos[i].RemoveTemplateField(fieldName);
                    else optimalField = false;
                }
                if (optimalField)
                {
                    isNumbersInWords.Add(fieldInfos[i].NumbersInWords);
                    attributeNames.Add(fieldInfos[i].AttributeUniqueNames);
                }
            }
            
            _TemplateFieldSettings.Fields = fieldInfos;
            
            for (int i = 0; i < attributeNames.Count; ++i)
            {
                _TemplateFieldSettings.RemoveField(attributeNames[i], isNumbersInWords[i]);
            }
        }
        
        /// <summary>
        /// Удалить списки, присутствующие в настройках документа, не связанные с полями документа
        /// </summary>
        public void RemoveExtraListFields()
        {
            if (CurrentDocument == null)
                return;

            WordDocumentHelper documentHelper = new WordDocumentHelper(CurrentDocument);
            
            // Only the first template field name is checked; RemoveListField inside foreach
            // depends on Lists handing back a separate collection.
            foreach(ListFieldInfo listInfo in _TemplateFieldSettings.Lists)
            {
                string listFieldName = listInfo.TemplateFieldNames[0];

                if (documentHelper.GetFieldByName(listFieldName) == null)
                    _TemplateFieldSettings.RemoveListField(listFieldName);
            }

        }
        /// <summary>
        /// Удалить табличные поля, присутствующие в настройках документа, не связанные с полями документа
        /// </summary>
        public void RemoveExtraTabularFields()
        {
            if (CurrentDocument == null)
                return;

            WordDocumentHelper documentHelper = new WordDocumentHelper(CurrentDocument);
            
            TabularFieldInfo[] tabularFieldInfos = _TemplateFieldSettings.Tables;

            for (int i = 0; i < tabularFieldInfos.Length; ++i)
            {
                // fillMode false rebuilds the table cache on each lookup, so each check sees the
                // document as it is now.
                if (documentHelper.GetTableByName(tabularFieldInfos[i].TableName, false) == null)
                {
                    _TemplateFieldSettings.RemoveTabularField(tabularFieldInfos[i].TableName);
                }
            }
        }
        #endregion //Удаление полей
        #region Закрытые свойства

        /// <summary>
        /// Получить текущее выделение
        /// </summary>
        private Word.Selection Selection
        {
            get
            {
                // Reading WordApp triggers the liveness call, which throws if Word has died.
                if (_WordSession.WordApp == null)
                    return null;

                return _WordSession.WordApp.Selection;
            }
        }
        #endregion


    }
}
