/*
 * Collects outgoing letters from the given folders whose registration date falls in a range,
 * sorted by creation date, and turns each into an OutgoingLetter row. It also resolves the display
 * names of executors and correspondents and the addresses of physical-person correspondents in
 * batches. Two OID-keyed dictionaries are shared by every row: the first pass fills them with keys
 * and empty values, then one call fills the names and a physical-person module call fills the
 * addresses. Rows keep references to these dictionaries, so they see the resolved values once
 * Generate returns.
 */
using System;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using SortOrderSet = DS.SortOrderSet;

using System.Collections.Generic;




using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.ApplicationServer.Converters;

using DS;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces;

using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;



namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.OutgoingLetters

{
    public class OutgoingLettersReport

    {

        /// <summary>
        /// Module name passed to GetExternalModuleInterface; it must match the name under which
        /// that module is registered.
        /// </summary>
        private const string PHYSICAL_MODULE_NAME = "Physical person subsystem";

        protected System.DateTime _StartDate;



        protected System.DateTime _EndDate;

        public List<OutgoingLetter> Documents
        {
            get { return _Documents; }
            set { _Documents = value; }
        }

        /// <summary>
        /// StartDate and EndDate are set by Generate even when it returns false, so the report
        /// header reflects the requested period.
        /// </summary>
        public DateTime StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; }
        }

        public DateTime EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }


        /// <summary>
        /// Never cleared, so calling Generate twice on one instance appends a second set of rows.
        /// </summary>
        protected List<OutgoingLetter> _Documents = new List<OutgoingLetter>();



        private IJalmeZoSession _Session;

        /// <summary>
        /// Returns false only when no folders are given or no documents match; otherwise true, even
        /// if some names or addresses stay empty.
        /// </summary>
        public bool Generate(IJalmeZoSession session,
            System.DateTime startDate,
            System.DateTime endDate,
            params DS.OID[] sourceFolders)
        {
            _Session = session;
            _StartDate = startDate;
            _EndDate = endDate;
            bool result = true;

            if (sourceFolders == null || sourceFolders.Length == 0) 
            {
                result = false;
                return result;
            }

            // The filter uses the registration date, while sorting uses EDMS_FIELD_DATE_CREATION
            // ascending, so rows can be ordered differently from the filter field.
            IRestrictionHelper restriction = CommonRestricts.GetRegistrationDateRestrict(startDate, endDate);
            SortOrderSet sort = new SortOrderSet();
            PropertySort property = new PropertySort();
            property.SetPropertyTag(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DATE_CREATION);
            sort.SortOrders = new SortOrder[] { new SortOrder() { SortProperty = property, Order = DS.TABLE_SORT_ASCEND.ConstVal } };
            DS.OID[] result1 = _Session.ObjectDataManager.GetChildren(
                sourceFolders,
                new TPropertyTag[] { Folder.Attributes.Documents.Tag },
                (DS.TableRestriction)restriction.GetRestriction(),
                sort,
                true);

            if (result1 == null ||result1.Length == 0)
            {
                result = false;
                return result;
            }

            // The results are read by position, so indexes 0 to 5 below follow this tag order;
            // reordering the tags means changing the loop too.
            IPropertyValueHolder[][] propValues = _Session.GetObjectsProperties(result1, new TPropertyTag[] { 
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.PR_REGNUMBER,
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DATE_CREATION,
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DOCUMENT_CONTENT,
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_RESPONSIBLE_EXECUTOR,
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS,
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS_PHYSICAL 
            });
            // The OID equality comparer makes equal ids from different documents collapse into one
            // key, so each object is looked up once.
            Dictionary<DS.OID, string> _DictionaryObjectNames = new Dictionary<DS.OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            Dictionary<DS.OID, string> _DictionaryAddresses = new Dictionary<DS.OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);


            for (int docIndex = 0; docIndex < propValues.Length; docIndex++)
            {
                OutgoingLetter document = new OutgoingLetter();

                // Each row holds the same dictionary instances, not copies, which is how later
                // lookups reach every row.
                document.DictionaryObjectNames = _DictionaryObjectNames;
                document.DictionaryAddresses = _DictionaryAddresses;

                if (propValues[docIndex][0].Exists)
                    document.Index = propValues[docIndex][0].Property.GetstrVal();

                // The value is read as a Windows file time and converted to local time.
                if (propValues[docIndex][1].Exists)
                    document.Date = DateTime.FromFileTime(propValues[docIndex][1].Property.GettVal());

                if (propValues[docIndex][2].Exists)
                    document.Content = propValues[docIndex][2].Property.GetstrVal();

                if (propValues[docIndex][3].Exists)
                {
                    document.AuthorID = propValues[docIndex][3].Property.GetoidVal();

                    // The key is only added when missing, with an empty string standing in until
                    // names are resolved.
                    if (!_DictionaryObjectNames.ContainsKey(document.AuthorID))
                        _DictionaryObjectNames[document.AuthorID] = string.Empty;
                }

                if (propValues[docIndex][4].Exists)
                {
                    document.Korrespondents = propValues[docIndex][4].Property.GetMVoidVal();

                    // Indexer assignment tolerates duplicates, so a correspondent shared by two
                    // letters stays a single key.
                    for (int i = 0; i < document.Korrespondents.Length; i++)
                        _DictionaryObjectNames[document.Korrespondents[i]] = string.Empty;
                }

                if (propValues[docIndex][5].Exists)
                {
                    document.KorrespondentsPhysical = propValues[docIndex][5].Property.GetMVoidVal();

                    for (int i = 0; i < document.KorrespondentsPhysical.Length; i++)
                    {
                        // Physical-person correspondents are also queued for address lookup;
                        // organisation correspondents get names only.
                        _DictionaryObjectNames[document.KorrespondentsPhysical[i]] = string.Empty;
                        _DictionaryAddresses[document.KorrespondentsPhysical[i]] = string.Empty;
                    }
                }

                _Documents.Add(document);
            }

            // ids and names are parallel arrays, matched by index i.
            DS.OID[] ids = Dravodor.TemplateLibrary.Sets.GetKeyArray<DS.OID, string>(_DictionaryObjectNames);

            string[] names = _Session.ObjectDataManager.GetObjectDisplayNames(ids);
            for (int i = 0; i < ids.Length; i++)
            {
                // Null or empty names keep the empty placeholder, so the report shows a blank
                // instead of an id.
                if (!string.IsNullOrEmpty(names[i]))
                    _DictionaryObjectNames[ids[i]] = names[i];
            }


            DS.OID[] addressPlurs = Dravodor.TemplateLibrary.Sets.GetKeyArray<DS.OID, string>(_DictionaryAddresses);

            // The module interface is disposed after the single batched address call.
            using (IPhysicalPersonManager pp = (IPhysicalPersonManager)_Session.ExternalModuleManager.GetExternalModuleInterface(
                    PHYSICAL_MODULE_NAME, typeof(IPhysicalPersonManager).FullName))
            {
                // With these flags an address is formatted from settlement, region and postal
                // index.
                var addressTitles = pp.GetFormattedPhysicalPersonAddress(addressPlurs, PhysicalPersonAddressFormat.Settlement | PhysicalPersonAddressFormat.Region | PhysicalPersonAddressFormat.PostIndex);
                for (int i = 0; i < addressPlurs.Length; i++)
                {
                    if (!string.IsNullOrEmpty(addressTitles[i]))
                        _DictionaryAddresses[addressPlurs[i]] = addressTitles[i];
                }
            }

            return result;
        }
    }

}
