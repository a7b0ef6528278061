/*
 * Works out department ids from the documents linked to an outgoing letter. The constructor only
 * stores the document and session, rejecting null for either. The first read of DepartmentIDs
 * checks whether the document's category is or inherits the outgoing letter category. If so, it
 * fetches the to_department_id attribute of every linked document in one batch and keeps the
 * string values that exist. The result is cached, documents of other categories yield an empty
 * array, and each read returns a copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FDEDMS = Dravodor.JalmeZo.ExternalModules.EDMS;
using FDM_EXTMODULESCHEMA = BrimeTro.ExternalModule.Schema;
using FOM = Dravodor.JalmeZo.ObjectModel;
using FOM_DATA = Dravodor.JalmeZo.ObjectModel.Data;

namespace BrimeTro.Plugin
{
    class PrefferedOBTELIXDocumentRecipient
    {
        private string[] _DepartmentIDs;
        private FOM_DATA.IObjectHolder _Document;
        private FOM_DATA.IJalmeZoSession _Session;

        public PrefferedOBTELIXDocumentRecipient(FOM_DATA.IObjectHolder document,FOM_DATA.IJalmeZoSession session)
        {
            _Document = document ?? throw new ArgumentNullException("document");
            _Session = session ?? throw new ArgumentNullException("session");                       
        }

        public string[] DepartmentIDs
        {
            get
            {
                // Null means "not computed yet"; an empty result is cached too, so a letter with
                // no departments is not queried again.
                if (_DepartmentIDs == null) {
                    var list = new List<string>();                    

                    if (_Document.Category.IsOrInheritedFrom(FDEDMS.Schema.CA_OutgoingLetter.CategoryId)) {
                        var linkedDocsProp = _Document[FDEDMS.Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_LINKED_DOCUMENTS];

                        if (linkedDocsProp != null && linkedDocsProp.Exists) {
                            var docXLinkedDocOIDs = linkedDocsProp.OIDs;
                            // One batch request for all linked OIDs, asking for a single tag, so
                            // ldDocsProps[i] belongs to docXLinkedDocOIDs[i] and index 0 is always
                            // to_department_id.
                            var ldDocsProps = _Session.GetObjectsProperties(docXLinkedDocOIDs, new DS.TPropertyTag[] { FDM_EXTMODULESCHEMA.Document.Attributes.to_department_id.Tag });

                            for (int i = 0; i < docXLinkedDocOIDs.Length; i++) {
                                var ldDocProps = ldDocsProps[i];

                                // Linked documents with no properties or no department are
                                // skipped, and duplicates are kept. For example, three links where
                                // the second has no department give two ids.
                                if (ldDocProps != null && ldDocProps[0].Exists) {
                                    list.Add(ldDocProps[0].Property.GetstrVal());
                                } // if
                            } // for 
                        } // if 
                    }
                                        
                    _DepartmentIDs = list.ToArray();
                } // if

                // Copies the cached array so callers cannot modify the cache.
                return _DepartmentIDs.ToArray();
            }
        } // DepartmentIDs
    } // class PrefferedOBTELIXDocumentRecipient
}
