/*
 * Turns portal submissions, posted as XML request bodies, into document objects on the application
 * server, and accepts reject and signature callbacks for records already sent to the portal. Each
 * document endpoint follows one path: log on with the posted credentials, copy the body to a temp
 * file, deserialize it into its model, collect every property in one list, create the document in
 * the portal folder or the user's registration folder, then add any child rows and attachments
 * under the new document OID. Shared helpers find or create dictionary records, physical persons
 * and correspondents, so repeated submissions reuse existing records. Children are created with
 * the document OID as parent, so the document must exist before any of them. Responses are JSON:
 * the new OID text on success, "-1" or "0" when there is no request stream, or a 400 status
 * carrying the exception message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;
using System.Configuration;
using System.Web;
using System.Web.Mvc;
using System.IO;
using System.Xml.Serialization;
using System.Net;
using DS;
using JalmeZo.Web.ObjectContainer;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Oblero.Models;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.Oblero;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using ISession = Dravodor.JalmeZo.ApplicationServer.ISession;
using Schema = Dravodor.JalmeZo.ExternalModules.Oblero.Schema;
using EDMS = Dravodor.JalmeZo.ExternalModules.EDMS;
using BusinessLogic = Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using PhysicalPerson = Dravodor.JalmeZo.ExternalModules.PhysicalPerson;
using String = System.String;
using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;


namespace JalmeZo.Web.Oblero.Controllers
{
    public class ReceivePortalDocumentController : ApplicationController
    {
        #region Priivate fields: NewElectricityStatementAccessionIndividual
        /// <summary>
        /// Category OID stamped on documents made by NewElectricityStatementAccessionIndividual.
        /// The tag fields that follow are reused by several endpoints, so one tag value can appear
        /// on documents of different categories. For example, _ApplicantPhoneTag is written by
        /// every document endpoint in this class, and _ObjectRegionTag is written both on documents
        /// and on accounting-point rows.
        /// </summary>
        private DS.OID _ElectricityStatementAccessionIndividualCategoryOID = OID.FromString("000000047F1CB35391AD49DABF716B03825AD977");

        /// <summary>
        /// Category given to each benefit row created under an individual electricity application.
        /// The rows hang off the document through _PrivilegesTag, not through a folder.
        /// </summary>
        private DS.OID _PrivilegeCategoryOID = OID.FromString("0000000437564F9414324D5A8C7AE3875299FB9A");

        /// <summary>
        /// Object OID that _CreateDigitalSignatureInFile looks up on the server for every new
        /// signature. Only when the object exists is this OID written into _DSTypeTag on the
        /// signature; otherwise the signature is created without that property.
        /// </summary>
        private DS.OID _AttachedFileID = OID.FromString("00000000610EDBA731774635B5D6AB12AC7F0650");

        /// <summary>
        /// These tags are built from fixed 32-bit values and identify properties on the server. The
        /// same field object is reused wherever the same field is written, so changing a value here
        /// changes it for every endpoint that uses the tag.
        /// </summary>
        private DS.TPropertyTag _ApplicantLastNameTag = PropertyTag.FromUInt32(1627459328u); //Ел.Заява-приєднання: прізвище заявника: 1627459328
        private DS.TPropertyTag _ApplicantFirstNameTag = PropertyTag.FromUInt32(1627524864u); //Ел.Заява-приєднання: ім'я заявника: 1627524864
        private DS.TPropertyTag _ApplicantMiddleNameTag = PropertyTag.FromUInt32(1627590400u);//Ел.Заява-приєднання: по-батькові заявника: 1627590400
        private DS.TPropertyTag _ApplicantIdentificationCodeTag = PropertyTag.FromUInt32(1627652126u); //Ел.Заява-приєднання: ідентифікаційний код заявника: 1627652126
        private DS.TPropertyTag _ApplicantPassportSeriesTag = PropertyTag.FromUInt32(1627717662u); //Ел.Заява-приєднання: серія паспорта заявника: 1627717662
        private DS.TPropertyTag _ApplicantPassportNumberTag = PropertyTag.FromUInt32(1627783198u); //Ел.Заява-приєднання: номер паспорта заявника: 1627783198
        private DS.TPropertyTag _ApplicantPhoneTag = PropertyTag.FromUInt32(1627848734u); //Ел.Заява-приєднання: телефон заявника: 1627848734
        private DS.TPropertyTag _ApplicantEmailTag = PropertyTag.FromUInt32(1627914270u); //Ел.Заява-приєднання: e-mail заявника: 1627914270

        private DS.TPropertyTag _ApplicantRegionTag = PropertyTag.FromUInt32(1627983616u); //Ел.Заява-приєднання: область заявника: 1627983616
        private DS.TPropertyTag _ApplicantDistrictTag = PropertyTag.FromUInt32(1628049152u); //Ел.Заява-приєднання: район заявника: 1628049152
        private DS.TPropertyTag _ApplicantLocalityTag = PropertyTag.FromUInt32(1628114688u); //Ел.Заява-приєднання: населений пункт заявника: 1628114688
        private DS.TPropertyTag _ApplicantAddressTag = PropertyTag.FromUInt32(1628176414u); //Ел.Заява-приєднання: вулиця, будинок, квартира заявника: 1628176414
        private DS.TPropertyTag _ApplicantPostalCodeTag = PropertyTag.FromUInt32(1628241950u); //Ел.Заява-приєднання: поштовий індекс заявника: 1628241950

        private DS.TPropertyTag _ContractNumberTag = PropertyTag.FromUInt32(1628307486u); //Ел.Заява-приєднання: номер договору: 1628307486
        private DS.TPropertyTag _StartDateTag = PropertyTag.FromUInt32(1628373056u); //Ел.Заява-приєднання: дата: 1628373056
        private DS.TPropertyTag _OcpNameTag = PropertyTag.FromUInt32(1628438558u); //Ел.Заява-приєднання: назва ОСР: 1628438558

        private DS.TPropertyTag _ObjectNameTag = PropertyTag.FromUInt32(1628504094u); //Ел.Заява-приєднання: назва об’єкта: 1628504094
        private DS.TPropertyTag _ObjectRegionTag = PropertyTag.FromUInt32(1628573440u); //Ел.Заява-приєднання: область об’єкта: 1628573440
        private DS.TPropertyTag _ObjectDistrictTag = PropertyTag.FromUInt32(1628638976u); //Ел.Заява-приєднання: район об’єкта: 1628638976
        private DS.TPropertyTag _ObjectLocalityTag = PropertyTag.FromUInt32(1628704512u); //Ел.Заява-приєднання: населений пункт об’єкта: 1628704512
        private DS.TPropertyTag _ObjectAddressTag = PropertyTag.FromUInt32(1628766238u); //Ел.Заява-приєднання: вулиця, будинок, квартира об’єкта: 1628766238
        private DS.TPropertyTag _ObjectPostalCodeTag = PropertyTag.FromUInt32(1628831774u); //Ел.Заява-приєднання: поштовий індекс об’єкта: 1628831774

        private DS.TPropertyTag _EicCodeTag = PropertyTag.FromUInt32(1628897310u); //Ел.Заява-приєднання: код ЕІС: 1628897310
        private DS.TPropertyTag _RegistryEntryNumberTag = PropertyTag.FromUInt32(1628962846u); //Ел.Заява-приєднання: реєстраційний номер облікової картки платника податків заявника або серія (за наявності) та номер паспорта: 1628962846
        private DS.TPropertyTag _RegNumObjectTag = PropertyTag.FromUInt32(1629028382u); //Ел.Заява-приєднання: реєстраційний номер облікової картки платника податків на об’єкт: 1629028382

        /// <summary>
        /// Used as the parent-link property when benefit rows are created under the document, not
        /// as a value property on the document itself.
        /// </summary>
        private DS.TPropertyTag _PrivilegesTag = PropertyTag.FromUInt32(1629101824u); //Ел.Заява-приєднання: Пільги: 1629101824
        /// <summary>
        /// Written as true whenever AvailabilityOfPrivileges carries any non-empty text; the
        /// property is left off when the text is null or empty.
        /// </summary>
        private DS.TPropertyTag _AvailabilityPrivilegesTag = PropertyTag.FromUInt32(1629159435u); //Ел.Заява-приєднання: наявність пільговика: 1629159435

        /// <summary>
        /// These three tags are written on each benefit row, not on the document. Their values are
        /// taken from the benefit entries as received, without conversion.
        /// </summary>
        private DS.TPropertyTag _BenefitRecipientFullNameTag = PropertyTag.FromUInt32(1610940446u); //Пільги: найменування одержувача пільги: 1610940446
        private DS.TPropertyTag _PrivilegeAmountTag = PropertyTag.FromUInt32(1611005982u); //Пільги: сума пільги: 1611005982
        private DS.TPropertyTag _PrivilegeDocumentTag = PropertyTag.FromUInt32(1611071518u); //Пільги: документ: 1611071518

        /// <summary>
        /// Set to true on every document created by the ten document endpoints of this class,
        /// marking that the document arrived through this controller.
        /// </summary>
        private DS.TPropertyTag _DocumentFromPortalTag = PropertyTag.FromUInt32(269156363u); //Документи надіслано з порталу: 269156363

        /// <summary>
        /// Each attachment object stores the portal's FileID under this tag, next to the server OID
        /// that CreateObject returns for the attachment.
        /// </summary>
        private DS.TPropertyTag _PortalFileIDTag = PropertyTag.FromUInt32(1631453214u); //ID Файлу для порталу: 1631453214

        /// <summary>
        /// Unlike the other tags, this one is parsed from hexadecimal text. The value written under
        /// it is always _AttachedFileID, and only when that object exists.
        /// </summary>
        private DS.TPropertyTag _DSTypeTag = PropertyTag.FromString("0x81ED0F00"); // Тип ЕЦП
        #endregion

        #region Priivate fields: NewElectricityStatementAccessionLegalEntity

        /// <summary>
        /// Category OID for documents created by NewElectricityStatementAccessionLegalEntity; the
        /// tags in this region are also reused by the gas and service-centre legal-entity
        /// endpoints.
        /// </summary>
        private DS.OID _ElectricityStatementAccessionLegalEntityCategoryOID = OID.FromString("00000004B725E45C12AB4E5080327AC39149B842");

        /// <summary>
        /// Holds the organisation name as plain text. It is written by the electricity, gas and
        /// service-centre legal-entity endpoints, even when the name is empty.
        /// </summary>
        private DS.TPropertyTag _ApplicantOrganizationNameTag = PropertyTag.FromUInt32(1629224990u); //Ел.Заява-приєднання: ПІБ заявника: 1629224990

        private DS.TPropertyTag _LegalRegionTag = PropertyTag.FromUInt32(1629294336u); //Ел.Заява-приєднання: область юр. адреси заявника: 1629294336
        private DS.TPropertyTag _LegalDistrictTag = PropertyTag.FromUInt32(1629359872u);//Ел.Заява-приєднання: район юр. адреси заявника: 1629359872
        private DS.TPropertyTag _LegalLocalityTag = PropertyTag.FromUInt32(1629425408u); //Ел.Заява-приєднання: населений пункт юр. адреси заявника: 1629425408
        private DS.TPropertyTag _LegalAddressTag = PropertyTag.FromUInt32(1629487134u); //Ел.Заява-приєднання: вулиця, будинок, квартира юр. адреси заявника: 1629487134
        private DS.TPropertyTag _LegalPostalCodeTag = PropertyTag.FromUInt32(1629552670u); //Ел.Заява-приєднання: поштовий індекс юр. адреси заявника: 1629552670

        /// <summary>
        /// Its value is a record OID from _ServiceTypeDictionaryOID, found or created by unique
        /// name, not the raw text.
        /// </summary>
        private DS.TPropertyTag _ServiceTypeTag = PropertyTag.FromUInt32(1629622016u); //Ел.Заява-приєднання: вид розрахунків: 1629622016

        /// <summary>
        /// These three tags appear only on accounting-point rows under a legal-entity electricity
        /// document. Group and voltage class hold dictionary-record OIDs; the name here is plain
        /// text.
        /// </summary>
        private DS.TPropertyTag _DsoTsoNameTag = PropertyTag.FromUInt32(1629683742u); //Ел.Заява-приєднання: назва точки обліку DSO/TSO: 1629683742
        private DS.TPropertyTag _GroupTag = PropertyTag.FromUInt32(1629753088u);//Ел.Заява-приєднання: група: 1629753088
        private DS.TPropertyTag _VoltageClassTag = PropertyTag.FromUInt32(1629818624u); //Ел.Заява-приєднання: клас напруги: 1629818624

        /// <summary>
        /// Written by NewGasStatementAccessionIndividual from OperatorName; the electricity
        /// individual endpoint stores its operator name under _OcpNameTag instead.
        /// </summary>
        private DS.TPropertyTag _OperatorNameTag = PropertyTag.FromUInt32(1629880350u); //Ел.Заява-приєднання: назва ОСР: 1629880350
        /// <summary>
        /// Written by NewGasStatementAccessionIndividual from PersonalAccount; the service-centre
        /// request uses _PersonalAccountNumberTag for its account number.
        /// </summary>
        private DS.TPropertyTag _PersonalAccountTag = PropertyTag.FromUInt32(1630011422u); //Ел.Заява-приєднання: особовий рахунок: 1630011422

        /// <summary>
        /// Its value is a record OID from _ConsumerCalculationDictionaryOID, found or created by
        /// unique name from CalculationType.
        /// </summary>
        private DS.TPropertyTag _CalculationTypeTag = PropertyTag.FromUInt32(1630080768u); //Ел.Заява-приєднання: вид розрахунків з населенням, що не приватизували житло: 1630080768

        /// <summary>
        /// Both power values are written exactly as the model holds them, with no parsing or unit
        /// conversion in this controller.
        /// </summary>
        private DS.TPropertyTag _ValueInHeatingPeriodTag = PropertyTag.FromUInt32(1630142494u); //Ел.Заява-приєднання: встановлююча потужність опалювального періоду (кВт): 1630142494
        private DS.TPropertyTag _ValueInInterheatingPeriodTag = PropertyTag.FromUInt32(1630208030u); //Ел.Заява-приєднання: встановлююча потужність міжопалювального періоду (кВт): 1630208030

        /// <summary>
        /// These two flags are written only when the posted text parses as a Boolean; any other
        /// non-empty text leaves them off the document.
        /// </summary>
        private DS.TPropertyTag _AccordingSettlementBookTag = PropertyTag.FromUInt32(1630273547u); //Ел.Заява-приєднання: за поточний місяць згідно розрахункової книжки: 1630273547
        private DS.TPropertyTag _AccordingToPaymentDocumentsTag = PropertyTag.FromUInt32(1630339083u); //Ел.Заява-приєднання: згідно розрахункових документів: 1630339083
        #endregion

        #region Priivate fields: NewGasStatementAccessionIndividual
        /// <summary>
        /// Category OID for documents created by NewGasStatementAccessionIndividual.
        /// </summary>
        private DS.OID _GasStatementAccessionIndividualCategoryOID = OID.FromString("00000004BA4C8155E5D24265ACE38636DFB31480");

        /// <summary>
        /// Despite the region it sits in, this tag is written only by
        /// NewICCCitizenRequestIndividual, from PersonalAccountNumber.
        /// </summary>
        private DS.TPropertyTag _PersonalAccountNumberTag = PropertyTag.FromUInt32(1631059998u); //Газ. Заява-приєднання: особовий рахунок споживача: 1631059998
        #endregion

        #region Priivate fields: NewGasStatementAccessionLegalEntity
        /// <summary>
        /// Category OID for documents created by NewGasStatementAccessionLegalEntity.
        /// </summary>
        private DS.OID _GasStatementAccessionLegalEntityCategoryOID = OID.FromString("000000041A813550E67A4462ABDD137666F20A68");

        /// <summary>
        /// Written by the electricity individual, electricity legal-entity and gas legal-entity
        /// endpoints from ApplicantPassportIs2016, whenever that text is non-empty.
        /// </summary>
        private DS.TPropertyTag _ApplicantPassportIs2016Tag = PropertyTag.FromUInt32(1629945867u); //Ел.Заява-приєднання: кінцевий споживач: 1629945867
        /// <summary>
        /// Written only when ApplicantIdNumber is non-empty, by the same three endpoints as the tag
        /// above.
        /// </summary>
        private DS.TPropertyTag _ApplicantIdNumberTag = PropertyTag.FromUInt32(1631518750u); //Ел.Заява-приєднання: серія та номер ID-карти: 1631518750
        /// <summary>
        /// Its value is a record OID from _CommercialOfferDictionaryOID, found or created by unique
        /// name from CommercialOffer.
        /// </summary>
        private DS.TPropertyTag _CommercialOfferTag = PropertyTag.FromUInt32(1631588096u); //Ел.Заява-приєднання: комерційна пропозиція: 1631588096

        /// <summary>
        /// Category for the monthly consumption rows made by _CreateGasMonthValue. The rows are
        /// attached through _ConsumptionPerYearTag, and each row carries a month name and a value
        /// under the two tags below.
        /// </summary>
        private DS.OID _ConsumptionPerYearCategoryOID = OID.FromString("00000004DC60CEB7566D4B2CB5032C2E3D9C722D");

        private DS.TPropertyTag _ConsumptionPerYearTag = PropertyTag.FromUInt32(1631002368u); //Газ. Заява-приєднання: обсяг споживання в рік: 1631002368
        private DS.TPropertyTag _MonthNameTag = PropertyTag.FromUInt32(1630404638u); //Газ. Заява-приєднання: назва місяця: 1630404638
        private DS.TPropertyTag _MonthValueTag = PropertyTag.FromUInt32(1630470174u); //Газ. Заява-приєднання: кількість газу в місяць: 1630470174

        /// <summary>
        /// IPN, bank account and gas supplier are plain-text fields written only by
        /// NewGasStatementAccessionLegalEntity.
        /// </summary>
        private DS.TPropertyTag _ApplicantIPNTag = PropertyTag.FromUInt32(1630535710u); //Газ. Заява-приєднання: ІПН заявника: 1630535710
        private DS.TPropertyTag _BankAccountTag = PropertyTag.FromUInt32(1630601246u); //Газ. Заява-приєднання: розрахунковий рахунок: 1630601246
        private DS.TPropertyTag _GasSupplierTag = PropertyTag.FromUInt32(1630666782u); //Газ. Заява-приєднання: постачальник газу: 1630666782

        /// <summary>
        /// The three name tags hold dictionary-record OIDs from the shared last, first and middle
        /// name dictionaries; the phone tag holds plain text and is written only by the gas
        /// legal-entity endpoint.
        /// </summary>
        private DS.TPropertyTag _ResponsiblePersonLastNameTag = PropertyTag.FromUInt32(1630736128u); //Газ. Заява-приєднання: прізвище відповідальної особи: 1630736128
        private DS.TPropertyTag _ResponsiblePersonFirstNameTag = PropertyTag.FromUInt32(1630801664u);//Газ. Заява-приєднання: ім'я відповідальної особи: 1630801664
        private DS.TPropertyTag _ResponsiblePersonMiddleNameTag = PropertyTag.FromUInt32(1630867200u); //Газ. Заява-приєднання: по-батькові відповідальної особи: 1630867200
        private DS.TPropertyTag _ResponsiblePersonPhoneTag = PropertyTag.FromUInt32(1630928926u); //Газ. Заява-приєднання: телефон відповідальної особи: 1630928926
        #endregion

        #region Priivate fields: _PortalMessageSignStatus
        private DS.OID _RecordToSignRejectStatusOID = OID.FromString("000000005263E9C83D364750B6C03409B614C141");

        private DS.TPropertyTag _RecordToSignStatusTag = PropertyTag.FromUInt32(1660948224u); //Документ до підпису: статус: 1660948224
        private DS.TPropertyTag _RecordToSignErrorTextTag = PropertyTag.FromUInt32(1661009950u); //Документ до підпису: текст помилки: 1661009950
        #endregion

        #region Priivate fields: NewICCCitizenRequestIndividual
        /// <summary>
        /// Category OID for service-centre requests from individuals, created by
        /// NewICCCitizenRequestIndividual.
        /// </summary>
        private DS.OID _ICCCitizenRequestIndividualCategoryOID = OID.FromString("00000004C2B59D3E5C794F6A8BCF7B131D302EB7");
        #endregion

        #region Priivate fields: NewICCCitizenRequestLegalEntity
        /// <summary>
        /// Category OID for service-centre requests from legal entities, created by
        /// NewICCCitizenRequestLegalEntity.
        /// </summary>
        private DS.OID _ICCCitizenRequestLegalEntityCategoryOID = OID.FromString("000000040EFEFE55906B4E068E671084FAD48BC4");
        #endregion

        #region Priivate fields: Додаткові угоди
        /// <summary>
        /// One category per agreement endpoint: electricity or gas, each for individuals and for
        /// legal entities. These four endpoints share the tags in the nested region below.
        /// </summary>
        private DS.OID _ElectricityAdditionalAgreementIndividualCategoryOID = OID.FromString("00000004767CCF86E5C844E9A9993CCBD30AB466");
        private DS.OID _ElectricityAdditionalAgreementLegalEntityCategoryOID = OID.FromString("0000000478EBC04CD6C74275835EFC55264BAAA1");
        private DS.OID _GasAdditionalAgreementIndividualCategoryOID = OID.FromString("000000041D7978D77AC84A29831769F9F8F24E37");
        private DS.OID _GasAdditionalAgreementLegalEntityCategoryOID = OID.FromString("00000004BC74932E742E45C4B95AA71316557613");

        /// <summary>
        /// These dictionaries are searched and filled by unique name, the last argument true of
        /// _GetOrCreateRecordInDictionary, unlike the geographic and name dictionaries, which are
        /// searched by display name.
        /// </summary>
        private DS.OID _ServiceTypeDictionaryOID = OID.FromString("00000000C75960855EC440F5A7023030433B48CC");
        private DS.OID _GroupDictionaryOID = OID.FromString("00000000A56A76822AAC4206AAD6D54A06007419");
        private DS.OID _VoltageClassDictionaryOID = OID.FromString("000000006C81AE88301A495A9C75025541B77130");
        private DS.OID _ConsumerCalculationDictionaryOID = OID.FromString("00000000515166D7741F4A4CBBA82AA93E365C75");
        private DS.OID _CommercialOfferDictionaryOID = OID.FromString("000000006C349CC84AB4489C95DA34DCDB506BC1");
        /// <summary>
        /// Dictionary for the ApplicantEdms value of all four agreement endpoints, also searched by
        /// unique name.
        /// </summary>
        private DS.OID _EDMSDictionaryOID = OID.FromString("0000000059C1EB640AC640BF9193EBD500EAFEE7");

        #region Priivate fields: Змінені параметри від Додаткових угод
        /// <summary>
        /// FromAdditionalAgreement text on individual agreements. The same text is appended to the
        /// document title and used as the correspondent name.
        /// </summary>
        private DS.TPropertyTag _FromAdditionalAgreementTag = PropertyTag.FromUInt32(1644167198u);
        /// <summary>
        /// Organisation name on legal-entity agreements; it is also appended to the title and used
        /// as the correspondent name.
        /// </summary>
        private DS.TPropertyTag _ApplicantOrgNameAdditionalAgreementTag = PropertyTag.FromUInt32(1644232734u);

        /// <summary>
        /// OperatesOnBase, ApplicantEdms and HeadAdditionalAgreement are written only when
        /// non-empty; the EDMS value is stored as a dictionary-record OID.
        /// </summary>
        private DS.TPropertyTag _OperatesOnBaseTag = PropertyTag.FromUInt32(1644298270u);
        private DS.TPropertyTag _ApplicantEdmsTag = PropertyTag.FromUInt32(1644367616u);
        private DS.TPropertyTag _HeadAdditionalAgreementTag = PropertyTag.FromUInt32(1644429342u);

        /// <summary>
        /// Written by all four agreement endpoints when non-empty. The legal-entity electricity
        /// accession writes EDRPOU and IBAN under schema tags from its module instead.
        /// </summary>
        private DS.TPropertyTag _IbanTag = PropertyTag.FromUInt32(1631715358u);
        private DS.TPropertyTag _ApplicantEDRPOUTag = PropertyTag.FromUInt32(1631649822u);
        #endregion

        #endregion

        #region Priivate fields: _GetOrCreatePhysicalPerson
        /// <summary>
        /// Properties of a physical-person record. _GetOrCreatePhysicalPerson uses the same tags
        /// both to search for an existing person and to fill a new one, so search and creation stay
        /// consistent.
        /// </summary>
        private DS.TPropertyTag _LastNameTag = PropertyTag.FromUInt32(2176716544u);
        private DS.TPropertyTag _FirstNameTag = PropertyTag.FromUInt32(2176651008u);
        private DS.TPropertyTag _MiddleNameTag = PropertyTag.FromUInt32(2176782080u);
        private DS.TPropertyTag _PhoneTag = PropertyTag.FromUInt32(2312568862u);
        private DS.TPropertyTag _EmailTag = PropertyTag.FromUInt32(805503006u);
        #endregion

        /// <summary>
        /// Электронная заявка-присоединение (для физических лиц).
        /// </summary>
        /// <param name="userInfo">Информация о пользователе.</param>
        /// <returns>Идентификатор созданного документа. Формат GUID в string представлении.</returns>
        [HttpPost]
        public ActionResult NewElectricityStatementAccessionIndividual(
            ConnectUserInfo userInfo)
        {
            // Returned inside the success envelope when Request.InputStream is null, because the
            // whole branch below is skipped and nothing else sets it.
            string result = "-1";
            // Stays unspecified until CreateObject succeeds. The benefit rows and attachments
            // further down all use this OID as their parent.
            DS.OID documentOID = OID.Unspecified;

            // The XML document is the raw request body; userInfo carries only the login and
            // password used for the server session.
            Stream streamXmlData = Request.InputStream;
            if (streamXmlData != null)
            {
                // Any exception inside this block, including a blank login, a user without a
                // department, an XML error or a failed server call, ends as a 400 response
                // carrying the exception message.
                try
                {
                    //Logon
                    IJalmeZoSession userSession = null;
                    // _DoConnect returns null for a null, empty or whitespace login. The throw
                    // below sends that case down the same 400 path as every other failure.
                    userSession = _DoConnect(userInfo.Login, userInfo.Password);
                    if (userSession == null)
                    {
                        throw new JalmeZoException(Resource.LoginNotSpecifiedErrorText);
                    }

                    //Считываем файл
                    string tempPath = System.IO.Path.GetTempFileName();

                    using (var reader = new StreamReader(streamXmlData)) 
                    {
                        // The whole body is read into memory first. GetTempFileName has already
                        // created the file empty, so appending writes exactly the body into it.
                        string body = reader.ReadToEnd();
                        System.IO.File.AppendAllText(tempPath, body);
                    }
                    
                    //провести десериализацию
                    ElectricityStatementAccessionIndividual newDocument = new ElectricityStatementAccessionIndividual();
                    try
                    {
                        // FileMode.Open needs the temp file to exist, which GetTempFileName
                        // guarantees. The stream is closed before the file is deleted below.
                        using (FileStream fstream = System.IO.File.Open(tempPath, FileMode.Open))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(ElectricityStatementAccessionIndividual));
                            // XmlSerializer maps the XML onto
                            // ElectricityStatementAccessionIndividual. A root element that does
                            // not match the model's mapping, or malformed XML, throws and is
                            // reported by the catch below.
                            newDocument = (ElectricityStatementAccessionIndividual)serializer.Deserialize(fstream);
                        }
                    }
                    catch (Exception excConvertXML)
                    {
                        // This deletion is not wrapped in its own try. If it fails, its exception
                        // reaches the outer catch and that message is returned instead of the
                        // serializer's.
                        System.IO.File.Delete(tempPath);
                        return new JsonHttpStatusResult(new ErrorResult<String>(excConvertXML.Message),
                            HttpStatusCode.BadRequest);
                    }

                    try
                    {
                        // After a successful parse the temp file is no longer needed. Deletion
                        // errors are swallowed so they cannot fail a request whose data is already
                        // in memory.
                        System.IO.File.Delete(tempPath);
                    }
                    catch
                    {
                    }

                    // Resolved before anything is created. It throws when the user has no
                    // department link, so a misconfigured user fails before any object is written.
                    // An unspecified result is still acceptable when the portal folder exists.
                    DS.OID onRegistrationFolder = _GetOnRegistrationFolder(userSession);

                    List<DS.ObjectProperty> documentProperties = new List<DS.ObjectProperty>();
                    // The category comes first. All properties are gathered in this list and
                    // handed to a single CreateObject call below, so anything the document should
                    // carry at creation must be added before that call.
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(_ElectricityStatementAccessionIndividualCategoryOID,
                                                     PropertyTags.ObjectCategoryOID)); //Категория

                    string documentDisplayName = "Електроенергія. Заява-приєднання (фізична особа)"; //Заголовок

                    // Collects last, first and middle name, joined by single spaces and skipping
                    // empty parts. For example, last "A", no first name and middle "C" give "A C".
                    // The text feeds the title and the physical person's display name.
                    StringBuilder stringBuilderApplicantName = new StringBuilder();

                    // Declared outside the if, so _GetOrCreatePhysicalPerson receives
                    // OID.Unspecified for a missing last name.
                    DS.OID applicantLastNameOID = OID.Unspecified;
                    if (!String.IsNullOrEmpty(newDocument.ApplicantLastName))
                    {
                        stringBuilderApplicantName.Append(newDocument.ApplicantLastName);
                        // The last name is a dictionary record matched by display name (last
                        // argument false). The document stores the record OID, not the text, and
                        // an unknown name creates a new record.
                        applicantLastNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantLastName,
                                                           PhysicalPerson.Schema.Objects.LastNameDictionaryOID,
                                                           PhysicalPerson.Schema.Objects.LastNameCategoryOID,
                                                           false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantLastNameOID, _ApplicantLastNameTag));
                    }

                    DS.OID applicantFirstNameOID = OID.Unspecified;
                    if (!String.IsNullOrEmpty(newDocument.ApplicantFirstName))
                    {
                        // A space is added only after an earlier part, so the name never starts
                        // with a space when the last name is missing.
                        if (stringBuilderApplicantName.Length > 0)
                        {
                            stringBuilderApplicantName.Append(" ");
                        }
                        stringBuilderApplicantName.Append(newDocument.ApplicantFirstName);
                        applicantFirstNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantFirstName,
                                                           PhysicalPerson.Schema.Objects.FirstNameDictionaryOID,
                                                           PhysicalPerson.Schema.Objects.FirstNameCategoryOID,
                                                           false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantFirstNameOID, _ApplicantFirstNameTag));
                    }

                    // A missing middle name leaves this OID unspecified, and the person search
                    // below then looks for that unspecified value.
                    DS.OID applicantMiddleNameOID = OID.Unspecified;
                    if (!String.IsNullOrEmpty(newDocument.ApplicantMiddleName))
                    {
                        if (stringBuilderApplicantName.Length > 0)
                        {
                            stringBuilderApplicantName.Append(" ");
                        }
                        stringBuilderApplicantName.Append(newDocument.ApplicantMiddleName);
                        applicantMiddleNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantMiddleName,
                                                           PhysicalPerson.Schema.Objects.MiddleNameDictionaryOID,
                                                           PhysicalPerson.Schema.Objects.MiddleNameCategoryOID, false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantMiddleNameOID, _ApplicantMiddleNameTag));
                    }

                    // The title becomes the base text + " - " + name only when at least one name
                    // part was given; otherwise the base text alone is stored.
                    if (stringBuilderApplicantName.Length > 0)
                    {
                        documentDisplayName += " - " + stringBuilderApplicantName.ToString();
                    }

                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(documentDisplayName,
                                                     PropertyTags.DisplayName)); //Заголовок (диспетчерский)

                    // Called even when every name part is empty. The search then uses three
                    // unspecified name OIDs plus any phone or email, and either a match or a newly
                    // created person comes back.
                    DS.OID physicalPersonOID = _GetOrCreatePhysicalPerson(userSession,
                                                                          stringBuilderApplicantName.ToString(),
                                                                          applicantLastNameOID, applicantFirstNameOID, applicantMiddleNameOID,
                                                                          newDocument.ApplicantPhone,
                                                                          newDocument.ApplicantEmail);
                    // A found or created person is linked as the request author. The check only
                    // skips the link when an empty OID comes back.
                    if (!physicalPersonOID.IsEmptyOrUnspecified())
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(physicalPersonOID,
                                                         Schema.IncomingDocument.Attributes.CITIZEN_REQUEST_AUTHOR.Tag));
                        //Автор
                    }

                    // These text fields are added unconditionally, null or empty values included,
                    // unlike the dictionary-backed fields, which are skipped when empty.
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ApplicantIdentificationCode,
                                                     _ApplicantIdentificationCodeTag)); //Ел.Заява-приєднання: ідентифікаційний код заявника
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ApplicantPassportSeries,
                                                     _ApplicantPassportSeriesTag)); //Ел.Заява-приєднання: серія паспорта заявника
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ApplicantPassportNumber,
                                                     _ApplicantPassportNumberTag)); //Ел.Заява-приєднання: номер паспорта заявника
                    // Phone and email are also passed to _GetOrCreatePhysicalPerson above. Here
                    // they are stored as the application's own copy on the document.
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantPhone,
                                                                        _ApplicantPhoneTag)); //Ел.Заява-приєднання: телефон заявника
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantEmail,
                                                                        _ApplicantEmailTag)); //Ел.Заява-приєднання: e-mail заявника

                    // Region, district and locality use the physical-person module's shared
                    // dictionaries. Each is looked up by display name, created when absent, and
                    // linked by record OID.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantRegion))
                    {
                        DS.OID applicantRegionOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantRegion,
                                                                                    PhysicalPerson.Schema.Objects.RegionDictionaryOID,
                                                                                    PhysicalPerson.Schema.Objects.RegionCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantRegionOID,
                                                                            _ApplicantRegionTag)); //Ел.Заява-приєднання: область заявника
                    }
                    // An empty district leaves the district property off entirely, rather than
                    // storing an empty link.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantDistrict))
                    {
                        DS.OID applicantDistrictOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantDistrict,
                                                                                        PhysicalPerson.Schema.Objects.DistrictDictionaryOID,
                                                                                        PhysicalPerson.Schema.Objects.DistrictCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantDistrictOID,
                                                                            _ApplicantDistrictTag)); //Ел.Заява-приєднання: район заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantLocality))
                    {
                        DS.OID applicantLocalityOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantLocality,
                                                                                        PhysicalPerson.Schema.Objects.SettlementDictionaryOID,
                                                                                        PhysicalPerson.Schema.Objects.SettlementCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantLocalityOID,
                                                                            _ApplicantLocalityTag)); //Ел.Заява-приєднання: населений пункт заявника
                    }
                    // Street address and postal code are plain text, stored even when empty, while
                    // the three parts above are dictionary links.
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantAddress,
                                                                        _ApplicantAddressTag)); //Ел.Заява-приєднання: вулиця, будинок, квартира заявника
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantPostalCode,
                                                                        _ApplicantPostalCodeTag)); //Ел.Заява-приєднання: поштовий індекс заявника

                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ContractNumber,
                                                                        _ContractNumberTag)); //Ел.Заява-приєднання: номер договору

                    // If the text does not parse, the date is not stored on the document.
                    if (!String.IsNullOrEmpty(newDocument.StartDate))
                    {
                        // DateTime.TryParse reads the text with the server's current culture. When
                        // day and month are both under 13, the same text can give two different
                        // dates on servers with different cultures. The initial Now value is never
                        // stored, because it is used only when parsing succeeds.
                        DateTime startDate = DateTime.Now;
                        bool startDateParsed = false;
                        try
                        {
                            startDateParsed = DateTime.TryParse(newDocument.StartDate, out startDate);
                        }
                        catch
                        { 
                        }
                        if (startDateParsed)
                        {
                            documentProperties.Add(ObjectPropertyBuilder.Create(startDate, _StartDateTag)); //Ел.Заява-приєднання: дата
                        }
                    }

                    // The operator name is free text; it is not looked up in any dictionary.
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.OcpName, _OcpNameTag)); //Ел.Заява-приєднання: назва ОСР

                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ObjectName, _ObjectNameTag));
                    //Ел.Заява-приєднання: назва об’єкта

                    if (!String.IsNullOrEmpty(newDocument.ObjectRegion))
                    {
                        // The object's address reuses the same region, district and settlement
                        // dictionaries as the applicant's address, so an equal name resolves to
                        // the same record.
                        DS.OID objectRegionOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ObjectRegion,
                                                                                 PhysicalPerson.Schema.Objects.RegionDictionaryOID,
                                                                                 PhysicalPerson.Schema.Objects.RegionCategoryOID,
                                                                                 false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(objectRegionOID,
                                                                            _ObjectRegionTag)); //Ел.Заява-приєднання: область об’єкта
                    }
                    if (!String.IsNullOrEmpty(newDocument.ObjectDistrict))
                    {
                        DS.OID objectDistrictOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ObjectDistrict,
                                                                                   PhysicalPerson.Schema.Objects.DistrictDictionaryOID,
                                                                                   PhysicalPerson.Schema.Objects.DistrictCategoryOID,
                                                                                   false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(objectDistrictOID,
                                                                            _ObjectDistrictTag)); //Ел.Заява-приєднання: район об’єкта
                    }
                    if (!String.IsNullOrEmpty(newDocument.ObjectLocality))
                    {
                        DS.OID objectLocalityOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ObjectLocality,
                                                                                   PhysicalPerson.Schema.Objects.SettlementDictionaryOID,
                                                                                   PhysicalPerson.Schema.Objects.SettlementCategoryOID,
                                                                                   false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(objectLocalityOID,
                                               _ObjectLocalityTag)); //Ел.Заява-приєднання: населений пункт об’єкта
                    }
                    // The object's street and postal code are stored as text, even when empty.
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ObjectAddress, _ObjectAddressTag));
                    //Ел.Заява-приєднання: вулиця, будинок, квартира об’єкта
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ObjectPostalCode,
                                                                        _ObjectPostalCodeTag)); //Ел.Заява-приєднання: поштовий індекс об’єкта

                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.EICCode, _EicCodeTag)); //Ел.Заява-приєднання: код ЕІС

                    // Registry entry number and object registration number are both stored as
                    // plain text, without validation.
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.RegistryEntryNumber,
                                                                        _RegistryEntryNumberTag));
                    //Ел.Заява-приєднання: реєстраційний номер облікової картки платника податків заявника або серія (за наявності) та номер паспорта
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.RegNumObject, _RegNumObjectTag));
                    //Ел.Заява-приєднання: реєстраційний номер облікової картки платника податків на об’єкт

                    //Пільги
                    if (!String.IsNullOrEmpty(newDocument.AvailabilityOfPrivileges))
                    {
                        // Any non-empty text sets the flag to true, whatever it says; "false" also
                        // produces true. Only a null or empty value leaves the property off.
                        documentProperties.Add(ObjectPropertyBuilder.Create(true, _AvailabilityPrivilegesTag));
                        //Ел.Заява-приєднання: наявність пільговика
                    }

                    if (!String.IsNullOrEmpty(newDocument.ApplicantPassportIs2016))
                    {
                        // TryParse leaves false on failure, so the property is still written.
                        // "True" or "true" stores true, while "yes" or "1" stores false, not
                        // nothing.
                        Boolean passportIs2016 = false;
                        try
                        {
                            Boolean.TryParse(newDocument.ApplicantPassportIs2016, out passportIs2016);
                        }
                        catch
                        { 
                        }
                        documentProperties.Add(ObjectPropertyBuilder.Create(passportIs2016, _ApplicantPassportIs2016Tag)); //Ел.Заява-приєднання: кінцевий споживач
                    }
                    
                    // The ID-card number is added only when present, unlike the passport series
                    // and number above, which are always added.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantIdNumber))
                    {
                        documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantIdNumber, _ApplicantIdNumberTag)); //Ел.Заява-приєднання: серія та номер ID-карти
                    }
                    
                    if (!String.IsNullOrEmpty(newDocument.CommercialOffer))
                    {
                        // Commercial offers are matched by unique name (last argument true). A
                        // newly created record gets the text as both its display name and its
                        // unique name.
                        DS.OID commercialOfferOID = _GetOrCreateRecordInDictionary(userSession, newDocument.CommercialOffer,
                                                                                    _CommercialOfferDictionaryOID,
                                                                                    BusinessLogic.Schema.DictionaryDocument.Category.OID, true);

                        documentProperties.Add(ObjectPropertyBuilder.Create(commercialOfferOID, _CommercialOfferTag)); //Ел.Заява-приєднання: комерційна пропозиція
                    }

                    //Признак того, что документ пришел с портала
                    documentProperties.Add(ObjectPropertyBuilder.Create(true, _DocumentFromPortalTag));

                    // isAdd records whether a target folder was found; the two creation branches
                    // below are the only places that set it.
                    bool isAdd = false;
                    // Preferred route: create the document in the portal folder, then also list it
                    // in the registration folder through AddChild, so the same object appears in
                    // both.
                    if (userSession.ObjectDataManager.GetExistance(Schema.Folders.PortalDocumentsFolderOID))
                    {
                        isAdd = true;
                        //Если в системе создана спец. папка портала засовываем туда
                        documentOID = userSession.ObjectDataManager.CreateObject(
                            Schema.Folders.PortalDocumentsFolderOID, BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                            documentProperties.ToArray());
                        //Помещаем документ на регистрацию
                        if (!onRegistrationFolder.IsEmptyOrUnspecified())
                        {
                            // The document already exists here. The same OID is added as a child
                            // of the registration folder's documents property, so no second object
                            // is created.
                            userSession.ObjectDataManager.AddChild(onRegistrationFolder,
                                                                      BusinessLogic.Schema.Folder.Attributes.Documents
                                                                                   .Tag, documentOID);
                        }
                    }
                    else if (!onRegistrationFolder.IsEmptyOrUnspecified())
                    {
                        // Fallback when the portal folder does not exist on this server: the
                        // document is created directly in the registration folder.
                        isAdd = true;
                        //Если спец. папки портала нету. Помещает документ сразу на регистрацию
                        documentOID = userSession.ObjectDataManager.CreateObject(onRegistrationFolder,
                                                      BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                                                      documentProperties.ToArray());
                    }

                    // Reached only when the portal folder is missing and the department has no
                    // registration inbox. No object has been created at this point, so the request
                    // leaves nothing behind.
                    if (!isAdd)
                    {
                        return new JsonHttpStatusResult(
                            new ErrorResult<String>(
                                string.Format("No link to the registration folder in department in the user {0}",
                                              userSession.UserId.ToStringRepresentation())),
                            HttpStatusCode.BadRequest);
                    }

                    //Таблица привилегий
                    if (newDocument.Benefits != null)
                    {
                        // Each benefit becomes a child of the document under _PrivilegesTag, so
                        // this loop must run after documentOID is set. If it throws, the response
                        // is 400 even though the document already exists.
                        for (Int32 i = 0; i < newDocument.Benefits.Length; i++)
                        {
                            List<DS.ObjectProperty> properties = new List<DS.ObjectProperty>();
                            properties.Add(
                                ObjectPropertyBuilder.Create(_PrivilegeCategoryOID,
                                                             PropertyTags.ObjectCategoryOID)); //Категория
                            // Every benefit row gets the same fixed display name; the entries
                            // differ only in recipient, amount and document.
                            properties.Add(
                                ObjectPropertyBuilder.Create("Субсидія/пільга",
                                                             PropertyTags.DisplayName)); //DisplayName
                            properties.Add(ObjectPropertyBuilder.Create(newDocument.Benefits[i].BenefitRecipientFullName,
                                                                        _BenefitRecipientFullNameTag));
                            //Пільги: найменування одержувача пільги
                            properties.Add(
                                ObjectPropertyBuilder.Create(newDocument.Benefits[i].PrivilegeAmount,
                                                             _PrivilegeAmountTag)); //Пільги: сума пільги
                            properties.Add(ObjectPropertyBuilder.Create(newDocument.Benefits[i].PrivilegeDocument,
                                                                        _PrivilegeDocumentTag)); //Пільги: документ

                            // The row's own OID is not needed afterwards, so the return value is
                            // discarded.
                            userSession.ObjectDataManager.CreateObject(documentOID, _PrivilegesTag, properties.ToArray());
                        }
                    }

                    //Attachment
                    if (newDocument.Files != null && newDocument.Files.Length > 0)
                    {
                        // Attachments come last, after the document and its benefit rows exist.
                        _ProcessAttachment(userSession, documentOID, newDocument.Files);
                    }    

                    // DocumentReject and SignatureFromPortal later expect a RecordID they can
                    // parse with OID.FromString and find on the server. This text is the
                    // identifier the caller gets back.
                    result = documentOID.ToStringRepresentation();
                }
                catch (Exception exc)
                {
                    // The message is wrapped in ErrorResult with status 400. Only
                    // Exception.Message is sent, whatever the kind of failure.
                    return new JsonHttpStatusResult(
                        new ErrorResult<String>(exc.Message),
                        HttpStatusCode.BadRequest);
                }
            }

            // Both the success path and the no-stream path use the ResultActionStatus envelope.
            // AllowGet only lets a GET response carry JSON; the action itself accepts POST.
            return Json(new ResultActionStatus<String>(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Creates one attachment object per portal file under the document's message-attachments
        /// property, then one signature object per supplied signature under that attachment. Files
        /// are handled in array order, and each file is created before its signatures because they
        /// need its OID as parent. A Base64 error throws FormatException and stops the loop;
        /// attachments already created stay on the document.
        /// </summary>
        private void _ProcessAttachment(IJalmeZoSession userSession, DS.OID newDocumentOID, NewDocumentFile[] files)
        {
            for (int i = 0; i < files.Length; i++)
            {
                string newDocumentFileName = files[i].FileName; //Имя файла
                // Starts as an empty array, so a missing or empty body gives zero bytes and the
                // data property is skipped below.
                byte[] fileBody = new byte[]{};
                if (files[i].FileBody != null && files[i].FileBody.Length > 0)
                {
                    fileBody = System.Convert.FromBase64String(files[i].FileBody);
                }
                // GetExtension returns the extension with its dot: "scan.pdf" gives ".pdf", a name
                // without a dot gives an empty string, and a null name gives null.
                string fileNameExtension = System.IO.Path.GetExtension(newDocumentFileName); //Расширение файла

                List<DS.ObjectProperty> fileProperties = new List<DS.ObjectProperty>();
                fileProperties.Add(
                    ObjectPropertyBuilder.Create(Attachment.CategoryOID,
                                                 PropertyTags.ObjectCategoryOID)); //Категория
                // The same portal file name fills the display, long, short and path name
                // properties; no separate short form or path is derived.
                fileProperties.Add(
                    ObjectPropertyBuilder.Create(newDocumentFileName,
                                                 PropertyTags.DisplayName)); //Attachment DisplayName
                fileProperties.Add(
                    ObjectPropertyBuilder.Create(newDocumentFileName,
                                                 Attachment.PR_ATTACH_LONG_FILENAME)); //Имя вложенного файла
                fileProperties.Add(
                    ObjectPropertyBuilder.Create(newDocumentFileName, Attachment.PR_ATTACH_FILENAME));
                    //Короткое имя вложенного файла
                fileProperties.Add(
                    ObjectPropertyBuilder.Create(newDocumentFileName,
                                                 Attachment.PR_ATTACH_LONG_PATHNAME)); //Полное имя вложенного файла
                fileProperties.Add(
                    ObjectPropertyBuilder.Create(fileNameExtension,
                                                 Attachment.PR_ATTACH_EXTENSION)); //Расширение файла
                // The portal FileID is stored as received, so the attachment can be matched to the
                // portal's file by that value.
                fileProperties.Add(ObjectPropertyBuilder.Create(files[i].FileID, _PortalFileIDTag)); //ID Файлу для порталу

                // Every attachment created here is marked read-only.
                fileProperties.Add(ObjectPropertyBuilder.Create(true,
                                             Attachment.PR_ATTACH_READONLY)); //Отметить, что файл только для чтения

                // A file with no content still gets an attachment object with its names and
                // FileID, only without binary data.
                if (fileBody != null && fileBody.Length > 0)
                {
                    fileProperties.Add(
                        ObjectPropertyBuilder.Create(fileBody,
                                                     Attachment.PR_ATTACH_DATA_BIN)); //Файл Bin
                }

                // The attachment is created under Message.PR_MESSAGE_ATTACHMENTS of the document.
                // Its OID is needed right away as the parent for the signatures.
                DS.OID newDocumentFileOID =
                    userSession.ObjectDataManager.CreateObject(
                        newDocumentOID, Message.PR_MESSAGE_ATTACHMENTS,
                        fileProperties.ToArray());

                // Files without signatures skip this block; the attachment alone is kept.
                if (files[i].Signatures != null && files[i].Signatures.Length > 0)
                {
                    for (int x = 0; x < files[i].Signatures.Length; x++)
                    {
                        // A missing or empty signature text passes a zero-length array, so a
                        // signature object is still created, with an empty signature value.
                        byte[] signatureBody = new byte[]{};
                        if (files[i].Signatures[x].SignatureBody != null && files[i].Signatures[x].SignatureBody.Length > 0)
                        {
                            signatureBody = System.Convert.FromBase64String(files[i].Signatures[x].SignatureBody);
                        }
                        // The file name is passed along so the signature gets the same display
                        // name and a ".p7s" file name derived from it.
                        _CreateDigitalSignatureInFile(userSession, newDocumentFileOID, newDocumentFileName,
                            files[i].Signatures[x].SignatureAuthor, signatureBody);
                    }
                }
            }
        }

        /// <summary>
        /// Электронная заявка-присоединение (для юридических лиц).
        /// </summary>
        /// <param name="userInfo">Информация о пользователе.</param>
        /// <returns>Идентификатор созданного документа. Формат GUID в string представлении.</returns>
        [HttpPost]
        public ActionResult NewElectricityStatementAccessionLegalEntity(
            ConnectUserInfo userInfo)
        {
            // Same result, stream and folder rules as the individual variant. The applicant is
            // recorded as a correspondent organisation with contact persons instead of a physical
            // person, and accounting points replace the benefit table.
            string result = "-1";
            DS.OID documentOID = OID.Unspecified;

            Stream streamXmlData = Request.InputStream;
            if (streamXmlData != null)
            {
                try
                {
                    //Logon
                    IJalmeZoSession userSession = null;
                    // A blank login yields null, and the throw below turns it into a 400 response
                    // through the outer catch.
                    userSession = _DoConnect(userInfo.Login, userInfo.Password);
                    if (userSession == null)
                    {
                        throw new JalmeZoException(Resource.LoginNotSpecifiedErrorText);
                    }

                    //Считываем файл
                    string tempPath = System.IO.Path.GetTempFileName();

                    using (var reader = new StreamReader(streamXmlData))
                    {
                        string body = reader.ReadToEnd();
                        // The body is copied to a fresh temp file that GetTempFileName has already
                        // created empty.
                        System.IO.File.AppendAllText(tempPath, body);
                    }

                    //провести десериализацию
                    ElectricityStatementAccessionLegalEntity newDocument = new ElectricityStatementAccessionLegalEntity();
                    try
                    {
                        using (FileStream fstream = System.IO.File.Open(tempPath, FileMode.Open))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(ElectricityStatementAccessionLegalEntity));
                            // Malformed XML, or a root element that does not match
                            // ElectricityStatementAccessionLegalEntity, throws and is reported by
                            // the catch below.
                            newDocument = (ElectricityStatementAccessionLegalEntity)serializer.Deserialize(fstream);
                        }
                    }
                    catch (Exception excConvertXML)
                    {
                        // Not guarded by its own try; a failed deletion replaces the serializer
                        // message with its own in the outer catch.
                        System.IO.File.Delete(tempPath);
                        return new JsonHttpStatusResult(new ErrorResult<String>(excConvertXML.Message),
                            HttpStatusCode.BadRequest);
                    }

                    try
                    {
                        // Deletion errors are ignored once the model is in memory.
                        System.IO.File.Delete(tempPath);
                    }
                    catch
                    {
                    }

                    // Throws when the user has no department link, before anything is created.
                    DS.OID onRegistrationFolder = _GetOnRegistrationFolder(userSession);

                    List<DS.ObjectProperty> documentProperties = new List<DS.ObjectProperty>();
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(_ElectricityStatementAccessionLegalEntityCategoryOID,
                                                     PropertyTags.ObjectCategoryOID)); //Категория

                    string documentDisplayName = "Електроенергія. Заява-приєднання (юридична особа)"; //Заголовок

                    StringBuilder stringBuilderApplicantName = new StringBuilder();

                    // The name parts are still stored as dictionary-record OIDs. The OIDs stay
                    // local to each block, because no physical person is built from them here.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantLastName))
                    {
                        stringBuilderApplicantName.Append(newDocument.ApplicantLastName);
                        DS.OID applicantLastNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantLastName,
                                                           PhysicalPerson.Schema.Objects.LastNameDictionaryOID,
                                                           PhysicalPerson.Schema.Objects.LastNameCategoryOID,
                                                           false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantLastNameOID, _ApplicantLastNameTag));
                    }

                    if (!String.IsNullOrEmpty(newDocument.ApplicantFirstName))
                    {
                        if (stringBuilderApplicantName.Length > 0)
                        {
                            stringBuilderApplicantName.Append(" ");
                        }
                        stringBuilderApplicantName.Append(newDocument.ApplicantFirstName);
                        DS.OID applicantFirstNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantFirstName,
                                                           PhysicalPerson.Schema.Objects.FirstNameDictionaryOID,
                                                           PhysicalPerson.Schema.Objects.FirstNameCategoryOID,
                                                           false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantFirstNameOID, _ApplicantFirstNameTag));
                    }

                    if (!String.IsNullOrEmpty(newDocument.ApplicantMiddleName))
                    {
                        if (stringBuilderApplicantName.Length > 0)
                        {
                            stringBuilderApplicantName.Append(" ");
                        }
                        stringBuilderApplicantName.Append(newDocument.ApplicantMiddleName);
                        DS.OID applicantMiddleNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantMiddleName,
                                                           PhysicalPerson.Schema.Objects.MiddleNameDictionaryOID,
                                                           PhysicalPerson.Schema.Objects.MiddleNameCategoryOID, false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantMiddleNameOID, _ApplicantMiddleNameTag));
                    }

                    // The title prefers the organisation name and falls back to the person's name.
                    // For example, organisation "X" and name "A B" give the base + " - X", and no
                    // organisation with name "A B" gives the base + " - A B".
                    if (!String.IsNullOrEmpty(newDocument.ApplicantOrganizationName))
                    {
                        documentDisplayName += " - " + newDocument.ApplicantOrganizationName;
                    }
                    else if (stringBuilderApplicantName.Length > 0)
                    {
                        documentDisplayName += " - " + stringBuilderApplicantName.ToString();
                    }
                    // The organisation name is stored even when empty, while the correspondent
                    // below needs it to be non-empty.
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantOrganizationName,
                                                                        _ApplicantOrganizationNameTag));
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(documentDisplayName,
                                                     PropertyTags.DisplayName)); //Заголовок (диспетчерский)

                    // The identification code is the correspondent search key, so an existing
                    // correspondent with that code is reused. The four responsible-person
                    // arguments are empty, so only the applicant can become a contact person. An
                    // empty organisation name returns unspecified and no correspondent is linked.
                    DS.OID korrespondentOID = _GetOrCreateKorrespondent(userSession, newDocument.ApplicantIdentificationCode,
                                                                        newDocument.ApplicantOrganizationName,
                                                                        newDocument.ApplicantLastName,
                                                                        newDocument.ApplicantFirstName, 
                                                                        newDocument.ApplicantMiddleName,
                                                                        newDocument.ApplicantPhone, 
                                                                        newDocument.ApplicantEmail,
                                                                        String.Empty,
                                                                        String.Empty,
                                                                        String.Empty,
                                                                        String.Empty);
                    // The link is added only when a correspondent was found or created.
                    if (!korrespondentOID.IsEmptyOrUnspecified())
                    {
                        documentProperties.Add(ObjectPropertyBuilder.Create(korrespondentOID,
                                                                            Schema.IncomingDocument.Attributes.EDMS_FIELD_KORRESPONDENT.Tag));
                        //Корреспондент
                    }

                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ApplicantIdentificationCode,
                                                     _ApplicantIdentificationCodeTag)); //Електроенергія. Заява-приєднання (юридична особа): ідентифікаційний код заявника
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ApplicantPassportSeries,
                                                     _ApplicantPassportSeriesTag)); //Електроенергія. Заява-приєднання (юридична особа): серія паспорта заявника
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ApplicantPassportNumber,
                                                     _ApplicantPassportNumberTag)); //Електроенергія. Заява-приєднання (юридична особа): номер паспорта заявника
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantPhone,
                                                                        _ApplicantPhoneTag)); //Електроенергія. Заява-приєднання (юридична особа): телефон заявника
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantEmail,
                                                                        _ApplicantEmailTag)); //Електроенергія. Заява-приєднання (юридична особа): e-mail заявника

                    // The service type is a record in the service-type dictionary, matched by
                    // unique name and created when absent.
                    if (!String.IsNullOrEmpty(newDocument.ServiceType))
                    {
                        DS.OID serviceTypeOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ServiceType,
                                                                                _ServiceTypeDictionaryOID,
                                                                                BusinessLogic.Schema.DictionaryDocument.Category.OID, true);

                        documentProperties.Add(ObjectPropertyBuilder.Create(serviceTypeOID, _ServiceTypeTag));
                        //Електроенергія. Заява-приєднання (юридична особа): вид розрахунків
                    }

                    // Both registry numbers are stored as plain text, even when empty.
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.RegistryEntryNumber,
                                                                        _RegistryEntryNumberTag));
                    //Електроенергія. Заява-приєднання (юридична особа): витяг з Єдиного державного реєстру юридичних осіб, фізичних осіб - підприємців та громадських формувань
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.RegNumObject, _RegNumObjectTag));
                    //Електроенергія. Заява-приєднання (юридична особа): реєстраційний номер облікової картки платника податків на об’єкт

                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ContractNumber,
                                                                        _ContractNumberTag));
                    //Електроенергія. Заява-приєднання (юридична особа): номер договору

                    if (!String.IsNullOrEmpty(newDocument.StartDate))
                    {
                        // Same parsing as the individual variant: the current culture decides day
                        // and month order, and the Now value is never stored.
                        DateTime startDate = DateTime.Now;
                        bool startDateParsed = false;
                        try
                        {
                            startDateParsed = DateTime.TryParse(newDocument.StartDate, out startDate);
                        }
                        catch
                        { 
                        }
                        if (startDateParsed)
                        {
                            documentProperties.Add(ObjectPropertyBuilder.Create(startDate, _StartDateTag)); //Ел.Заява-приєднання: дата
                        }

                    }

                    // The legal-address parts go into the shared region, district and settlement
                    // dictionaries, looked up by display name, under the Legal tags.
                    if (!String.IsNullOrEmpty(newDocument.LegalRegion))
                    {
                        DS.OID applicantLegalRegionOID = _GetOrCreateRecordInDictionary(userSession, newDocument.LegalRegion,
                                                                                         PhysicalPerson.Schema.Objects.RegionDictionaryOID,
                                                                                         PhysicalPerson.Schema.Objects.RegionCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantLegalRegionOID,
                                                                            _LegalRegionTag));
                        //Електроенергія. Заява-приєднання (юридична особа): область юр. адреса заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.LegalDistrict))
                    {
                        DS.OID applicantDistrictOID = _GetOrCreateRecordInDictionary(userSession, newDocument.LegalDistrict,
                                                                                      PhysicalPerson.Schema.Objects.DistrictDictionaryOID,
                                                                                      PhysicalPerson.Schema.Objects.DistrictCategoryOID, false);
                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantDistrictOID,
                                                                            _LegalDistrictTag));
                        //Електроенергія. Заява-приєднання (юридична особа): район юр. адреса заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.LegalLocality))
                    {
                        DS.OID applicantLocalityOID = _GetOrCreateRecordInDictionary(userSession, newDocument.LegalLocality,
                                                                                      PhysicalPerson.Schema.Objects.SettlementDictionaryOID,
                                                                                      PhysicalPerson.Schema.Objects.SettlementCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantLocalityOID,
                                                                            _LegalLocalityTag));
                        //Електроенергія. Заява-приєднання (юридична особа): налесений пункт юр. адреса заявника
                    }
                    // The legal street address and postal code are text, stored even when empty.
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.LegalAddress,
                                                                        _LegalAddressTag));
                    //Електроенергія. Заява-приєднання (юридична особа): вулиця, будинок, квартира юр. адреса заявника
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.LegalPostalCode,
                                                                        _LegalPostalCodeTag));
                    //Електроенергія. Заява-приєднання (юридична особа): поштовий індекс юр. адреса заявника

                    if (!String.IsNullOrEmpty(newDocument.ApplicantPassportIs2016))
                    {
                        // A non-empty value that does not parse still stores false, because
                        // TryParse leaves its output false on failure.
                        Boolean passportIs2016 = false;
                        try
                        {
                            Boolean.TryParse(newDocument.ApplicantPassportIs2016, out passportIs2016);
                        }
                        catch
                        { 
                        }
                        documentProperties.Add(ObjectPropertyBuilder.Create(passportIs2016, _ApplicantPassportIs2016Tag)); //Ел.Заява-приєднання: кінцевий споживач
                    }
                    // Added only when present.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantIdNumber))
                    {
                        documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantIdNumber, _ApplicantIdNumberTag)); //Ел.Заява-приєднання: серія та номер ID-карти
                    }
                    
                    if (!String.IsNullOrEmpty(newDocument.CommercialOffer))
                    {
                        // Matched by unique name in the commercial-offer dictionary, as in the
                        // other variants.
                        DS.OID commercialOfferOID = _GetOrCreateRecordInDictionary(userSession, newDocument.CommercialOffer,
                                                                                    _CommercialOfferDictionaryOID,
                                                                                    BusinessLogic.Schema.DictionaryDocument.Category.OID, true);
                        

                        documentProperties.Add(ObjectPropertyBuilder.Create(commercialOfferOID, _CommercialOfferTag)); //Ел.Заява-приєднання: комерційна пропозиція
                    }
                    // EDRPOU and IBAN are written under tags from the module schema, not under
                    // _ApplicantEDRPOUTag and _IbanTag, which the agreement endpoints use.
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.EDRPOU, Schema.ElectricityStatementAccessionLegalEntity.Attributes.EDRPOU.Tag)); //ЕДРПОУ

                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.IBAN, Schema.ElectricityStatementAccessionLegalEntity.Attributes.IBAN.Tag)); //IBAN

                    //Признак того, что документ пришел с портала
                    documentProperties.Add(ObjectPropertyBuilder.Create(true, _DocumentFromPortalTag));

                    bool isAdd = false;
                    // Same folder choice as every document endpoint: the portal folder plus a link
                    // into registration, or registration alone, or a 400 response.
                    if (userSession.ObjectDataManager.GetExistance(Schema.Folders.PortalDocumentsFolderOID))
                    {
                        isAdd = true;
                        //Если в системе создана спец. папка портала засовываем туда
                        documentOID = userSession.ObjectDataManager.CreateObject(
                            Schema.Folders.PortalDocumentsFolderOID, BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                            documentProperties.ToArray());
                        //Помещаем документ на регистрацию
                        if (!onRegistrationFolder.IsEmptyOrUnspecified())
                        {
                            // The document created above is linked into the registration folder by
                            // its OID.
                            userSession.ObjectDataManager.AddChild(onRegistrationFolder,
                                                                   BusinessLogic.Schema.Folder.Attributes.Documents
                                                                                .Tag, documentOID);
                        }
                    }
                    else if (!onRegistrationFolder.IsEmptyOrUnspecified())
                    {
                        // Used when no portal folder exists; it needs a resolved registration
                        // inbox.
                        isAdd = true;
                        //Если спец. папки портала нету. Помещает документ сразу на регистрацию
                        documentOID = userSession.ObjectDataManager.CreateObject(onRegistrationFolder,
                                                      BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                                                      documentProperties.ToArray());
                    }

                    // No object has been created when this returns.
                    if (!isAdd)
                    {
                        return new JsonHttpStatusResult(
                            new ErrorResult<String>(
                                string.Format("No link to the registration folder in department in the user {0}",
                                              userSession.UserId.ToStringRepresentation())),
                            HttpStatusCode.BadRequest);
                    }

                    //Таблица точек учета
                    if (newDocument.AccountingPoints != null)
                    {
                        // Each accounting point becomes a child under the schema's
                        // AccountingPoints property. A failure inside this loop returns 400
                        // although the document and the earlier points already exist.
                        for (Int32 i = 0; i < newDocument.AccountingPoints.Length; i++)
                        {
                            List<DS.ObjectProperty> properties = new List<DS.ObjectProperty>();
                            // Accounting-point rows take their category from the module schema,
                            // not from a field of this class, and all get the same fixed display
                            // name.
                            properties.Add(
                                ObjectPropertyBuilder.Create(Schema.AccountingPoint.Category.ID,
                                                             PropertyTags.ObjectCategoryOID)); //Категория
                            properties.Add(
                                ObjectPropertyBuilder.Create("ЕІС точка обліку", PropertyTags.DisplayName)); //DisplayName

                            // The DSO/TSO name and the object name are stored as text on each row,
                            // even when empty.
                            properties.Add(ObjectPropertyBuilder.Create(newDocument.AccountingPoints[i].DsoTsoName,
                                                                        _DsoTsoNameTag)); //Назва точки обліку DSO/TSO
                            properties.Add(ObjectPropertyBuilder.Create(newDocument.AccountingPoints[i].ObjectName,_ObjectNameTag)); //Назва об’єкта

                            // A point's address parts reuse the tags and dictionaries of the
                            // document-level object address, but are written on the row.
                            if (!String.IsNullOrEmpty(newDocument.AccountingPoints[i].ObjectRegion))
                            {
                                DS.OID objectRegionOID = _GetOrCreateRecordInDictionary(userSession, newDocument.AccountingPoints[i].ObjectRegion,
                                                                                         PhysicalPerson.Schema.Objects.RegionDictionaryOID,
                                                                                         PhysicalPerson.Schema.Objects.RegionCategoryOID, false);
                                
                                properties.Add(ObjectPropertyBuilder.Create(objectRegionOID, _ObjectRegionTag)); //Область об’єкта
                            }
                            if (!String.IsNullOrEmpty(newDocument.AccountingPoints[i].ObjectDistrict))
                            {
                                DS.OID objectDistrictOID = _GetOrCreateRecordInDictionary(userSession, newDocument.AccountingPoints[i].ObjectDistrict,
                                                                                           PhysicalPerson.Schema.Objects.DistrictDictionaryOID,
                                                                                           PhysicalPerson.Schema.Objects.DistrictCategoryOID, false);

                                properties.Add(ObjectPropertyBuilder.Create(objectDistrictOID, _ObjectDistrictTag)); //Район об’єкта
                            }
                            if (!String.IsNullOrEmpty(newDocument.AccountingPoints[i].ObjectLocality))
                            {
                                DS.OID objectLocalityOID = _GetOrCreateRecordInDictionary(userSession, newDocument.AccountingPoints[i].ObjectLocality,
                                                                                           PhysicalPerson.Schema.Objects.SettlementDictionaryOID,
                                                                                           PhysicalPerson.Schema.Objects.SettlementCategoryOID, false);
                                
                                properties.Add(ObjectPropertyBuilder.Create(objectLocalityOID, _ObjectLocalityTag)); //Населений пункт об’єкта
                            }
                            properties.Add(ObjectPropertyBuilder.Create(newDocument.AccountingPoints[i].ObjectAddress,_ObjectAddressTag));
                            //Вулиця, будинок, квартира об’єкта
                            properties.Add(ObjectPropertyBuilder.Create(newDocument.AccountingPoints[i].ObjectPostalCode,_ObjectPostalCodeTag));
                            //Поштовий індекс об’єкта

                            properties.Add(ObjectPropertyBuilder.Create(newDocument.AccountingPoints[i].EICCode, _EicCodeTag));
                            //Код ЕІС

                            if (!String.IsNullOrEmpty(newDocument.AccountingPoints[i].Group))
                            {
                                // The group is found or created by unique name in the group
                                // dictionary; an empty value leaves the property off the row.
                                DS.OID groupOID = _GetOrCreateRecordInDictionary(userSession, newDocument.AccountingPoints[i].Group,
                                                                                  _GroupDictionaryOID,
                                                                                  BusinessLogic.Schema.DictionaryDocument.Category.OID, true);
                                

                                properties.Add(ObjectPropertyBuilder.Create(groupOID, _GroupTag)); //Група
                            }
                            if (!String.IsNullOrEmpty(newDocument.AccountingPoints[i].VoltageClass))
                            {
                                // The voltage class follows the same unique-name rule in its own
                                // dictionary.
                                DS.OID classVoltageOID = _GetOrCreateRecordInDictionary(userSession, newDocument.AccountingPoints[i].VoltageClass,
                                                                                         _VoltageClassDictionaryOID,
                                                                                         BusinessLogic.Schema.DictionaryDocument.Category.OID, true);
                                

                                properties.Add(ObjectPropertyBuilder.Create(classVoltageOID, _VoltageClassTag)); //Клас напруги
                            }

                            // The row's OID is not kept; each point is created independently, in
                            // array order.
                            userSession.ObjectDataManager.CreateObject(documentOID, Schema.ElectricityStatementAccessionLegalEntity.Attributes.AccountingPoints.Tag, properties.ToArray());
                        }
                    }

                    //Attachment
                    if (newDocument.Files != null && newDocument.Files.Length > 0)
                    {
                        // Attachments are added after all accounting points.
                        _ProcessAttachment(userSession, documentOID, newDocument.Files);
                    }            

                    // The returned text is the identifier later callbacks must send back as
                    // RecordID.
                    result = documentOID.ToStringRepresentation();
                }
                catch (Exception exc)
                {
                    // Only the exception message reaches the caller, with status 400.
                    return new JsonHttpStatusResult(
                        new ErrorResult<String>(exc.Message),
                        HttpStatusCode.BadRequest);
                }
            }

            // Also returns "-1" when there was no request stream.
            return Json(new ResultActionStatus<String>(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Электронная заявка-присоединение (для физических лиц).
        /// </summary>
        /// <param name="userInfo">Информация о пользователе.</param>
        /// <returns>Идентификатор созданного документа. Формат GUID в string представлении.</returns>
        [HttpPost]
        public ActionResult NewGasStatementAccessionIndividual(
            ConnectUserInfo userInfo)
        {
            // Gas variant for individuals. It follows the same flow but stores no passport fields
            // and has no child table other than attachments.
            string result = "-1";
            DS.OID documentOID = OID.Unspecified;

            Stream streamXmlData = Request.InputStream;
            if (streamXmlData != null)
            {
                try
                {
                    //Logon
                    IJalmeZoSession userSession = null;
                    // A blank login gives null here and a 400 response through the throw below.
                    userSession = _DoConnect(userInfo.Login, userInfo.Password);
                    if (userSession == null)
                    {
                        throw new JalmeZoException(Resource.LoginNotSpecifiedErrorText);
                    }

                    //Считываем файл
                    string tempPath = System.IO.Path.GetTempFileName();

                    using (var reader = new StreamReader(streamXmlData))
                    {
                        string body = reader.ReadToEnd();
                        // The body is copied into the empty temp file created just above.
                        System.IO.File.AppendAllText(tempPath, body);
                    }

                    //провести десериализацию
                    GasStatementAccessionIndividual newDocument = new GasStatementAccessionIndividual();
                    try
                    {
                        using (FileStream fstream = System.IO.File.Open(tempPath, FileMode.Open))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(GasStatementAccessionIndividual));
                            // Errors in mapping XML onto GasStatementAccessionIndividual are
                            // reported as 400 with the serializer's message.
                            newDocument = (GasStatementAccessionIndividual)serializer.Deserialize(fstream);
                        }
                    }
                    catch (Exception excConvertXML)
                    {
                        // An unguarded deletion; its own failure would replace the serializer
                        // message.
                        System.IO.File.Delete(tempPath);
                        return new JsonHttpStatusResult(new ErrorResult<String>(excConvertXML.Message),
                            HttpStatusCode.BadRequest);
                    }

                    try
                    {
                        // Errors are swallowed here, so a leftover temp file never fails the
                        // request.
                        System.IO.File.Delete(tempPath);
                    }
                    catch
                    {
                    }

                    // Resolved up front; it throws for a user without a department.
                    DS.OID onRegistrationFolder = _GetOnRegistrationFolder(userSession);

                    List<DS.ObjectProperty> documentProperties = new List<DS.ObjectProperty>();
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(_GasStatementAccessionIndividualCategoryOID,
                                                     PropertyTags.ObjectCategoryOID)); //Категория

                    string documentDisplayName = "Газ. Заява-приєднання (фізична особа)"; //Заголовок

                    StringBuilder stringBuilderApplicantName = new StringBuilder();

                    // Kept outside the if so the person search receives OID.Unspecified when the
                    // last name is missing.
                    DS.OID applicantLastNameOID = OID.Unspecified;
                    if (!String.IsNullOrEmpty(newDocument.ApplicantLastName))
                    {
                        stringBuilderApplicantName.Append(newDocument.ApplicantLastName);
                        applicantLastNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantLastName,
                                                           PhysicalPerson.Schema.Objects.LastNameDictionaryOID, PhysicalPerson.Schema.Objects.LastNameCategoryOID,
                                                           false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantLastNameOID, _ApplicantLastNameTag));
                    }

                    DS.OID applicantFirstNameOID = OID.Unspecified;
                    if (!String.IsNullOrEmpty(newDocument.ApplicantFirstName))
                    {
                        if (stringBuilderApplicantName.Length > 0)
                        {
                            stringBuilderApplicantName.Append(" ");
                        }
                        stringBuilderApplicantName.Append(newDocument.ApplicantFirstName);
                        applicantFirstNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantFirstName,
                                                           PhysicalPerson.Schema.Objects.FirstNameDictionaryOID,
                                                           PhysicalPerson.Schema.Objects.FirstNameCategoryOID,
                                                           false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantFirstNameOID, _ApplicantFirstNameTag));
                    }

                    DS.OID applicantMiddleNameOID = OID.Unspecified;
                    if (!String.IsNullOrEmpty(newDocument.ApplicantMiddleName))
                    {
                        if (stringBuilderApplicantName.Length > 0)
                        {
                            stringBuilderApplicantName.Append(" ");
                        }
                        stringBuilderApplicantName.Append(newDocument.ApplicantMiddleName);
                        applicantMiddleNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantMiddleName,
                                                           PhysicalPerson.Schema.Objects.MiddleNameDictionaryOID,
                                                           PhysicalPerson.Schema.Objects.MiddleNameCategoryOID, false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantMiddleNameOID, _ApplicantMiddleNameTag));
                    }

                    // Title: the base text, plus " - " and the joined name when any name part
                    // exists.
                    if (stringBuilderApplicantName.Length > 0)
                    {
                        documentDisplayName += " - " + stringBuilderApplicantName.ToString();
                    }

                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(documentDisplayName,
                                                     PropertyTags.DisplayName)); //Заголовок (диспетчерский)

                    // Finds or creates the physical person from the name OIDs, phone and email;
                    // the person is linked as author only when an OID comes back.
                    DS.OID physicalPersonOID = _GetOrCreatePhysicalPerson(userSession,
                                                                          stringBuilderApplicantName.ToString(), applicantLastNameOID,
                                                                          applicantFirstNameOID, applicantMiddleNameOID,
                                                                          newDocument.ApplicantPhone, newDocument.ApplicantEmail);
                    if (!physicalPersonOID.IsEmptyOrUnspecified())
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(physicalPersonOID,
                                                         Schema.IncomingDocument.Attributes.CITIZEN_REQUEST_AUTHOR.Tag));
                        //Автор
                    }

                    // Code, phone and email are stored unconditionally; a gas individual has no
                    // passport properties.
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ApplicantIdentificationCode,
                                                     _ApplicantIdentificationCodeTag)); //Газ. Заява-приєднання: ідентифікаційний код заявника
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantPhone,
                                                                        _ApplicantPhoneTag)); //Газ. Заява-приєднання: телефон заявника
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantEmail,
                                                                        _ApplicantEmailTag)); //Газ. Заява-приєднання: e-mail заявника

                    //Вид розрахунків
                    if (!String.IsNullOrEmpty(newDocument.CalculationType))
                    {
                        // CalculationType is looked up by unique name in the consumer-calculation
                        // dictionary and stored under _CalculationTypeTag.
                        DS.OID serviceTypeOID = _GetOrCreateRecordInDictionary(userSession, newDocument.CalculationType,
                                                                                _ConsumerCalculationDictionaryOID,
                                                                                BusinessLogic.Schema.DictionaryDocument.Category.OID, true);

                        documentProperties.Add(ObjectPropertyBuilder.Create(serviceTypeOID, _CalculationTypeTag));
                        //Газ. Заява-приєднання: вид розрахунків
                    }

                    // The operator name is stored as text under _OperatorNameTag.
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.OperatorName, _OperatorNameTag));
                    //Газ. Заява-приєднання: назва ОСР

                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ObjectName, _ObjectNameTag));
                    //Газ. Заява-приєднання: назва об’єкта

                    if (!String.IsNullOrEmpty(newDocument.ObjectRegion))
                    {
                        // Object address parts are linked through the shared region, district and
                        // settlement dictionaries, each only when non-empty.
                        DS.OID objectRegionOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ObjectRegion,
                                                                                 PhysicalPerson.Schema.Objects.RegionDictionaryOID,
                                                                                 PhysicalPerson.Schema.Objects.RegionCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(objectRegionOID,
                                                                            _ObjectRegionTag));
                        //Газ. Заява-приєднання: область об’єкта
                    }
                    if (!String.IsNullOrEmpty(newDocument.ObjectDistrict))
                    {
                        DS.OID objectDistrictOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ObjectDistrict,
                                                                                   PhysicalPerson.Schema.Objects.DistrictDictionaryOID,
                                                                                   PhysicalPerson.Schema.Objects.DistrictCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(objectDistrictOID,
                                                                            _ObjectDistrictTag));
                        //Газ. Заява-приєднання: район об’єкта
                    }
                    if (!String.IsNullOrEmpty(newDocument.ObjectLocality))
                    {
                        DS.OID objectLocalityOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ObjectLocality,
                                                                                   PhysicalPerson.Schema.Objects.SettlementDictionaryOID,
                                                                                   PhysicalPerson.Schema.Objects.SettlementCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(objectLocalityOID,
                                                                            _ObjectLocalityTag));
                        //Газ. Заява-приєднання: населений пункт об’єкта
                    }
                    // The object's street and postal code are stored as text, even when empty.
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ObjectAddress, _ObjectAddressTag));
                    //Газ. Заява-приєднання: вулиця, будинок, квартира об’єкта
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ObjectPostalCode,
                                                                        _ObjectPostalCodeTag));
                    //Газ. Заява-приєднання: поштовий індекс об’єкта

                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.EICCode, _EicCodeTag));
                    //Газ. Заява-приєднання: код ЕІС
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.PersonalAccount,
                                                     _PersonalAccountTag));
                    //Газ. Заява-приєднання: особовий рахунок
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ContractNumber,
                                                     _ContractNumberTag));
                    //Газ. Заява-приєднання: номер договору
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ValueInHeatingPeriod,
                                                     _ValueInHeatingPeriodTag));
                    //Газ. Заява-приєднання: значення у опалювальний період
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ValueInInterheatingPeriod,
                                                     _ValueInInterheatingPeriodTag));
                    //Газ. Заява-приєднання: значення у неопалювальний період

                    if (!String.IsNullOrEmpty(newDocument.AccordingSettlementBook))
                    {
                        // Unlike ApplicantPassportIs2016, this flag is written only when the text
                        // parses. "true" stores true, "false" stores false, and "yes" leaves the
                        // property off.
                        try
                        {
                            Boolean value;
                            if (Boolean.TryParse(newDocument.AccordingSettlementBook, out value))
                            {
                                documentProperties.Add(ObjectPropertyBuilder.Create(value,
                                                                                    _AccordingSettlementBookTag));
                            }
                            //Газ. Заява-приєднання: згідно розрахункової книжки
                        }
                        catch
                        { 
                        }
                    }

                    // Same rule as the flag above: stored only on a successful parse.
                    if (!String.IsNullOrEmpty(newDocument.AccordingToPaymentDocuments))
                    {
                        try
                        {
                            Boolean value;
                            if (Boolean.TryParse(newDocument.AccordingToPaymentDocuments, out value))
                            {
                                documentProperties.Add(ObjectPropertyBuilder.Create(value,
                                                                                    _AccordingToPaymentDocumentsTag));
                            }
                            //Газ. Заява-приєднання: поточний місяць згідно розрахункових документів
                        }
                        catch
                        { 
                        }
                    }

                    // Commercial offer as a unique-name dictionary record.
                    if (!String.IsNullOrEmpty(newDocument.CommercialOffer))
                    {
                        DS.OID commercialOfferOID = _GetOrCreateRecordInDictionary(userSession, newDocument.CommercialOffer,
                                                                                    _CommercialOfferDictionaryOID,
                                                                                    BusinessLogic.Schema.DictionaryDocument.Category.OID, true);

                        documentProperties.Add(ObjectPropertyBuilder.Create(commercialOfferOID, _CommercialOfferTag)); //Газ. Заява-приєднання: комерційна пропозиція
                    }
                    
                    //Признак того, что документ пришел с портала
                    documentProperties.Add(ObjectPropertyBuilder.Create(true, _DocumentFromPortalTag));

                    bool isAdd = false;
                    // Portal folder first, with a link into registration; otherwise registration
                    // alone; otherwise the 400 response below.
                    if (userSession.ObjectDataManager.GetExistance(Schema.Folders.PortalDocumentsFolderOID))
                    {
                        isAdd = true;
                        //Если в системе создана спец. папка портала засовываем туда
                        documentOID = userSession.ObjectDataManager.CreateObject(
                            Schema.Folders.PortalDocumentsFolderOID, BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                            documentProperties.ToArray());
                        //Помещаем документ на регистрацию
                        if (!onRegistrationFolder.IsEmptyOrUnspecified())
                        {
                            userSession.ObjectDataManager.AddChild(onRegistrationFolder,
                                                                      BusinessLogic.Schema.Folder.Attributes.Documents
                                                                                   .Tag, documentOID);
                        }
                    }
                    else if (!onRegistrationFolder.IsEmptyOrUnspecified())
                    {
                        isAdd = true;
                        //Если спец. папки портала нету. Помещает документ сразу на регистрацию
                        documentOID = userSession.ObjectDataManager.CreateObject(onRegistrationFolder,
                                                      BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                                                      documentProperties.ToArray());
                    }

                    // Nothing has been created when this returns.
                    if (!isAdd)
                    {
                        return new JsonHttpStatusResult(
                            new ErrorResult<String>(
                                string.Format("No link to the registration folder in department in the user {0}",
                                              userSession.UserId.ToStringRepresentation())),
                            HttpStatusCode.BadRequest);
                    }

                    //Attachment
                    if (newDocument.Files != null && newDocument.Files.Length > 0)
                    {
                        // Attachments are the only children created for this document type.
                        _ProcessAttachment(userSession, documentOID, newDocument.Files);
                    }

                    // The new document OID as text.
                    result = documentOID.ToStringRepresentation();
                }
                catch (Exception exc)
                {
                    return new JsonHttpStatusResult(
                        new ErrorResult<String>(exc.Message),
                        HttpStatusCode.BadRequest);
                }
            }

            return Json(new ResultActionStatus<String>(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Электронная заявка-присоединение (для юридических лиц).
        /// </summary>
        /// <param name="userInfo">Информация о пользователе.</param>
        /// <returns>Идентификатор созданного документа. Формат GUID в string представлении.</returns>
        [HttpPost]
        public ActionResult NewGasStatementAccessionLegalEntity(
            ConnectUserInfo userInfo)
        {
            // Gas variant for legal entities. It adds a responsible person and twelve monthly
            // consumption values, and the correspondent gets both the applicant and the
            // responsible person as contacts.
            string result = "-1";
            DS.OID documentOID = OID.Unspecified;

            Stream streamXmlData = Request.InputStream;
            if (streamXmlData != null)
            {
                try
                {
                    //Logon
                    IJalmeZoSession userSession = null;
                    // A blank login becomes a 400 response via the throw below.
                    userSession = _DoConnect(userInfo.Login, userInfo.Password);
                    if (userSession == null)
                    {
                        throw new JalmeZoException(Resource.LoginNotSpecifiedErrorText);
                    }

                    //Считываем файл
                    string tempPath = System.IO.Path.GetTempFileName();

                    using (var reader = new StreamReader(streamXmlData))
                    {
                        string body = reader.ReadToEnd();
                        // The body is copied into the empty temp file.
                        System.IO.File.AppendAllText(tempPath, body);
                    }

                    //провести десериализацию
                    GasStatementAccessionLegalEntity newDocument = new GasStatementAccessionLegalEntity();
                    try
                    {
                        using (FileStream fstream = System.IO.File.Open(tempPath, FileMode.Open))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(GasStatementAccessionLegalEntity));
                            // The XML must map onto GasStatementAccessionLegalEntity; otherwise
                            // the catch returns the serializer message.
                            newDocument = (GasStatementAccessionLegalEntity)serializer.Deserialize(fstream);
                        }
                    }
                    catch (Exception excConvertXML)
                    {
                        // Not guarded; a deletion failure surfaces through the outer catch.
                        System.IO.File.Delete(tempPath);
                        return new JsonHttpStatusResult(new ErrorResult<String>(excConvertXML.Message),
                            HttpStatusCode.BadRequest);
                    }

                    try
                    {
                        // Deletion errors are swallowed after a successful parse.
                        System.IO.File.Delete(tempPath);
                    }
                    catch
                    {
                    }

                    // Throws for a user without a department before anything is written.
                    DS.OID onRegistrationFolder = _GetOnRegistrationFolder(userSession);

                    List<DS.ObjectProperty> documentProperties = new List<DS.ObjectProperty>();
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(_GasStatementAccessionLegalEntityCategoryOID,
                                                     PropertyTags.ObjectCategoryOID)); //Категория

                    string documentDisplayName = "Газ. Заява-приєднання (юридична особа)"; //Заголовок

                    StringBuilder stringBuilderApplicantName = new StringBuilder();

                    // Name parts become dictionary-record OIDs stored on the document; no physical
                    // person is created for a legal entity.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantLastName))
                    {
                        stringBuilderApplicantName.Append(newDocument.ApplicantLastName);
                        DS.OID applicantLastNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantLastName,
                                                           PhysicalPerson.Schema.Objects.LastNameDictionaryOID, PhysicalPerson.Schema.Objects.LastNameCategoryOID,
                                                           false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantLastNameOID, _ApplicantLastNameTag));
                    }

                    if (!String.IsNullOrEmpty(newDocument.ApplicantFirstName))
                    {
                        if (stringBuilderApplicantName.Length > 0)
                        {
                            stringBuilderApplicantName.Append(" ");
                        }
                        stringBuilderApplicantName.Append(newDocument.ApplicantFirstName);
                        DS.OID applicantFirstNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantFirstName,
                                                           PhysicalPerson.Schema.Objects.FirstNameDictionaryOID,
                                                           PhysicalPerson.Schema.Objects.FirstNameCategoryOID,
                                                           false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantFirstNameOID, _ApplicantFirstNameTag));
                    }

                    if (!String.IsNullOrEmpty(newDocument.ApplicantMiddleName))
                    {
                        if (stringBuilderApplicantName.Length > 0)
                        {
                            stringBuilderApplicantName.Append(" ");
                        }
                        stringBuilderApplicantName.Append(newDocument.ApplicantMiddleName);
                        DS.OID applicantMiddleNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantMiddleName,
                                                           PhysicalPerson.Schema.Objects.MiddleNameDictionaryOID,
                                                           PhysicalPerson.Schema.Objects.MiddleNameCategoryOID, false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantMiddleNameOID, _ApplicantMiddleNameTag));
                    }

                    // The organisation name wins for the title; the joined personal name is used
                    // only when the organisation name is empty.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantOrganizationName))
                    {
                        documentDisplayName += " - " + newDocument.ApplicantOrganizationName;
                    }
                    else if (stringBuilderApplicantName.Length > 0)
                    {
                        documentDisplayName += " - " + stringBuilderApplicantName.ToString();
                    }
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(documentDisplayName,
                                                     PropertyTags.DisplayName)); //Заголовок (диспетчерский)

                    // The applicant and the responsible person both become contact persons of the
                    // correspondent when their names are given; only the applicant's contact gets
                    // an email. Empty organisation name means no correspondent.
                    DS.OID korrespondentOID = _GetOrCreateKorrespondent(userSession, newDocument.ApplicantIdentificationCode,
                                                                        newDocument.ApplicantOrganizationName,
                                                                        newDocument.ApplicantLastName,
                                                                        newDocument.ApplicantFirstName, 
                                                                        newDocument.ApplicantMiddleName,
                                                                        newDocument.ApplicantPhone, 
                                                                        newDocument.ApplicantEmail, 
                                                                        newDocument.ResponsiblePersonLastName,
                                                                        newDocument.ResponsiblePersonFirstName,
                                                                        newDocument.ResponsiblePersonMiddleName,
                                                                        newDocument.ResponsiblePersonPhone);
                    if (!korrespondentOID.IsEmptyOrUnspecified())
                    {
                        documentProperties.Add(ObjectPropertyBuilder.Create(korrespondentOID,
                                                                            Schema.IncomingDocument.Attributes.EDMS_FIELD_KORRESPONDENT.Tag));
                        //Корреспондент
                    }

                    // The organisation name is stored as text even when empty.
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ApplicantOrganizationName,
                                                     _ApplicantOrganizationNameTag)); //Газ. Заява-приєднання (юридична особа): назва
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ApplicantIdentificationCode,
                                                     _ApplicantIdentificationCodeTag)); //Газ. Заява-приєднання (юридична особа): ідентифікаційний код
                    // The IPN is plain text, stored unconditionally.
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ApplicantIPN,
                                                     _ApplicantIPNTag)); //Газ. Заява-приєднання (юридична особа): ІПН
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ApplicantPassportSeries,
                                                     _ApplicantPassportSeriesTag)); //Газ. Заява-приєднання (юридична особа): серія паспорта заявника
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ApplicantPassportNumber,
                                                     _ApplicantPassportNumberTag)); //Газ. Заява-приєднання (юридична особа): номер паспорта заявника
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantPhone,
                                                                        _ApplicantPhoneTag)); //Газ. Заява-приєднання (юридична особа): телефон заявника
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantEmail,
                                                                        _ApplicantEmailTag)); //Газ. Заява-приєднання (юридична особа): e-mail заявника
                    
                    //objectRegion
                    if (!String.IsNullOrEmpty(newDocument.ObjectRegion))
                    {
                        // Object address parts are linked through the shared dictionaries only
                        // when non-empty.
                        DS.OID objectRegionOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ObjectRegion,
                                                                                 PhysicalPerson.Schema.Objects.RegionDictionaryOID,
                                                                                 PhysicalPerson.Schema.Objects.RegionCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(objectRegionOID,
                                                                            _ObjectRegionTag));
                        //Газ. Заява-приєднання (юридична особа): область об’єкта
                    }
                    if (!String.IsNullOrEmpty(newDocument.ObjectDistrict))
                    {
                        DS.OID objectDistrictOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ObjectDistrict,
                                                                                   PhysicalPerson.Schema.Objects.DistrictDictionaryOID,
                                                                                   PhysicalPerson.Schema.Objects.DistrictCategoryOID, false);
                        
                        documentProperties.Add(ObjectPropertyBuilder.Create(objectDistrictOID,
                                                                            _ObjectDistrictTag));
                        //Газ. Заява-приєднання (юридична особа): район об’єкта
                    }
                    if (!String.IsNullOrEmpty(newDocument.ObjectLocality))
                    {
                        DS.OID objectLocalityOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ObjectLocality,
                                                                                   PhysicalPerson.Schema.Objects.SettlementDictionaryOID,
                                                                                   PhysicalPerson.Schema.Objects.SettlementCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(objectLocalityOID,
                                                                            _ObjectLocalityTag));
                        //Газ. Заява-приєднання (юридична особа): населений пункт об’єкта
                    }
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ObjectAddress, _ObjectAddressTag));
                    //Газ. Заява-приєднання (юридична особа): вулиця, будинок, квартира об’єкта
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ObjectPostalCode,
                                                                        _ObjectPostalCodeTag));
                    //Газ. Заява-приєднання (юридична особа): поштовий індекс об’єкта

                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.EICCode, _EicCodeTag));
                    //Газ. Заява-приєднання (юридична особа): код ЕІС
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.BankAccount,
                                                     _BankAccountTag));
                    //Газ. Заява-приєднання (юридична особа): розрахунковий рахунок
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.GasSupplier,
                                                     _GasSupplierTag));
                    //Газ. Заява-приєднання (юридична особа): постачальник газу

                    if (!String.IsNullOrEmpty(newDocument.ResponsiblePersonLastName))
                    {
                        // The responsible person's name parts go into the same last, first and
                        // middle name dictionaries as the applicant's, so equal names share one
                        // record.
                        DS.OID responsiblePersonLastNameOID =
                                _GetOrCreateRecordInDictionary(userSession, newDocument.ResponsiblePersonLastName,
                                                               PhysicalPerson.Schema.Objects.LastNameDictionaryOID, PhysicalPerson.Schema.Objects.LastNameCategoryOID, false);
                        documentProperties.Add(ObjectPropertyBuilder.Create(responsiblePersonLastNameOID, _ResponsiblePersonLastNameTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.ResponsiblePersonFirstName))
                    {
                        DS.OID responsiblePersonFirstNameOID =
                                _GetOrCreateRecordInDictionary(userSession, newDocument.ResponsiblePersonFirstName,
                                                               PhysicalPerson.Schema.Objects.FirstNameDictionaryOID,
                                                               PhysicalPerson.Schema.Objects.FirstNameCategoryOID, false);
                        documentProperties.Add(ObjectPropertyBuilder.Create(responsiblePersonFirstNameOID, _ResponsiblePersonFirstNameTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.ResponsiblePersonMiddleName))
                    {
                        DS.OID responsiblePersonMiddleNameOID =
                                _GetOrCreateRecordInDictionary(userSession, newDocument.ResponsiblePersonMiddleName,
                                                               PhysicalPerson.Schema.Objects.MiddleNameDictionaryOID,
                                                               PhysicalPerson.Schema.Objects.MiddleNameCategoryOID, false);
                        documentProperties.Add(ObjectPropertyBuilder.Create(responsiblePersonMiddleNameOID, _ResponsiblePersonMiddleNameTag));
                    }
                    // The responsible person's phone is stored as text, even when empty.
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ResponsiblePersonPhone,
                                                     _ResponsiblePersonPhoneTag));
                    //Газ. Заява-приєднання (юридична особа): телефон відповідальної особи

                    if (!String.IsNullOrEmpty(newDocument.ApplicantPassportIs2016))
                    {
                        // A non-parsing value stores false, not nothing.
                        Boolean passportIs2016 = false;
                        try
                        {
                            Boolean.TryParse(newDocument.ApplicantPassportIs2016, out passportIs2016);
                        }
                        catch
                        { 
                        }
                        documentProperties.Add(ObjectPropertyBuilder.Create(passportIs2016, _ApplicantPassportIs2016Tag)); //Ел.Заява-приєднання: кінцевий споживач
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantIdNumber))
                    {
                        documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantIdNumber, _ApplicantIdNumberTag)); //Ел.Заява-приєднання: серія та номер ID-карти
                    }

                    // Unique-name lookup in the commercial-offer dictionary.
                    if (!String.IsNullOrEmpty(newDocument.CommercialOffer))
                    {
                        DS.OID commercialOfferOID = _GetOrCreateRecordInDictionary(userSession, newDocument.CommercialOffer,
                                                                                    _CommercialOfferDictionaryOID,
                                                                                    BusinessLogic.Schema.DictionaryDocument.Category.OID, true);
                        

                        documentProperties.Add(ObjectPropertyBuilder.Create(commercialOfferOID, _CommercialOfferTag)); //Ел.Заява-приєднання: комерційна пропозиція
                    }                

                    //Признак того, что документ пришел с портала
                    documentProperties.Add(ObjectPropertyBuilder.Create(true, _DocumentFromPortalTag));

                    bool isAdd = false;
                    // Same folder choice as the other document endpoints.
                    if (userSession.ObjectDataManager.GetExistance(Schema.Folders.PortalDocumentsFolderOID))
                    {
                        isAdd = true;
                        //Если в системе создана спец. папка портала засовываем туда
                        documentOID = userSession.ObjectDataManager.CreateObject(
                            Schema.Folders.PortalDocumentsFolderOID, BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                            documentProperties.ToArray());
                        //Помещаем документ на регистрацию
                        if (!onRegistrationFolder.IsEmptyOrUnspecified())
                        {
                            userSession.ObjectDataManager.AddChild(onRegistrationFolder,
                                                                      BusinessLogic.Schema.Folder.Attributes.Documents
                                                                                   .Tag, documentOID);
                        }
                    }
                    else if (!onRegistrationFolder.IsEmptyOrUnspecified())
                    {
                        isAdd = true;
                        //Если спец. папки портала нету. Помещает документ сразу на регистрацию
                        documentOID = userSession.ObjectDataManager.CreateObject(onRegistrationFolder,
                                                      BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                                                      documentProperties.ToArray());
                    }

                    // Returned before any child is created; nothing is left on the server.
                    if (!isAdd)
                    {
                        return new JsonHttpStatusResult(
                            new ErrorResult<String>(
                                string.Format("No link to the registration folder in department in the user {0}",
                                              userSession.UserId.ToStringRepresentation())),
                            HttpStatusCode.BadRequest);
                    }

                    //Таблица показаний
                    _CreateGasMonthValue(userSession, documentOID, "Січень", newDocument.GV1);
                    // Together with the January call above, GV1 to GV12 are paired with the
                    // calendar months from January to December. Each call creates a row only when
                    // its value is non-empty, so three filled months give three rows.
                    _CreateGasMonthValue(userSession, documentOID, "Лютий", newDocument.GV2);
                    _CreateGasMonthValue(userSession, documentOID, "Березень", newDocument.GV3);
                    _CreateGasMonthValue(userSession, documentOID, "Квітень", newDocument.GV4);
                    _CreateGasMonthValue(userSession, documentOID, "Травень", newDocument.GV5);
                    _CreateGasMonthValue(userSession, documentOID, "Червень", newDocument.GV6);
                    _CreateGasMonthValue(userSession, documentOID, "Липень", newDocument.GV7);
                    _CreateGasMonthValue(userSession, documentOID, "Серпень", newDocument.GV8);
                    _CreateGasMonthValue(userSession, documentOID, "Вересень", newDocument.GV9);
                    _CreateGasMonthValue(userSession, documentOID, "Жовтень", newDocument.GV10);
                    _CreateGasMonthValue(userSession, documentOID, "Листопад", newDocument.GV11);
                    _CreateGasMonthValue(userSession, documentOID, "Грудень", newDocument.GV12);

                    //Attachment
                    if (newDocument.Files != null && newDocument.Files.Length > 0)
                    {
                        // Attachments are added after the monthly rows.
                        _ProcessAttachment(userSession, documentOID, newDocument.Files);
                    }

                    // The document OID as text is the success result.
                    result = documentOID.ToStringRepresentation();
                }
                catch (Exception exc)
                {
                    return new JsonHttpStatusResult(
                        new ErrorResult<String>(exc.Message),
                        HttpStatusCode.BadRequest);
                }
            }

            return Json(new ResultActionStatus<String>(result), JsonRequestBehavior.AllowGet);
        }        

        /// <summary>
        /// Adds one monthly consumption row under the document's _ConsumptionPerYearTag property,
        /// holding the month name and the value text exactly as received. A null or empty value
        /// adds nothing, so missing months leave no empty rows.
        /// </summary>
        private void _CreateGasMonthValue(IJalmeZoSession session, DS.OID documentOID, String month, String monthValue)
        {            
            if (String.IsNullOrEmpty(monthValue))
            {
                return;
            }
            List<DS.ObjectProperty> properties = new List<DS.ObjectProperty>();
            // Every row gets the same category and fixed display name; the month name is what
            // tells the rows apart.
            properties.Add(ObjectPropertyBuilder.Create(_ConsumptionPerYearCategoryOID, PropertyTags.ObjectCategoryOID)); //Категория
            properties.Add(ObjectPropertyBuilder.Create("Обсяг споживання в рік", PropertyTags.DisplayName)); //DisplayName

            properties.Add(ObjectPropertyBuilder.Create(month, _MonthNameTag));
            // The value is stored as text; no numeric parsing happens here.
            properties.Add(ObjectPropertyBuilder.Create(monthValue, _MonthValueTag));
            
            // The row's OID is not needed, so it is discarded.
            session.ObjectDataManager.CreateObject(documentOID, _ConsumptionPerYearTag, properties.ToArray());
        }

        /// <summary>
        /// Обращение в ИКЦ (для физических лиц).
        /// </summary>
        /// <param name="userInfo">Информация о пользователе.</param>
        /// <returns>Идентификатор созданного документа. Формат GUID в string представлении.</returns>
        [HttpPost]
        public ActionResult NewICCCitizenRequestIndividual(
            ConnectUserInfo userInfo)
        {
            // Service-centre request from an individual. Same flow as the electricity individual
            // variant, with applicant address, personal account number and attachments only.
            string result = "-1";
            DS.OID documentOID = OID.Unspecified;

            Stream streamXmlData = Request.InputStream;
            if (streamXmlData != null)
            {
                try
                {
                    //Logon
                    IJalmeZoSession userSession = null;
                    // A blank login leads to the 400 path through the throw below.
                    userSession = _DoConnect(userInfo.Login, userInfo.Password);
                    if (userSession == null)
                    {
                        throw new JalmeZoException(Resource.LoginNotSpecifiedErrorText);
                    }

                    //Считываем файл
                    string tempPath = System.IO.Path.GetTempFileName();

                    using (var reader = new StreamReader(streamXmlData))
                    {
                        string body = reader.ReadToEnd();
                        // The body is copied into the empty temp file.
                        System.IO.File.AppendAllText(tempPath, body);
                    }

                    //провести десериализацию
                    ICCCitizenRequestIndividual newDocument = new ICCCitizenRequestIndividual();
                    try
                    {
                        using (FileStream fstream = System.IO.File.Open(tempPath, FileMode.Open))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(ICCCitizenRequestIndividual));
                            // XML that does not map onto ICCCitizenRequestIndividual throws and is
                            // reported by the catch below.
                            newDocument = (ICCCitizenRequestIndividual)serializer.Deserialize(fstream);
                        }
                    }
                    catch (Exception excConvertXML)
                    {
                        // An unguarded deletion before the error response.
                        System.IO.File.Delete(tempPath);
                        return new JsonHttpStatusResult(new ErrorResult<String>(excConvertXML.Message),
                            HttpStatusCode.BadRequest);
                    }

                    try
                    {
                        // Ignored deletion errors after a successful parse.
                        System.IO.File.Delete(tempPath);
                    }
                    catch
                    {
                    }

                    // Throws when the user has no department link.
                    DS.OID onRegistrationFolder = _GetOnRegistrationFolder(userSession);

                    List<DS.ObjectProperty> documentProperties = new List<DS.ObjectProperty>();
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(_ICCCitizenRequestIndividualCategoryOID,
                                                     PropertyTags.ObjectCategoryOID)); //Категория

                    string documentDisplayName = "Звернення в ІКЦ (фізична особа)"; //Заголовок

                    StringBuilder stringBuilderApplicantName = new StringBuilder();

                    // Missing name parts stay unspecified for the person search below.
                    DS.OID applicantLastNameOID = OID.Unspecified;
                    if (!String.IsNullOrEmpty(newDocument.ApplicantLastName))
                    {
                        stringBuilderApplicantName.Append(newDocument.ApplicantLastName);
                        applicantLastNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantLastName,
                                                           PhysicalPerson.Schema.Objects.LastNameDictionaryOID,
                                                           PhysicalPerson.Schema.Objects.LastNameCategoryOID,
                                                           false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantLastNameOID, _ApplicantLastNameTag));
                    }

                    DS.OID applicantFirstNameOID = OID.Unspecified;
                    if (!String.IsNullOrEmpty(newDocument.ApplicantFirstName))
                    {
                        if (stringBuilderApplicantName.Length > 0)
                        {
                            stringBuilderApplicantName.Append(" ");
                        }
                        stringBuilderApplicantName.Append(newDocument.ApplicantFirstName);
                        applicantFirstNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantFirstName,
                                                           PhysicalPerson.Schema.Objects.FirstNameDictionaryOID,
                                                           PhysicalPerson.Schema.Objects.FirstNameCategoryOID,
                                                           false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantFirstNameOID, _ApplicantFirstNameTag));
                    }

                    DS.OID applicantMiddleNameOID = OID.Unspecified;
                    if (!String.IsNullOrEmpty(newDocument.ApplicantMiddleName))
                    {
                        if (stringBuilderApplicantName.Length > 0)
                        {
                            stringBuilderApplicantName.Append(" ");
                        }
                        stringBuilderApplicantName.Append(newDocument.ApplicantMiddleName);
                        applicantMiddleNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantMiddleName,
                                                           PhysicalPerson.Schema.Objects.MiddleNameDictionaryOID,
                                                           PhysicalPerson.Schema.Objects.MiddleNameCategoryOID, false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantMiddleNameOID, _ApplicantMiddleNameTag));
                    }

                    // The joined name is appended to the title only when non-empty.
                    if (stringBuilderApplicantName.Length > 0)
                    {
                        documentDisplayName += " - " + stringBuilderApplicantName.ToString();
                    }

                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(documentDisplayName,
                                                     PropertyTags.DisplayName)); //Заголовок (диспетчерский)

                    // Finds or creates the requesting person, matching on name OIDs and on phone
                    // and email when given.
                    DS.OID physicalPersonOID = _GetOrCreatePhysicalPerson(userSession,
                                                                          stringBuilderApplicantName.ToString(),
                                                                          applicantLastNameOID,
                                                                          applicantFirstNameOID,
                                                                          applicantMiddleNameOID,
                                                                          newDocument.ApplicantPhone,
                                                                          newDocument.ApplicantEmail);
                    if (!physicalPersonOID.IsEmptyOrUnspecified())
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(physicalPersonOID,
                                                         Schema.IncomingDocument.Attributes.CITIZEN_REQUEST_AUTHOR.Tag));
                        //Автор
                    }

                    // Phone and email are stored on the request as text even when empty.
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantPhone,
                                                                        _ApplicantPhoneTag)); //Звернення в ІКЦ (фізична особа): телефон заявника
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantEmail,
                                                                        _ApplicantEmailTag)); //Звернення в ІКЦ (фізична особа): e-mail заявника

                    // The account number uses _PersonalAccountNumberTag, which only this endpoint
                    // writes.
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.PersonalAccountNumber,
                                                                        _PersonalAccountNumberTag));
                    //Звернення в ІКЦ (фізична особа): номер особового рахунку

                    if (!String.IsNullOrEmpty(newDocument.ApplicantRegion))
                    {
                        // Applicant address parts are linked through the shared dictionaries, each
                        // only when non-empty.
                        DS.OID applicantRegionOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantRegion,
                                                                                    PhysicalPerson.Schema.Objects.RegionDictionaryOID,
                                                                                    PhysicalPerson.Schema.Objects.RegionCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantRegionOID,
                                                                            _ApplicantRegionTag)); //Звернення в ІКЦ (фізична особа): область заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantDistrict))
                    {
                        DS.OID applicantDistrictOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantDistrict,
                                                                                        PhysicalPerson.Schema.Objects.DistrictDictionaryOID,
                                                                                        PhysicalPerson.Schema.Objects.DistrictCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantDistrictOID,
                                                                            _ApplicantDistrictTag)); //Звернення в ІКЦ (фізична особа): район заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantLocality))
                    {
                        DS.OID applicantLocalityOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantLocality,
                                                                                        PhysicalPerson.Schema.Objects.SettlementDictionaryOID,
                                                                                        PhysicalPerson.Schema.Objects.SettlementCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantLocalityOID,
                                                                            _ApplicantLocalityTag));
                        //Звернення в ІКЦ (фізична особа): населений пункт заявника
                    }
                    // Street and postal code are text, always added.
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantAddress,
                                                                        _ApplicantAddressTag));
                    //Звернення в ІКЦ (фізична особа): вулиця, будинок, квартира заявника
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantPostalCode,
                                                                        _ApplicantPostalCodeTag));
                    //Звернення в ІКЦ (фізична особа): поштовий індекс заявника

                    //Признак того, что документ пришел с портала
                    documentProperties.Add(ObjectPropertyBuilder.Create(true, _DocumentFromPortalTag));

                    bool isAdd = false;
                    // Portal folder plus a registration link, or registration alone.
                    if (userSession.ObjectDataManager.GetExistance(Schema.Folders.PortalDocumentsFolderOID))
                    {
                        isAdd = true;
                        //Если в системе создана спец. папка портала засовываем туда
                        documentOID = userSession.ObjectDataManager.CreateObject(
                            Schema.Folders.PortalDocumentsFolderOID, BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                            documentProperties.ToArray());
                        //Помещаем документ на регистрацию
                        if (!onRegistrationFolder.IsEmptyOrUnspecified())
                        {
                            userSession.ObjectDataManager.AddChild(onRegistrationFolder,
                                                                      BusinessLogic.Schema.Folder.Attributes.Documents
                                                                                   .Tag, documentOID);
                        }
                    }
                    else if (!onRegistrationFolder.IsEmptyOrUnspecified())
                    {
                        isAdd = true;
                        //Если спец. папки портала нету. Помещает документ сразу на регистрацию
                        documentOID = userSession.ObjectDataManager.CreateObject(onRegistrationFolder,
                                                      BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                                                      documentProperties.ToArray());
                    }

                    // No folder found: a 400 response with the user's OID in the message, before
                    // any object exists.
                    if (!isAdd)
                    {
                        return new JsonHttpStatusResult(
                            new ErrorResult<String>(
                                string.Format("No link to the registration folder in department in the user {0}",
                                              userSession.UserId.ToStringRepresentation())),
                            HttpStatusCode.BadRequest);
                    }

                    //Attachment
                    if (newDocument.Files != null && newDocument.Files.Length > 0)
                    {
                        // Attachments are the only children of this document.
                        _ProcessAttachment(userSession, documentOID, newDocument.Files);
                    }    

                    // The document OID as text.
                    result = documentOID.ToStringRepresentation();
                }
                catch (Exception exc)
                {
                    return new JsonHttpStatusResult(
                        new ErrorResult<String>(exc.Message),
                        HttpStatusCode.BadRequest);
                }
            }

            return Json(new ResultActionStatus<String>(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Обращение в ИКЦ (для юридических лиц).
        /// </summary>
        /// <param name="userInfo">Информация о пользователе.</param>
        /// <returns>Идентификатор созданного документа. Формат GUID в string представлении.</returns>
        [HttpPost]
        public ActionResult NewICCCitizenRequestLegalEntity(
            ConnectUserInfo userInfo)
        {
            // Service-centre request from a legal entity. Same flow as the individual variant, but
            // the applicant becomes a correspondent with contact persons and no physical person is
            // created.
            string result = "-1";
            DS.OID documentOID = OID.Unspecified;

            Stream streamXmlData = Request.InputStream;
            if (streamXmlData != null)
            {
                try
                {
                    //Logon
                    IJalmeZoSession userSession = null;
                    // A blank login is turned into a 400 response by the throw below.
                    userSession = _DoConnect(userInfo.Login, userInfo.Password);
                    if (userSession == null)
                    {
                        throw new JalmeZoException(Resource.LoginNotSpecifiedErrorText);
                    }

                    //Считываем файл
                    string tempPath = System.IO.Path.GetTempFileName();

                    using (var reader = new StreamReader(streamXmlData))
                    {
                        string body = reader.ReadToEnd();
                        // The body is copied into the empty temp file.
                        System.IO.File.AppendAllText(tempPath, body);
                    }

                    //провести десериализацию
                    ICCCitizenRequestLegalEntity newDocument = new ICCCitizenRequestLegalEntity();
                    try
                    {
                        using (FileStream fstream = System.IO.File.Open(tempPath, FileMode.Open))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(ICCCitizenRequestLegalEntity));
                            // XML that does not map onto ICCCitizenRequestLegalEntity is reported
                            // as 400.
                            newDocument = (ICCCitizenRequestLegalEntity)serializer.Deserialize(fstream);
                        }
                    }
                    catch (Exception excConvertXML)
                    {
                        // An unguarded deletion on the error path.
                        System.IO.File.Delete(tempPath);
                        return new JsonHttpStatusResult(new ErrorResult<String>(excConvertXML.Message),
                            HttpStatusCode.BadRequest);
                    }

                    try
                    {
                        // Deletion errors are ignored here.
                        System.IO.File.Delete(tempPath);
                    }
                    catch
                    {
                    }

                    // Throws for a user without a department.
                    DS.OID onRegistrationFolder = _GetOnRegistrationFolder(userSession);

                    List<DS.ObjectProperty> documentProperties = new List<DS.ObjectProperty>();
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(_ICCCitizenRequestLegalEntityCategoryOID,
                                                     PropertyTags.ObjectCategoryOID)); //Категория

                    string documentDisplayName = "Звернення в ІКЦ (юридична особа)"; //Заголовок

                    StringBuilder stringBuilderApplicantName = new StringBuilder();

                    // Name parts are stored as dictionary-record OIDs only; they are not combined
                    // into a person record.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantLastName))
                    {
                        stringBuilderApplicantName.Append(newDocument.ApplicantLastName);
                        DS.OID applicantLastNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantLastName,
                                                           PhysicalPerson.Schema.Objects.LastNameDictionaryOID,
                                                           PhysicalPerson.Schema.Objects.LastNameCategoryOID,
                                                           false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantLastNameOID, _ApplicantLastNameTag));
                    }

                    if (!String.IsNullOrEmpty(newDocument.ApplicantFirstName))
                    {
                        if (stringBuilderApplicantName.Length > 0)
                        {
                            stringBuilderApplicantName.Append(" ");
                        }
                        stringBuilderApplicantName.Append(newDocument.ApplicantFirstName);
                        DS.OID applicantFirstNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantFirstName,
                                                           PhysicalPerson.Schema.Objects.FirstNameDictionaryOID,
                                                           PhysicalPerson.Schema.Objects.FirstNameCategoryOID,
                                                           false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantFirstNameOID, _ApplicantFirstNameTag));
                    }

                    if (!String.IsNullOrEmpty(newDocument.ApplicantMiddleName))
                    {
                        if (stringBuilderApplicantName.Length > 0)
                        {
                            stringBuilderApplicantName.Append(" ");
                        }
                        stringBuilderApplicantName.Append(newDocument.ApplicantMiddleName);
                        DS.OID applicantMiddleNameOID =
                            _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantMiddleName,
                                                           PhysicalPerson.Schema.Objects.MiddleNameDictionaryOID,
                                                           PhysicalPerson.Schema.Objects.MiddleNameCategoryOID, false);
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(applicantMiddleNameOID, _ApplicantMiddleNameTag));
                    }

                    // The organisation name is preferred for the title, with the personal name as
                    // fallback.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantOrganizationName))
                    {
                        documentDisplayName += " - " + newDocument.ApplicantOrganizationName;
                    }
                    else if (stringBuilderApplicantName.Length > 0)
                    {
                        documentDisplayName += " - " + stringBuilderApplicantName.ToString();
                    }
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(documentDisplayName,
                                                     PropertyTags.DisplayName)); //Заголовок (диспетчерский)

                    // No identification code is collected here, so String.Empty makes the
                    // correspondent search use the exact organisation name. The responsible person
                    // is added as a contact without a phone, and the applicant's contact gets
                    // phone and email.
                    DS.OID korrespondentOID = _GetOrCreateKorrespondent(userSession, String.Empty,
                                                                        newDocument.ApplicantOrganizationName,
                                                                        newDocument.ApplicantLastName,
                                                                        newDocument.ApplicantFirstName, 
                                                                        newDocument.ApplicantMiddleName,
                                                                        newDocument.ApplicantPhone,
                                                                        newDocument.ApplicantEmail, 
                                                                        newDocument.ResponsiblePersonLastName,
                                                                        newDocument.ResponsiblePersonFirstName,
                                                                        newDocument.ResponsiblePersonMiddleName,
                                                                        String.Empty);
                    if (!korrespondentOID.IsEmptyOrUnspecified())
                    {
                        documentProperties.Add(ObjectPropertyBuilder.Create(korrespondentOID,
                                                                            Schema.IncomingDocument.Attributes.EDMS_FIELD_KORRESPONDENT.Tag));
                        //Корреспондент
                    }

                    // The organisation name is stored as text even when empty.
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(newDocument.ApplicantOrganizationName,
                                                     _ApplicantOrganizationNameTag)); //Звернення в ІКЦ (юридична особа): назва
                    
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantPhone,
                                                                        _ApplicantPhoneTag)); //Звернення в ІКЦ (юридична особа): телефон заявника
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ApplicantEmail,
                                                                        _ApplicantEmailTag)); //Звернення в ІКЦ (юридична особа): e-mail заявника

                    // The contract number is plain text, always added.
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.ContractNumber,
                                                                        _ContractNumberTag));
                    //Звернення в ІКЦ (юридична особа): номер договору

                    if (!String.IsNullOrEmpty(newDocument.LegalRegion))
                    {
                        // Legal-address parts are linked through the shared dictionaries, each
                        // only when non-empty.
                        DS.OID applicantLegalRegionOID = _GetOrCreateRecordInDictionary(userSession, newDocument.LegalRegion,
                                                                                         PhysicalPerson.Schema.Objects.RegionDictionaryOID,
                                                                                         PhysicalPerson.Schema.Objects.RegionCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantLegalRegionOID,
                                                                            _LegalRegionTag)); //Звернення в ІКЦ (юридична особа): область юр. адреса заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.LegalDistrict))
                    {
                        DS.OID applicantDistrictOID = _GetOrCreateRecordInDictionary(userSession, newDocument.LegalDistrict,
                                                                                      PhysicalPerson.Schema.Objects.DistrictDictionaryOID,
                                                                                      PhysicalPerson.Schema.Objects.DistrictCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantDistrictOID,
                                                                            _LegalDistrictTag)); //Звернення в ІКЦ (юридична особа): район юр. адреса заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.LegalLocality))
                    {
                        DS.OID applicantLocalityOID = _GetOrCreateRecordInDictionary(userSession, newDocument.LegalLocality,
                                                                                      PhysicalPerson.Schema.Objects.SettlementDictionaryOID,
                                                                                      PhysicalPerson.Schema.Objects.SettlementCategoryOID, false);
                        

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantLocalityOID,
                                                                            _LegalLocalityTag));
                        //Звернення в ІКЦ (юридична особа): населений пункт юр. адреса заявника
                    }
                    // Legal street address and postal code are text, always added.
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.LegalAddress, _LegalAddressTag));
                    //Звернення в ІКЦ (юридична особа): вулиця, будинок, квартира юр. адреса заявника
                    documentProperties.Add(ObjectPropertyBuilder.Create(newDocument.LegalPostalCode, _LegalPostalCodeTag));
                    //Звернення в ІКЦ (юридична особа): поштовий індекс юр. адреса заявника

                    if (!String.IsNullOrEmpty(newDocument.ResponsiblePersonLastName))
                    {
                        // The responsible person's name parts share the name dictionaries with the
                        // applicant's and are linked only when non-empty.
                        DS.OID responsiblePersonLastNameOID =
                                _GetOrCreateRecordInDictionary(userSession, newDocument.ResponsiblePersonLastName,
                                                               PhysicalPerson.Schema.Objects.LastNameDictionaryOID, PhysicalPerson.Schema.Objects.LastNameCategoryOID, false);
                        documentProperties.Add(ObjectPropertyBuilder.Create(responsiblePersonLastNameOID, _ResponsiblePersonLastNameTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.ResponsiblePersonFirstName))
                    {
                        DS.OID responsiblePersonFirstNameOID =
                                _GetOrCreateRecordInDictionary(userSession, newDocument.ResponsiblePersonFirstName,
                                                               PhysicalPerson.Schema.Objects.FirstNameDictionaryOID,
                                                               PhysicalPerson.Schema.Objects.FirstNameCategoryOID, false);
                        documentProperties.Add(ObjectPropertyBuilder.Create(responsiblePersonFirstNameOID, _ResponsiblePersonFirstNameTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.ResponsiblePersonMiddleName))
                    {
                        DS.OID responsiblePersonMiddleNameOID =
                                _GetOrCreateRecordInDictionary(userSession, newDocument.ResponsiblePersonMiddleName,
                                                               PhysicalPerson.Schema.Objects.MiddleNameDictionaryOID,
                                                               PhysicalPerson.Schema.Objects.MiddleNameCategoryOID, false);
                        documentProperties.Add(ObjectPropertyBuilder.Create(responsiblePersonMiddleNameOID, _ResponsiblePersonMiddleNameTag));
                    }

                    //Признак того, что документ пришел с портала
                    documentProperties.Add(ObjectPropertyBuilder.Create(true, _DocumentFromPortalTag));

                    bool isAdd = false;
                    // Same folder choice as the other document endpoints.
                    if (userSession.ObjectDataManager.GetExistance(Schema.Folders.PortalDocumentsFolderOID))
                    {
                        isAdd = true;
                        //Если в системе создана спец. папка портала засовываем туда
                        documentOID = userSession.ObjectDataManager.CreateObject(
                            Schema.Folders.PortalDocumentsFolderOID, BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                            documentProperties.ToArray());
                        //Помещаем документ на регистрацию
                        if (!onRegistrationFolder.IsEmptyOrUnspecified())
                        {
                            userSession.ObjectDataManager.AddChild(onRegistrationFolder,
                                                                      BusinessLogic.Schema.Folder.Attributes.Documents
                                                                                   .Tag, documentOID);
                        }
                    }
                    else if (!onRegistrationFolder.IsEmptyOrUnspecified())
                    {
                        isAdd = true;
                        //Если спец. папки портала нету. Помещает документ сразу на регистрацию
                        documentOID = userSession.ObjectDataManager.CreateObject(onRegistrationFolder,
                                                      BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                                                      documentProperties.ToArray());
                    }

                    // Returns before anything is created.
                    if (!isAdd)
                    {
                        return new JsonHttpStatusResult(
                            new ErrorResult<String>(
                                string.Format("No link to the registration folder in department in the user {0}",
                                              userSession.UserId.ToStringRepresentation())),
                            HttpStatusCode.BadRequest);
                    }

                    //Attachment
                    if (newDocument.Files != null && newDocument.Files.Length > 0)
                    {
                        // Attachments only.
                        _ProcessAttachment(userSession, documentOID, newDocument.Files);
                    }

                    // The document OID as text.
                    result = documentOID.ToStringRepresentation();
                }
                catch (Exception exc)
                {
                    return new JsonHttpStatusResult(
                        new ErrorResult<String>(exc.Message),
                        HttpStatusCode.BadRequest);
                }
            }

            return Json(new ResultActionStatus<String>(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Электроэнергия. Дополнительное соглашение об электронном документообороте (для физических лиц).
        /// </summary>
        /// <param name="userInfo">Информация о пользователе.</param>
        /// <returns>Идентификатор созданного документа. Формат GUID в string представлении.</returns>
        [HttpPost]
        public ActionResult NewElectricityAdditionalAgreementIndividual(
            ConnectUserInfo userInfo)
        {
            // Electricity agreement for individuals. Unlike the accession endpoints, every text
            // field is written only when non-empty, and the applicant is recorded through
            // _GetOrCreateKorrespondent2, keyed by identification code.
            string result = "-1";
            DS.OID documentOID = OID.Unspecified;

            Stream streamXmlData = Request.InputStream;
            if (streamXmlData != null)
            {
                try
                {
                    //Logon
                    IJalmeZoSession userSession = null;
                    // A blank login reaches the 400 path through the throw below.
                    userSession = _DoConnect(userInfo.Login, userInfo.Password);
                    if (userSession == null)
                    {
                        throw new JalmeZoException(Resource.LoginNotSpecifiedErrorText);
                    }

                    //Считываем файл
                    string tempPath = System.IO.Path.GetTempFileName();

                    using (var reader = new StreamReader(streamXmlData))
                    {
                        string body = reader.ReadToEnd();
                        // The body is copied into the empty temp file.
                        System.IO.File.AppendAllText(tempPath, body);
                    }

                    //провести десериализацию
                    ElectricityAdditionalAgreementIndividual newDocument = new ElectricityAdditionalAgreementIndividual();
                    try
                    {
                        using (FileStream fstream = System.IO.File.Open(tempPath, FileMode.Open))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(ElectricityAdditionalAgreementIndividual));
                            // XML that does not map onto ElectricityAdditionalAgreementIndividual
                            // is reported as 400.
                            newDocument = (ElectricityAdditionalAgreementIndividual)serializer.Deserialize(fstream);
                        }
                    }
                    catch (Exception excConvertXML)
                    {
                        // An unguarded deletion on the error path.
                        System.IO.File.Delete(tempPath);
                        return new JsonHttpStatusResult(new ErrorResult<String>(excConvertXML.Message),
                            HttpStatusCode.BadRequest);
                    }

                    try
                    {
                        // Deletion errors are swallowed.
                        System.IO.File.Delete(tempPath);
                    }
                    catch
                    {
                    }

                    // Throws when the user has no department link.
                    DS.OID onRegistrationFolder = _GetOnRegistrationFolder(userSession);

                    List<DS.ObjectProperty> documentProperties = new List<DS.ObjectProperty>();
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(_ElectricityAdditionalAgreementIndividualCategoryOID,
                                                     PropertyTags.ObjectCategoryOID)); //Категория

                    string documentDisplayName = "Електроенергія. Додаткова угода про електронний документообіг (фізична особа)"; //Заголовок
                    // FromAdditionalAgreement is stored and appended to the title after "- "; for
                    // example, value "X" gives the base title followed by "- X". An empty value
                    // leaves the plain base title.
                    if (!String.IsNullOrEmpty(newDocument.FromAdditionalAgreement))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.FromAdditionalAgreement,
                                                         _FromAdditionalAgreementTag));

                        documentDisplayName += "- " + newDocument.FromAdditionalAgreement;
                    }
                    documentProperties.Add(ObjectPropertyBuilder.Create(documentDisplayName,
                                                     PropertyTags.DisplayName)); //Заголовок (диспетчерский)
                    
                    // Each field below is added only when present, so a partial form leaves absent
                    // properties off instead of storing empty text.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantIdentificationCode))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantIdentificationCode,
                                                         _ApplicantIdentificationCodeTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.Iban))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.Iban,
                                                         _IbanTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantPhone))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantPhone,
                                                         _ApplicantPhoneTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantEmail))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantEmail,
                                                         _ApplicantEmailTag));
                    }
                    // The EDMS choice is matched by unique name in the EDMS dictionary and linked
                    // by record OID.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantEdms))
                    {
                        DS.OID edmsOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantEdms,
                                                                        _EDMSDictionaryOID,
                                                                        BusinessLogic.Schema.DictionaryDocument.Category.OID, true);

                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(edmsOID,
                                                         _ApplicantEdmsTag));
                    }

                    // Builds a one-line address for the correspondent from the non-empty parts.
                    // Region "R", district "D", locality "L", street "S 1" and postcode "P" give
                    // "R обл., D р-н., L, S 1, P"; a missing part drops out together with its
                    // separator.
                    StringBuilder stringBuilderAddress = new StringBuilder();
                    if (!String.IsNullOrEmpty(newDocument.ApplicantRegion))
                    {
                        stringBuilderAddress.AppendFormat("{0} {1}", newDocument.ApplicantRegion, "обл.");

                        // The same region text is also linked as a dictionary record on the
                        // document, besides feeding the address line.
                        DS.OID applicantRegionOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantRegion,
                                                                                    PhysicalPerson.Schema.Objects.RegionDictionaryOID,
                                                                                    PhysicalPerson.Schema.Objects.RegionCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantRegionOID,
                                                                            _ApplicantRegionTag)); //Ел.Заява-приєднання: область заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantDistrict))
                    {
                        if (stringBuilderAddress.Length > 0)
                        {
                            stringBuilderAddress.Append(", ");
                        }
                        stringBuilderAddress.AppendFormat("{0} {1}", newDocument.ApplicantDistrict, "р-н.");

                        DS.OID applicantDistrictOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantDistrict,
                                                                                        PhysicalPerson.Schema.Objects.DistrictDictionaryOID,
                                                                                        PhysicalPerson.Schema.Objects.DistrictCategoryOID, false);
                        

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantDistrictOID,
                                                                            _ApplicantDistrictTag)); //Ел.Заява-приєднання: район заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantLocality))
                    {
                        if (stringBuilderAddress.Length > 0)
                        {
                            stringBuilderAddress.Append(", ");
                        }
                        stringBuilderAddress.Append(newDocument.ApplicantLocality);

                        DS.OID applicantLocalityOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantLocality,
                                                                                        PhysicalPerson.Schema.Objects.SettlementDictionaryOID,
                                                                                        PhysicalPerson.Schema.Objects.SettlementCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantLocalityOID,
                                                                            _ApplicantLocalityTag)); //Ел.Заява-приєднання: населений пункт заявника
                    }
                    // Street and postal code join the address line and are stored as text, only
                    // when non-empty.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantAddress))
                    {
                        if (stringBuilderAddress.Length > 0)
                        {
                            stringBuilderAddress.Append(", ");
                        }
                        stringBuilderAddress.Append(newDocument.ApplicantAddress);

                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantAddress,
                                                         _ApplicantAddressTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantPostalCode))
                    {
                        if (stringBuilderAddress.Length > 0)
                        {
                            stringBuilderAddress.Append(", ");
                        }
                        stringBuilderAddress.Append(newDocument.ApplicantPostalCode);

                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantPostalCode,
                                                         _ApplicantPostalCodeTag));
                    }                    

                    //Признак того, что документ пришел с портала
                    documentProperties.Add(ObjectPropertyBuilder.Create(true, _DocumentFromPortalTag));

                    // The correspondent's key is the identification code and its name is
                    // FromAdditionalAgreement; the built address goes into the physical-address
                    // slot. Nothing is linked unless both code and name are non-empty.
                    DS.OID korrespondentOID = _GetOrCreateKorrespondent2(userSession, newDocument.ApplicantIdentificationCode,
                                                                         newDocument.FromAdditionalAgreement,
                                                                         stringBuilderAddress.ToString(),
                                                                         String.Empty,
                                                                         newDocument.ApplicantEmail,
                                                                         newDocument.ApplicantPhone);
                    if (!korrespondentOID.IsEmptyOrUnspecified())
                    {
                        documentProperties.Add(ObjectPropertyBuilder.Create(korrespondentOID,
                                                                            Schema.IncomingDocument.Attributes.EDMS_FIELD_KORRESPONDENT.Tag));
                        //Корреспондент
                    }                    

                    bool isAdd = false;
                    // Same folder choice as the other document endpoints. The correspondent above
                    // may already have been created or updated even if the request then fails
                    // here.
                    if (userSession.ObjectDataManager.GetExistance(Schema.Folders.PortalDocumentsFolderOID))
                    {
                        isAdd = true;
                        //Если в системе создана спец. папка портала засовываем туда
                        documentOID = userSession.ObjectDataManager.CreateObject(
                            Schema.Folders.PortalDocumentsFolderOID, BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                            documentProperties.ToArray());
                        //Помещаем документ на регистрацию
                        if (!onRegistrationFolder.IsEmptyOrUnspecified())
                        {
                            userSession.ObjectDataManager.AddChild(onRegistrationFolder,
                                                                      BusinessLogic.Schema.Folder.Attributes.Documents
                                                                                   .Tag, documentOID);
                        }
                    }
                    else if (!onRegistrationFolder.IsEmptyOrUnspecified())
                    {
                        isAdd = true;
                        //Если спец. папки портала нету. Помещает документ сразу на регистрацию
                        documentOID = userSession.ObjectDataManager.CreateObject(onRegistrationFolder,
                                                      BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                                                      documentProperties.ToArray());
                    }

                    // Only the document is missing at this point; correspondent and dictionary
                    // changes made above remain.
                    if (!isAdd)
                    {
                        return new JsonHttpStatusResult(
                            new ErrorResult<String>(
                                string.Format("No link to the registration folder in department in the user {0}",
                                              userSession.UserId.ToStringRepresentation())),
                            HttpStatusCode.BadRequest);
                    }

                    //Attachment
                    if (newDocument.Files != null && newDocument.Files.Length > 0)
                    {
                        // Attachments only.
                        _ProcessAttachment(userSession, documentOID, newDocument.Files);
                    }

                    // The document OID as text.
                    result = documentOID.ToStringRepresentation();
                }
                catch (Exception exc)
                {
                    return new JsonHttpStatusResult(
                        new ErrorResult<String>(exc.Message),
                        HttpStatusCode.BadRequest);
                }
            }

            return Json(new ResultActionStatus<String>(result), JsonRequestBehavior.AllowGet);
        }        

        /// <summary>
        /// Электроэнергия. Дополнительное соглашение об электронном документообороте (для юридических лиц).
        /// </summary>
        /// <param name="userInfo">Информация о пользователе.</param>
        /// <returns>Идентификатор созданного документа. Формат GUID в string представлении.</returns>
        [HttpPost]
        public ActionResult NewElectricityAdditionalAgreementLegalEntity(
            ConnectUserInfo userInfo)
        {
            // Electricity agreement for legal entities. The EDRPOU code is the correspondent key,
            // and the built address is stored as the correspondent's legal address.
            string result = "-1";
            DS.OID documentOID = OID.Unspecified;

            Stream streamXmlData = Request.InputStream;
            if (streamXmlData != null)
            {
                try
                {
                    //Logon
                    IJalmeZoSession userSession = null;
                    // A blank login becomes a 400 response via the throw below.
                    userSession = _DoConnect(userInfo.Login, userInfo.Password);
                    if (userSession == null)
                    {
                        throw new JalmeZoException(Resource.LoginNotSpecifiedErrorText);
                    }

                    //Считываем файл
                    string tempPath = System.IO.Path.GetTempFileName();

                    using (var reader = new StreamReader(streamXmlData))
                    {
                        string body = reader.ReadToEnd();
                        // The body is copied into the empty temp file.
                        System.IO.File.AppendAllText(tempPath, body);
                    }

                    //провести десериализацию
                    ElectricityAdditionalAgreementLegalEntity newDocument = new ElectricityAdditionalAgreementLegalEntity();
                    try
                    {
                        using (FileStream fstream = System.IO.File.Open(tempPath, FileMode.Open))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(ElectricityAdditionalAgreementLegalEntity));
                            // XML that does not map onto ElectricityAdditionalAgreementLegalEntity
                            // is reported as 400.
                            newDocument = (ElectricityAdditionalAgreementLegalEntity)serializer.Deserialize(fstream);
                        }
                    }
                    catch (Exception excConvertXML)
                    {
                        // An unguarded deletion on the error path.
                        System.IO.File.Delete(tempPath);
                        return new JsonHttpStatusResult(new ErrorResult<String>(excConvertXML.Message),
                            HttpStatusCode.BadRequest);
                    }

                    try
                    {
                        // Deletion errors are ignored.
                        System.IO.File.Delete(tempPath);
                    }
                    catch
                    {
                    }

                    // Throws for a user without a department.
                    DS.OID onRegistrationFolder = _GetOnRegistrationFolder(userSession);

                    List<DS.ObjectProperty> documentProperties = new List<DS.ObjectProperty>();
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(_ElectricityAdditionalAgreementLegalEntityCategoryOID,
                                                     PropertyTags.ObjectCategoryOID)); //Категория

                    string documentDisplayName = "Електроенергія. Додаткова угода про електронний документообіг (юридична особа)"; //Заголовок
                    // The head's details are stored when present but take no part in the title or
                    // the correspondent.
                    if (!String.IsNullOrEmpty(newDocument.HeadAdditionalAgreement))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.HeadAdditionalAgreement,
                                                         _HeadAdditionalAgreementTag));
                    }
                    // The organisation name is stored and appended to the title after "- "; it
                    // also becomes the correspondent's name.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantOrgNameAdditionalAgreement))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantOrgNameAdditionalAgreement,
                                                         _ApplicantOrgNameAdditionalAgreementTag));

                        documentDisplayName += "- " + newDocument.ApplicantOrgNameAdditionalAgreement;
                    }
                    documentProperties.Add(ObjectPropertyBuilder.Create(documentDisplayName,
                                                     PropertyTags.DisplayName)); //Заголовок (диспетчерский)
                    // OperatesOnBase is free text, stored only when present.
                    if (!String.IsNullOrEmpty(newDocument.OperatesOnBase))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.OperatesOnBase,
                                                         _OperatesOnBaseTag));
                    }
                    // The EDRPOU code is stored here and used below as the correspondent key.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantEdrpou))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantEdrpou,
                                                         _ApplicantEDRPOUTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.Iban))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.Iban,
                                                         _IbanTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantPhone))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantPhone,
                                                         _ApplicantPhoneTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantEmail))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantEmail,
                                                         _ApplicantEmailTag));
                    }
                    // The EDMS choice is resolved by unique name in the EDMS dictionary.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantEdms))
                    {
                        DS.OID edmsOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantEdms,
                                                                        _EDMSDictionaryOID,
                                                                        BusinessLogic.Schema.DictionaryDocument.Category.OID, true);

                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(edmsOID,
                                                         _ApplicantEdmsTag));
                    }

                    // The address line is built as in the individual agreements, but from the
                    // legal-address parts; each part that is present is also linked or stored on
                    // the document.
                    StringBuilder stringBuilderAddress = new StringBuilder();
                    if (!String.IsNullOrEmpty(newDocument.LegalRegion))
                    {
                        stringBuilderAddress.AppendFormat("{0} {1}", newDocument.LegalRegion, "обл.");
                        DS.OID applicantLegalRegionOID = _GetOrCreateRecordInDictionary(userSession, newDocument.LegalRegion,
                                                                                         PhysicalPerson.Schema.Objects.RegionDictionaryOID,
                                                                                         PhysicalPerson.Schema.Objects.RegionCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantLegalRegionOID,
                                                                            _LegalRegionTag));
                        //Електроенергія. Заява-приєднання (юридична особа): область юр. адреса заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.LegalDistrict))
                    {
                        if (stringBuilderAddress.Length > 0)
                        {
                            stringBuilderAddress.Append(", ");
                        }
                        stringBuilderAddress.AppendFormat("{0} {1}", newDocument.LegalDistrict, "р-н.");

                        DS.OID applicantDistrictOID = _GetOrCreateRecordInDictionary(userSession, newDocument.LegalDistrict,
                                                                                      PhysicalPerson.Schema.Objects.DistrictDictionaryOID,
                                                                                      PhysicalPerson.Schema.Objects.DistrictCategoryOID, false);
                        

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantDistrictOID,
                                                                            _LegalDistrictTag));
                        //Електроенергія. Заява-приєднання (юридична особа): район юр. адреса заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.LegalLocality))
                    {
                        if (stringBuilderAddress.Length > 0)
                        {
                            stringBuilderAddress.Append(", ");
                        }
                        stringBuilderAddress.Append(newDocument.LegalLocality);

                        DS.OID applicantLocalityOID = _GetOrCreateRecordInDictionary(userSession, newDocument.LegalLocality,
                                                                                      PhysicalPerson.Schema.Objects.SettlementDictionaryOID,
                                                                                      PhysicalPerson.Schema.Objects.SettlementCategoryOID, false);
                        

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantLocalityOID,
                                                                            _LegalLocalityTag));
                        //Електроенергія. Заява-приєднання (юридична особа): налесений пункт юр. адреса заявника
                    }
                    // The street address joins the line after a comma only when something came
                    // before it.
                    if (!String.IsNullOrEmpty(newDocument.LegalAddress))
                    {
                        if (stringBuilderAddress.Length > 0)
                        {
                            stringBuilderAddress.Append(", ");
                        }
                        stringBuilderAddress.Append(newDocument.LegalAddress);

                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.LegalAddress,
                                                         _LegalAddressTag));
                        //Електроенергія. Заява-приєднання (юридична особа): вулиця, будинок, квартира юр. адреса заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.LegalPostalCode))
                    {
                        if (stringBuilderAddress.Length > 0)
                        {
                            stringBuilderAddress.Append(", ");
                        }
                        stringBuilderAddress.Append(newDocument.LegalPostalCode);

                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.LegalPostalCode,
                                                         _LegalPostalCodeTag));
                        //Електроенергія. Заява-приєднання (юридична особа): поштовий індекс юр. адреса заявника
                    }
                    

                    //Признак того, что документ пришел с портала
                    documentProperties.Add(ObjectPropertyBuilder.Create(true, _DocumentFromPortalTag));

                    // EDRPOU is the key, the organisation name is the name, and the address goes
                    // into the legal-address slot. An existing correspondent has its name and the
                    // non-empty address, email and phone overwritten; an empty EDRPOU or name
                    // links nothing.
                    DS.OID korrespondentOID = _GetOrCreateKorrespondent2(userSession, newDocument.ApplicantEdrpou,
                                                                         newDocument.ApplicantOrgNameAdditionalAgreement,
                                                                         String.Empty,
                                                                         stringBuilderAddress.ToString(),
                                                                         newDocument.ApplicantEmail,
                                                                         newDocument.ApplicantPhone);
                    if (!korrespondentOID.IsEmptyOrUnspecified())
                    {
                        documentProperties.Add(ObjectPropertyBuilder.Create(korrespondentOID,
                                                                            Schema.IncomingDocument.Attributes.EDMS_FIELD_KORRESPONDENT.Tag));
                        //Корреспондент
                    }  

                    bool isAdd = false;
                    // Same folder choice as the other document endpoints.
                    if (userSession.ObjectDataManager.GetExistance(Schema.Folders.PortalDocumentsFolderOID))
                    {
                        isAdd = true;
                        //Если в системе создана спец. папка портала засовываем туда
                        documentOID = userSession.ObjectDataManager.CreateObject(
                            Schema.Folders.PortalDocumentsFolderOID, BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                            documentProperties.ToArray());
                        //Помещаем документ на регистрацию
                        if (!onRegistrationFolder.IsEmptyOrUnspecified())
                        {
                            userSession.ObjectDataManager.AddChild(onRegistrationFolder,
                                                                      BusinessLogic.Schema.Folder.Attributes.Documents
                                                                                   .Tag, documentOID);
                        }
                    }
                    else if (!onRegistrationFolder.IsEmptyOrUnspecified())
                    {
                        isAdd = true;
                        //Если спец. папки портала нету. Помещает документ сразу на регистрацию
                        documentOID = userSession.ObjectDataManager.CreateObject(onRegistrationFolder,
                                                      BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                                                      documentProperties.ToArray());
                    }

                    // Returns before the document is created; the correspondent update above
                    // remains.
                    if (!isAdd)
                    {
                        return new JsonHttpStatusResult(
                            new ErrorResult<String>(
                                string.Format("No link to the registration folder in department in the user {0}",
                                              userSession.UserId.ToStringRepresentation())),
                            HttpStatusCode.BadRequest);
                    }

                    //Attachment
                    if (newDocument.Files != null && newDocument.Files.Length > 0)
                    {
                        // Attachments only.
                        _ProcessAttachment(userSession, documentOID, newDocument.Files);
                    }

                    // The document OID as text.
                    result = documentOID.ToStringRepresentation();
                }
                catch (Exception exc)
                {
                    return new JsonHttpStatusResult(
                        new ErrorResult<String>(exc.Message),
                        HttpStatusCode.BadRequest);
                }
            }

            return Json(new ResultActionStatus<String>(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Газ. Дополнительное соглашение об электронном документообороте (для физических лиц).
        /// </summary>
        /// <param name="userInfo">Информация о пользователе.</param>
        /// <returns>Идентификатор созданного документа. Формат GUID в string представлении.</returns>
        [HttpPost]
        public ActionResult NewGasAdditionalAgreementIndividual(
            ConnectUserInfo userInfo)
        {
            // Gas agreement for individuals, built exactly like the electricity variant apart from
            // its category and title.
            string result = "-1";
            DS.OID documentOID = OID.Unspecified;

            Stream streamXmlData = Request.InputStream;
            if (streamXmlData != null)
            {
                try
                {
                    //Logon
                    IJalmeZoSession userSession = null;
                    // A blank login takes the 400 path through the throw below.
                    userSession = _DoConnect(userInfo.Login, userInfo.Password);
                    if (userSession == null)
                    {
                        throw new JalmeZoException(Resource.LoginNotSpecifiedErrorText);
                    }

                    //Считываем файл
                    string tempPath = System.IO.Path.GetTempFileName();

                    using (var reader = new StreamReader(streamXmlData))
                    {
                        string body = reader.ReadToEnd();
                        // The body is copied into the empty temp file.
                        System.IO.File.AppendAllText(tempPath, body);
                    }

                    //провести десериализацию
                    GasAdditionalAgreementIndividual newDocument = new GasAdditionalAgreementIndividual();
                    try
                    {
                        using (FileStream fstream = System.IO.File.Open(tempPath, FileMode.Open))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(GasAdditionalAgreementIndividual));
                            // XML that does not map onto GasAdditionalAgreementIndividual is
                            // reported as 400.
                            newDocument = (GasAdditionalAgreementIndividual)serializer.Deserialize(fstream);
                        }
                    }
                    catch (Exception excConvertXML)
                    {
                        // An unguarded deletion on the error path.
                        System.IO.File.Delete(tempPath);
                        return new JsonHttpStatusResult(new ErrorResult<String>(excConvertXML.Message),
                            HttpStatusCode.BadRequest);
                    }

                    try
                    {
                        // Deletion errors are swallowed.
                        System.IO.File.Delete(tempPath);
                    }
                    catch
                    {
                    }

                    // Throws when the user has no department link.
                    DS.OID onRegistrationFolder = _GetOnRegistrationFolder(userSession);

                    List<DS.ObjectProperty> documentProperties = new List<DS.ObjectProperty>();
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(_GasAdditionalAgreementIndividualCategoryOID,
                                                     PropertyTags.ObjectCategoryOID)); //Категория

                    string documentDisplayName = "Газ. Додаткова угода про електронний документообіг (фізична особа)"; //Заголовок
                    // Here the text is appended after " - "; value "X" gives the base title
                    // followed by " - X".
                    if (!String.IsNullOrEmpty(newDocument.FromAdditionalAgreement))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.FromAdditionalAgreement,
                                                         _FromAdditionalAgreementTag));

                        documentDisplayName += " - " + newDocument.FromAdditionalAgreement;
                    }
                    documentProperties.Add(ObjectPropertyBuilder.Create(documentDisplayName,
                                                     PropertyTags.DisplayName)); //Заголовок (диспетчерский)
                    
                    // Fields are added only when non-empty.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantIdentificationCode))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantIdentificationCode,
                                                         _ApplicantIdentificationCodeTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.Iban))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.Iban,
                                                         _IbanTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantPhone))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantPhone,
                                                         _ApplicantPhoneTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantEmail))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantEmail,
                                                         _ApplicantEmailTag));
                    }
                    // The EDMS choice is resolved by unique name.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantEdms))
                    {
                        DS.OID edmsOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantEdms,
                                                                        _EDMSDictionaryOID,
                                                                        BusinessLogic.Schema.DictionaryDocument.Category.OID, true);

                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(edmsOID,
                                                         _ApplicantEdmsTag));
                    }

                    // Builds the same comma-separated address line as the electricity variant,
                    // marking the region and district parts with their abbreviations.
                    StringBuilder stringBuilderAddress = new StringBuilder();
                    if (!String.IsNullOrEmpty(newDocument.ApplicantRegion))
                    {
                        stringBuilderAddress.AppendFormat("{0} {1}", newDocument.ApplicantRegion, "обл.");

                        DS.OID applicantRegionOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantRegion,
                                                                                    PhysicalPerson.Schema.Objects.RegionDictionaryOID,
                                                                                    PhysicalPerson.Schema.Objects.RegionCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantRegionOID,
                                                                            _ApplicantRegionTag)); //Ел.Заява-приєднання: область заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantDistrict))
                    {
                        if (stringBuilderAddress.Length > 0)
                        {
                            stringBuilderAddress.Append(", ");
                        }
                        stringBuilderAddress.AppendFormat("{0} {1}", newDocument.ApplicantDistrict, "р-н.");

                        DS.OID applicantDistrictOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantDistrict,
                                                                                        PhysicalPerson.Schema.Objects.DistrictDictionaryOID,
                                                                                        PhysicalPerson.Schema.Objects.DistrictCategoryOID, false);
                        

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantDistrictOID,
                                                                            _ApplicantDistrictTag)); //Ел.Заява-приєднання: район заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantLocality))
                    {
                        if (stringBuilderAddress.Length > 0)
                        {
                            stringBuilderAddress.Append(", ");
                        }
                        stringBuilderAddress.Append(newDocument.ApplicantLocality);

                        DS.OID applicantLocalityOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantLocality,
                                                                                        PhysicalPerson.Schema.Objects.SettlementDictionaryOID,
                                                                                        PhysicalPerson.Schema.Objects.SettlementCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantLocalityOID,
                                                                            _ApplicantLocalityTag)); //Ел.Заява-приєднання: населений пункт заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantAddress))
                    {
                        if (stringBuilderAddress.Length > 0)
                        {
                            stringBuilderAddress.Append(", ");
                        }
                        stringBuilderAddress.Append(newDocument.ApplicantAddress);

                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantAddress,
                                                         _ApplicantAddressTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantPostalCode))
                    {
                        if (stringBuilderAddress.Length > 0)
                        {
                            stringBuilderAddress.Append(", ");
                        }
                        stringBuilderAddress.Append(newDocument.ApplicantPostalCode);

                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantPostalCode,
                                                         _ApplicantPostalCodeTag));
                    }                    

                    //Признак того, что документ пришел с портала
                    documentProperties.Add(ObjectPropertyBuilder.Create(true, _DocumentFromPortalTag));

                    // Keyed by identification code, named by FromAdditionalAgreement; the address
                    // is written as the physical address.
                    DS.OID korrespondentOID = _GetOrCreateKorrespondent2(userSession, newDocument.ApplicantIdentificationCode,
                                                                        newDocument.FromAdditionalAgreement,
                                                                        stringBuilderAddress.ToString(),
                                                                        String.Empty,
                                                                        newDocument.ApplicantEmail,
                                                                        newDocument.ApplicantPhone);
                    if (!korrespondentOID.IsEmptyOrUnspecified())
                    {
                        documentProperties.Add(ObjectPropertyBuilder.Create(korrespondentOID,
                                                                            Schema.IncomingDocument.Attributes.EDMS_FIELD_KORRESPONDENT.Tag));
                        //Корреспондент
                    }                    

                    bool isAdd = false;
                    // Same folder choice as the other document endpoints.
                    if (userSession.ObjectDataManager.GetExistance(Schema.Folders.PortalDocumentsFolderOID))
                    {
                        isAdd = true;
                        //Если в системе создана спец. папка портала засовываем туда
                        documentOID = userSession.ObjectDataManager.CreateObject(
                            Schema.Folders.PortalDocumentsFolderOID, BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                            documentProperties.ToArray());
                        //Помещаем документ на регистрацию
                        if (!onRegistrationFolder.IsEmptyOrUnspecified())
                        {
                            userSession.ObjectDataManager.AddChild(onRegistrationFolder,
                                                                      BusinessLogic.Schema.Folder.Attributes.Documents
                                                                                   .Tag, documentOID);
                        }
                    }
                    else if (!onRegistrationFolder.IsEmptyOrUnspecified())
                    {
                        isAdd = true;
                        //Если спец. папки портала нету. Помещает документ сразу на регистрацию
                        documentOID = userSession.ObjectDataManager.CreateObject(onRegistrationFolder,
                                                      BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                                                      documentProperties.ToArray());
                    }

                    // Returns before the document is created.
                    if (!isAdd)
                    {
                        return new JsonHttpStatusResult(
                            new ErrorResult<String>(
                                string.Format("No link to the registration folder in department in the user {0}",
                                              userSession.UserId.ToStringRepresentation())),
                            HttpStatusCode.BadRequest);
                    }

                    //Attachment
                    if (newDocument.Files != null && newDocument.Files.Length > 0)
                    {
                        // Attachments only.
                        _ProcessAttachment(userSession, documentOID, newDocument.Files);
                    }

                    // The document OID as text.
                    result = documentOID.ToStringRepresentation();
                }
                catch (Exception exc)
                {
                    return new JsonHttpStatusResult(
                        new ErrorResult<String>(exc.Message),
                        HttpStatusCode.BadRequest);
                }
            }

            return Json(new ResultActionStatus<String>(result), JsonRequestBehavior.AllowGet);
        }        

        /// <summary>
        /// Газ. Дополнительное соглашение об электронном документообороте (для юридических лиц).
        /// </summary>
        /// <param name="userInfo">Информация о пользователе.</param>
        /// <returns>Идентификатор созданного документа. Формат GUID в string представлении.</returns>
        [HttpPost]
        public ActionResult NewGasAdditionalAgreementLegalEntity(
            ConnectUserInfo userInfo)
        {
            // Gas agreement for legal entities, matching the electricity legal variant apart from
            // its category and title separator.
            string result = "-1";
            DS.OID documentOID = OID.Unspecified;

            Stream streamXmlData = Request.InputStream;
            if (streamXmlData != null)
            {
                try
                {
                    //Logon
                    IJalmeZoSession userSession = null;
                    // A blank login becomes a 400 response via the throw below.
                    userSession = _DoConnect(userInfo.Login, userInfo.Password);
                    if (userSession == null)
                    {
                        throw new JalmeZoException(Resource.LoginNotSpecifiedErrorText);
                    }

                    //Считываем файл
                    string tempPath = System.IO.Path.GetTempFileName();

                    using (var reader = new StreamReader(streamXmlData))
                    {
                        string body = reader.ReadToEnd();
                        // The body is copied into the empty temp file.
                        System.IO.File.AppendAllText(tempPath, body);
                    }

                    //провести десериализацию
                    GasAdditionalAgreementLegalEntity newDocument = new GasAdditionalAgreementLegalEntity();
                    try
                    {
                        using (FileStream fstream = System.IO.File.Open(tempPath, FileMode.Open))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(GasAdditionalAgreementLegalEntity));
                            // XML that does not map onto GasAdditionalAgreementLegalEntity is
                            // reported as 400.
                            newDocument = (GasAdditionalAgreementLegalEntity)serializer.Deserialize(fstream);
                        }
                    }
                    catch (Exception excConvertXML)
                    {
                        // An unguarded deletion on the error path.
                        System.IO.File.Delete(tempPath);
                        return new JsonHttpStatusResult(new ErrorResult<String>(excConvertXML.Message),
                            HttpStatusCode.BadRequest);
                    }

                    try
                    {
                        // Deletion errors are ignored.
                        System.IO.File.Delete(tempPath);
                    }
                    catch
                    {
                    }

                    // Throws for a user without a department.
                    DS.OID onRegistrationFolder = _GetOnRegistrationFolder(userSession);

                    List<DS.ObjectProperty> documentProperties = new List<DS.ObjectProperty>();
                    documentProperties.Add(
                        ObjectPropertyBuilder.Create(_GasAdditionalAgreementLegalEntityCategoryOID,
                                                     PropertyTags.ObjectCategoryOID)); //Категория

                    string documentDisplayName = "Газ. Додаткова угода про електронний документообіг (юридична особа)"; //Заголовок
                    if (!String.IsNullOrEmpty(newDocument.HeadAdditionalAgreement))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.HeadAdditionalAgreement,
                                                         _HeadAdditionalAgreementTag));
                    }
                    // The organisation name is stored, appended to the title after " - ", and used
                    // as the correspondent name.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantOrgNameAdditionalAgreement))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantOrgNameAdditionalAgreement,
                                                         _ApplicantOrgNameAdditionalAgreementTag));

                        documentDisplayName += " - " + newDocument.ApplicantOrgNameAdditionalAgreement;
                    }
                    documentProperties.Add(ObjectPropertyBuilder.Create(documentDisplayName,
                                                     PropertyTags.DisplayName)); //Заголовок (диспетчерский)
                    if (!String.IsNullOrEmpty(newDocument.OperatesOnBase))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.OperatesOnBase,
                                                         _OperatesOnBaseTag));
                    }
                    // The EDRPOU code is the correspondent key below.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantEdrpou))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantEdrpou,
                                                         _ApplicantEDRPOUTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.Iban))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.Iban,
                                                         _IbanTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantPhone))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantPhone,
                                                         _ApplicantPhoneTag));
                    }
                    if (!String.IsNullOrEmpty(newDocument.ApplicantEmail))
                    {
                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.ApplicantEmail,
                                                         _ApplicantEmailTag));
                    }
                    // The EDMS choice is resolved by unique name.
                    if (!String.IsNullOrEmpty(newDocument.ApplicantEdms))
                    {
                        DS.OID edmsOID = _GetOrCreateRecordInDictionary(userSession, newDocument.ApplicantEdms,
                                                                        _EDMSDictionaryOID,
                                                                        BusinessLogic.Schema.DictionaryDocument.Category.OID, true);

                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(edmsOID,
                                                         _ApplicantEdmsTag));
                    }

                    // The address line is built from the legal-address parts that are present.
                    StringBuilder stringBuilderAddress = new StringBuilder();
                    if (!String.IsNullOrEmpty(newDocument.LegalRegion))
                    {
                        stringBuilderAddress.AppendFormat("{0} {1}", newDocument.LegalRegion, "обл.");

                        DS.OID applicantLegalRegionOID = _GetOrCreateRecordInDictionary(userSession, newDocument.LegalRegion,
                                                                                         PhysicalPerson.Schema.Objects.RegionDictionaryOID,
                                                                                         PhysicalPerson.Schema.Objects.RegionCategoryOID, false);

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantLegalRegionOID,
                                                                            _LegalRegionTag));
                        //Електроенергія. Заява-приєднання (юридична особа): область юр. адреса заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.LegalDistrict))
                    {
                        if (stringBuilderAddress.Length > 0)
                        {
                            stringBuilderAddress.Append(", ");
                        }
                        stringBuilderAddress.AppendFormat("{0} {1}", newDocument.LegalDistrict, "р-н.");

                        DS.OID applicantDistrictOID = _GetOrCreateRecordInDictionary(userSession, newDocument.LegalDistrict,
                                                                                      PhysicalPerson.Schema.Objects.DistrictDictionaryOID,
                                                                                      PhysicalPerson.Schema.Objects.DistrictCategoryOID, false);
                        

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantDistrictOID,
                                                                            _LegalDistrictTag));
                        //Електроенергія. Заява-приєднання (юридична особа): район юр. адреса заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.LegalLocality))
                    {
                        if (stringBuilderAddress.Length > 0)
                        {
                            stringBuilderAddress.Append(", ");
                        }
                        stringBuilderAddress.Append(newDocument.LegalLocality);

                        DS.OID applicantLocalityOID = _GetOrCreateRecordInDictionary(userSession, newDocument.LegalLocality,
                                                                                      PhysicalPerson.Schema.Objects.SettlementDictionaryOID,
                                                                                      PhysicalPerson.Schema.Objects.SettlementCategoryOID, false);
                        

                        documentProperties.Add(ObjectPropertyBuilder.Create(applicantLocalityOID,
                                                                            _LegalLocalityTag));
                        //Електроенергія. Заява-приєднання (юридична особа): налесений пункт юр. адреса заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.LegalAddress))
                    {
                        if (stringBuilderAddress.Length > 0)
                        {
                            stringBuilderAddress.Append(", ");
                        }
                        stringBuilderAddress.Append(newDocument.LegalAddress);

                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.LegalAddress,
                                                         _LegalAddressTag));
                        //Електроенергія. Заява-приєднання (юридична особа): вулиця, будинок, квартира юр. адреса заявника
                    }
                    if (!String.IsNullOrEmpty(newDocument.LegalPostalCode))
                    {
                        if (stringBuilderAddress.Length > 0)
                        {
                            stringBuilderAddress.Append(", ");
                        }
                        stringBuilderAddress.Append(newDocument.LegalPostalCode);

                        documentProperties.Add(
                            ObjectPropertyBuilder.Create(newDocument.LegalPostalCode,
                                                         _LegalPostalCodeTag));
                        //Електроенергія. Заява-приєднання (юридична особа): поштовий індекс юр. адреса заявника
                    }

                    //Признак того, что документ пришел с портала
                    documentProperties.Add(ObjectPropertyBuilder.Create(true, _DocumentFromPortalTag));
                    
                    // The legal address is written to the correspondent; an empty EDRPOU or
                    // organisation name skips the correspondent entirely.
                    DS.OID korrespondentOID = _GetOrCreateKorrespondent2(userSession, newDocument.ApplicantEdrpou,
                                                                        newDocument.ApplicantOrgNameAdditionalAgreement,
                                                                        String.Empty,
                                                                        stringBuilderAddress.ToString(),
                                                                        newDocument.ApplicantEmail,
                                                                        newDocument.ApplicantPhone);
                    if (!korrespondentOID.IsEmptyOrUnspecified())
                    {
                        documentProperties.Add(ObjectPropertyBuilder.Create(korrespondentOID,
                                                                            Schema.IncomingDocument.Attributes.EDMS_FIELD_KORRESPONDENT.Tag));
                        //Корреспондент
                    }  

                    bool isAdd = false;
                    // Same folder choice as the other document endpoints.
                    if (userSession.ObjectDataManager.GetExistance(Schema.Folders.PortalDocumentsFolderOID))
                    {
                        isAdd = true;
                        //Если в системе создана спец. папка портала засовываем туда
                        documentOID = userSession.ObjectDataManager.CreateObject(
                            Schema.Folders.PortalDocumentsFolderOID, BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                            documentProperties.ToArray());
                        //Помещаем документ на регистрацию
                        if (!onRegistrationFolder.IsEmptyOrUnspecified())
                        {
                            userSession.ObjectDataManager.AddChild(onRegistrationFolder,
                                                                      BusinessLogic.Schema.Folder.Attributes.Documents
                                                                                   .Tag, documentOID);
                        }
                    }
                    else if (!onRegistrationFolder.IsEmptyOrUnspecified())
                    {
                        isAdd = true;
                        //Если спец. папки портала нету. Помещает документ сразу на регистрацию
                        documentOID = userSession.ObjectDataManager.CreateObject(onRegistrationFolder,
                                                      BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                                                      documentProperties.ToArray());
                    }

                    // Returns before the document is created.
                    if (!isAdd)
                    {
                        return new JsonHttpStatusResult(
                            new ErrorResult<String>(
                                string.Format("No link to the registration folder in department in the user {0}",
                                              userSession.UserId.ToStringRepresentation())),
                            HttpStatusCode.BadRequest);
                    }

                    //Attachment
                    if (newDocument.Files != null && newDocument.Files.Length > 0)
                    {
                        // Attachments only.
                        _ProcessAttachment(userSession, documentOID, newDocument.Files);
                    }

                    // The document OID as text.
                    result = documentOID.ToStringRepresentation();
                }
                catch (Exception exc)
                {
                    return new JsonHttpStatusResult(
                        new ErrorResult<String>(exc.Message),
                        HttpStatusCode.BadRequest);
                }
            }

            return Json(new ResultActionStatus<String>(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Метод, отправляет инф-цию об отказе документу со стороны преднезначенному стороне.
        /// </summary>
        /// <param name="userInfo">Информация о пользователе.</param>
        /// <returns>Идентификатор опубликованного документа. Формат GUID в string представлении.</returns>
        [HttpPost]
        public ActionResult DocumentReject(ConnectUserInfo userInfo)
        {
            // Stays "0" only when there is no request stream; otherwise the response carries the
            // record OID or an error.
            string result = "0"; ;

            Stream streamXmlData = Request.InputStream;
            if (streamXmlData != null)
            {
                try
                {
                    //Logon
                    IJalmeZoSession userSession = null;
                    // Here a missing login returns 400 directly, with a plain string body rather
                    // than ErrorResult, unlike the document endpoints.
                    userSession = _DoConnect(userInfo.Login, userInfo.Password);
                    if (userSession == null)
                    {
                        return new JsonHttpStatusResult(
                            Resource.LoginNotSpecifiedErrorText,
                            HttpStatusCode.BadRequest);
                    }

                    //Считываем файл
                    string tempPath = System.IO.Path.GetTempFileName();

                    using (var reader = new StreamReader(streamXmlData))
                    {
                        string body = reader.ReadToEnd();
                        // The body is copied into the empty temp file created just above.
                        System.IO.File.AppendAllText(tempPath, body);
                    }
                    
                    //провести десериализацию
                    DocumentReject documentReject = new DocumentReject();
                    try
                    {
                        using (FileStream fstream = System.IO.File.Open(tempPath, FileMode.Open))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(DocumentReject));
                            // The XML must map onto the DocumentReject model, which supplies
                            // RecordID and RejectionComment.
                            documentReject = (DocumentReject)serializer.Deserialize(fstream);
                        }
                    }
                    catch (Exception excConvertXML)
                    {
                        // This path deletes the temp file before returning the error.
                        System.IO.File.Delete(tempPath);
                        return new JsonHttpStatusResult(
                            excConvertXML.Message,
                            HttpStatusCode.BadRequest);
                    }

                    try
                    {
                        // Deletion errors are swallowed after a successful parse.
                        System.IO.File.Delete(tempPath);
                    }
                    catch
                    {
                    }

                    DS.OID documentOID = OID.Unspecified;
                    try
                    {
                        // Text that OID.FromString cannot parse throws, and the catch returns its
                        // message with status 400.
                        documentOID = OID.FromString(documentReject.RecordID);
                    }
                    catch (Exception exc)
                    {
                        return new JsonHttpStatusResult(
                            exc.Message,
                            HttpStatusCode.BadRequest);
                    }

                    // The record must exist on this server; otherwise the caller gets a fixed
                    // message naming the OID.
                    if (!userSession.ObjectDataManager.GetExistance(documentOID))
                    {
                        return new JsonHttpStatusResult(
                            String.Format("Відхилення неможливо. Запису про надсилання на портал з ідентифікатором {0} не існує. Зверніться з цією помилкою до ТОВ Енергозбут Плюс", documentOID.ToStringRepresentation()),
                            HttpStatusCode.BadRequest);
                    }

                    // The rejection itself is carried out by the "Oblero" external module. The
                    // module handle is disposed after the call.
                    using (var plugin = (IPublishedManager)userSession.ExternalModuleManager.GetExternalModuleInterface("Oblero", typeof(IPublishedManager).FullName))
                    {
                        // Rejection is handed over with the record OID and the comment as
                        // received; what it changes on the record is decided by the module.
                        plugin.RejectFromPortal(documentOID, documentReject.RejectionComment);
                    }

                    // On success the response echoes the record OID that was rejected.
                    result = documentOID.ToStringRepresentation();
                }
                catch (Exception exc)
                {
                    // Any other failure, including failure to obtain the module interface, returns
                    // the message with status 400.
                    return new JsonHttpStatusResult(
                        exc.Message,
                        HttpStatusCode.BadRequest);
                }
            }

            return Json(new ResultActionStatus<String>(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Метод, принимает подписи файлов, подписанных на портале.
        /// </summary>
        /// <param name="userInfo">Информация о пользователе.</param>
        /// <returns>Идентификатор опубликованного документа. Формат GUID в string представлении.</returns>
        [HttpPost]
        public ActionResult SignatureFromPortal(ConnectUserInfo userInfo)
        {
            // Stays "0" only when there is no request stream.
            string result = "0"; ;

            Stream streamXmlData = Request.InputStream;
            if (streamXmlData != null)
            {
                try
                {
                    //Logon
                    IJalmeZoSession userSession = null;
                    // A blank login returns 400 directly with a plain string body.
                    userSession = _DoConnect(userInfo.Login, userInfo.Password);
                    if (userSession == null)
                    {
                        return new JsonHttpStatusResult(
                            Resource.LoginNotSpecifiedErrorText,
                            HttpStatusCode.BadRequest);
                    }

                    //Считываем файл
                    string tempPath = System.IO.Path.GetTempFileName();

                    using (var reader = new StreamReader(streamXmlData))
                    {
                        string body = reader.ReadToEnd();
                        // The body is copied into the empty temp file.
                        System.IO.File.AppendAllText(tempPath, body);
                    }

                    //провести десериализацию
                    SignatureFromPortal signatureFile = new SignatureFromPortal();
                    try
                    {
                        using (FileStream fstream = System.IO.File.Open(tempPath, FileMode.Open))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(SignatureFromPortal));
                            // The XML must map onto SignatureFromPortal, which carries RecordID
                            // and the files with their signatures.
                            signatureFile = (SignatureFromPortal)serializer.Deserialize(fstream);
                        }
                    }
                    catch (Exception excConvertXML)
                    {
                        System.IO.File.Delete(tempPath);
                        return new JsonHttpStatusResult(
                            excConvertXML.Message,
                            HttpStatusCode.BadRequest);
                    }

                    try
                    {
                        // Deletion errors are ignored here.
                        System.IO.File.Delete(tempPath);
                    }
                    catch
                    {
                    }

                    DS.OID documentOID = OID.Unspecified;
                    try
                    {
                        // An unparseable RecordID returns 400 before any file is examined.
                        documentOID = OID.FromString(signatureFile.RecordID);
                    }
                    catch (Exception exc)
                    {
                        return new JsonHttpStatusResult(
                            exc.Message,
                            HttpStatusCode.BadRequest);
                    }

                    // The record must exist before its files are checked.
                    if (!userSession.ObjectDataManager.GetExistance(documentOID))
                    {
                        return new JsonHttpStatusResult(
                            String.Format("Відправка підписаного файлу неможлива. Запису про надсилання на портал з ідентифікатором {0} не існує. Зверніться з цією помилкою до ТОВ Енергозбут Плюс", documentOID.ToStringRepresentation()),
                            HttpStatusCode.BadRequest);
                    }
                    // When Files is null or empty nothing is forwarded, yet the record OID is
                    // still returned as success.
                    if (signatureFile.Files != null && signatureFile.Files.Length > 0)
                    {
                        // Four lists filled in step, so index i in each refers to the same file:
                        // its OID, its name, its signers and its Base64 signature texts.
                        List<DS.OID> fileOIDCollection = new List<DS.OID>();
                        List<String> fileNameCollection = new List<String>();
                        List<String[]> author = new List<String[]>();
                        List<String[]> signature = new List<String[]>();
                        for (int i = 0; i < signatureFile.Files.Length; i++)
                        {
                            DS.OID fileOID = OID.Unspecified;
                            try
                            {
                                // An unparseable file ID aborts the whole request, so nothing is
                                // forwarded for any file.
                                fileOID = OID.FromString(signatureFile.Files[i].FileID);
                            }
                            catch (Exception exc)
                            {
                                return new JsonHttpStatusResult(
                                    exc.Message,
                                    HttpStatusCode.BadRequest);
                            }

                            // Every file ID must exist on the server, including files that carry
                            // no signatures.
                            if (!userSession.ObjectDataManager.GetExistance(fileOID))
                            {
                                return new JsonHttpStatusResult(
                                    String.Format("Відправка підписаного файлу неможлива. Файлу з ідентифікатором {0} не існує. Зверніться з цією помилкою до ТОВ Енергозбут Плюс", fileOID.ToStringRepresentation()),
                                    HttpStatusCode.BadRequest);
                            }
                            String fileName = signatureFile.Files[i].FileName;
                            // Files without signatures are validated but left out of the arrays,
                            // so the arrays can be shorter than Files.
                            if (signatureFile.Files[i].Signatures != null && signatureFile.Files[i].Signatures.Length > 0)
                            {
                                fileOIDCollection.Add(fileOID);
                                fileNameCollection.Add(fileName);
                                List<String> tempAuthor = new List<string>();
                                List<String> tempSignature = new List<string>();
                                for (int j = 0; j < signatureFile.Files[i].Signatures.Length; j++)                                 
                                {
                                    tempAuthor.Add(signatureFile.Files[i].Signatures[j].SignatureAuthor);
                                    // Signature bodies stay Base64 text here; unlike
                                    // _ProcessAttachment, this method decodes nothing.
                                    tempSignature.Add(signatureFile.Files[i].Signatures[j].SignatureBody);
                                }
                                // Authors and signatures are kept per file as arrays, giving
                                // jagged arrays with one inner array per forwarded file.
                                author.Add(tempAuthor.ToArray());
                                signature.Add(tempSignature.ToArray());                                
                            }
                        }

                        

                        // Called once with all collected files. When every file lacked signatures,
                        // it still runs, with empty arrays.
                        using (var plugin = (IPublishedManager)userSession.ExternalModuleManager.GetExternalModuleInterface("Oblero", typeof(IPublishedManager).FullName))
                        {
                            plugin.SignatureFromPortal(documentOID, fileOIDCollection.ToArray(), fileNameCollection.ToArray(), author.ToArray(), signature.ToArray());
                        }
                    }

                    // The record OID is echoed back on success.
                    result = documentOID.ToStringRepresentation();
                }
                catch (Exception exc)
                {
                    return new JsonHttpStatusResult(
                        exc.Message,
                        HttpStatusCode.BadRequest);
                }
            }

            return Json(new ResultActionStatus<String>(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Creates one signature object under the file's DigitalSignatures property and returns its
        /// OID. It records the signed file, the signed attribute, a ".p7s" file name, an optional
        /// third-party signer and the raw signature bytes.
        /// </summary>
        private DS.OID _CreateDigitalSignatureInFile(IJalmeZoSession session, DS.OID fileOID, String fileName, String thirdPartyAuthor, Byte[] signatureBody)
        {
            List<DS.ObjectProperty> properties = new List<DS.ObjectProperty>();
            properties.Add(ObjectPropertyBuilder.Create(DigitalSignature.Category.OID, PropertyTags.ObjectCategoryOID)); //Категория
            properties.Add(ObjectPropertyBuilder.Create(fileName, PropertyTags.DisplayName)); //DisplayName

            // The signature file name is the file name plus ".p7s"; "scan.pdf" gives
            // "scan.pdf.p7s". A null file name gives just ".p7s".
            String fileNameSign = fileName + ".p7s";
            properties.Add(ObjectPropertyBuilder.Create(fileNameSign, DigitalSignature.Attributes.SeparateSignatureFile.Tag));
            // Points back at the attachment that was signed, which is also the parent passed to
            // CreateObject below.
            properties.Add(ObjectPropertyBuilder.Create(fileOID, DigitalSignature.Attributes.SignedObject.Tag));

            // Marks the "Body" attribute as the signed content. The same one-element array serves
            // as both the attribute list and its display names.
            String[] attribute = new String[] { "Body" };
            properties.Add(ObjectPropertyBuilder.Create(attribute, DigitalSignature.Attributes.SignedObjectAttributes.Tag));
            properties.Add(ObjectPropertyBuilder.Create(attribute, DigitalSignature.Attributes.SignedObjectAttributesDisplayNames.Tag));

            DS.OID attachIdForDd = _AttachedFileID;
            // One server lookup per signature; the type property is set only when that object
            // exists on this server.
            if (session.ObjectDataManager.GetExistance(attachIdForDd))
            {
                properties.Add(ObjectPropertyBuilder.Create(attachIdForDd, _DSTypeTag));
            }

            // The portal's author text is recorded as a third-party signer only when non-empty.
            if (!String.IsNullOrEmpty(thirdPartyAuthor))
            {
                properties.Add(ObjectPropertyBuilder.Create(thirdPartyAuthor, DigitalSignature.Attributes.ThirdPartySigner.Tag));
            }
            
            // The decoded bytes are stored as given; an empty array is stored as well.
            properties.Add(ObjectPropertyBuilder.Create(signatureBody, DigitalSignature.Attributes.Signature.Tag));
            return session.ObjectDataManager.CreateObject(fileOID, ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag,
                                                          properties.ToArray());
        }

        /// <summary>
        /// Returns the first dictionary record whose display name, or unique name when
        /// searchByUniqueName is true, equals recordDisplayName; otherwise it creates one. Equal
        /// text therefore resolves to one record on later calls. Callers pass only non-empty text.
        /// </summary>
        private DS.OID _GetOrCreateRecordInDictionary(IJalmeZoSession userSession, String recordDisplayName,
                                                      DS.OID dictionaryOID, DS.OID categoryRecordOID, bool searchByUniqueName)
        {
            // Display name is the default key; the unique-name key is used for the business
            // dictionaries called with true.
            DS.TPropertyTag tag = PropertyTags.DisplayName;
            if (searchByUniqueName)
            {
                tag = Categories.Schema.PropertyTags.UniqueName;
            }
            PropertyRestrictionHelper displayNameRestriction = new PropertyRestrictionHelper(tag,
                                                                                             recordDisplayName, relopEQ.ConstVal);
            // The single equality condition is wrapped in an AND table restriction, the form
            // GetChildren takes here.
            TableRestrictionHelper objectListRestriction = new TableRestrictionHelper(resAND.ConstVal, displayNameRestriction);

            // Searches the children under DictionaryRecordsTag of the given dictionary. When
            // several records match, the first one returned wins.
            DS.OID[] resultCollection = userSession.ObjectDataManager.GetChildren(new List<DS.OID>() { dictionaryOID }.ToArray(),
                                                new List<DS.TPropertyTag>() { PhysicalPerson.Schema.DictionaryProperties.DictionaryRecordsTag }.ToArray(), objectListRestriction);
            if (resultCollection != null && resultCollection.Length > 0)
            {
                return resultCollection[0];
            }
            else
            {
                List<DS.ObjectProperty> properties = new List<DS.ObjectProperty>();
                properties.Add(ObjectPropertyBuilder.Create(categoryRecordOID, PropertyTags.ObjectCategoryOID)); //Категория
                properties.Add(ObjectPropertyBuilder.Create(recordDisplayName, PropertyTags.DisplayName)); //DisplayName
                // A record created in unique-name mode carries the text as its unique name too, so
                // the next unique-name search finds it.
                if (searchByUniqueName)
                {
                    properties.Add(ObjectPropertyBuilder.Create(recordDisplayName, Categories.Schema.PropertyTags.UniqueName)); //UniqueName
                }

                // Created under the same records property that the search reads, so the next call
                // with the same text finds it.
                return userSession.ObjectDataManager.CreateObject(dictionaryOID, PhysicalPerson.Schema.DictionaryProperties.DictionaryRecordsTag,
                                                                  properties.ToArray());
            }
        }

        /// <summary>
        /// Finds a physical person whose name OIDs match, and whose phone and email match when
        /// given, or creates one from the same values. The returned OID is linked as author by the
        /// individual endpoints.
        /// </summary>
        private DS.OID _GetOrCreatePhysicalPerson(IJalmeZoSession userSession, String fullName,
                                                DS.OID lastNameOID, DS.OID firstNameOID, DS.OID middleNameOID,
                                                String phone, String mailbox)
        {
            List<IRestrictionHelper> innerRestriction = new List<IRestrictionHelper>();
            // All three name conditions are always included, so a missing part is searched as
            // OID.Unspecified rather than ignored.
            PropertyRestrictionHelper lastNameTagRestriction = new PropertyRestrictionHelper(_LastNameTag, lastNameOID, relopEQ.ConstVal);
            innerRestriction.Add(lastNameTagRestriction);

            PropertyRestrictionHelper firstNameTagRestriction = new PropertyRestrictionHelper(_FirstNameTag,
                                                                                              firstNameOID, relopEQ.ConstVal);
            innerRestriction.Add(firstNameTagRestriction);

            PropertyRestrictionHelper middleNameTagRestriction = new PropertyRestrictionHelper(_MiddleNameTag,
                                                                                               middleNameOID, relopEQ.ConstVal);
            innerRestriction.Add(middleNameTagRestriction);
            // Phone and email narrow the search only when given. With equal names but a different
            // phone nothing matches and a new person is created.
            if (!String.IsNullOrEmpty(phone))
            {
                PropertyRestrictionHelper phoneRestriction = new PropertyRestrictionHelper(_PhoneTag, phone, relopEQ.ConstVal);
                innerRestriction.Add(phoneRestriction);
            }
            if (!String.IsNullOrEmpty(mailbox))
            {
                PropertyRestrictionHelper emailRestriction = new PropertyRestrictionHelper(_EmailTag,
                                                                                            mailbox, relopEQ.ConstVal);
                innerRestriction.Add(emailRestriction);
            }
            // All conditions are combined with AND, so a person matches only if every included
            // value is equal.
            TableRestrictionHelper folderDetailedInformationRestriction = new TableRestrictionHelper(resAND.ConstVal,
                                                                                                      innerRestriction.
                                                                                                           ToArray());

            // Searches the records property of the physical-person dictionary; the first match
            // wins.
            DS.OID[] finalFielsdCollection = userSession.ObjectDataManager.GetChildren
                (
                    new List<DS.OID> { PhysicalPerson.Schema.Objects.PhysicalPersonDictionaryOID }.ToArray(),
                    new List<DS.TPropertyTag> { PhysicalPerson.Schema.Folder.Attributes.Records.Tag }.ToArray(),
                    folderDetailedInformationRestriction);

            if (finalFielsdCollection != null && finalFielsdCollection.Length > 0)
            {
                return finalFielsdCollection[0];
            }
            else
            {
                List<DS.ObjectProperty> properties = new List<DS.ObjectProperty>();
                properties.Add(ObjectPropertyBuilder.Create(PhysicalPerson.Schema.PhysicalPerson.Category.OID, PropertyTags.ObjectCategoryOID)); //Категория
                // The display name is the joined name built by the caller, which can be empty when
                // no name part was given.
                properties.Add(ObjectPropertyBuilder.Create(fullName, PropertyTags.DisplayName)); //DisplayName
                properties.Add(ObjectPropertyBuilder.Create(lastNameOID, _LastNameTag));
                properties.Add(ObjectPropertyBuilder.Create(firstNameOID, _FirstNameTag));
                properties.Add(ObjectPropertyBuilder.Create(middleNameOID, _MiddleNameTag));
                // Phone and email are written only when present, mirroring how they were used in
                // the search.
                if (!String.IsNullOrEmpty(phone))
                {
                    properties.Add(ObjectPropertyBuilder.Create(phone, _PhoneTag));
                }
                if (!String.IsNullOrEmpty(mailbox))
                {
                    properties.Add(ObjectPropertyBuilder.Create(mailbox, _EmailTag));
                }
                // Note that the new person is created under the dictionary's Documents property,
                // while the search reads Folder Records.
                return userSession.ObjectDataManager.CreateObject(PhysicalPerson.Schema.Objects.PhysicalPersonDictionaryOID, BusinessLogic.Schema.Dictionary.Attributes.Documents.Tag,
                                                                   properties.ToArray());
            }
        }

        /// <summary>
        /// Finds or creates the correspondent organisation in the correspondents dictionary, then
        /// makes sure the applicant and the responsible person exist among its contact persons. It
        /// returns OID.Unspecified without touching the server when orgName is null or empty.
        /// </summary>
        private DS.OID _GetOrCreateKorrespondent(IJalmeZoSession userSession, String edrpou, String orgName,
                                                String lastName, String firstName, String middleName,
                                                String phone, String mailbox,
                                                String responsiblePersonLastName, String responsiblePersonFirstName, 
                                                String responsiblePersonMiddleName, String responsiblePersonPhone)
        {
            DS.OID result = OID.Unspecified;
            if (String.IsNullOrEmpty(orgName))
            {
                return result;
            }
            PropertyRestrictionHelper displayNameRestriction = null;
            // The identification code, when present, is the only search key; otherwise the exact
            // organisation name is. With code "123", a changed organisation name still finds the
            // old correspondent.
            if (String.IsNullOrEmpty(edrpou))
            {
                displayNameRestriction = new PropertyRestrictionHelper(PropertyTags.DisplayName, orgName, relopEQ.ConstVal);
            }
            else
            {
                displayNameRestriction = new PropertyRestrictionHelper(EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE, edrpou, relopEQ.ConstVal);
            }
            
            TableRestrictionHelper objectListRestriction = new TableRestrictionHelper(resAND.ConstVal, displayNameRestriction);

            // The first correspondent returned is used when several match.
            DS.OID[] resultCollection = userSession.ObjectDataManager.GetChildren(new List<DS.OID>() { EDMS.Schema.Dictionaries.KorrespondentsDictionary }.ToArray(),
                                                new List<DS.TPropertyTag>() { BusinessLogic.Schema.Folder.Attributes.Documents.Tag }.ToArray(), objectListRestriction);
            if (resultCollection != null && resultCollection.Length > 0)
            {
                result = resultCollection[0];
                // Contacts are attempted on both branches, first the applicant, then the
                // responsible person, who gets no email. Each call returns early when its name is
                // empty.
                _CreateContactPersonInKorrespondent(userSession, result, lastName, firstName, middleName, phone, mailbox);
                _CreateContactPersonInKorrespondent(userSession, result, responsiblePersonLastName, responsiblePersonFirstName, responsiblePersonMiddleName, responsiblePersonPhone, String.Empty);
            }
            else
            {
                // A new correspondent gets only its category and display name; the edrpou value is
                // used for searching and is not written here.
                List<DS.ObjectProperty> properties = new List<DS.ObjectProperty>();
                properties.Add(ObjectPropertyBuilder.Create(EDMS.Schema.Kontragent.CategoryId, PropertyTags.ObjectCategoryOID)); //Категория
                properties.Add(ObjectPropertyBuilder.Create(orgName, PropertyTags.DisplayName)); //DisplayName

                result = userSession.ObjectDataManager.CreateObject(EDMS.Schema.Dictionaries.KorrespondentsDictionary, BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                                                                       properties.ToArray());
                _CreateContactPersonInKorrespondent(userSession, result, lastName, firstName, middleName, phone, mailbox);
                _CreateContactPersonInKorrespondent(userSession, result, responsiblePersonLastName, responsiblePersonFirstName, responsiblePersonMiddleName, responsiblePersonPhone, String.Empty);
            }

            return result;
        }

        /// <summary>
        /// Adds a contact person to the correspondent unless one whose display name contains the
        /// joined name already exists. An empty joined name does nothing.
        /// </summary>
        private void _CreateContactPersonInKorrespondent(IJalmeZoSession userSession, DS.OID korrespondentOID, 
                                                         String lastName, String firstName, String middleName, String phone, String mailBox)
        {
            // Joins last, first and middle name with single spaces, skipping empty parts: last "A"
            // and middle "C" give "A C".
            StringBuilder stringBuilderName = new StringBuilder();
            if (!String.IsNullOrEmpty(lastName))
            {
                stringBuilderName.Append(lastName);
            }
            if (!String.IsNullOrEmpty(firstName))
            {
                if (stringBuilderName.Length > 0)
                {
                    stringBuilderName.Append(" ");
                }
                stringBuilderName.Append(firstName);
            }
            if (!String.IsNullOrEmpty(middleName))
            {
                if (stringBuilderName.Length > 0)
                {
                    stringBuilderName.Append(" ");
                }
                stringBuilderName.Append(middleName);
            }
            if (stringBuilderName.Length == 0)
            {
                return;
            }
            // The match is a case-insensitive substring test on display name, so an existing
            // contact "A B C" also satisfies a search for "A B", and no new contact is created
            // then.
            ContentRestrictionHelper innerRestriction = new ContentRestrictionHelper(PropertyTags.DisplayName, stringBuilderName.ToString(),
                                                                                     flSubString.ConstVal | flIgnoreCase.ConstVal);

            TableRestrictionHelper tableRestriction = new TableRestrictionHelper(resAND.ConstVal,
                                                    innerRestriction);

            // The sub-restriction applies the name test to the correspondent's contact-person
            // table rather than to the correspondent itself.
            SubRestrictionHelper subRestriction = new SubRestrictionHelper(
               EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS, tableRestriction);

            TableRestrictionHelper objectListRestriction = new TableRestrictionHelper(resAND.ConstVal,
                                                                                       subRestriction);

            // When any returned object satisfies the sub-restriction, the contact is taken to
            // exist already and nothing is written.
            DS.OID[] resultCollection = userSession.ObjectDataManager.GetChildren(new List<DS.OID>() { korrespondentOID }.ToArray(),
                                                new List<DS.TPropertyTag>() { BusinessLogic.Schema.Dictionary.Attributes.Documents.Tag }.ToArray(), objectListRestriction);
            if (resultCollection != null && resultCollection.Length > 0)
            {
                return;
            }
            else
            {
                List<DS.ObjectProperty> properties = new List<DS.ObjectProperty>();
                properties.Add(ObjectPropertyBuilder.Create(EDMS.Schema.Messaging.EDMSMailUser.Category.OID,
                                                            PropertyTags.ObjectCategoryOID)); //Категория
                properties.Add(ObjectPropertyBuilder.Create(stringBuilderName.ToString(), PropertyTags.DisplayName)); //DisplayName
                // The phone goes to the mobile-number property, only when present.
                if (!String.IsNullOrEmpty(phone))
                {
                    properties.Add(ObjectPropertyBuilder.Create(phone, MailUser.Attributes.PR_MOBILE_TELEPHONE_NUMBER.Tag)); //Мобильный телефон агента EM
                }
                if (!String.IsNullOrEmpty(mailBox))
                {
                    properties.Add(ObjectPropertyBuilder.Create(mailBox, MailUser.Attributes.Email1EmailAddress.Tag)); //Адрес агента электронной почты
                    // The address type is set to "SMTP" together with the email, and only when an
                    // email is given.
                    properties.Add(ObjectPropertyBuilder.Create("SMTP", MailUser.Attributes.Email1EmailAddressType.Tag)); //Тип электронного адреса.
                }

                // Created under the contact-persons property, the same one the sub-restriction
                // searched.
                userSession.ObjectDataManager.CreateObject(korrespondentOID, EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS,
                                                                       properties.ToArray());
            }

            return;
        }

        /// <summary>
        /// Finds the registration inbox folder of the user's department, or of its
        /// CancelariaDepartment when that property is returned. It throws when the user or the
        /// department link is missing, and returns OID.Unspecified when no inbox is found.
        /// </summary>
        private DS.OID _GetOnRegistrationFolder(IJalmeZoSession userSession)
        {
            DS.OID result = OID.Unspecified;
            // Only the department property of the current user is requested.
            DS.ObjectProperty[] userProperty = userSession.ObjectDataManager.GetProperties(userSession.UserId, new DS.TPropertyTag[]{BusinessLogic.Schema.Employee.Attributes.Department.Tag});
            // A null result is reported as a missing user and reaches the caller's 400 path.
            if (userProperty == null)
            {
                throw new Exception(String.Format("User {0} not exists", userSession.UserId.ToStringRepresentation()));
            }

            DS.OID departmentOID = OID.Unspecified;
            // Only the first returned property is checked. If it is not the department tag, the
            // OID stays unspecified and the next check throws.
            if (userProperty[0].PropertyTag.IsEquals(BusinessLogic.Schema.Employee.Attributes.Department.Tag))
            {
                departmentOID = userProperty[0].Value.GetoidVal();
            }

            if (departmentOID.IsEmptyOrUnspecified())
            {
                throw new Exception(String.Format("User {0} not contain link to department", userSession.UserId.ToStringRepresentation()));
            }

            //читаем поля отдела
            DS.ObjectProperty[] departmentProperties = userSession.ObjectDataManager.GetProperties(
                departmentOID,
                new DS.TPropertyTag[] { EDMS.Schema.PropertyTags.Department_EDMS.InboxFolderForRegistration,
                                        EDMS.Schema.PropertyTags.Department_EDMS.CancelariaDepartment });
            // Both requested properties must come back; with fewer, the result stays unspecified
            // and callers fall back to the portal folder or report the missing link.
            if (departmentProperties != null && departmentProperties.Length == 2)
            {
                // When CancelariaDepartment comes back, the inbox is read from that department, or
                // from the user's own department if the link is empty, and the inbox value at
                // index 0 is not used.
                if (departmentProperties[1].PropertyTag.IsEquals(EDMS.Schema.PropertyTags.Department_EDMS.CancelariaDepartment))
                {
                    DS.OID CancelariaDepartmentOID = departmentProperties[1].Value.GetoidVal();

                    DS.ObjectProperty[] cancelariaDepartmentProperties = userSession.ObjectDataManager.GetProperties(
                    CancelariaDepartmentOID.IsEmptyOrUnspecified() ? departmentOID : CancelariaDepartmentOID,
                    new DS.TPropertyTag[] { EDMS.Schema.PropertyTags.Department_EDMS.InboxFolderForRegistration});
                    if (cancelariaDepartmentProperties != null && cancelariaDepartmentProperties.Length > 0)
                    {
                        if (cancelariaDepartmentProperties[0].PropertyTag.IsEquals(EDMS.Schema.PropertyTags.Department_EDMS.InboxFolderForRegistration))
                        {
                            // The inbox is taken only when the returned property really is the
                            // inbox tag.
                            result = cancelariaDepartmentProperties[0].Value.GetoidVal();
                        }
                    }
                }
                else if (departmentProperties[0].PropertyTag.IsEquals(EDMS.Schema.PropertyTags.Department_EDMS.InboxFolderForRegistration))
                {
                    // Used only when index 1 is not the CancelariaDepartment tag.
                    result = departmentProperties[0].Value.GetoidVal();
                }
            }   

            return result;
        }

        /// <summary>
        /// Keys of the appSettings entries read by _GetServerURL, not the server name and port
        /// themselves.
        /// </summary>
        public static String JalmeZoServerMachineName = "JalmeZoServerMachineName";
        public static String JalmeZoServerPort = "JalmeZoServerPort";

        /// <summary>
        /// Opens a new server session for the given credentials on every call and wraps it with a
        /// friendly name. It returns null for a blank login before contacting the server. Login and
        /// password are URL-decoded, then escaped for the connection string.
        /// </summary>
        private static IJalmeZoSession _DoConnect(string login, string password)
        {
            // Whitespace-only logins count as blank; the password is not checked here.
            if (String.IsNullOrWhiteSpace(login))
            {
                return null;
            }

            //Интернет соединение, параметры соединения лежат в конфигурации приложения
            String serverURL = _GetServerURL();

            //Строчка соединения
            String connectionString = ConnectionString.Compile(new StringDictionary()
                                                                   {
                                                                       {"URL", serverURL},
                                                                       {
                                                                           "Login",
                                                                           ConnectionString.EscapeSymbols.Normalize(
                                                                               HttpUtility.UrlDecode(login))
                                                                       },
                                                                       {
                                                                           "Password",
                                                                           ConnectionString.EscapeSymbols.Normalize(
                                                                               HttpUtility.UrlDecode(password))
                                                                       },
                                                                       {"AuthenticationAlgorithm", "JalmeZo"}
                                                                   });

            //Соединение с сервером, возвращается сессия для работы с сервером
            ISession serverSession =
                Connector.Connect2(ref connectionString) as ISession;
            // Connect2 takes the string by ref; the possibly updated string is parsed here and
            // also handed to the session.
            StringDictionary parsedString = ConnectionString.Parse(connectionString);

            String serverFriendlyName = "JalmeZo Server";

            // The session is labelled "<server name> (<login>)", for example "JalmeZo Server
            // (user1)" when the server sends no display name.
            if (parsedString.ContainsKey("ServerDisplayName"))
            {
                serverFriendlyName = parsedString["ServerDisplayName"];
            }

            String sessionFriendlyName = String.Format("{0} ({1})",
                                                       serverFriendlyName,
                                                       login);

            //Предварительная настройка интернет соединения
            Dravodor.JalmeZo.ObjectModel.Data.JalmeZoSession.DisableCategoriesCacheOnDisk = true;

            // Each request gets its own session object, built from the raw server session, the
            // label and the final connection string.
            return new JalmeZoSession(serverSession,
                                      sessionFriendlyName,
                                      connectionString,
                                      DefaultProfileResolver.Instance);
        }

        /// <summary>
        /// Builds a CORBA corbaloc address from two appSettings values: machine "srv" and port
        /// "2809" give "corbaloc::1.2@srv:2809/AccessRoot". Missing settings leave empty spots in
        /// the address.
        /// </summary>
        private static string _GetServerURL()
        {
            String machineName = ConfigurationManager.AppSettings[JalmeZoServerMachineName];
            String port = ConfigurationManager.AppSettings[JalmeZoServerPort];

            return String.Format("corbaloc::1.2@{0}:{1}/AccessRoot", machineName, port);
        }

        

        /// <summary>
        /// Finds a correspondent by identification code and overwrites its name and the given
        /// contact fields, or creates one with the code. It returns OID.Unspecified when either
        /// name or edrpou is null or empty, without touching the server.
        /// </summary>
        private DS.OID _GetOrCreateKorrespondent2(IJalmeZoSession userSession, String edrpou, String name, 
                                                String individualAddress, String legalAddres, String mailBox, String phone)
        {
            DS.OID result = OID.Unspecified;
            if (String.IsNullOrEmpty(name) || String.IsNullOrEmpty(edrpou))
            {
                return result;
            }
            // Only the identification code is matched, so a changed name still finds the same
            // correspondent.
            PropertyRestrictionHelper displayNameRestriction = new PropertyRestrictionHelper(EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE, edrpou, relopEQ.ConstVal);
            TableRestrictionHelper objectListRestriction = new TableRestrictionHelper(resAND.ConstVal, displayNameRestriction);

            DS.OID[] resultCollection = userSession.ObjectDataManager.GetChildren(new List<DS.OID>() { EDMS.Schema.Dictionaries.KorrespondentsDictionary }.ToArray(),
                                                new List<DS.TPropertyTag>() { BusinessLogic.Schema.Folder.Attributes.Documents.Tag }.ToArray(), objectListRestriction);
            if (resultCollection != null && resultCollection.Length > 0)
            {
                result = resultCollection[0];

                // An existing match has its display name replaced with the new name; each optional
                // field is written only when non-empty, so empty input never clears stored values.
                List<DS.ObjectProperty> properties = new List<DS.ObjectProperty>();                
                properties.Add(ObjectPropertyBuilder.Create(name, PropertyTags.DisplayName)); //DisplayName
                if (!String.IsNullOrEmpty(individualAddress))
                {
                    properties.Add(ObjectPropertyBuilder.Create(individualAddress, EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_ADDRESS_PHYSICAL));
                }
                if (!String.IsNullOrEmpty(legalAddres))
                {
                    properties.Add(ObjectPropertyBuilder.Create(legalAddres, EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_ADDRESS_LEGAL));
                }
                if (!String.IsNullOrEmpty(mailBox))
                {
                    properties.Add(ObjectPropertyBuilder.Create(mailBox, EDMS.Schema.PropertyTags.Kontragent.PR_EMAIL_ADDRESS));
                }
                if (!String.IsNullOrEmpty(phone))
                {
                    properties.Add(ObjectPropertyBuilder.Create(phone, EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_PHONE));
                }

                // SetProperties updates the found correspondent in place; its category and code
                // are left as they were.
                userSession.ObjectDataManager.SetProperties(result, properties.ToArray());
                
            }
            else
            {
                // A new correspondent gets category, name and the code, so later calls with the
                // same code find it.
                List<DS.ObjectProperty> properties = new List<DS.ObjectProperty>();
                properties.Add(ObjectPropertyBuilder.Create(EDMS.Schema.Kontragent.CategoryId, PropertyTags.ObjectCategoryOID)); //Категория
                properties.Add(ObjectPropertyBuilder.Create(name, PropertyTags.DisplayName)); //DisplayName
                properties.Add(ObjectPropertyBuilder.Create(edrpou, EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE));
                if (!String.IsNullOrEmpty(individualAddress))
                {
                    properties.Add(ObjectPropertyBuilder.Create(individualAddress, EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_ADDRESS_PHYSICAL));
                }
                if (!String.IsNullOrEmpty(legalAddres))
                {
                    properties.Add(ObjectPropertyBuilder.Create(legalAddres, EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_ADDRESS_LEGAL));
                }
                if (!String.IsNullOrEmpty(mailBox))
                {
                    properties.Add(ObjectPropertyBuilder.Create(mailBox, EDMS.Schema.PropertyTags.Kontragent.PR_EMAIL_ADDRESS));
                }
                if (!String.IsNullOrEmpty(phone))
                {
                    properties.Add(ObjectPropertyBuilder.Create(phone, EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_PHONE));
                }

                // Created under the same dictionary property that the search reads.
                result = userSession.ObjectDataManager.CreateObject(EDMS.Schema.Dictionaries.KorrespondentsDictionary, BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                                                                       properties.ToArray());
            }

            return result;
        }
    }
}
