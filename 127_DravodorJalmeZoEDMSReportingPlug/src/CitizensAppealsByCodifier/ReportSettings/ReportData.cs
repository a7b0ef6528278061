/*
 * Holds report settings as an array of groups, read from and written to XML with one shared
 * serializer. Bodies are read from a file or a byte array as UTF-8.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizensAppealsByCodifier.ReportSettings
{
[Serializable]
public class ReportData
{
	public ReportGroup[] Groups { get; set; }
	
	static XmlSerializer _Serializer = new XmlSerializer(typeof(ReportData));

	/// <summary>
	/// The reader ignores DTDs and resolves no external resources.
	/// </summary>
	static XmlReaderSettings _ReaderSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };

    public void Serialize(string fileName)
    {
        // Writing with UTF8Encoding(true) puts a byte order mark at the start of the file.
        using (StreamWriter sw = new StreamWriter(fileName, false, new UTF8Encoding(true)))
        {
            _Serializer.Serialize(sw, this);
        }
    }

    public static ReportData Deserialize(string fileName)
    {
        using (StreamReader sr = new StreamReader(fileName, new UTF8Encoding(true)))
        {
            using (XmlReader xr = XmlReader.Create(sr, _ReaderSettings))
            {
                return (ReportData)_Serializer.Deserialize(xr);
            }
        }
    }

    public static ReportData Deserialize(byte[] body)
    {
        using (MemoryStream ms = new MemoryStream(body))
        {
            using (StreamReader sr = new StreamReader(ms, new UTF8Encoding(true)))
            {
                using (XmlReader xr = XmlReader.Create(sr, _ReaderSettings))
                {
                    return (ReportData)_Serializer.Deserialize(xr);
                }
            }
        }
    }

}
}
