/*
 * Declares identifiers for the SEV part of the schema: acknowledgement categories for the XML
 * document export, attachment and correspondent extensions, global and integration settings,
 * incoming-letter attributes, and NPA document and folder categories. Each nested static class
 * pairs a Name string with either an OID parsed by OID.FromString or a property tag built by
 * PropertyTag.FromUInt32, and callers select a value by its nesting path. The seven
 * acknowledgement status categories share the dotted prefix of the common Acknowledgement
 * category, whose Attributes hold the message dates and identifiers. Several tag values repeat
 * across classes here and in the general EDMS schema, so one attribute is reachable from several
 * paths and a change to one number must be made at every repeat.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV
{
    /// <summary>
    /// The seven Acknowledgement status classes differ only in the last segment of the dotted Name
    /// and in their OID. None of them refers to another, so mapping a status to its category means
    /// choosing among these classes by value.
    /// </summary>
    public static class AcknowledgementAccepted
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.XML document export.Acknowledgement.Accepted";
            public static DS.OID ID = OID.FromString("00000004BB6BECA79354480AAFC2AF7E13D29DF2");
        }
    }

    public static class AcknowledgementDocumentClosed
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.XML document export.Acknowledgement.Closed";
            public static DS.OID ID = OID.FromString("000000042A166C9BB94A4EAF825C598CE2A9F815");
        }
    }

    public static class AcknowledgementDelivered
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.XML document export.Acknowledgement.Delivered";
            public static DS.OID ID = OID.FromString("000000041E8F38D4941D473ABFF56CC982EC2F17");
        }
    }

    public static class AcknowledgementRejected
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.XML document export.Acknowledgement.Rejected";
            public static DS.OID ID = OID.FromString("0000000481BF6ABEC81141ADB7434EDB0527F358");
        }
    }

    /// <summary>
    /// Only this status and AcknowledgementRegistration declare Attributes of their own. The other
    /// status classes expose just a category.
    /// </summary>
    public static class AcknowledgementDocumentAddedToQueue
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.XML document export.Acknowledgement.Document added to queue";
            public static DS.OID ID = OID.FromString("000000049627ECE15A624EAB906607B694A149DC");
        }

        public static class Attributes
        {
            /// <summary>
            /// The singular and plural forms are separate attributes with distinct tags, so reading
            /// one never returns the value stored under the other.
            /// </summary>
            public static class DigitalSignatureUser
            {
                public const string Name = "Digital signature user";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(3256880896u);
            }

            public static class DigitalSignatureUsers
            {
                public const string Name = "Digital signature users";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(3257933568u);
            }
        }
    }

    public static class AcknowledgementDocumentSent
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.XML document export.Acknowledgement.Document sent";
            public static DS.OID ID = OID.FromString("000000044371C70302C44AD1AF56418F4C62F0D3");
        }
    }

    public static class AcknowledgementRegistration
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.XML document export.Acknowledgement.Registration";
            public static DS.OID ID = OID.FromString("00000004D690A33FC19E4A4B96930AE1CE100A9B");
        }

        public static class Attributes
        {
            /// <summary>
            /// The registration date and number sit under AcknowledgementRegistration, not under
            /// the common Acknowledgement.Attributes, so they are reached through this class's
            /// path.
            /// </summary>
            public static class Reg_date
            {
                public const string Name = "XML_reg_date";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2708275264u);
            }
            public static class Reg_number
            {
                public const string Name = "XML_reg_number";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2707226654u);
            }
        }
    }

    public static class Acknowledgement
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.XML document export.Acknowledgement";
            public static DS.OID ID = OID.FromString("000000049690A94B4E414293A1408F8CD3022D97");
        }

        public static class Attributes
        {
            /// <summary>
            /// Msg_Date is the general message date. Delivered, Accepted, Rejected and Closed below
            /// each hold one date under their own tag.
            /// </summary>
            public static class Msg_Date
            {
                public const string Name = "XML_msg_date";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2709585984u);
            }
            /// <summary>
            /// These are attribute classes. The matching categories are the top-level
            /// Acknowledgement classes, so Acknowledgement.Attributes.Accepted.Tag and
            /// AcknowledgementAccepted.Category.ID name different things.
            /// </summary>
            public static class Delivered
            {
                public const string Name = "XML_msg_date_delivered";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2810511424u);
            }
            public static class Accepted
            {
                public const string Name = "XML_msg_date_accepted";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2810576960u);
            }
            public static class Rejected
            {
                public const string Name = "XML_msg_date_reject";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2810642496u);
            }
            public static class Closed
            {
                public const string Name = "XML_msg_date_closed";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2810708032u);
            }
            /// <summary>
            /// Tag 2706112542u also appears as IncomingLetterExt.Attributes.msg_id.Tag, under the
            /// same Name XML_msg_id. The message id is therefore read with one tag from either
            /// path.
            /// </summary>
            public static class Msg_id
            {
                public const string Name = "XML_msg_id";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2706112542u);
            }
            public static class ErrorCode
            {
                public const string Name = "XML_ErrorCode";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2708144131u);
            }
            /// <summary>
            /// This tag equals IncomingLetterExt.Attributes.to_org_name.Tag, and OrganizationID's
            /// tag equals to_org_id's, although the Name strings differ. A lookup by tag treats
            /// each pair as one attribute; a lookup by Name does not.
            /// </summary>
            public static class OrganizationName
            {
                public const string Name = "XML_org_name";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2706505758u);
            }
            public static class OrganizationID
            {
                public const string Name = "XML_org_id";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2706440222u);
            }
            public static class ErrorText
            {
                public const string Name = "XML_ErrorText";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2708078622u);
            }
            /// <summary>
            /// Ack_type's tag is not the same as
            /// IncomingLetterExt.Attributes.PossibleDuplicateDocument's tag, despite the close
            /// values, so the two are separate attributes.
            /// </summary>
            public static class Ack_type
            {
                public const string Name = "XML_ack_type";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2706571267u);
            }
        }
    }

    public static class AttachmentExt
    {
        public static class Category
        {
            public const string Name = "JalmeZo.SEV.Attachment";
            public static readonly DS.OID ID = OID.FromString("00000004DAEA81ACCC064AFB916111A2357222A9");
        }

        public static class Attributes
        {
            public static class DontSendToSEV
            {
                public const string Name = "Don't send to SEV";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(786366475u);
            }
        }
    }
    
    /// <summary>
    /// This category only locates the correspondent extension. Its single tag is declared directly
    /// under Correspondent, not in an Attributes class.
    /// </summary>
    public static class Correspondent
    {
        public static class Category
        {
            public const string Name = "JalmeZo.SEV.Correspondent";
            public static DS.OID ID = OID.FromString("00000004053000D6B0394275B82E74A8CAB70C7B");
        }

        /// <summary>
        /// Reached as Correspondent.OrganizationId.Tag. Its Name is "Unique name", so a lookup by
        /// name must use that string, not the class name.
        /// </summary>
        public static class OrganizationId
        {
            public const string Name = "Unique name";
            public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(943128607u);
        }
    }

    public static class GlobalSettings
    {
        public static class Category
        {
            public const string Name = "JalmeZo.SEV.Settings.Global";
            public static DS.OID ID = OID.FromString("00000004619797D0619F4361AF3981122DF97FF4");
        }

        public static class Attributes
        {
            /// <summary>
            /// Nothing here converts units; the Name states that the stored number is in minutes. A
            /// caller building a delay must treat it that way, so a stored 15 becomes
            /// TimeSpan.FromMinutes(15).
            /// </summary>
            public static class NextAttemptMinutes
            {
                public const string Name = "Next attempt to send (minutes)";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1110507523u);
            }

            /// <summary>
            /// Only the tag is declared. No default value or range is set here, so any limit on the
            /// count depends on the code that reads the setting.
            /// </summary>
            public static class AttemptFailThreshold
            {
                public const string Name = "Attempt fail threshold";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1110573059u);
            }
        }
    }

    /// <summary>
    /// Collects the attributes an incoming SEV letter carries: approval data, message and document
    /// identifiers, duplicate markers and NPA fields. Several of these tags repeat ones declared in
    /// Acknowledgement and NPADocument.
    /// </summary>
    public static class IncomingLetterExt
    {
        public static class Category
        {
            public const string Name = "JalmeZo.SEV.Incoming letter";
            public static DS.OID ID = OID.FromString("0000000430C8AA386AF6460F906FB10DBF14A82E");
        }

        public static class Attributes
        {
            public static class DocumentPurpose
            {
                public const string Name = "SEV document purpose";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(1311772416u);
            }

            public static class DueDate
            {
                public const string Name = "SEV Due date";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(1311834176u);
            }

            public static class ApprovalResult
            {
                public const string Name = "SEV Approval result";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(1311965214u);
            }

            public static class ApprovalComment
            {
                public const string Name = "SEV Approval comment";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(1311899678u);
            }

            /// <summary>
            /// The lower-case class names follow the XML_ Name strings. msg_id, to_org_id and
            /// to_org_name reuse tags from Acknowledgement.Attributes.
            /// </summary>
            public static class msg_id
            {
                public const string Name = "XML_msg_id";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2706112542u);
            }

            public static class document_id
            {
                public const string Name = "XML_document_id";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2706178078u);
            }

            public static class AcknowledgementAddress
            {
                public const string Name = "Acknowledgement address";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2706243614u);
            }

            public static class msg_acknow
            {
                public const string Name = "XML_msg_acknow";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2706309150u);
            }

            public static class to_org_id
            {
                public const string Name = "XML_to_org_id";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2706440222u);
            }

            public static class to_org_name
            {
                public const string Name = "XML_to_org_name";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2706505758u);
            }

            public static class XML_original_time
            {
                public const string Name = "XML original time";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2707554368u);
            }

            public static class XML_from_system
            {
                public const string Name = "XML original from system";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2707619870u);
            }

            /// <summary>
            /// The marker and the list of ids are separate attributes under separate tags. Writing
            /// one does not change the other, so code that wants them to agree must write both.
            /// </summary>
            public static class PossibleDuplicateDocument
            {
                public const string Name = "Possible duplicate document";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2706571275u);
            }

            public static class PossibleDuplicateDocumentsIDs
            {
                public const string Name = "Possible duplicate documents ids";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2709327902u);
            }

            /// <summary>
            /// NPAGuid, NPAStage, NPAName and NPAURN share their tags with
            /// NPADocument.Attributes.NPAGuid, NPAStage, DocumentName and URN. The same values are
            /// therefore reachable on an incoming letter and on an NPA document.
            /// </summary>
            public static class NPAGuid
            {
                public const string Name = "SEV NPA GUID";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(1326645278u);
            }

            public static class NPAURN
            {
                public const string Name = "SEV NPA URN";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(1327497246u);
            }

            public static class NPAStage
            {
                public const string Name = "SEV NPA Stage";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(1326710787u);
            }

            /// <summary>
            /// This tag is different from NPADocument.Attributes.ProjectType's, so the code on the
            /// letter and the project type on the NPA document are separate attributes.
            /// </summary>
            public static class NPAProjectTypeCode
            {
                public const string Name = "SEV NPA Project Type Code";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(1327824926u);
            }

            public static class NPAName
            {
                public const string Name = "SEV NPA Name";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(1326776350u);
            }

            public static class NPADescription
            {
                public const string Name = "SEV NPA Description";
                /// <summary>
                /// NPADescription's tag is different from NPADocument.Attributes.ActMode's, so the
                /// description is not readable through the NPA document's act attribute.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(1326907422u);
            }
        }
    }

    /// <summary>
    /// In this settings category the attribute classes sit directly under Integration rather than
    /// in an Attributes class, so paths read like Integration.URL.Tag.
    /// </summary>
    public static class Integration
    {
        public static class Category
        {
            public const string Name = "JalmeZo.SEV.Settings";
            public static DS.OID ID = OID.FromString("00000004854E20627B5A469E8A0C38E788AF5DFB");
        }

        public static class URL
        {
            public const string Name = "Service URL";
            public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2151809054u);
        }

        /// <summary>
        /// URL_NPA is a separate setting under its own tag and is not derived from URL. Both must
        /// be filled if both are read.
        /// </summary>
        public static class URL_NPA
        {
            public const string Name = "Service URL NPA";
            public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2152136734u);
        }
        public static class SystemID
        {
            public const string Name = "System Id";
            public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2151677982u);
        }

        public static class SystemPassword
        {
            public const string Name = "System password";
            public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2151743746u);
        }

        /// <summary>
        /// Only the tag is declared. Whether integration is on is known only by reading this
        /// attribute from the settings object.
        /// </summary>
        public static class IntegrationEnabled
        {
            public const string Name = "Integration enabled";
            public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2151874571u);
        }

        /// <summary>
        /// These tags are different from Acknowledgement.Attributes.OrganizationID and
        /// OrganizationName, so the settings values and the message values are stored apart.
        /// </summary>
        public static class FromOrgId
        {
            public const string Name = "From_org_id";
            public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2151940126u);
        }

        public static class FromOrgName
        {
            public const string Name = "From_org_name";
            public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2152005662u);
        }

        public static class Child_NPA_Organization
        {
            public const string Name = "Child NPA organization";
            public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2028273675u);
        }

        public static class UseDepartmentSettings
        {
            public const string Name = "Use department settings";
            public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2152075008u);
        }

        /// <summary>
        /// The two folder settings use separate tags. These classes only locate the attributes and
        /// hold no folder themselves.
        /// </summary>
        public static class NPAProjectsFolder
        {
            public const string Name = "SEV.NPA projects";
            public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2028015360u);
        }

        public static class NPAProjectsFinishedFolder
        {
            public const string Name = "SEV.NPA projects finished";
            public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2028080896u);
        }

        /// <summary>
        /// The four stage lists have tags in no stage order; zero's value is the largest. A stage
        /// number cannot be turned into a tag by arithmetic, so each stage must be mapped to its
        /// class explicitly.
        /// </summary>
        public static class ZeroStageOrganizations
	    {
		    public const string Name = "Zero stage approval organizations";
		    public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1076105246u);
	    }
        
        public static class FistStageOrganizations
	    {
		    public const string Name = "First stage approval organizations";
		    public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1075843102u);
	    }
	
	    public static class SecondStageOrganizations
	    {
		    public const string Name = "Second stage approval organizations";
		    public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1075974174u);
	    }
	
	    public static class ThirdStageOrganizations
	    {
		    public const string Name = "Third stage approval organizations";
		    public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1076039710u);
	    }

    }

    /// <summary>
    /// Content reuses the EDMS_FIELD_DOCUMENT_CONTENT tag from the general schema. StateRegDate
    /// reuses the tag of Resolution.Attributes.EDMS_FIELD_DATE_CREATION under a different Name, so
    /// both paths reach the same stored date.
    /// </summary>
    public static class NPADocument
    {
        public static class Category
        {
            public const string Name = "JalmeZo.SEV.NPA.Document";
            public static readonly DS.OID ID = OID.FromString("00000004395E97097DBF4EB6907A4B225C4D52CB");
        }

        public static class Attributes
        {
            public static class NPAGuid
            {
                public const string Name = "SEV NPA GUID";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1326645278u);
            }

            public static class NPAStage
            {
                public const string Name = "SEV NPA Stage";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1326710787u);
            }

            public static class DocumentName
            {
                public const string Name = "SEV NPA Name";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1326776350u);
            }

            /// <summary>
            /// The Name reads "SEV NPA Act" while the class is ActMode, so a lookup by name must
            /// use the string.
            /// </summary>
            public static class ActMode
            {
                public const string Name = "SEV NPA Act";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1326907403u);
            }

            public static class ProjectType
            {
                public const string Name = "SEV NPA Project Type";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1327042304u);
            }

            public static class URN
            {
                public const string Name = "SEV NPA URN";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1327497246u);
            }

            public static class Content
            {
                public const string Name = "EDMS_FIELD_DOCUMENT_CONTENT";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2154102814u);
            }

            /// <summary>
            /// Outgoing and incoming links use separate tags. A document linked both ways shows up
            /// in both attributes only if both are written.
            /// </summary>
            public static class LinkedOutgoing
            {
                public const string Name = "NPA Linked outgoing";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1409949440u);
            }

            public static class LinkedIncoming
            {
                public const string Name = "NPA Linked incoming";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1410014976u);
            }

            /// <summary>
            /// The creation request, revoke and transfer dates each have their own tag, and none is
            /// derived from another here.
            /// </summary>
            public static class CreationRequestDate
            {
                public const string Name = "SEV NPA Creation request date";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1327562816u);
            }

            public static class RevokeDate
            {
                public const string Name = "SEV NPA Revoke date";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1327628352u);
            }

            public static class TransferDate
            {
                public const string Name = "SEV NPA Transfer date";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1327693888u);
            }

            public static class StateRegNumber
            {
                public const string Name = "State RegNumber";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(4027187230u);
            }

            public static class StateRegDate
            {
                public const string Name = "State RegDate";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1352859712u);
            }
        }
    }

    /// <summary>
    /// Holds only the folder category OID. The NPAProjectsFolder and NPAProjectsFinishedFolder
    /// settings in Integration are separate tags, not this category.
    /// </summary>
    public static class NPAFolder
    {
        public static class Category
        {
            public const string Name = "JalmeZo.SEV.NPA.Folder";
            public static readonly DS.OID ID = OID.FromString("00000004281C78B94A03480A8FF13286C9C18C94");
        }
    }
}
