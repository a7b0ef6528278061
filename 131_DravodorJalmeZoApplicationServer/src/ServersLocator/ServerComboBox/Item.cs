/*
 * Builds a list item from a located service, keeping its address, host name, channels and name,
 * and derives both its display text and a "URL=" connection string. When the locator manager finds
 * equal items, ResolveAmbiguity makes ToString add the sixth group of the first channel URL's
 * match. Fields added later are optional so older serialized data still loads; the ambiguity flag
 * and the cached string are not serialized.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServersLocator.ServerComboBox
{
    [Serializable]
	class Item: UI.ControlInternals.ServerComboBox.Item, Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox.IConnectionStringSupplier
	{

		[NonSerialized]
		private bool _Ambiguous = false;
		[OptionalField(VersionAdded=2)]
		private bool _LocalAddress = false;
		[OptionalField(VersionAdded=3)]
		private string _DisplayAddress = null;
		public void ResolveAmbiguity()
		{
			_Ambiguous = true;
		}
		#region Constructors
		public Item(Dravodor.JalmeZo.ApplicationServer.Connection.ServersLocator.Service service, UI.ControlInternals.ServerComboBox.IHotTrack hotTrack) : base(hotTrack)
		{
			try
			{
				// If reading the address throws, both address and host name stay null and ToString
				// returns empty text; if only the host name throws, the address is kept.
				Address = service.Address.ToString();
				// Цель: при выдаче службой нескольких адресов, отличающихся только IPv6-интерфейсом, для сервера задавать имя, а не конкретный адрес 
				_DisplayAddress = service.Properties.HostName;
			}
			catch
			{
			}
			KnownChannels = service.Properties.Channels;
			if(!String.IsNullOrEmpty(service.Properties.Name))
			{
				Name = service.Properties.Name;
			}
			_LocalAddress = Utility.IsLocalAddress(service.Address);
		}
		#endregion
		#region Public override(ItemBase)
		public override string ToString()
		{
			// An item without an address shows empty text.
			if(Address == null)
			{
				return String.Empty;
			}
			StringBuilder stringBuilder = new StringBuilder();
			if(!String.IsNullOrEmpty(_DisplayAddress))
				stringBuilder.Append(_DisplayAddress);
			else
				stringBuilder.Append(Address);
			// Example: an ambiguous item with host name "srv" and name "Main" shows "srv:" plus
			// the sixth URL group, then " - Main".
			if(_Ambiguous && KnownChannels != null && KnownChannels.Length != 0)
			{
				Match match = URL.Regex.Instance.Match(KnownChannels[0].URL);
				if(match.Success)
				{
					Group group = match.Groups[6];
					if(group.Success)
					{
						stringBuilder.Append(':').Append(group.Value);
					}
				}
			}
			if(Name != null)
			{
				stringBuilder.Append(" - ").Append(Name);
			}
			return stringBuilder.ToString();
		}
		#endregion
		#region IConnectionStringSupplier implementation
		public string ConnectionString
		{
			get
			{
				// Built once and cached. It is not serialized, so it is rebuilt after
				// deserialization. A server with no channel gives an empty string.
				if(KnownChannels == null || KnownChannels.Length == 0)
				{
					return String.Empty;
				}
				if(_ConnectionString == null)
				{
					string url = KnownChannels[0].URL;
					// IPC URLs are used unchanged; for others, group 5 of the match is replaced by
					// "localhost" for a local address, otherwise by the host name, otherwise by
					// the address.
					if(!url.StartsWith("ipc://"))
					{
						Match match = URL.Regex.Instance.Match(KnownChannels[0].URL);
						if(match.Success)
						{
							Group aboutHost = match.Groups[5];
							if(aboutHost.Success)
							{
								if(_LocalAddress)
								{
									url = Utility.ReplaceRegexGroup(url, aboutHost, "localhost");
								}
								else if(!String.IsNullOrEmpty(_DisplayAddress))
								{
									// 2011.08.24. просто подменили адрес на имя машины
									url = Utility.ReplaceRegexGroup(url, aboutHost, _DisplayAddress);
								}
								else if(Address != null)
								{
									url = Utility.ReplaceRegexGroup(url, aboutHost, Address);
								}
							}
						}
					}
					// The cached result is reused on later calls, so changes after the first call
					// are not reflected.
					_ConnectionString = "URL=" + url;
				}
				return _ConnectionString;
			}
		}
		#endregion
		readonly string Address;
		readonly Dravodor.JalmeZo.ApplicationServer.ServiceAdvertising.ServiceProperties.Channel[] KnownChannels;
		readonly string Name;
		[NonSerialized]
		private string _ConnectionString = null;
	}
}
