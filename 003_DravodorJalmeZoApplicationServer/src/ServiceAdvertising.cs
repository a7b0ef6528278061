/*
 * Defines the serializable record a service advertises: an optional name and host name plus an
 * array of named channel URLs, with a ToString that renders them as one readable line.
 */
using System;
using System.Text;

namespace Dravodor.JalmeZo.ApplicationServer
{
	public class ServiceAdvertising
	{
		public const string ServiceName = @"JalmeZo Giny";
		[Serializable]
		public struct ServiceProperties
		{
			[Serializable]
			public struct Channel
			{
				public string Name;
				public string URL;

				public Channel(string name, string url)
				{
					Name = name;
					URL = url;
				}

				public override string ToString()
				{
					return string.Format(@"{0}={1}", Name, URL);
				}
			}

			public Channel[] Channels;

			/// <summary>
			/// OptionalField lets data serialized before these fields existed still deserialize,
			/// leaving them null.
			/// </summary>
			[System.Runtime.Serialization.OptionalField(VersionAdded = 2)]
			public string Name;

			[System.Runtime.Serialization.OptionalField(VersionAdded = 3)]
			public string HostName;

			public override string ToString()
			{
				// With no channels and no name, the default struct type name is returned, even
				// when HostName is set.
				if (Channels == null && string.IsNullOrEmpty(Name))
				{
					return base.ToString();
				}

				var sb = new StringBuilder();
				if (!string.IsNullOrEmpty(Name))
				{
					sb.AppendFormat(@"Name={0}", Name);
				}

				if (!string.IsNullOrEmpty(HostName))
				{
					if (sb.Length != 0) sb.Append("; ");
					sb.AppendFormat(@"HostName={0}", HostName);
				}

				// Each channel is written as Name=URL followed by ';': name "A", host "h" and one
				// channel ("tcp", "x") give "Name=A; HostName=h; Channels=tcp=x;".
				if (Channels != null)
				{
					if (sb.Length != 0) sb.Append("; ");
					sb.Append(@"Channels=");
					foreach (Channel channel in Channels)
					{
						sb.Append(channel);
						sb.Append(';');
					}
				}
				return sb.ToString();
			}
		}
	}
}
