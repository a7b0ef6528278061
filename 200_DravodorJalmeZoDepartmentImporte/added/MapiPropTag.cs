namespace Dravodor.JalmeZo.DepartmentImporter.Plugin
{
	/// <summary>
	/// What DepartmentCreator hands TableRestrictionHelper for the restriction on the container contents that GetChildren lists;
	/// no part held it. In this build TableRestrictionHelper takes the kind of the table restriction: here the AND of its one
	/// name restriction.
	/// </summary>
	static class MapiPropTag
	{
		public const int MAPI_CONTAINER_CONTENTS = DS.resAND.ConstVal;
	}
}
