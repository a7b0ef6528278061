/*
 * Holds the fields of one citizen request document that statistics forms need, with codifier
 * references turned into code strings. Instances come only from LoadDocuments. It reads the ten
 * tags of _Tags for all documents in one batch and maps each returned property by its position,
 * using a tag comparison to tell whether that property is present. For each author it makes a
 * second call for territorial subdivision and person categories. It resolves codifier IDs through
 * ICodifiersCache into dictionaries keyed by code, which the two ContainsAny helpers query by
 * code.
 */
using System;
using DS;
using System.Collections.Generic;


using Schema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using PersonSchema = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizenReqBlocks.Codifiers;


namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizenReqBlocks
{
    /// <summary>
    /// Класс, содержащий основные сведения о документе обращения для обработки формами статистики
    /// </summary>
    /// <seealso cref="DocumentHelper"/>
    class RequestDocument
    {
        #region Members

        /// <summary>
        /// ID документа обращения
        /// </summary>
        public DS.OID ID { get; private set; }

        /// <summary>
        /// Автор (заявител)
        /// </summary>
        public DS.OID AuthorID { get; private set; }

        /// <summary>
        /// Признак обращения вимченного на персональном приеме
        /// </summary>
        public bool PersonalReception { get; private set; }

        /// <summary>
        /// Спосіб доставки звернення/описание доставки обращения
        /// </summary>
        public DS.OID DeliveryDescriptionID { get; private set; }

        /// <summary>
        /// Отметка о характере обращения
        /// </summary>
        public DS.OID RequestCharacteristicID { get; private set; }

        /// <summary>
        /// Колличество заявителей, указанных в обращении
        /// </summary>
        public int CitizensCount { get; private set; }

        /// <summary>
        /// Зміст (кодифікатор змісту + ІД)
        /// </summary>
        public Dictionary<string, DS.OID> Codifiers { get; private set; }

        /// <summary>
        /// … категорією заявника (кодифікатор категорії заявителя +ІД)
        /// </summary>
        public Dictionary<string, DS.OID> CodifiersCategoryPerson { get; private set; }

        /// <summary>
        /// Код территориального подразделения
        /// </summary>
        public string TerritorialCodifier { get; private set; }

        /// <summary>
        /// Название документа, вычислимое поле
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Форма
        /// </summary>
        public DS.OID RequestFormID { get; private set; }

        /// <summary>
        /// Форма
        /// </summary>
        public string RequestFormCodifier { get; private set; }

        /// <summary>
        /// Тип обращения(первинне, повторне)
        /// </summary>
        public DS.OID RequestTypeID { get; private set; }

        /// <summary>
        /// Результат
        /// </summary>
        public DS.OID RequestResultID { get; private set; }

        /// <summary>
        /// Результат
        /// </summary>
        public string RequestResultCodifier { get; private set; }

        #endregion
        #region Properties

        /// <summary>
        /// LoadDocuments reads the results by fixed index 0 to 9 in this order. Reordering or
        /// inserting a tag means updating every index there.
        /// </summary>
        private static readonly DS.TPropertyTag[] _Tags = new DS.TPropertyTag[]
        {
            Schema.PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR,
            Schema.PropertyTags.CitizensRequests_Request.PersonalReception,
            Schema.PropertyTags.CitizensRequests_Request.DeliveryDescription,
            Schema.PropertyTags.CitizensRequests_Request.CitizenRequestCharacteristic,
            Schema.PropertyTags.CitizensRequests_Request.CitizensCount,
            Schema.PropertyTags.CitizensRequests_Request.CitizenRequestCodifiers,
            ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
            Schema.PropertyTags.CitizensRequests_Request.CitizenRequestForm,
            Schema.PropertyTags.CitizensRequests_Request.CitizenRequestType,
            Schema.PropertyTags.CitizensRequests_Request.CitizenRequestResult
        };

        #endregion

        #region Methods

        /// <summary>
        /// возвращает строку - запись журнала регистрации 
        /// </summary>
        public override string ToString()
        {
            // Falls back to the ID's string form when the display name was not loaded.
            return Name ?? ID.ToStringRepresentation();
        }

        /// <summary>
        /// Признак того что одна из категорій лиц переданых как параметр позитивная(отмечена) в документе обращения
        /// </summary>
        /// <param name="personCategoryCodifiers">кодифиатори категорий лиц</param>
        public bool IsCodifiersCategoryPersonContainsAny(params string[] personCategoryCodifiers)
        {
            // A null argument throws, and an empty one returns false. A null dictionary also
            // returns false; this happens when the author or its category property was absent.
            // Keys are compared with the dictionary's default string comparer, which is ordinal
            // and case-sensitive.
            if (personCategoryCodifiers == null)
                throw new ArgumentNullException("personCategoryCodifiers");
 
           
            if (this.CodifiersCategoryPerson == null)
                return false;
            

            foreach (string s in personCategoryCodifiers)
            {
                if(this.CodifiersCategoryPerson.ContainsKey(s))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Признак того что один из зміст переданых как параметр позитивный(отмечен) в документе обращения
        /// </summary>
        /// <param name="zmistCodifiers">кодифиатори </param>
        public bool IsZmistCodifiersContainsAny(params string[] zmistCodifiers)
        {
            // Same rules as the category check, but against the content codifiers: null throws,
            // empty returns false, and a missing dictionary returns false.
            if (zmistCodifiers == null)
                throw new ArgumentNullException("zmistCodifiers");

            if (this.Codifiers == null)
                return false;


            foreach (string s in zmistCodifiers)
            {
                if (this.Codifiers.ContainsKey(s))
                    return true;
            }

            return false;
        }

        #endregion
        #region Static methods

        /// <summary>
        /// Фасадный метод создания объекта RequestDocument по его ОИД
        /// </summary>
        /// <param name="obj">объектный менеджер для получения структурированных атрибутов</param>
        /// <param name="docIDs">ОИД</param>
        /// <exception cref="ArgumentNullException">срабатывает если один из аргументов  равен null</exception>
        /// <exception cref="ArgumentException">срабатывает если один из аргументов - пустой массив</exception>
        /// <exception cref="ObjectNotExists">срабатывает если документ либо один из его атрибутов не существует</exception>
        /// <exception cref="ApplicationException">срабатывает если атрибут отсутствует  в объекте (например не назначен код кодифікатора)</exception>
        public static RequestDocument[] LoadDocuments(ApplicationServer.ObjectDataManagment.IObjectDataManager obj, ICodifiersCache codifiersCache, DS.OID[] docIDs)
        {
            // Arguments are checked before any server call is made.
            if (obj == null)
                throw new ArgumentNullException("obj");
            if (codifiersCache == null)
                throw new ArgumentNullException("codifiersCache");
            if (docIDs == null)
                throw new ArgumentNullException("docIDs");
            if (docIDs.Length == 0)
                throw new ArgumentException("docIDs.Length==0", "docIDs");

            // Slot i of the result always describes docIDs[i].
            RequestDocument[] result = new RequestDocument[docIDs.Length];

            // One batch read for all documents. props[i] lines up with docIDs[i], and a null entry
            // means that document does not exist.
            DS.ObjectProperty[][] props = obj.GetProperties(docIDs, _Tags);
            for (int i = 0; i < docIDs.Length; i++)
            {
                DS.OID docId = docIDs[i];
                DS.ObjectProperty[] pdoc = props[i];

                // A single missing document aborts the whole call, so no partial array is
                // returned.
                if (pdoc == null)
                    throw new ApplicationServer.ObjectDataManagment.ObjectNotExists(string.Format("{0} не існує", docId.ToStringRepresentation()));

                RequestDocument request = new RequestDocument();

                request.ID = docId;

                // A different tag in a slot means the property is absent. Here that leaves
                // AuthorID at its default and both TerritorialCodifier and CodifiersCategoryPerson
                // null.
                if (pdoc[0].PropertyTag.IsEquals(Schema.PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR))
                {
                    DS.OID docAuthorId = pdoc[0].Value.GetoidVal();
                    request.AuthorID = docAuthorId;

                    // Per-document call for the author's attributes. Index 0 is the territorial
                    // subdivision and index 1 is the categories, following this array's order.
                    DS.ObjectProperty[] authorProps = obj.GetProperties(docAuthorId, new DS.TPropertyTag[]{
                        PersonSchema.PropertyTags.TerritorialSubdivisions,
                        PersonSchema.PropertyTags.CategoryOfPhysicalPerson});

                    // A referenced author that does not exist is an error, not a skipped field.
                    if (authorProps == null)
                        throw new ApplicationServer.ObjectDataManagment.ObjectNotExists(string.Format(Resource.AuthorNotExists, docAuthorId.ToStringRepresentation()));

                    //TerritorialSubdivisions
                    if (authorProps[0].PropertyTag.IsEquals(PersonSchema.PropertyTags.TerritorialSubdivisions))
                    {
                        DS.OID territorialSubdivisionsID = authorProps[0].Value.GetoidVal();
                        // Single-ID lookup. GetCodes throws instead of returning an empty code, so
                        // a broken codifier fails the whole load.
                        string territorialSubdivisionsCodifier = codifiersCache.GetCodes(territorialSubdivisionsID)[0];

                        request.TerritorialCodifier = territorialSubdivisionsCodifier;
                    }

                    //CategoryOfPhysicalPerson
                    if (authorProps[1].PropertyTag.IsEquals(PersonSchema.PropertyTags.CategoryOfPhysicalPerson))
                    {
                        // Multi-valued property. The codes returned below line up with these IDs
                        // by index.
                        DS.OID[] categoriesIDs = authorProps[1].Value.GetMVoidVal();

                        request.CodifiersCategoryPerson = new Dictionary<string, DS.OID>();
                        string[] codes = codifiersCache.GetCodes(categoriesIDs);
                        for (int k = 0; k < categoriesIDs.Length; k++)
                        {
                            string code = codes[k];
                            DS.OID catId = categoriesIDs[k];

                            // Indexer assignment, so if two categories share a code, the later ID
                            // replaces the earlier one and no exception is thrown.
                            request.CodifiersCategoryPerson[code] = catId;
                        }
                    }
                }

                //PersonalReception
                if (pdoc[1].PropertyTag.IsEquals(Schema.PropertyTags.CitizensRequests_Request.PersonalReception))
                    request.PersonalReception = pdoc[1].Value.GetbVal();

                //DeliveryDescription
                if (pdoc[2].PropertyTag.IsEquals(Schema.PropertyTags.CitizensRequests_Request.DeliveryDescription))
                    request.DeliveryDescriptionID = pdoc[2].Value.GetoidVal();

                //CitizenRequestCharacteristic
                if (pdoc[3].PropertyTag.IsEquals(Schema.PropertyTags.CitizensRequests_Request.CitizenRequestCharacteristic))
                    request.RequestCharacteristicID = pdoc[3].Value.GetoidVal();

                //CitizensCount
                if (pdoc[4].PropertyTag.IsEquals(Schema.PropertyTags.CitizensRequests_Request.CitizensCount))
                    request.CitizensCount = pdoc[4].Value.GetlVal();

                //CitizenRequestCodifiers
                if (pdoc[5].PropertyTag.IsEquals(Schema.PropertyTags.CitizensRequests_Request.CitizenRequestCodifiers))
                {
                    // Keyed by code with the default string comparer, which is what
                    // IsZmistCodifiersContainsAny relies on. Duplicate codes keep the last ID.
                    request.Codifiers = new Dictionary<string, DS.OID>();
                    DS.OID[] codifiersIDs = pdoc[5].Value.GetMVoidVal();

                    string[] codes = codifiersCache.GetCodes(codifiersIDs);

                    for (int i1 = 0; i1 < codifiersIDs.Length; i1++)
                    {
                        string code = codes[i1];
                        DS.OID codifierID = codifiersIDs[i1];
                        request.Codifiers[code] = codifierID;
                    }
                }

                //DisplayName
                if (pdoc[6].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
                    request.Name = pdoc[6].Value.GetstrVal();

                //form
                if (pdoc[7].PropertyTag.IsEquals(Schema.PropertyTags.CitizensRequests_Request.CitizenRequestForm))
                {
                    // The form ID is kept even if no usable code is found. RequestFormCodifier is
                    // set only for a non-empty first code.
                    request.RequestFormID = pdoc[7].Value.GetoidVal();
                    string[] codses=codifiersCache.GetCodes(request.RequestFormID);
                    if (codses != null && codses.Length > 0 && !String.IsNullOrEmpty(codses[0]))
                    {
                        string codeFrom = codses[0];
                        request.RequestFormCodifier = codeFrom;
                    }
                
                }

                //type request
                if (pdoc[8].PropertyTag.IsEquals(Schema.PropertyTags.CitizensRequests_Request.CitizenRequestType))
                {
                    // Only the ID of the request type is stored. No code is looked up for it.
                    request.RequestTypeID = pdoc[8].Value.GetoidVal();
                }

                //result request
                if (pdoc[9].PropertyTag.IsEquals(Schema.PropertyTags.CitizensRequests_Request.CitizenRequestResult))
                {
                    // Same pattern as the form: the ID is always stored when present, and the code
                    // only when non-empty.
                    request.RequestResultID = pdoc[9].Value.GetoidVal();
                    string[] codes = codifiersCache.GetCodes(request.RequestResultID);
                    if (codes != null && codes.Length > 0 && !String.IsNullOrEmpty(codes[0]))
                    {
                        string codeResult = codes[0];
                        request.RequestResultCodifier = codeResult;
                    }
                
                }


                // Set only after all lookups for this document succeed. An exception at any step
                // abandons the whole batch.
                result[i] = request;
            }

            return result;
        }

        #endregion
    }
}
