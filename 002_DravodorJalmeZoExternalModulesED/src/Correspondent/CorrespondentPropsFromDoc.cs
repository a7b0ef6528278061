/*
 * Builds the initial property set for a new counterparty from an identification code and the
 * tables parsed from a document. The category and the given code are always included. The first
 * table row whose FIRM_EDRPOU matches the code supplies the name, e-mail and addresses. The
 * display name comes from that row when possible, otherwise from the department name and code.
 */
using System.Collections.Generic;
using Kontragents = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Kontragent;
using ApplicationSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.EDI.Document;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Correspondent
{
    class CorrespondentPropsFromDoc
    {
        public const string FIRM_EDRPOU = "FIRM_EDRPOU"; //базовое поле
        public const string FIRM_EMAILORG = "FIRM_EMAILORG"; //cc, RG11, RG14, RG15, RG16
        public const string FIRM_NAME = "FIRM_NAME"; //базовое поле
        public const string FIRM_NM = "FIRM_NM"; //e-mail, RC
        public const string FIRM_ADR = "FIRM_ADR"; //ba
        public const string FIRM_ADR_FIZ = "FIRM_ADR_FIZ"; //cc, ba, lc, RC, RG08, RG09, RG10, RG20

        /// <summary>
        /// Найти любую таблицу с ЕГРПОУ части порты и вернуть поля с именем и адресом корреспондента
        /// </summary>
        public DS.ObjectProperty[] GetPropertiesForCreation(string korrespondentDepartmentName, string edrpou, Dictionary<int, Dictionary<string, object>[]> tables)
        {
            var props = new List<DS.ObjectProperty>();
            //1. обязательные поля
            props.Add(ObjectPropertyBuilder.Create(Kontragents.CategoryId, ApplicationSchema.PropertyTags.ObjectCategoryOID));
            // The code from the file is stored as given, whether or not a matching row is found.
            props.Add(ObjectPropertyBuilder.Create(edrpou, PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE)); //ЕГРПОУ указанный в файле
            string displayName = null;
            //2. Ищем корреспондента
            var tabSender = _FindTableOfSender(edrpou, tables);
            if (tabSender != null)
            {
                //2.1 обязательные поля
                //название
                string firmName = TableDataExtraction.GetValue(tabSender, FIRM_NAME);
                string shortFirmName = TableDataExtraction.GetValue(tabSender, FIRM_NM);
                // The short name FIRM_NM is preferred. FIRM_NAME is used when the short name is
                // null or empty.
                if (! string.IsNullOrEmpty(shortFirmName))
                {
                    displayName = shortFirmName;
                }
                else
                {
                    displayName = firmName;
                }
                //2.2 необязательные
                string email = TableDataExtraction.GetValue(tabSender, FIRM_EMAILORG);
                string addrLegal = TableDataExtraction.GetValue(tabSender, FIRM_ADR);
                string addrPhisic = TableDataExtraction.GetValue(tabSender, FIRM_ADR_FIZ);

                // Optional fields become properties only when non-empty. An empty column adds
                // nothing instead of storing an empty value.
                if (!string.IsNullOrEmpty(firmName))
                {
                    props.Add(ObjectPropertyBuilder.Create(firmName, PropertyTags.Kontragent.EDMS_FIELD_NAME_LONG));
                }
                if (!string.IsNullOrEmpty(email))
                {
                    props.Add(ObjectPropertyBuilder.Create(email, PropertyTags.Kontragent.PR_EMAIL_ADDRESS));
                }
                if (!string.IsNullOrEmpty(addrLegal))
                {
                    props.Add(ObjectPropertyBuilder.Create(addrLegal, PropertyTags.Kontragent.EDMS_FIELD_ADDRESS_LEGAL));
                }
                if (!string.IsNullOrEmpty(addrPhisic))
                {
                    props.Add(ObjectPropertyBuilder.Create(addrPhisic, PropertyTags.Kontragent.EDMS_FIELD_ADDRESS_PHYSICAL));
                }
            }
            // This fallback also applies when a row was found but both of its name columns were
            // empty. Example: department "Sales" and code "12345678" give "Sales (12345678)". An
            // empty department gives just "12345678".
            if (string.IsNullOrEmpty(displayName))
            {
                displayName = edrpou;
                if (! string.IsNullOrEmpty(korrespondentDepartmentName))
                {
                    displayName = korrespondentDepartmentName + " (" + edrpou + ")";
                }
            }
            props.Add(ObjectPropertyBuilder.Create(displayName, ApplicationSchema.PropertyTags.DisplayName));
            return props.ToArray();
        }

        /// <summary>
        /// Returns the first row across all tables, in dictionary enumeration order, whose
        /// non-empty FIRM_EDRPOU equals the code exactly. Null or empty row arrays are skipped.
        /// </summary>
        private Dictionary<string, object> _FindTableOfSender(string firmEDRPOU, Dictionary<int, Dictionary<string, object>[]> tables)
        {
            foreach (var tab in tables)
            {
                var tableRows = tab.Value;
                if (tableRows != null && tableRows.Length != 0)
                {
                    foreach (var row in tableRows)
                    {
                        string firmEdrpouInTable = TableDataExtraction.GetValue(row, FIRM_EDRPOU);
                        if (! string.IsNullOrEmpty(firmEdrpouInTable) && firmEdrpouInTable == firmEDRPOU)
                        {
                            return row;
                        }
                    }
                }
            }
            return null; //не нашли подходящей таблицы
        }
    }
}
