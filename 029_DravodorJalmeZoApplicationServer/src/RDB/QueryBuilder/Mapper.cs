using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.QueryBuilder
{
	public static class Mapper
	{
		/// <summary>
		/// Maps PropertyTag type to a database depending stored procedure
		/// prefix. If the property tag type not supported, returns null
		/// </summary>
		public static string TryMapPropertyTagTypeToProcedurePrefix(short type)
		{
			// Flags are stripped first, so a multi-valued type maps to the same prefix as its
			// single-valued base type.
			switch(PropertyTag.TypeRemoveFlags(type))
			{
				case DS.ptBinary.ConstVal: return "BLOB";
				case DS.ptOID.ConstVal: return "RELATION";
				case DS.ptBoolean.ConstVal: return "BOOL";
				// Both 8-bit and Unicode strings share the STRING prefix and therefore one table.
				case DS.ptString8.ConstVal: return "STRING";
				case DS.ptUnicodeString.ConstVal: return "STRING";
				case DS.ptI2.ConstVal: return "SHORT";
				case DS.ptLong.ConstVal: return "INT";
				case DS.ptI8.ConstVal: return "INT64";
				case DS.ptR4.ConstVal: return "FLOAT";
				case DS.ptDouble.ConstVal: return "DOUBLE";
				case DS.ptTime.ConstVal: return "FILETIME";
				case DS.ptCurrency.ConstVal: return "CURRENCY";				
			}
			// Null marks an unsupported type; PropertyTagTypeToProcedurePrefix turns it into an
			// exception.
			return null;
		}

		/// <summary>
		/// Maps PropertyTag type to a database depending stored procedure
		/// prefix. If the property tag type not supported, throws an exception.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">PropertyTag type isn't supported</exception>
		public static string PropertyTagTypeToProcedurePrefix(short type)
		{
			string res = TryMapPropertyTagTypeToProcedurePrefix(type);
			if(res == null)
			{
				// The type is shown as four hex digits, for example 0x0003, to match how property
				// types are usually written.
				throw new ArgumentOutOfRangeException("Type", string.Format("0x{0:X4}",type), Resource.NotSupportedPropertyType);
			}
			return res;
		}

		/// <summary>
		/// Maps PropertyTag type to a database depending table name
		/// </summary>
		public static string PropertyTagTypeToTableName(short type)
		{
			// For example, an I4 type maps to the table INT_DATA and a relation to RELATION_DATA.
			return PropertyTagTypeToProcedurePrefix(type) + "_DATA";
		}

		/// <summary>
		/// The method converts OID (String representation of Guid without
		/// a separators into a replaced query ID that must be replaced with
		/// real id of DB object during query processing
		/// </summary>
		public static string OIDToReplacedID(string oid)
		{
			// For example, the oid abc becomes #%abc%#; these markers let the placeholder be found
			// and replaced with the real object id while the query is processed.
			return string.Format("#%{0}%#", oid);
		}

		/// <summary>
		/// Returns an 'SQL' keyword that is used to specify sort direction
		/// within the 'ORDER BY' expression
		/// </summary>
		public static string SortDirectionToOrderClause(short direction)
		{
			switch(direction)
			{
				case DS.TABLE_SORT_ASCEND.ConstVal : return "ASC"; 
				case DS.TABLE_SORT_DESCEND.ConstVal : return "DESC";
				// Any value other than ascending or descending is rejected rather than silently
				// defaulting to a sort direction.
				default: throw new System.ApplicationException(string.Format("SortDirectionToOrderClause: {0} TABLE_SORT_ASCEND, TABLE_SORT_DESCEND", Resource.Waiting));
			}
		}
	}
}
