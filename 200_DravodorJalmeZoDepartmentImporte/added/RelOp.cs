namespace Dravodor.JalmeZo.DepartmentImporter.Plugin
{
	/// <summary>
	/// The relational operator DepartmentCreator finds a department by its name with; no part held it. This build's query builder
	/// (029) compares a string property whole with EQ (its LIKE compares the upper-cased value), so the name is matched whole.
	/// </summary>
	static class RelOp
	{
		public const int RES_CONTENT = DS.relopEQ.ConstVal;
	}
}
