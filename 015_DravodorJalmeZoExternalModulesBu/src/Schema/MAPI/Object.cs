/*
 * Holds only the MAPI object category name and OID; inside Schema.MAPI a bare Object resolves to
 * this class rather than System.Object, despite using System.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.MAPI
{
	/// <summary>
	/// Схема документа
	/// </summary>
	public static class Object
	{
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.MAPI.Object";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000041FA52E35AF484A8D907C2DEE15530F7A");
		}
	}
}
