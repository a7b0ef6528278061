
/*
 * Identifies the object-with-description category and its single Description attribute by name and
 * numeric tag; the category OID field is called ID rather than OID here.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema
{
	public static class ObjectWithDescription
	{
        public static class Category
        {
            public const string Name = "JalmeZo.System.Data.Object with description";
			public static readonly DS.OID ID = Converters.OID.FromString("000000048957D00102814EB888C4E565312D2959");
        }

		public static class Attributes
		{
			public static class Description
			{
				public const string Name = "Description";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(805568542);
			}
		}
	}
}
