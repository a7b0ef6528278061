/*
 * Holds an array of route strings and writes it as XML with XmlSerializer; Serialize creates the
 * file at the given path, overwriting any existing one.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace Dravodor.GalviNor.Provider.FPKProcessor
{
    [Serializable]
    public class RouteList
    {
        public string[] List { get; set; }

        public void Serialize(string xmlFilePath)
        {
            
            XmlSerializer ser = new XmlSerializer(typeof(RouteList));

            using (FileStream stream = File.Create(xmlFilePath))
            {
                StreamWriter writer = new StreamWriter(stream);
                ser.Serialize(writer, this);
            }            
        }
    }
}
