/*
 * Holds an array of AbonentInfo entries and writes the whole object as XML through XmlSerializer
 * into a file that File.Create makes new or truncates, so earlier contents at that path are
 * replaced.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Dravodor.GalviNor.Provider.FPKProcessor
{
    /// <summary>
    /// Информация о почтовых адресах
    /// </summary>
    [Serializable]
    public class AbonentsInfo
    {

        /// <summary>
        /// Набор строк
        /// </summary>
        public AbonentInfo[] Infos { get; set; }

        public void Serialize(string xmlFilePath)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(AbonentsInfo));
            using (FileStream fileStream = File.Create(xmlFilePath))
            {
                StreamWriter streamWriter = new StreamWriter(fileStream);
                xmlSerializer.Serialize(streamWriter, this);
            }
        }
    }
}
