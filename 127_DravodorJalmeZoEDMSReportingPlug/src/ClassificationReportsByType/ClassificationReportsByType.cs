/*
 * Builds a classification report for a stored report object and shows it in an embedded browser.
 * The user sets a period and a report name. The generate action reads the object's document types
 * and dictionary field, and queries documents of those types created within the period that have
 * the field set. It groups the documents by dictionary record, passes the per-record counts to
 * ComplexDictionary and collects its sorted groups into a FieldSetting.Report. That report is
 * serialized to XML and transformed with the XSL file attached to the object. The save action
 * writes the resulting HTML to disk. Dirty state follows edits to the name box; saving a new
 * object attaches the embedded XSL template, and saving after a rename writes DisplayName.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ClassificationReportsByType
{
    #region New Using
    using System;
    using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
    using String = System.String;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Linq;
    using System.Text;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using System.Reflection;
    using System.Xml.Xsl;
    using System.Xml.XPath;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.FUIS;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ClassificationReportsByType.FieldSetting;
    using Dravodor.TemplateLibrary;
    using Dravodor.TemplateLibrary.IO;
    #endregion

    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public partial class ClassificationReportsByType : BasePropertiesControl
    {
        #region Consts
        /// <summary>
        /// ActionPerform matches this name to run generation, and UpdateActionsButtons finds the
        /// action by it to enable or disable it.
        /// </summary>
        public static string ActionGenerateReportName = "ClassificationReportsByType.ActionGenerateReport";
        /// <summary>
        /// The save action found by this name is disabled on activation and after a failed
        /// generation. It is enabled again after a generation that finishes its main block.
        /// </summary>
        public static string ActionSaveReportName = "ClassificationReportsByType.ActionSaveReport";
        /// <summary>
        /// _CretaeFileScriptObjectProps stores a timestamp under this tag on the attachment it
        /// creates.
        /// </summary>
        private static readonly DS.TPropertyTag _HiddenTag = PropertyTag.FromString("0x16660040");
        #endregion

        #region

        /// <summary>
        /// Copied from ObjectHolder in ActivateRoutine. Attaching the template and running the
        /// generation queries both use it, so activation has to happen first.
        /// </summary>
        private IJalmeZoSession _Session;
        /// <summary>
        /// Filled from the object's DocumentTypes attribute on each generation. The dictionary
        /// lookup and the document-type restrictions both read it.
        /// </summary>
        private DS.OID[] _DocumentTypes;
        /// <summary>
        /// Documents found by the current generation. _GetDocumentCountByDictionaryRecord counts
        /// within this set, so it must be filled before any counting.
        /// </summary>
        public DS.OID[] _DocumentOIDs;
        /// <summary>
        /// Kept in fields rather than locals so the finally block of the generation can delete the
        /// folder and files on every exit path.
        /// </summary>
        private String _FolderPath = String.Empty;
        private String _FileXMLPath = String.Empty;
        private String _FileXSLPath = String.Empty;
        /// <summary>
        /// Backing value for Dirty. ActivateRoutine sets it, SaveRoutine clears it, and
        /// _NameTextBox_TextChanged recomputes it.
        /// </summary>
        private bool _DirtyReport;
        /// <summary>
        /// The name as last stored. Comparing it with the text box decides dirtiness and whether
        /// SaveCompleted writes a new DisplayName.
        /// </summary>
        private String _InitialNameValue = String.Empty;
        /// <summary>
        /// Created on the first generation and kept in this field for later calls.
        /// </summary>
        private IRestrictionHelper _TagDictionaryFieldRestriction;
        /// <summary>
        /// Filled on the first call to _GetTableRestrictionDocumentTypes and returned as is on
        /// later calls.
        /// </summary>
        private List<PropertyRestrictionHelper> _RestrictionsDocumentTypes = new List<PropertyRestrictionHelper>();
        #endregion

        #region Constructors

        public ClassificationReportsByType()
        {
            // Must run first so splitContainer1 exists before its splitter distance is adjusted
            // below.
            InitializeComponent();
            JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);

            // The user's interface text size decides how much wider the left panel becomes.
            int elementsTextSize = JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration.Settings.Default.InterfaceElementsTextSize;

            // Sizes above 12 are capped, so a setting of 14 is treated as 12 and adds 40.
            if (elementsTextSize > 12)
            {
                elementsTextSize = 12;
            }

            // Sizes below 9 match no case and leave this at 0, so the splitter stays where the
            // designer put it.
            int addingFLength = 0;

            // Each point from 9 to 12 adds 10: size 9 adds 10, size 10 adds 20, size 11 adds 30
            // and size 12 adds 40.
            switch (elementsTextSize)
            {
                case 12:
                    addingFLength = 40;
                    break;

                case 11:
                    addingFLength = 30;
                    break;

                case 10:
                    addingFLength = 20;
                    break;

                case 9:
                    addingFLength = 10;
                    break;
            }

            // The designer marks Panel1 as the fixed panel. The extra distance goes to the left
            // panel that holds the period and name inputs.
            this.splitContainer1.SplitterDistance += addingFLength;
        }
        #endregion

        #region Events

        protected override void ActivateRoutine()
        {
            // The base activation runs first, so ObjectHolder is ready before its IsNew,
            // DisplayName and Session are read below.
            base.ActivateRoutine();

            //по умолчанию отчет создается за текущий месяц
            this._DateTimePickerStart.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0);
            // The end is today at 23:59:59, so documents created later today still fall inside. If
            // today is the 15th, the default period runs from the 1st at 00:00:00 to the 15th at
            // 23:59:59.
            this._DateTimePickerEnd.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 23, 59, 59);

            // Reset before the branch, because only a new object starts out dirty.
            this._DirtyReport = false;

            if (base.ObjectHolder.IsNew)
            {
                // A new object has an empty name box, so this shows the missing-name error icon
                // right away.
                this._ValidateNameReport();

                this._DirtyReport = true;
            }
            else
            {
                // _InitialNameValue is assigned before Text. The TextChanged event fired by the
                // next line then finds the two equal and clears the dirty flag.
                this._InitialNameValue = base.ObjectHolder.DisplayName;
                this._NameTextBox.Text = _InitialNameValue;
            }

            // Must be set before any generation or SaveCompleted, since both call through this
            // session.
            this._Session = this.ObjectHolder.Session;

            // Saving HTML needs a generated report, so the save action starts disabled on every
            // activation.
            IAction actionSaveReport = _FindActionByName(ClassificationReportsByType.ActionSaveReportName);

            if (actionSaveReport != null)
                actionSaveReport.Enabled = false;

            // Tells the host the dirty state computed above, including the case of a new object.
            this.RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Признак наличия несохраненных изменений
        /// </summary>
        public override bool Dirty
        {
            // The host reads this value after RaiseDirtyChanged.
            get
            {
                return this._DirtyReport;
            }
        }

        /// <summary>
        /// Передает объекту данные из GUI.
        /// </summary>
        protected override void SaveRoutine()
        {
            // Base save runs first, then the control counts itself clean.
            base.SaveRoutine();

            this._DirtyReport = false;
        }

        /// <summary>
        /// A rename is written as its own SetProperties call on the stored object. A new object
        /// also gets the embedded XSL template attached. Base completion runs last.
        /// </summary>
        public override void SaveCompleted()
        {
            //В случае переименования объекта
            if (!string.Equals(this._InitialNameValue, this._NameTextBox.Text))
            {
                // Writes only DisplayName. The compare above skips this call when the name is
                // unchanged.
                this.ObjectHolder.Session.ObjectDataManager.SetProperties(
                            this.ObjectHolder.Id,
                            new DS.ObjectProperty[] 
                    { 
                        ObjectPropertyBuilder.Create(this._NameTextBox.Text, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
                    });

                //Уставливаем новое внутреннее значение имени объекта
                this._InitialNameValue = this._NameTextBox.Text;
            }

            //В случае создания объекта - аттачим XSL-шаблон отчета
            if (base.IsNew)
            {
                // Generation later reads the object's first attached file as its XSL template.
                // This attachment is created only when a new object is saved.
                try
                {
                    // The name must match the manifest resource name exactly.
                    // GetManifestResourceStream returns null for an unknown name, and StreamReader
                    // then throws ArgumentNullException.
                    byte[] data = this._GetFileData("Dravodor.JalmeZo.EDMS.Reporting.Plugin.ClassificationReportsByType.XSLFile.xsl.xsl");
                    // Resource.FileName becomes the attachment's names; the extension is always
                    // ".xsl".
                    DS.ObjectProperty[] scriptObjectProps = _CretaeFileScriptObjectProps(this._Session, Resource.FileName, data);

                    // Creates the attachment as a child object of this report object under
                    // PR_MESSAGE_ATTACHMENTS.
                    this._Session.ObjectDataManager.CreateObject(this.ObjectHolder.Id, Message.PR_MESSAGE_ATTACHMENTS, scriptObjectProps);
                }
                catch (Exception)
                { }
            }

            // The base completion runs after the rename and the attachment have been written.
            base.SaveCompleted();
        }

        //Возвращает массив байт, содержащий встроенный XSL-шаблон отчета
        private byte[] _GetFileData(string xslFileName)
        {
            string fileContent;

            // StreamReader decodes the resource as text, honouring a byte order mark if one is
            // present.
            using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(xslFileName)))
            {
                fileContent = reader.ReadToEnd();
            }

            // Re-encodes the text as UTF-8 bytes without a byte order mark; these bytes become the
            // attachment body.
            return System.Text.Encoding.UTF8.GetBytes(fileContent);
        }
        /// <summary>
        /// Collects the properties of the new attachment: its category, its names and extension,
        /// the by-value attach method, the file body and a timestamp under _HiddenTag.
        /// </summary>
        private static DS.ObjectProperty[] _CretaeFileScriptObjectProps(IJalmeZoSession jalmeZoSession, String fileName, byte[] body)
        {
            List<DS.ObjectProperty> objProps = new List<DS.ObjectProperty>();

            // The category marks the created object as an attachment.
            objProps.Add(ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.CategoryOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
            objProps.AddRange(_CreateAttachmentNameProps(fileName, ".xsl"));
            // ByValue means the body is stored inside the object in PR_ATTACH_DATA_BIN, which
            // generation later reads back.
            objProps.Add(ObjectPropertyBuilder.Create((int)Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod.ByValue, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_METHOD));
            objProps.Add(ObjectPropertyBuilder.Create(body, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN));

            // Uses the server session's UTC time, not the local clock, then converts it to local
            // time.
            DateTime date = jalmeZoSession.UTCTime;
            date = date.ToLocalTime();
            // The stored value is that local time plus 20 seconds.
            objProps.Add(ObjectPropertyBuilder.Create(date.AddSeconds(20), _HiddenTag));

            return objProps.ToArray();
        }
        /// <summary>
        /// Puts the same file name into the display name, the long file name, the short file name
        /// and the long path name; the extension goes into its own property.
        /// </summary>
        private static DS.ObjectProperty[] _CreateAttachmentNameProps(String fileName, String extension)
        {
            return new List<DS.ObjectProperty>() 
            {   
                Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fileName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
                Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fileName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME), 
                Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fileName, Attachment.PR_ATTACH_FILENAME), 
                Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fileName, Attachment.PR_ATTACH_LONG_PATHNAME),
                Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(extension, Attachment.PR_ATTACH_EXTENSION)
            }.ToArray();
        }

        /// <summary>
        /// Признак возможности сохранения данных из GUI.
        /// </summary>
        public override bool CanSave
        {
            // Calling validation here also refreshes the error icon every time the host asks
            // whether saving is allowed.
            get
            {
                return this._ValidateNameReport();
            }
        }
        /// <summary>
        /// Проверяет введено ли новое имя отчета и если введено - разрешает запись
        /// </summary>
        private bool _ValidateNameReport()
        {
            // The error is cleared first, so a name that has become valid loses the earlier icon.
            bool result = true;
            this._ErrorProvider.SetError(_NameTextBox, String.Empty);
            
            // Only null or empty text fails; a name of spaces passes.
            if (String.IsNullOrEmpty(this._NameTextBox.Text))
            {
                this._ErrorProvider.SetError(_NameTextBox, Resource.NoNameText);
                // The negative padding pulls the icon 20 pixels back toward the text box.
                this._ErrorProvider.SetIconPadding(_NameTextBox, -20);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// The generate action is enabled for saved objects and disabled for new ones. The XSL
        /// template it needs is attached only when a new object is first saved.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            IAction actionGenerateReport = _FindActionByName(ClassificationReportsByType.ActionGenerateReportName);

            if (actionGenerateReport != null)
            {
                actionGenerateReport.Enabled = true;

                if (this.ObjectHolder.IsNew)
                    actionGenerateReport.Enabled = false;
            }

            // Base button updates run after this control's own change.
            base.UpdateActionsButtons();
        }

        #region Private Methods

        /// <summary>
        /// Возвращает объект действия по имени
        /// </summary>
        /// <param name="name">Имя действия</param>
        private IAction _FindActionByName(string name)
        {
            // Without an action manager there is nothing to look up. Every caller checks for null
            // before using the result.
            if (this._ActionManager == null)
                return null;

            return this._ActionManager.FindAction(name);
        }
        /// <summary>
        /// Формирует отчет и отображает его в браузере
        /// </summary>
        private void _ActionGenerateReport_Perform()
        {
            // The report model that is filled below and serialized to XML for the XSL transform.
            FieldSetting.Report data = new FieldSetting.Report();
            List<ReportData> reportsData = new List<ReportData>();
            Months compMonths = new Months();
            // The serializer is built for FieldSetting.Report, so the XML root and elements follow
            // that type.
            XmlSerializer xmlSer = new XmlSerializer(typeof(FieldSetting.Report));

            //Очистка репорта перед формированием нового
            if (this._WebBrowser.Document != null)
            {
                // Clears the report already shown, so a run that stops early leaves no earlier
                // result on screen.
                this._WebBrowser.Document.OpenNew(true);
            }

            // The finally block deletes the temporary files on every exit. The early returns
            // inside the using block skip the code that enables the save action.
            try
            {
                // The wait cursor is shown until the using block ends, whichever way it is left.
                using (new SystemWaitCursor())
                {
                    //Получение типов докуменов
                    IObjectPropertyHolder documentTypesObjProp = this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ClassificationReportsByType.Attributes.DocumentTypes.Tag];

                    // A missing attribute shows a warning and stops. The save action keeps its
                    // current state.
                    if (documentTypesObjProp == null || !documentTypesObjProp.Exists)
                    {
                        MessageBox.Show(Resource.NotDocumentTypesText,
                            this.ObjectHolder.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return;
                    }

                    // Every OID in this attribute counts as a document type for the restrictions
                    // and the dictionary lookup.
                    this._DocumentTypes = documentTypesObjProp.OIDs;

                    //Получение поля-справочника
                    IObjectPropertyHolder tagDictionaryFieldObjProp = this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ClassificationReportsByType.Attributes.TagDictionaryField.Tag];
                    DS.TPropertyTag tagDictionaryField;

                    // A missing field attribute shows a warning and stops in the same way.
                    if (tagDictionaryFieldObjProp == null || !tagDictionaryFieldObjProp.Exists)
                    {
                        MessageBox.Show(Resource.NotTagDictionaryFieldText,
                            this.ObjectHolder.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return;
                    }

                    // The field is stored as an integer and converted to a property tag below.
                    int value = tagDictionaryFieldObjProp.IntValue;

                    try
                    {
                        tagDictionaryField = PropertyTag.FromInt32(value);
                    }
                    catch
                    {
                        // A failed conversion is replaced by a readable message. The outer catch
                        // shows it and disables saving.
                        throw new ApplicationException(Resource.InvalidValueTagText);
                    }

                    //Поиск справочника типов докуменов
                    DS.OID dictionartDocumentTypes = _GetDictionaryFromTag(_DocumentTypes, tagDictionaryField);

                    //Заполнение полей справочников для дальнейшего поиска
                    ComplexDictionary cmpxDict = new ComplexDictionary(this.ObjectHolder.Session, dictionartDocumentTypes);
                    // Called before any AddDocumentsCount or GetSortedMainGroups call further
                    // down.
                    cmpxDict.ExtractGroups();

                    //Получение ограничений
                    List<IRestrictionHelper> items = new List<IRestrictionHelper>();

                    // The final restriction combines the document-type restrictions, the
                    // field-exists restriction, the start date and the end date, in that order,
                    // with AND.
                    List<PropertyRestrictionHelper> restrictionDocumentTypes = this._GetTableRestrictionDocumentTypes();

                    if (restrictionDocumentTypes != null && restrictionDocumentTypes.Count > 0)
                    {
                        for (int i = 0; i < restrictionDocumentTypes.Count; i++)
                            items.Add(restrictionDocumentTypes[i]);
                    }

                    items.Add(this._GetTableRestrictionTagDictionaryField(tagDictionaryField));
                    items.Add(this._GetTableRestrictionStartDate());
                    items.Add(this._GetTableRestrictionEndDate());

                    // All collected helpers become one AND restriction for the container query.
                    DS.TableRestriction resrtiction = this._CreateTableRestriction(items.ToArray());

                    //Находим все документы, являющиеся данными типами документов
                    this._DocumentOIDs = this._Session.ObjectDataManager.GetObjectsInContainers(
                                    new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag },
                                    resrtiction, default(DS.SortOrderSet));

                    // No matching documents shows a message page instead of a report.
                    if (this._DocumentOIDs == null || this._DocumentOIDs.Length == 0)
                    {
                        this._WebBrowser.DocumentText = string.Format("<html><body>{0}</body></html>", Resource.NotDocumentsText);
                        return;
                    }

                    //Получение справочников найденных документов
                    Dictionary<DS.OID, Dictionary<DS.OID, object>> mapDictRecOIDToDocOIDs = new Dictionary<DS.OID, Dictionary<DS.OID, object>>(OID.EqualityComparer.Instance);
                    // Returns one row per document in the order of _DocumentOIDs, so row i belongs
                    // to document i.
                    DS.ObjectProperty[][] documentProp = this._Session.ObjectDataManager.GetProperties(this._DocumentOIDs, new DS.TPropertyTag[] { tagDictionaryField });

                    for (int i = 0; i < documentProp.Length; i++)
                    {
                        // A row counts only if its first property is the requested field; other
                        // rows are skipped.
                        if (PropertyTag.Equals(documentProp[i][0].PropertyTag, tagDictionaryField))
                        {
                            DS.OID[] dictValues = null;

                            // A multi-value field can link one document to several dictionary
                            // records, while a single value is wrapped as a one-element array.
                            if (DS.TPropertyTagExtensions.IsMultiValue(tagDictionaryField))
                            {
                                dictValues = documentProp[i][0].Value.GetMVoidVal();
                            }
                            else
                            {
                                dictValues = new DS.OID[] { documentProp[i][0].Value.GetoidVal() };
                            }

                            // Inverts the data into record → documents. Docs A with R1 and R2 and
                            // B with R1 give R1:{A,B} and R2:{A}.
                            for (int j = 0; j < dictValues.Length; j++)
                            {
                                DS.OID dictOIDs = dictValues[j];
                                Dictionary<DS.OID, object> mapDictDocs;

                                if (!mapDictRecOIDToDocOIDs.TryGetValue(dictOIDs, out mapDictDocs))
                                {
                                    mapDictDocs = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
                                    mapDictRecOIDToDocOIDs[dictOIDs] = mapDictDocs;
                                }

                                // The inner dictionary works as a set with null values, so a
                                // document listed twice under one record is stored once.
                                mapDictDocs[this._DocumentOIDs[i]] = null;
                            }
                        }
                    }

                    // The key order fixes the order of the properties query below, so row i of
                    // dictData belongs to dictRecOIDs[i].
                    DS.OID[] dictRecOIDs = Sets.GetKeyArray(mapDictRecOIDToDocOIDs);

                    //Получение документов, без уникального имени и получение счетчика документов
                    if (mapDictRecOIDToDocOIDs == null || mapDictRecOIDToDocOIDs.Count == 0)
                    {
                        // Reached when no found document returned the field, even though documents
                        // matched the query.
                        this._WebBrowser.DocumentText = string.Format("<html><body>{0}</body></html>", Resource.NotDocumentsText);
                        return;
                    }

                    // Maps records to their trimmed unique names. Only records in this map are
                    // counted in the report.
                    Dictionary<DS.OID, string> mapDictRecOIDToUniqueName = new Dictionary<DS.OID, string>(OID.EqualityComparer.Instance);

                    // Maps records to their display names; a record may be absent when no display
                    // name came back.
                    Dictionary<DS.OID, string> valuesViewDict1 = new Dictionary<DS.OID, string>(OID.EqualityComparer.Instance);

                    DS.ObjectProperty[][] dictData = this._Session.ObjectDataManager.GetProperties(
                        dictRecOIDs,
                        new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.ObjectWithUniqueName.UniqueName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });

                    // Each row holds the unique name first and the display name second.
                    for (int i = 0; i < dictData.Length; i++)
                    {
                        // A record without a unique name is left out of the report. An error form
                        // lists up to 10 of the documents that use it.
                        if (!PropertyTag.Equals(dictData[i][0].PropertyTag, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.ObjectWithUniqueName.UniqueName))
                        {
                            Dictionary<DS.OID, object> disctWithDocs = mapDictRecOIDToDocOIDs[dictRecOIDs[i]];
                            string dictDocOIDs = this._GetEmptyUniqNameMessage(disctWithDocs);

                            Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(Resource.DocumentsWithEmptyUniqNameField, dictDocOIDs, Resource.DocumentsWithEmptyUniqNameField);
                        }
                        else
                        {
                            // Surrounding whitespace is trimmed before the name is stored.
                            string uniqName = dictData[i][0].Value.GetwstrVal().Trim();
                            mapDictRecOIDToUniqueName[dictRecOIDs[i]] = uniqName;

                            // The display name is stored only when the second property came back
                            // as requested.
                            if (DS.TPropertyTagExtensions.IsEquals(dictData[i][1].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
                            {
                                string viewValue = dictData[i][1].Value.GetstrVal();
                                valuesViewDict1[dictRecOIDs[i]] = viewValue;
                            }
                        }
                    }

                    //Заполняем период отчета
                    compMonths = new FieldSetting.Months()
                    {
                        GroupID = "Months",
                        FirstPeriod = this._DateTimePickerStart.Value.ToShortDateString(),
                        SecondPeriod = this._DateTimePickerEnd.Value.ToShortDateString(),
                    };

                    // The period shown in the report is the pickers' short date strings.
                    data.childMonths = compMonths;

                    // The total counts each found document once. Per-record counts below can
                    // include the same document under several records.
                    int totalCount = this._DocumentOIDs.Length;

                    //Получаем количество документов по каждой записи справочника
                    foreach (KeyValuePair<DS.OID, string> pair in mapDictRecOIDToUniqueName)
                    {
                        // One server query per record, each run only over the documents already
                        // found.
                        int count = this._GetDocumentCountByDictionaryRecord(pair.Key, tagDictionaryField);
                        string dictName = null;
                        // dictName stays null when the record had no display name.
                        valuesViewDict1.TryGetValue(pair.Key, out dictName);

                        // Hands the record's unique name, display name and document count to
                        // ComplexDictionary.
                        cmpxDict.AddDocumentsCount(pair.Key, dictName, pair.Value, count);
                    }

                    // The groups come back in the order ComplexDictionary sorts them, which
                    // becomes the row order of the report.
                    var sortItems = cmpxDict.GetSortedMainGroups();

                    //Заполняем данные для репорта
                    foreach (Group group in sortItems)
                    {
                        // A main group gets a bold row only when it has found documents. Its child
                        // groups are still checked when it has none.
                        if (group.FoundDocumentsCount > 0)
                        { 
                            //Заполняем данные из первой группы
                            ReportData mainReportData = new FieldSetting.ReportData()
                            {
                                Number = group.Code,
                                DisplayName = group.ToString(),
                                Value = group.FoundDocumentsCount,
                                IsBold = true
                            };

                            reportsData.Add(mainReportData);
                        }
                        Group[] childGroups = group.ChildGroups;

                        // Groups without children add nothing more.
                        if (childGroups == null || childGroups.Length == 0)
                            continue;

                        for (int i = 0; i < childGroups.Length; i++)
                        {
                            Group itemCGroup = childGroups[i];

                            // Child groups with no found documents get no row.
                            if (itemCGroup.FoundDocumentsCount > 0)
                            { 
                                //Заполняем данные из дочерних групп групп
                                ReportData childReportData = new FieldSetting.ReportData()
                                {
                                    Number = itemCGroup.Code,
                                    DisplayName = itemCGroup.ToString(),
                                    Value = itemCGroup.FoundDocumentsCount,
                                    IsBold = false
                                };

                                // Child rows follow their parent row, in the order of ChildGroups.
                                reportsData.Add(childReportData);
                            }
                        }
                    }
                    //Заполняем итог отчета
                    Total compTotal = new Total()
                    {
                        GroupID = "Total",
                        TotalCount = totalCount,
                    };

                    // The total goes into the report beside the period and the rows.
                    data.childTotal = compTotal;
                    // The array has one slot for each collected row.
                    data.childReportData = new FieldSetting.ReportData[reportsData.Count];

                    for (int i = 0; i < reportsData.Count; i++)
                    {
                        // Null rows would leave their slots null; every row added above is
                        // non-null.
                        if (reportsData[i] != null)
                            data.childReportData[i] = reportsData[i];

                    }

                    // A fresh temporary folder holds the XML data and the XSL template for the
                    // transform.
                    _FolderPath = Dravodor.TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "REPORT");
                    _FileXMLPath = Path.Combine(_FolderPath, "report.xml");

                    // The XML is written to disk because XPathDocument below loads it from this
                    // path.
                    using (Stream sw = File.Create(_FileXMLPath))
                    {
                        xmlSer.Serialize(sw, data);
                    }

                    // Reads the object's attached-files property; index 0 is the single property
                    // requested.
                    DS.ObjectProperty refTemplate = this.ObjectHolder.Session.ObjectDataManager.GetProperties(this.ObjectHolder.Id, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Attributes.AttachedFiles.Tag })[0];

                    // The tag check confirms the property came back; otherwise no report is shown.
                    if (PropertyTag.Equals(refTemplate.PropertyTag, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Attributes.AttachedFiles.Tag))
                    {
                        DS.OID[] attachedFiles = refTemplate.Value.GetMVoidVal();

                        // Only the first attached file is used as the template.
                        if (attachedFiles != null && attachedFiles.Length != 0)
                        {
                            DS.ObjectProperty attachBinaryData = this.ObjectHolder.Session.ObjectDataManager.GetProperties(attachedFiles[0], new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN })[0];

                            // A template is written only when its binary body came back.
                            if (PropertyTag.Equals(attachBinaryData.PropertyTag, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN))
                            {
                                //Получаем имя временного файла
                                _FileXSLPath = Path.Combine(_FolderPath, "report.xsl");

                                byte[] data1 = attachBinaryData.Value.GetbinVal();
                                //Записываем содержимое в файл
                                using (FileStream fileStream = File.Create(_FileXSLPath))
                                {
                                    // The bytes are written exactly as stored, then flushed before
                                    // XslCompiledTransform loads the file.
                                    fileStream.Write(data1, 0, data1.Length);
                                    fileStream.Flush();
                                }

                                // Errors in loading or running the transform are caught here, so
                                // control then goes on to enable the save action.
                                try
                                {
                                    StringWriter htmlWrite = new StringWriter(new StringBuilder());

                                    XPathDocument xpathDoc = new XPathDocument(_FileXMLPath);
                                    XslCompiledTransform xslTransform = new XslCompiledTransform();
                                    xslTransform.Load(_FileXSLPath);
                                    // The transform output is written into an in-memory string,
                                    // not into a file.
                                    xslTransform.Transform(xpathDoc, null, htmlWrite);

                                    // Setting DocumentText loads the HTML into the browser, which
                                    // the save action reads later.
                                    this._WebBrowser.DocumentText = htmlWrite.ToString();
                                }
                                catch (Exception ex)
                                {
                                    Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, this.ObjectHolder.DisplayName);
                                }
                            }
                        }
                    }
                }
                //Разрешаем сохранение отчета
                IAction actionSaveReport = _FindActionByName(ClassificationReportsByType.ActionSaveReportName);

                // Reached when the main block finishes, including the case where no template was
                // found.
                if (actionSaveReport != null)
                    actionSaveReport.Enabled = true;

                return;
            }
            catch (Exception exc)
            {
                //Запрещаем сохранение отчета
                IAction actionSaveReport = _FindActionByName(ClassificationReportsByType.ActionSaveReportName);

                // Any exception in generation disables saving before the error is shown.
                if (actionSaveReport != null)
                    actionSaveReport.Enabled = false;

                // The error form's caption uses this control's DisplayName.
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exc, this.DisplayName);
                return;
            }
            //Освобождение памяти и временных файлов
            finally
            {
                // The files are deleted first. Directory.Delete without the recursive flag needs
                // an empty folder.
                if (File.Exists(_FileXMLPath))
                    File.Delete(_FileXMLPath);

                if (File.Exists(_FileXSLPath))
                    File.Delete(_FileXSLPath);

                if (Directory.Exists(_FolderPath))
                    Directory.Delete(_FolderPath);
            }
        }

        //Возвращает справочник, на который ссылается поле-справочник в типах документов
        private DS.OID _GetDictionaryFromTag(DS.OID[] documentTypes, DS.TPropertyTag tagDictionaryField)
        {
            // The caller returns earlier when the attribute is missing, but an existing empty
            // array reaches this check.
            if (documentTypes == null || documentTypes.Length == 0)
                throw new ArgumentException("documentTypes");

            // Used as a set of the distinct dictionaries referenced by the document types.
            Dictionary<DS.OID, object> mapDictOIDToObjectContainer = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);

            IJalmeZoSession session = this.ObjectHolder.Session;

            // Categories are matched to document types by index.
            ICategoryDescriptionHolder[] categories = session.CategoriesManager.GetCategories(documentTypes);

            for (int i = 0; i < categories.Length; i++)
            {
                DS.OID itemDocumentType = documentTypes[i];
                ICategoryDescriptionHolder itemCategory = categories[i];

                // A null category stops generation with the document type's OID in the message.
                if (itemCategory == null)
                    throw new ApplicationException(String.Format(Resource.CategoryNotFound, DS.OIDExtensions.ToStringRepresentation(itemDocumentType)));

                // The field must be defined in every document type's category.
                IAttributeDescriptionHolder attribDescHolder = itemCategory[tagDictionaryField];

                if (attribDescHolder == null || attribDescHolder.AttributeDescription == null)
                    throw new ApplicationException(
                        String.Format(Resource.AttribWithTagNotFoundInCategory,
                            DS.TPropertyTagExtensions.ToStringRepresentation(tagDictionaryField),
                            DS.OIDExtensions.ToStringRepresentation(itemDocumentType)));

                DS.OID dictOID = attribDescHolder.AttributeDescription.DictionaryOID;

                // The field's attribute must point to a dictionary.
                if (DS.OIDExtensions.IsEmptyOrUnspecified(dictOID))
                    throw new ApplicationException(
                        String.Format(Resource.DictionaryNotSpecifiedForAttribute,
                            DS.OIDExtensions.ToStringRepresentation(attribDescHolder.AttributeDescription.AttributeOID)));

                mapDictOIDToObjectContainer[dictOID] = null;
            }

            // All types must share one dictionary. Two types both referencing dictionary D return
            // D; types with different dictionaries throw.
            if (mapDictOIDToObjectContainer.Count > 1)
                throw new ApplicationException(Resource.DifferentDictionaries);

            return Sets.GetKeyArray(mapDictOIDToObjectContainer)[0];
        }

        //Получает сообщение о документах с пустым уникальным именем
        private string _GetEmptyUniqNameMessage(Dictionary<DS.OID, object> documentsWithNoUniqName)
        {
            string result = string.Empty;
            // Caps the listing so the error form stays short.
            int MAXCOUNT = 10;

            DS.OID[] docObjectOIDs = Sets.GetKeyArray(documentsWithNoUniqName);

            // With more than 10 documents, only the first 10 keys in enumeration order are listed.
            if (docObjectOIDs.Length > MAXCOUNT)
            {
                DS.OID[] oids = new DS.OID[MAXCOUNT];
                System.Array.Copy(docObjectOIDs, oids, MAXCOUNT);

                docObjectOIDs = oids;
            }

            // Names come back in the same order as docObjectOIDs, so displayNames[i] belongs to
            // docObjectOIDs[i].
            string[] displayNames = this.ObjectHolder.Session.GetObjectsDisplayNames(docObjectOIDs);

            for (int i = 0; i < displayNames.Length; i++)
            {
                // A newline separates entries, and none goes before the first.
                if (!string.IsNullOrWhiteSpace(result))
                {
                    result += Environment.NewLine;
                }

                // Each entry is the document's display name, a space, and its OID.
                result += (displayNames[i] + " " + DS.OIDExtensions.ToStringRepresentation(docObjectOIDs[i]));
            }

            return result;
        }

        //Сохраняет отчет в html
        private void _ActionSaveReport_Perform()
        {
            // The dialog is disposed when the using block ends.
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = Resource.HtmlFilter;

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Saves the OuterHtml of the html element (the parent of Body), encoded with
                    // the browser document's encoding name. This requires a document to be loaded
                    // in the browser.
                    File.WriteAllText(saveFileDialog.FileName, this._WebBrowser.Document.Body.Parent.OuterHtml, System.Text.Encoding.GetEncoding(this._WebBrowser.Document.Encoding));
                }
            }
        }

        //Проверяет введено ли новое имя в связи с не совпадением с текущим и разрешает сохранятся
        private void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Any edit first marks the control dirty.
            this._DirtyReport = true;

            // The flag is cleared only when the name is non-empty and equal to the stored name.
            // With stored "A", typing "AB" leaves it dirty, and returning to "A" clears it.
            if (this._ValidateNameReport() && this._InitialNameValue.Equals(this._NameTextBox.Text))
            {
                this._DirtyReport = false;
            }

            // The host is notified on every keystroke, whether the flag changed or not.
            this.RaiseDirtyChanged(EventArgs.Empty);
        }
        //Возвращает количество документов проходящих по условиям
        private int _GetDocumentCountByDictionaryRecord(DS.OID dictionartRecordOID, DS.TPropertyTag tagDictionaryField)
        {
            // Stays 0 when RestrictObjects returns null or an empty array.
            int result = 0;

            // Matches documents whose dictionary field equals this record's OID.
            PropertyRestrictionHelper dictionaryRecordRestriction = new PropertyRestrictionHelper(tagDictionaryField, dictionartRecordOID, DS.relopEQ.ConstVal);

            DS.TableRestriction tblRestriction = new TableRestrictionHelper(DS.resAND.ConstVal, dictionaryRecordRestriction).GetTableRestriction();

            // Restricts the already found documents, so the count keeps the type and period
            // conditions. The result is the indexes of the documents that match.
            int[] indexes = this._Session.ObjectDataManager.RestrictObjects(this._DocumentOIDs, tblRestriction, default(DS.SortOrderSet));

            if (indexes != null && indexes.Length > 0)
            {
                result = indexes.Length;
            }

            return result;
        }

        //Создает ограничения для каждого типа докуменнов
        private List<PropertyRestrictionHelper> _GetTableRestrictionDocumentTypes()
        {
            // Built only while the cached list is null or empty; otherwise the cached list is
            // returned.
            if (this._RestrictionsDocumentTypes == null || this._RestrictionsDocumentTypes.Count == 0)
            {
                PropertyRestrictionHelper data = new PropertyRestrictionHelper();

                for (int i = 0; i < this._DocumentTypes.Length; i++)
                {
                    data = new PropertyRestrictionHelper(
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                    this._DocumentTypes[i],
                    DS.resAND.ConstVal);
                }

                this._RestrictionsDocumentTypes.Add(data);
            }

            return this._RestrictionsDocumentTypes;
        }
        //Создает ограничения для тега справочника
        private IRestrictionHelper _GetTableRestrictionTagDictionaryField(DS.TPropertyTag tagDictionaryField)
        {
            // Created on the first call and kept in the field.
            if (this._TagDictionaryFieldRestriction == null)
            {
                // Requires the dictionary field to exist on the document.
                this._TagDictionaryFieldRestriction = new TableRestrictionHelper(
                    DS.resOR.ConstVal,
                        new ExistRestrictionHelper(tagDictionaryField)
                    );
            }

            return this._TagDictionaryFieldRestriction;
        }
        //Создает ограничения на стартовую дату
        private PropertyRestrictionHelper _GetTableRestrictionStartDate()
        {
            // Compares creation dates against the start picker's value including its time part;
            // from ActivateRoutine that is midnight on the first day of the month.
            return new PropertyRestrictionHelper(
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION,
                this._DateTimePickerStart.Value,
                DS.relopGE.ConstVal
                );
        }
        //Создает ограничения на конечную дату
        private PropertyRestrictionHelper _GetTableRestrictionEndDate()
        {
            // Uses the end picker's date with the time forced to 23:59:59, so the whole end day is
            // included whatever time the picker holds.
            return new PropertyRestrictionHelper(
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION,
                new DateTime(this._DateTimePickerEnd.Value.Year, this._DateTimePickerEnd.Value.Month, this._DateTimePickerEnd.Value.Day, 23, 59, 59),
                DS.relopLE.ConstVal
                );
        }
        //Создает окончательное ограничение
        private DS.TableRestriction _CreateTableRestriction(params IRestrictionHelper[] restrictionHelper)
        {
            List<IRestrictionHelper> trts = new List<IRestrictionHelper>();

            // A null or empty argument gives an AND restriction with no conditions.
            if (restrictionHelper != null && restrictionHelper.Length != 0)
            {
                trts.AddRange(restrictionHelper);
            }

            DS.TableRestriction tblRestriction = (
            new TableRestrictionHelper(
            DS.resAND.ConstVal,
            trts.ToArray())).GetTableRestriction();

            return tblRestriction;
           
        }
        #endregion

        public override void ActionPerform(string actionUniqueName)
        {
            // Base handling runs first for every action; the two report actions are then run by
            // their exact names.
            base.ActionPerform(actionUniqueName);

            // Generation runs the queries, the grouping and the XSL transform, and decides whether
            // saving is enabled.
            if (actionUniqueName == ClassificationReportsByType.ActionGenerateReportName)
            {
                this._ActionGenerateReport_Perform();
                return;
            }

            // Saving HTML expects a report already loaded in the browser.
            if (actionUniqueName == ClassificationReportsByType.ActionSaveReportName)
            {
                this._ActionSaveReport_Perform();
                return;
            }
        }

        #endregion
    }
}
