/*
 * Works out, once at construction, everything an object-reference edit control needs to open its
 * select dialog: the dictionary OID, the tags for the dictionary's contents and hierarchy, the
 * client function to call, the dialog title, the field's display name and the view path for the
 * selection container. The constructor stores the session and settings and then runs _Initialize,
 * so every property is final by the time the constructor returns. String values from the settings
 * are converted first. Blank values then fall back to the settings' AttributeDescription. The
 * dictionary alone decides which dialog branch is taken.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.SimpleControls.Model;

namespace JalmeZo.Web.SimpleControls.Helpers
{
    public class ObjectReferenceEditControlHelper
    {
        readonly IJalmeZoSession _JalmeZoSession;
        readonly ObjectReferenceEditControlSettings _ObjectReferenceEditControlSettings;

        public ObjectReferenceEditControlHelper(IJalmeZoSession jalmeZoSession, ObjectReferenceEditControlSettings objectReferenceEditControlSettings)
        {
            _JalmeZoSession = jalmeZoSession;
            _ObjectReferenceEditControlSettings = objectReferenceEditControlSettings;
            _Initialize();
        }

        private void _Initialize()
        {
            DictionaryOID = _ObjectReferenceEditControlSettings.DictionaryOID.ToOID();
            DictionaryContainerContentsTag = _ObjectReferenceEditControlSettings.DictionaryContainerContentsTag.ToPropertyTag();
            DictionaryHierarchyContainerTag = _ObjectReferenceEditControlSettings.DictionaryHierarchyContainerTag.ToPropertyTag();

            var attributeDescription = _ObjectReferenceEditControlSettings.AttributeDescription;
            if (attributeDescription != null)
            {
                // A dictionary named in the settings wins. The attribute's own dictionary is used
                // only when the settings leave it empty or unspecified, as they do when
                // SimpleControlSettingsBuilder creates the settings.
                if (DictionaryOID.IsEmptyOrUnspecified()) DictionaryOID = attributeDescription.DictionaryOID;

                // The contents tag defaults to the Documents attribute tag only when a dictionary
                // is now known and no contents tag was configured. An explicitly configured tag is
                // never replaced.
                if (!DictionaryOID.IsEmptyOrUnspecified() && PropertyTag.IsEmpty(DictionaryContainerContentsTag)) DictionaryContainerContentsTag = Dictionary.Attributes.Documents.Tag;
            }

            // On the department branch only the function name is set. DialogTitle,
            // FieldDisplayName and SelectContianerControlUrl stay null, so views must handle them
            // being absent.
            if (DictionaryOID.IsEquals(DepartmentDictionary.Folder.OID)) ShowSelectDialogFunctionName = "showDepartmentSelectDialog";
            else
            {
                ShowSelectDialogFunctionName = "showSelectDialog2";

                // The session is asked for display names of a one-element array, and the single
                // result becomes the dialog title.
                DialogTitle = _JalmeZoSession.GetObjectsDisplayNames(new[] { DictionaryOID })[0];
                FieldDisplayName = _ObjectReferenceEditControlSettings.AttributeDescription.DisplayName;

                // Both the access-control actors dictionary and the user dictionary use the
                // employee container. Every other dictionary gets the simple object container.
                if(DictionaryOID.IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID) || DictionaryOID.IsEquals(UserDictionary.OID))
                {
                    SelectContianerControlUrl = "Dictionaries/EmployeeSelectContianerControl";
                }
                else
                {
                    SelectContianerControlUrl = "Dictionaries/SimpleSelectObjectContianer";
                }
               
            }
        }

        public DS.OID DictionaryOID { get; private set; }
        public TPropertyTag DictionaryContainerContentsTag { get; private set; }
        public TPropertyTag DictionaryHierarchyContainerTag { get; private set; }

        public string DialogTitle { get; private set; }
        public string ShowSelectDialogFunctionName { get; private set; }
        public string FieldDisplayName { get; private set; }
        public string SelectContianerControlUrl { get; private set; }
    }
}
