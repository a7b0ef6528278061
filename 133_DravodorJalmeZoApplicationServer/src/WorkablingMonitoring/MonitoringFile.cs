/*
 * Holds one monitored error (module, subject, error text, time and log level) and round-trips it
 * as XML through XmlSerializer. Serialize writes the record to a file, and Deserialize reads it
 * back from any stream.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring
{
    [Serializable]
    public class MonitoringFile
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor and then fills the public
        /// properties.
        /// </summary>
        public MonitoringFile()
        { }

        public MonitoringFile(string moduleName, string subject, string error, DateTime errorTime, LogEventLevel logLevel)
        {
            ModuleName  = moduleName;
            Subject    = subject;
            Error      = error;
            ErrorTime  = errorTime;
            LogLevel = logLevel;
        }


        public static MonitoringFile Deserialize(Stream stream)
        {
            // The stream is read as UTF-8 text.
            StreamReader sr = new StreamReader(stream, System.Text.Encoding.UTF8);

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(MonitoringFile));
            
            object temp = xmlSerializer.Deserialize(sr);

            return (MonitoringFile)temp;
        }

        public void Serialize(string xmlFilePath)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(MonitoringFile));

            // File.Create replaces any existing file at this path.
            using(FileStream fs = File.Create(xmlFilePath))
            {
                StreamWriter sw = new StreamWriter(fs);
                xmlSerializer.Serialize(sw, this);
            }
        }


        //  serialized members
        public string ModuleName {get;set;}
        public string Subject {get;set;}
        public string Error {get;set;}
        public DateTime ErrorTime {get;set;}
        public LogEventLevel LogLevel {get;set;}                
    }
}
