/*
 * Holds the property tag for dictionary records, the same 0x360F1F00 value that
 * Folder.Attributes.Records.Tag uses.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema
{
	public class DictionaryProperties
	{
		public DictionaryProperties()
		{
		}
		public static readonly DS.TPropertyTag DictionaryRecordsTag = PropertyTag.FromUInt32(0x360F1F00);
	}
}
