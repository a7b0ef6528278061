using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.UserHelp
{
	/// <summary>
	/// Advertising object
	/// </summary>
	[Serializable]
	public class Advertising : BaseEvent
	{
		/// <summary>
		/// Product version
		/// </summary>
		public string ProductVersion { get; set; }

		/// <summary>
		/// Events
		/// </summary>
		public AdvertisingURL[] Events { get; set; }

		/// <summary>
		/// Save advertising
		/// </summary>
		/// <param name="fileName">xml file name</param>
		public void Serialize(string fileName)
		{
			using (var writer = File.CreateText(fileName))
			{
				var ser = new XmlSerializer(typeof(Advertising));

				ser.Serialize(writer, this);
			}
		}

		/// <summary>
		/// Read advertising xml
		/// </summary>
		/// <param name="fileName">xml file name</param>
		/// <returns>Advertising or null if file not found or empty</returns>
		public static Advertising Deserialize(string fileName)
		{
			var ser = new XmlSerializer(typeof(Advertising));

			using (var reader = new StreamReader(fileName, Encoding.UTF8))
			using (var xmlReader = XmlReader.Create(reader, _CreateReaderSettings()))
			{
				var advert = (Advertising)ser.Deserialize(xmlReader);

				return advert;
			}
		}

		/// <summary>
		/// Read advertising xml
		/// </summary>
		/// <param name="data">url data</param>
		/// <returns>Advertising or null if file not found or empty</returns>
		public static Advertising Deserialize(byte[] data)
		{
			var ser = new XmlSerializer(typeof(Advertising));

			using (var stream = new MemoryStream(data))
			using (var xmlReader = XmlReader.Create(stream, _CreateReaderSettings()))
			{
				var advert = (Advertising)ser.Deserialize(xmlReader);

				return advert;
			}
		}

		/// <summary>
		/// DTDs are rejected and no external resources are resolved, because these settings also
		/// read data downloaded from the vendor's site.
		/// </summary>
		private static XmlReaderSettings _CreateReaderSettings()
		{
			return new XmlReaderSettings
			{
				DtdProcessing = DtdProcessing.Prohibit,
				XmlResolver = null
			};
		}

		/// <summary>
		/// Return random ad or product intermediate version info
		/// Version max number +1, less then version number
		/// </summary>
		/// <param name="installedVersion">Installed version</param>
		/// <returns>New BaseEvent or null if no ads</returns>
		public BaseEvent GetRandomBanner(string installedVersion)
		{
			// Every candidate has the same chance. The Advertising object itself joins them when
			// both versions are set and differ, so three events make the pick 1 in 4. It returns
			// null when Events is null or empty, even if the versions differ.
			BaseEvent res = null;

			if (Events == null || Events.Length == 0)
			{
				return null;
			}

			var eventList = new System.Collections.Generic.List<BaseEvent>();

			eventList.AddRange(Events);

			if (!string.IsNullOrWhiteSpace(ProductVersion)
				&& !string.IsNullOrWhiteSpace(installedVersion)
				&& ProductVersion != installedVersion)
			{
				eventList.Add(this);
			}

			int maxNumber = eventList.Count;
			// Seeded from the tick count, so instances created in the same tick give the same
			// pick.
			var rnd = new Random(Environment.TickCount);
			// The upper bound of Next is exclusive, so this yields 0 to Count-1. With four
			// candidates, idx is 0 to 3.
			int idx = rnd.Next(1, maxNumber + 1) - 1;

			res = eventList[idx];

			return res;
		}
	}
}
