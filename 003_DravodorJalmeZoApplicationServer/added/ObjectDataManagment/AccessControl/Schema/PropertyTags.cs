namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema
{
	using DS;
	using AccessControlTags = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags;

	/// <summary>
	/// Tags of an object's access control: its place in the ACL tree (parent, inheritance), its
	/// owner and its ACL. The user and group tags that are also reached under this name stand in
	/// AccessControl.Schema.PropertyTags and are taken from there.
	/// </summary>
	public static class PropertyTags
	{
		/// <summary>The object whose ACL this one inherits; PT_OID (0xF03B0F00: the tag 004 and 015 restrict on, a system relation 029 leaves out).</summary>
		public static readonly TPropertyTag ParentObjectOID = new TPropertyTag(ptOID.ConstVal, -4037);
		/// <summary>The user who owns the object; PT_OID.</summary>
		public static readonly TPropertyTag ObjectOwnerOID = new TPropertyTag(ptOID.ConstVal, -4078);
		/// <summary>Non-zero when the object inherits the ACL of ParentObjectOID; PT_LONG.</summary>
		public static readonly TPropertyTag InheritACLFromParent = new TPropertyTag(ptLong.ConstVal, -4077);
		/// <summary>The object's own ACL, serialized; PT_BINARY.</summary>
		public static readonly TPropertyTag ACLInfo = new TPropertyTag(ptBinary.ConstVal, -4076);

		public static readonly TPropertyTag UserLogin = AccessControlTags.UserLogin;
		public static readonly TPropertyTag UserPassword = AccessControlTags.UserPassword;
		public static readonly TPropertyTag UserPasswordBinary = AccessControlTags.UserPasswordBinary;
		public static readonly TPropertyTag AccountOptions = AccessControlTags.AccountOptions;
		public static readonly TPropertyTag AccountExpirationDate = AccessControlTags.AccountExpirationDate;
		public static readonly TPropertyTag UserContainer = AccessControlTags.UserContainer;
		public static readonly TPropertyTag GroupContainer = AccessControlTags.GroupContainer;
		public static readonly TPropertyTag ExpicitAllowToReadObjects = AccessControlTags.ExpicitAllowToReadObjects;
		public static readonly TPropertyTag ExpicitDenyToReadObjects = AccessControlTags.ExpicitDenyToReadObjects;
	}
}
