/*
 * Keeps a document's discussion history as an array of records, capped at 200, and turns it into
 * XML bytes and back for storage in a binary property. AddRecord builds a new array on each call
 * and drops the oldest entry once the cap is reached. Serialize and Deserialize both run
 * XmlSerializer over this type, and Deserialize reads through an XmlReader that rejects DTDs and
 * has no resolver for external entities.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion
{
   [Serializable]
   public class DiscussionBody
   {
      /// <summary>
      /// Кол-во записей в обсуждении.
      /// </summary>
      /// <remarks>Ограничивает TSM</remarks>
      const int MAX_RECORDS = 200;

      /// <summary>
      /// Each record is written as an r element inside a Records element. The XmlIgnore members of
      /// DiscussionRecord, ToIDs and CreationDateInternal, are not written, so they come back as
      /// defaults after Deserialize.
      /// </summary>
      [XmlArrayItem("r", typeof(DiscussionRecord))]
      [XmlArray("Records")]
      public DiscussionRecord[] Records
      {
         get;
         set;
      }

      /// <summary>
      /// Добавляет запись обсуждения.
      /// </summary>
      /// <param name="rec">Запись обсуждения.</param>
      public void AddRecord(DiscussionRecord rec)
      {
         if (Records == null || Records.Length == 0)
         {
            // Еще не создавали обсуждения.
            Records = new DiscussionRecord[] { rec };
            return;
         }

         if (Records.Length < MAX_RECORDS)
         {
            // Below the cap the array grows by one. For example, 3 records become a new array of
            // 4, with rec at index 3.
            DiscussionRecord[] resized = new DiscussionRecord[Records.Length + 1];
            Array.Copy(Records, resized, Records.Length);

            resized[Records.Length] = rec;
            Records = resized;
            return;
         }

         // At or above the cap, the newest 199 records are kept and rec takes the last slot. With
         // 200 records the copy starts at index 1; with 205 read from storage it starts at index
         // 6. Either way the result holds exactly 200 records.
         DiscussionRecord[] buffer = new DiscussionRecord[MAX_RECORDS];	// Делаем запись - старые записи сдвигаются, т.о. TSM контролирует размер.
         Array.Copy(Records, Records.Length - MAX_RECORDS + 1, buffer, 0, MAX_RECORDS - 1);

         buffer[MAX_RECORDS - 1] = rec;
         Records = buffer;
      }

      public byte[] Serialize()
      {
         XmlSerializer serializer = new XmlSerializer(typeof(DiscussionBody));

         using (var memory = new MemoryStream())
         {
            serializer.Serialize(memory, this);
            return memory.ToArray();
         }
      }

      public static DiscussionBody Deserialize(byte[] sourceData)
      {
         XmlSerializer serializer = new XmlSerializer(typeof(DiscussionBody));

         using (var memory = new MemoryStream(sourceData))
         {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;

            using (XmlReader reader = XmlReader.Create(memory, settings))
            {
               return (DiscussionBody)serializer.Deserialize(reader);
            }
         }
      }
   }
}
