/*
 * Carries the data of a legal act approval step for XML serialization. Yes/no fields are plain
 * strings, each with a "1" constant beside it. The two dates are kept as DateTime behind string
 * properties, so an unset or unreadable date is left out of the XML.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.AttachmentExt;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    [Serializable]
    public class LegalActApproval
    {
        public string GUID { get; set; }

        public string Stage { get; set; }

        /// <summary>
        /// Kept as a string constant because the matching IsCreate property is a string.
        /// </summary>
        public const string IS_CREATE = "1";
        public string IsCreate { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string URN { get; set; }

        public string Type { get; set; }

        public string IsTransferToParentOrg { get; set; }

        public const string IS_REVOKE = "1";
        public string IsRevoke { get; set; }

        public string RevokePurpose { get; set; }

        public const string IS_EXTENSION = "1";
        public string IsExtension { get; set; }

        [XmlIgnore]
        internal DateTime ExtensionDateIntern;
        public string ExtensionDate
        {
            get
            {
                // DateTime.MinValue stands for no date, and returning null makes XmlSerializer
                // omit the element; otherwise the value is written in XML date-time form as local
                // time.
                if (ExtensionDateIntern == DateTime.MinValue)
                    return null;
                else
                    return XmlConvert.ToString(ExtensionDateIntern, XmlDateTimeSerializationMode.Local);
            }
            set
            {
                // The value is reset first so that a blank or unparsable string leaves no earlier
                // date behind; parse errors are swallowed, and the text is read in Utc mode.
                ExtensionDateIntern = DateTime.MinValue;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try 
                    {
                        ExtensionDateIntern = XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Utc);
                    }
                    catch (Exception) { }
                }
            }
        }

        public const string IS_CLOSE_STAGE = "1";
        public string IsCloseStage { get; set; }

        public string StateRegNum { get; set; }

        [XmlIgnore]
        internal DateTime StateRegDateIntern;
        /// <summary>
        /// Uses the same handling as ExtensionDate: MinValue means absent and is written as null,
        /// and input that fails to parse leaves MinValue.
        /// </summary>
        public string StateRegDate
        {
            get
            {
                if (StateRegDateIntern == DateTime.MinValue)
                    return null;
                else
                    return XmlConvert.ToString(StateRegDateIntern, XmlDateTimeSerializationMode.Local);
            }
            set
            {
                StateRegDateIntern = DateTime.MinValue;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try 
                    {
                        StateRegDateIntern = XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Utc);
                    }
                    catch (Exception) { }
                }
            }
        }

        public const string IS_TRANSFER = "1";
    }
}
