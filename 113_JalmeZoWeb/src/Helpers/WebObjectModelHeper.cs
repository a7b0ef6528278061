namespace JalmeZo.Web.Helpers
{
	using Dravodor.JalmeZo.ObjectModel.Data;

	using DS;

	public class WebObjectModelHeper
	{
		/// <summary>
		/// Uloží objekt na server
		/// </summary>
		/// <param name="jalmeZoSession"></param>
		/// <param name="objectOID"></param>
		/// <returns>The object's OID on the server (a new object's own, given as it is saved).</returns>
		public static OID SaveObjectToServer(IJalmeZoSession jalmeZoSession, OID objectOID)
		{
			using (IObjectHolder objectHolder = jalmeZoSession.OpenObject(objectOID))
			{
				IObjectHolderExtender objectHolderExtender = objectHolder as IObjectHolderExtender;
				if (objectHolderExtender != null)
				{
					// The flag is set before SaveChanges so it applies to this save. Holders
					// without the extender are saved unchanged.
					objectHolderExtender.AllowSavingToServer = true;
				}
				objectHolder.SaveChanges();
				return objectHolder.Id;
			}
		}
	}
}
