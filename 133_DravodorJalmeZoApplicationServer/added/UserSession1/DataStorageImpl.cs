namespace Dravodor.JalmeZo.ApplicationServer.UserSession1
{
	/// <summary>
	/// A data storage opened by UserSession1.OpenDataStorage: an existing stored object served as
	/// DS.IDataStorage (which adds nothing to DS.IObject).
	/// </summary>
	internal class DataStorageImpl : DataObject
	{
		public DataStorageImpl(UserSession1 userSession1, DS.OID parentOID, DS.TPropertyTag containerTag, DS.OID oid)
			: base(userSession1, parentOID, containerTag, oid, false, null)
		{
		}
	}
}
