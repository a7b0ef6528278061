/*
 * Pairs a document type field description with a Custom flag and gives the pair value equality for
 * comparing and hashing. Two instances are equal when their attribute descriptions are equal and
 * their second descriptions agree on ReadOnly, Hidden, ValueRequired and the ordered list of users
 * that can modify the field. The Custom flag plays no part in equality or hashing, so instances
 * that differ only in it are treated as equal by sets and dictionaries.
 */
using System;
using System.ComponentModel;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.DocumentType;
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.FieldEditorControl
{
    public class DependenceInfo:IEquatable<DependenceInfo>
    {
        private DocumentTypeFieldDescription _DTFD;
        private bool _Custom;

        public DependenceInfo()
        { }

        public DependenceInfo(DocumentTypeFieldDescription docTypeFieldDesc)
        {
            DocTypeFieldDesc = docTypeFieldDesc;
        }

        public DependenceInfo(bool custom)
        {
            Custom = custom;
        }

        public DependenceInfo(DocumentTypeFieldDescription docTypeFieldDesc, bool custom)
        {
            DocTypeFieldDesc = docTypeFieldDesc;
            Custom = custom;
        }

        public DocumentTypeFieldDescription DocTypeFieldDesc
        {
            get { return _DTFD; }
            set { _DTFD = value; }
        }

        public bool Custom
        {
            get { return _Custom; }
            set { _Custom = value; }
        }

        public override int GetHashCode()
        {
            // Without a description or its second description there are no flags to combine, so
            // the hash is 0.
            if (DocTypeFieldDesc == null || DocTypeFieldDesc.AttributeDescription2 == null)
                return 0;
            var desc2 = DocTypeFieldDesc.AttributeDescription2;
            // Each flag is shifted into its own bit so that different combinations give different
            // hashes. Bool hashes are 1 for true and 0 for false, so ReadOnly true, Hidden false
            // and ValueRequired true give 1 ^ 0 ^ 4 = 5. The attribute description and the user
            // list are left out, which still gives equal instances equal hashes.
            return desc2.ReadOnly.GetHashCode() ^ (desc2.Hidden.GetHashCode() << 1) ^ (desc2.ValueRequired.GetHashCode() << 2);
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as DependenceInfo);
        }

        public bool Equals(DependenceInfo other)
        {
            return other != null &&
                EqualsDocTypeFieldDesc(DocTypeFieldDesc, other.DocTypeFieldDesc);
        }

        private bool EqualsDocTypeFieldDesc(DocumentTypeFieldDescription docTypeFieldDesc1, DocumentTypeFieldDescription docTypeFieldDesc2)
        {
            return docTypeFieldDesc1.AttributeDescription.Equals(docTypeFieldDesc2.AttributeDescription) &&
                docTypeFieldDesc1.AttributeDescription2.ReadOnly == docTypeFieldDesc2.AttributeDescription2.ReadOnly &&
                docTypeFieldDesc1.AttributeDescription2.Hidden == docTypeFieldDesc2.AttributeDescription2.Hidden &&
                docTypeFieldDesc1.AttributeDescription2.ValueRequired == docTypeFieldDesc2.AttributeDescription2.ValueRequired &&
                AreOIDsArraysEqual(docTypeFieldDesc1.AttributeDescription2.UsersThatCanModify, docTypeFieldDesc2.AttributeDescription2.UsersThatCanModify);
        }

        private bool AreOIDsArraysEqual(DS.OID[] arr1, DS.OID[] arr2)
        {
            // Elements are compared position by position, so the same OIDs in a different order,
            // such as [a, b] against [b, a], count as different.
            if (arr1.Length != arr2.Length)
                return false;
            if ((arr1.Length == arr2.Length) && (arr1.Length == 0))
                return true;
            for (int i = 0; i < arr1.Length; i++)
            {
                if (!OID.Equals(arr1[i], arr2[i]))
                    return false;
            }

            return true;
        }
    }
}
