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
		public static void SaveObjectToServer(IJalmeZoSession jalmeZoSession, OID objectOID)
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
			}
		}
	}
}
