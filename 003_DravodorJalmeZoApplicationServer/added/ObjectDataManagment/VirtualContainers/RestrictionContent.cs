using System;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers
{
	/// <summary>
	/// A filter's restriction as stored: its format and a body whose type follows the format
	/// (a DS.TableRestriction for Binary, bytes for Xml and SearchText).
	/// </summary>
	[Serializable]
	public struct RestrictionContent
	{
		public enum RestrictionFormat
		{
			Binary = 0,
			/// <summary>Callers pass a DS.TableRestriction body, as for Binary.</summary>
			Table = Binary,
			/// <summary>Callers pass a DS.TableRestriction body, as for Binary.</summary>
			Data = Binary,
			Xml = 1,
			SearchText = 2
		}

		public RestrictionFormat Format;
		public object Body;

		public RestrictionContent(RestrictionFormat format, object body)
		{
			Format = format;
			Body = body;
		}
	}
}
