/*
 * Holds recipient entries, each with an address, display name and address type; Serialize writes
 * the whole object as XML through XmlSerializer.
 */
using System;
using System.IO;
using System.Xml.Serialization;


namespace Dravodor.GalviNor.Provider.FPKProcessor {
    [Serializable()]
    public class Recipients {
        public void Serialize(String xmlFilePath) {
            var xs = new XmlSerializer(typeof(Recipients));
            // File.Create creates the file or empties an existing one.
            using ( var stream = File.Create(xmlFilePath) ) {
                var writer = new StreamWriter(stream);
                xs.Serialize(writer, this);
            }
        }

        public Recipient[] DeclarativeRecipients { get; set; }

    }//class End



    public class Recipient {
        public Recipient() { }
        public String Address { get; set; }
        public String DisplayName { get; set; }
        public String AddressType { get; set; }
    }
}
