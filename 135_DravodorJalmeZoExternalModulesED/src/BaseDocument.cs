/*
 * Holds the common attributes of an exchanged document for XML serialization. Each of the
 * RegNumber, idnumber, type, pages and annotation setters also copies its value into a shared
 * dictionary of object properties, which are applied when the document object is created; kind and
 * title only store their value. Because the dictionary is updated at assignment time,
 * PropertiesForCreation reflects whatever was assigned last, whether the XmlSerializer assigned it
 * while reading or code assigned it afterwards. Subclasses reach the same dictionary through the
 * protected field.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using EdmsPropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    public abstract class BaseDocument
    {
        /// <summary>
        /// Backing value for RegNumber; the setter below keeps two dictionary entries in step with
        /// it.
        /// </summary>
        private RegNumber _RegNumber;

        /// <summary>
        /// Регистрационные данные о документе
        /// </summary>
        public RegNumber RegNumber
        {
            get { return this._RegNumber; }
            set
            {
                this._RegNumber = value;
                // A null RegNumber clears both the registration number and date entries. A
                // non-null one sets or clears each entry on its own.
                if (this._RegNumber != null)
                {
                    // A blank or whitespace number removes any previously stored number entry
                    // instead of storing an empty property.
                    if (!string.IsNullOrWhiteSpace(this._RegNumber.Value))
                    {
                        this._PropsForCreation[EdmsPropertyTags.CA_IncomingLetter.PR_REGNUMBER_SOURCE] = ObjectPropertyBuilder.Create(this._RegNumber.Value, EdmsPropertyTags.CA_IncomingLetter.PR_REGNUMBER_SOURCE);
                    }
                    else
                    {
                        this._PropsForCreation.Remove(EdmsPropertyTags.CA_IncomingLetter.PR_REGNUMBER_SOURCE);
                    }
                    // DateTime.MinValue counts as no date. For example, a RegNumber with a number
                    // but regdate left at its default stores the number and removes the date
                    // entry.
                    if (this._RegNumber.regdate != DateTime.MinValue)
                    {
                        this._PropsForCreation[EdmsPropertyTags.CA_IncomingLetter.EDMS_FIELD_CREATION_DATE_SOURCE] = ObjectPropertyBuilder.Create(this._RegNumber.regdate, EdmsPropertyTags.CA_IncomingLetter.EDMS_FIELD_CREATION_DATE_SOURCE);
                    }
                    else
                    {
                        this._PropsForCreation.Remove(EdmsPropertyTags.CA_IncomingLetter.EDMS_FIELD_CREATION_DATE_SOURCE);
                    }
                }
                else
                {
                    this._PropsForCreation.Remove(EdmsPropertyTags.CA_IncomingLetter.EDMS_FIELD_CREATION_DATE_SOURCE);
                    this._PropsForCreation.Remove(EdmsPropertyTags.CA_IncomingLetter.PR_REGNUMBER_SOURCE);
                }
            }
        }

        private string _idnumber;
        /// <summary>
        /// Индивидуальный идентификатор документа
        /// </summary>
        [XmlAttribute]
        public string idnumber
        {
            get
            {
                return this._idnumber;
            }
            set
            {
                this._idnumber = value;
                // Only a non-blank value is stored; assigning null or whitespace leaves any entry
                // from an earlier assignment unchanged.
                if (!string.IsNullOrWhiteSpace(this._idnumber))
                {
                    this._PropsForCreation[IncomingLetterExt.Attributes.document_id.Tag] = ObjectPropertyBuilder.Create(this._idnumber, IncomingLetterExt.Attributes.document_id.Tag);
                }
            }
        }

        private DocType _Type;
        /// <summary>
        /// Тип документа: обращение гражданина или входящее письмо
        /// </summary>
        [XmlAttribute]
        public DocType type
        {
            get { return this._Type; }
            set
            {
                this._Type = value;
                // The category defaults to the incoming-letter one, and only
                // DocType.CitizenApplications switches it to the citizen-request category.
                DS.OID cID = CA_IncomingLetter.CategoryId;
                if (this._Type == DocType.CitizenApplications)
                {
                    cID = CitizensRequests_Request.CategoryId;
                }
                // The category entry is overwritten on every assignment, so the last assigned type
                // decides the category.
                this._PropsForCreation[PropertyTags.ObjectCategoryOID] = ObjectPropertyBuilder.Create(cID, PropertyTags.ObjectCategoryOID);
        }
        }

        /// <summary>
        /// Вид документа - свободный код вида документа
        /// </summary>
        [XmlAttribute]
        public string kind { get; set; }

        private string _Pages;
        /// <summary>
        /// Суммарный объем приложенных документов в виде фразы типа: "на 10 л. в 2 экз."
        /// </summary>
        [XmlAttribute]
        public string pages
        {
            get
            {
                return this._Pages;
            }
            set
            {
                this._Pages = value;
                // Stored on every assignment, even when the value is null or empty.
                this._PropsForCreation[EdmsPropertyTags.CA_IncomingLetter.EDMS_FIELD_COMPOSITION] = ObjectPropertyBuilder.Create(this._Pages, EdmsPropertyTags.CA_IncomingLetter.EDMS_FIELD_COMPOSITION);
            }
        }

        /// <summary>
        /// Заголовок документа
        /// </summary>
        [XmlAttribute]
        public string title { get; set; }

        /// <summary>
        /// Receives the truncated text only when an annotation is longer than MAX_CONTENT_LENGTH. A
        /// later, shorter annotation does not clear it.
        /// </summary>
        [XmlIgnore]
        public string annotation_partial { get; set; }

        /// <summary>
        /// Maximum number of annotation characters copied into the document-content property.
        /// </summary>
        public const int MAX_CONTENT_LENGTH = 430;

        private string _Annotation;
        /// <summary>
        /// Аннотация к документу
        /// </summary>
        [XmlAttribute]
        public string annotation
        {
            get
            {
                return this._Annotation;
            }
            set
            {
                this._Annotation = value;
                // The full text stays in _Annotation and only this local copy is cut. For example,
                // a 500-character annotation keeps all 500 characters in annotation, while
                // annotation_partial and the content property get the first 430.
                string an = value;
                if (!string.IsNullOrWhiteSpace(an))
                    if (an.Length > MAX_CONTENT_LENGTH)
                    {
                        an = an.Substring(0, MAX_CONTENT_LENGTH);
                        annotation_partial = an;
                    }
                // A blank annotation writes nothing and leaves any earlier content entry in place.
                if (!string.IsNullOrWhiteSpace(an))
                {
                    this._PropsForCreation[EdmsPropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT] = ObjectPropertyBuilder.Create(an, EdmsPropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT);
                }
            }
        }

        private Collectivity _collection;
        /// <summary>
        /// Признак коллективности обращения.
        /// Нужно учитывать, что если это поле равенно False, а идентификатор автора несколько, то
        /// вторичные авторы (вторые и так до конца) будут интерпретированы как персоны, составившие
        /// коллективное обращения, но не идентифицируемые в ЕАСУ.
        /// </summary>
        [XmlAttribute]
        public Collectivity collection
        {
            get
            {
                return this._collection;
            }
            set
            {
                this._collection = value;
                // Marks the value as set so that collectionSpecified becomes true; nothing resets
                // it.
                this._collectionSpecified = true;
            }
        }

        private bool _collectionSpecified;
        /// <summary>
        /// Under the XmlSerializer XxxSpecified convention, this flag decides whether collection is
        /// written. It is true only after the setter has run.
        /// </summary>
        [XmlIgnore]
        public bool collectionSpecified
        {
            get
            {
                return this._collectionSpecified;
            }
        }

        /// <summary>
        /// Здесь хранятся свойства, которые будут установлены при создании объекта - документа.
        /// В основном тут фигурируют - идентификатор документа из модуля ЭТД.
        /// </summary>
        [XmlIgnore]
        public Dictionary<DS.TPropertyTag, DS.ObjectProperty> PropertiesForCreation
        {
            get
            {
                return this._PropsForCreation;
            }
        }

        /// <summary>
        /// Keys are compared with PropertyTag.EqualityComparer.Instance, so two tags that this
        /// comparer treats as equal share one entry, and the later assignment replaces the earlier
        /// one.
        /// </summary>
        protected Dictionary<DS.TPropertyTag, DS.ObjectProperty> _PropsForCreation = new Dictionary<DS.TPropertyTag, DS.ObjectProperty>((IEqualityComparer<DS.TPropertyTag>)PropertyTag.EqualityComparer.Instance);

    }
}
