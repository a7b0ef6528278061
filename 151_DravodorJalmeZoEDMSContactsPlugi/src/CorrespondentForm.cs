/*
 * Serves as a correspondent document card that can block saving when another correspondent in the
 * same folder has the same tax code or personal ID code. CanSave first reads a boolean flag from a
 * fixed library object, and runs the checks only when that flag is true. Each filled field is
 * passed to _FindInDictionaryValue, which searches the folder's documents for an exact full-string
 * match and skips the object being edited. A match shows a warning naming the other correspondent
 * and refuses the save; otherwise the base CanSave decides.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Messaging;
using System.Security.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms.VisualStyles;

namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin
{
    [Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class CorrespondentForm : DocumentCardInplaceForm
    {
        public static string UniqueName = typeof(CorrespondentForm).FullName;

        /// <summary>
        /// Fixed tag and object ID for the setting that turns the duplicate checks on; CanSave
        /// reads them on every call.
        /// </summary>
        private DS.TPropertyTag _CheckForDuplicationTag = PropertyTag.FromString("0x8700000B");
        private DS.OID _LibraryOID = OID.FromString("000000001A4278A8C31E43D8800E80BB7D0559E8");

        public CorrespondentForm()
        {
            InitializeComponent();
        }

        public override bool CanSave
        {
            get
            {
                DS.ObjectProperty[] properties = ObjectHolder.Session.ObjectDataManager.GetProperties(_LibraryOID,new DS.TPropertyTag[] {_CheckForDuplicationTag });
                // The first returned property must carry the requested tag before its value is
                // read as a boolean; a missing, empty or differently tagged result skips both
                // checks.
                if (properties != null && properties.Length>0 && DS.TPropertyTagExtensions.IsEquals(properties[0].PropertyTag, _CheckForDuplicationTag) && properties[0].Value.GetbVal())
                {
                    // The tax code is checked first, and a match there returns before the personal
                    // ID code is looked at, so the user sees one warning at a time.
                    if (!Fields[PropertyTags.Kontragent.EDMS_FIELD_TAXES_CODE_COMPANY].Empty)
                    {
                        // A value that is not a string becomes null here, and the whitespace check
                        // then skips the search.
                        string value = Fields[PropertyTags.Kontragent.EDMS_FIELD_TAXES_CODE_COMPANY].Value as string;
                        DS.OID duplicationOID;

                        if (!string.IsNullOrWhiteSpace(value) && _FindInDictionaryValue(value, PropertyTags.Kontragent.EDMS_FIELD_TAXES_CODE_COMPANY, out duplicationOID))
                        {
                            MessageBox.Show(string.Format(Resource.CorrespondentHasExactlyIINErrorText, ObjectHolder.Session.GetObjectDisplayName(duplicationOID)), Resource.SaveCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                    }


                    if (!Fields[PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE].Empty)
                    {
                        string value = Fields[PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE].Value as string;
                        DS.OID duplicationOID;

                        if (!string.IsNullOrWhiteSpace(value) && _FindInDictionaryValue(value, PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE, out duplicationOID))
                        {
                            MessageBox.Show(string.Format(Resource.CorrespondentHasExactlyEDRPOUErrorText, ObjectHolder.Session.GetObjectDisplayName(duplicationOID)), Resource.SaveCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                    }
                }

                return base.CanSave;
            }
        }

        /// <summary>
        /// Returns true and the first matching OID other than the edited object's own ID. A new
        /// object uses its parent holder's ID as the folder; a saved one asks the access control
        /// manager for its parent. The search asks for the folder's Documents children whose value
        /// under valueTag matches the whole string. For example, if the search returns the edited
        /// object and one other, the other is reported; if it returns only the edited object, the
        /// result is false.
        /// </summary>
        private bool _FindInDictionaryValue(string value, DS.TPropertyTag valueTag, out DS.OID duplicationOID)
        {
            duplicationOID = OID.Unspecified;
            DS.OID folderOID;
            if (IsNew)
                folderOID = ObjectHolder.Parent.Id;
            else
                folderOID = ObjectHolder.Session.ObjectDataManager.AccessControlManager.GetParent(ObjectHolder.Id);

            DS.ObjectProperty property = ObjectPropertyBuilder.Create(value, valueTag);
            DS.ContentRestriction valueRestriction = new DS.ContentRestriction(DS.flFullString.ConstVal, valueTag, property);

            DS.TableRestriction restriction = new DS.TableRestriction(DS.resAND.ConstVal, new object[] { valueRestriction });
            DS.OID[] childOIDs = ObjectHolder.Session.ObjectDataManager.GetChildren(new DS.OID[]{ folderOID},
                new DS.TPropertyTag[] {Dictionary.Attributes.Documents.Tag}, restriction, true);
            int count = 0;
            if (childOIDs != null)
                count = childOIDs.Length;

            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    if (!DS.OIDExtensions.IsEquals(childOIDs[i], ObjectHolder.Id))
                    {
                        duplicationOID = childOIDs[i];
                        return true;
                    }
                }
            }

            return false;
            
        }
        /// <summary>
        /// Adds no actions of its own; all action names go to the base card.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
