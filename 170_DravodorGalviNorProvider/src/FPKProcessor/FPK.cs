/*
 * Holds the fields of a decoded FPK file as an object that XML serialization can fill, and builds
 * one from a stream. Deserialize reads the stream as UTF-8 text and passes it to a single shared
 * XmlSerializer for the FPK type. That serializer fills each public read-write property from the
 * XML element of the same name. A property keeps being mapped only while it stays public with both
 * get and set.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Dravodor.GalviNor.Provider.FPKProcessor
{
    // Этот класс реализует представление декодированного FPK-файла
    public class FPK
    {
        /// <summary>
        /// Built once and reused by every Deserialize call, because constructing an XmlSerializer
        /// for a type is costly.
        /// </summary>
        private static readonly XmlSerializer _Serializer =
            new XmlSerializer(typeof(FPK));
                

        public bool IsEncrypted { get; set; }

        public bool IsDigitallySigned { get; set; }
        
        public string BodyFilePath { get; set; }

        public string BodyType { get; set; }

        public string[] Recipients { get; set; }

        public AddressToType[] AddressToTypes { get; set; }

        public AddressToDisplayName[] AddressToDisplayNames { get; set; }

        public string DeliveryTime { get; set; }

        public string OriginalMessageCreationTime { get; set; }

        public string CreationTime { get; set; }

        public string SenderRepresentingName { get; set; }

        public string SenderRepresenting { get; set; }

        public string SenderName { get; set; }

        public string Subject { get; set; }
        
        public string Sender { get; set; }

        public string[] RecipientReports { get; set; }

        public bool ReadReportRequested { get; set; }

        public bool DeliveredReportRequested { get; set; }

        public int BodyEncoding { get; set; }

        public string Type { get; set; }

        public string Priority { get; set; }

        public Header[] Headers { get; set; }

        /// <summary>
        /// Идентификатор сообщения. 
        /// </summary>
        /// <remarks>
        /// При отправке сообщения идентификатор не указывается, так как он создается системой отсылки автоматически. 
        /// При получении сообщений идентификатор указывается обязательно.
        /// </remarks>
        public string ID
        {
            get;
            set;
        }

        public FPKAttachment[] Files { get; set; }

        public static FPK Deserialize(Stream stream)
        {
            // The reader is never disposed, so the caller's stream stays open and remains the
            // caller's to close.
            StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);
            // XmlSerializer reports malformed or mismatched XML as an InvalidOperationException,
            // which reaches the caller unchanged.
            FPK result = (FPK)_Serializer.Deserialize(reader);
            return result;
        }
    }
}
