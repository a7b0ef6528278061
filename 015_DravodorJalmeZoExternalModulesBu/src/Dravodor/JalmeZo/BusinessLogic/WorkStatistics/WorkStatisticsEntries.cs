/*
 * Converts a set of work-statistics entries to and from XML bytes with XmlSerializer. Serialize
 * writes the whole object into a memory stream and returns the bytes, and Deserialize reads such
 * bytes back into a new instance. The entry class has a public parameterless constructor and
 * public fields, which is what XmlSerializer needs to create and fill it.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.BusinessLogic.WorkStatistics
{
    [Serializable()]
    public class WorkStatisticsEntries
    {
        public WorkStatisticsEntry[] Entries;

        public byte[] Serialize()
        {
            var xmlSerializer = new XmlSerializer(typeof(WorkStatisticsEntries));

            using (var memoryStream = new MemoryStream())
            {
                xmlSerializer.Serialize(memoryStream, this);

                // ToArray copies the written bytes out, so the returned array stays valid after
                // the stream is disposed.
                return memoryStream.ToArray();
            }
        }

        public static WorkStatisticsEntries Deserialize(byte[] sourceData)
        {
            var xmlSerializer = new XmlSerializer(typeof(WorkStatisticsEntries));

            using (var memoryStream = new MemoryStream(sourceData))
            {
                // The serializer is built for this type, so a successful read always yields one;
                // malformed XML makes Deserialize throw InvalidOperationException instead.
                return (WorkStatisticsEntries)xmlSerializer.Deserialize(memoryStream);
            }
        }
    }

    [Serializable()]
    public class WorkStatisticsEntry
    {
        public string Name;
        public string UserOID;
        public string ActingUserOID;
        public Int32 ReviewCount;

        public Int64 ReviewTime;
        public Int64 AmountOfChanges;
        public Int64 FirstReviewTime;
        public Int64 LastReviewTime;

        /// <summary>
        /// The constructor below doesn't set UserName or ActingUserName, so both stay null unless
        /// they are assigned separately.
        /// </summary>
        public string UserName;
        public string ActingUserName;

        /// <summary>
        /// Required by XmlSerializer, which creates instances this way before it fills their
        /// fields.
        /// </summary>
        public WorkStatisticsEntry()
        { }

        public WorkStatisticsEntry(string name, string userOID, string actingUserOID, Int32 reviewCount, Int64 reviewTime, Int64 amountOfChanges, Int64 firstReviewTime, Int64 lastReviewTime)
        {
            Name = name;
            UserOID = userOID;
            ActingUserOID = actingUserOID;
            ReviewCount = reviewCount;
            ReviewTime = reviewTime;
            AmountOfChanges = amountOfChanges;
            FirstReviewTime = firstReviewTime;
            LastReviewTime = lastReviewTime;
        }
    }
}
