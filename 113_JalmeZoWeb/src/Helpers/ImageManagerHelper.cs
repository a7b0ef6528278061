namespace JalmeZo.Web.Helpers
{
	using System;
	using System.IO;
	using System.Web;
	using System.Drawing;
	using System.Drawing.Imaging;

	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
	using Dravodor.JalmeZo.ObjectModel.Data;

	using DS;

	/// <summary>
	/// Renders category icons as PNGs into BinnaryFilesCache and returns virtual paths under
	/// ~/Content/CIC/ that resolve to those cached bytes.
	/// </summary>
	public class ImageManagerHelper
	{
		private static readonly Size _16x16 = new Size(16, 16);

		private static readonly Size _32x32 = new Size(32, 32);

		#region Methods - Public
		
		#region Public Methods - Category
		
		/// <summary>
		/// Dodá požadovanú velkosť ikony ic informácií, ktoré sú vo jalmezou
		/// </summary>
		public static string GetCategoryImageURL(IJalmeZoSession session, OID categoryObjectOID, IconManager.IconTypes iconType = IconManager.IconTypes.CategoryObject, Size? size = null)
		{
			if (session == null)
			{
				return string.Empty;
			}

			// Only the first category returned for this single OID is used.
			return GetImageURL(session.CategoriesManager.GetCategories(new[] { categoryObjectOID })[0], iconType, size);
		}

		/// <summary>
		/// Dodá požadovanú velkosť ikony ic informácií, ktoré sú vo jalmezou
		/// </summary>
		public static string GetObjectCategoryImageURL(IJalmeZoSession session, OID objectOID, IconManager.IconTypes iconType = IconManager.IconTypes.CategoryObject, Size? size = null)
		{
			if (session == null)
			{
				return string.Empty;
			}

			return GetImageURL(session.CategoriesManager.GetObjectsCategories(new[] { objectOID })[0], iconType, size);
		}

		/// <summary>
		/// Dodá požadovanú velkosť ikony objektu, ktoré sú vo jalmezou
		/// </summary>
		public static string GetObjectCategoryImageURL16(IJalmeZoSession session, OID objectOID, IconManager.IconTypes iconType = IconManager.IconTypes.CategoryObject)
		{
			return GetObjectCategoryImageURL(session, objectOID, iconType, _16x16);
		}

		/// <summary>
		/// Metoda pre získanie URL adresy ikonky kategórie
		/// </summary>
		/// <param name="session">Session</param>
		/// <param name="categoryObjectOID">OID kategórie</param>
		/// <param name="iconType">Typ ikoniek</param>
		/// <returns>URL v tvare: ~/Content/CIC/-1851475113-1310955113-2102231916.png</returns>
		public static string GetCategoryImageURL16(IJalmeZoSession session, OID categoryObjectOID, IconManager.IconTypes iconType = IconManager.IconTypes.CategoryObject)
		{
			return GetCategoryImage(session, categoryObjectOID, iconType, _16x16);
		}

		/// <summary>
		/// Metoda pre získanie URL adresy  veľkej ikonky kategórie
		/// </summary>
		/// <param name="session">Session</param>
		/// <param name="categoryObjectOID">OID kategórie</param>
		/// <param name="iconType">Typt ikonky</param>
		/// <returns>URL v tvare: ~/Content/CIC/-1851475113-1310955113-2102231916.png</returns>
		public static string GetCategoryImageURL32(IJalmeZoSession session, OID categoryObjectOID, IconManager.IconTypes iconType = IconManager.IconTypes.CategoryObject)
		{
			return GetCategoryImage(session, categoryObjectOID, iconType, _32x32);
		}

		/// <summary>
		/// Vytvorí icon kategórie do prieniku a vráti jeho názov
		/// </summary>
		/// <param name="session">Session</param>
		/// <param name="categoryObjectOID"></param>
		/// <param name="iconType">Typ ikonky</param>
		/// <param name="size">Veľkosť</param>
		/// <returns>URL v tvare: ~/Content/CIC/-1851475113-1310955113-2102231916.png</returns>
		public static string GetCategoryImage(IJalmeZoSession session, OID categoryObjectOID, IconManager.IconTypes iconType = IconManager.IconTypes.CategoryObject, Size? size = null)
		{
			return GetCategoryImageURL(session, categoryObjectOID, iconType, size);
		}

		#endregion

		#region Public Methods - Icon
		
		/// <summary>
		/// Vráti url ikony 16x16 (small icon)
		/// </summary>
		/// <param name="categoryDescriptionHolder"></param>
		/// <param name="iconType"></param>
		/// <returns></returns>
		public static string GetImageURL16(ICategoryDescriptionHolder categoryDescriptionHolder, IconManager.IconTypes iconType = IconManager.IconTypes.CategoryObject)
		{
			return GetImageURL(categoryDescriptionHolder, iconType, _16x16);
		}

		/// <summary>
		/// Vytvorí icon pre ICategoryDescriptionHolder do prieniku a vráti relatívny URL k nemu
		/// </summary>
		/// <param name="categoryDescriptionHolder">Interface pre przupy objektov</param>
		/// <param name="iconType">Typ ikonu</param>
		/// <param name="size">Velkost ikony</param>
		/// <returns>URL v tvare: "~/Content/CIC/-1851475113-1310955113-2102231916.png"</returns>
		public static string GetImageURL(ICategoryDescriptionHolder categoryDescriptionHolder, IconManager.IconTypes iconType = IconManager.IconTypes.CategoryObject, Size? size = null)
		{
			if (categoryDescriptionHolder == null)
			{
				return string.Empty;
			}

			// Určenie mena
			var tagImage = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x30080040);
			// Name parts are hash codes of the server GUID, the category OID string and the icon
			// type. Only the server part is hex; the other parts are decimal and may carry a minus
			// sign.
			string serverHashCode = categoryDescriptionHolder.Session.ServerGUID.GetHashCode().ToString("x");
			OID categoryObjectOID = categoryDescriptionHolder.Id;
			string imageName;
			if (size == null)
			{
				imageName = string.Format("{0}-{1}-{2}.png", serverHashCode, (categoryObjectOID.ToStringRepresentation()).GetHashCode(), iconType.ToString().GetHashCode());
			}
			else
			{
				// The suffix is height then width, so a Size(32, 16) (width 32, height 16) appends
				// "-16x32". Unsized names have no suffix and so never match a sized variant.
				imageName = string.Format("{0}-{1}-{2}-{3}x{4}.png", serverHashCode, (categoryObjectOID.ToStringRepresentation()).GetHashCode(), iconType.ToString().GetHashCode(), size.Value.Height, size.Value.Width);
			}

			string pathImage = Path.Combine(System.Web.Hosting.HostingEnvironment.MapPath("~/Content/CIC/"), imageName);

			// Vytvorenie a premenovanie
			DateTime categoryDate = DateTime.Now;
			IPropertyValueHolder[][] pvh = categoryDescriptionHolder.Session.GetObjectsProperties(new[] { categoryObjectOID }, new[] { tagImage });
			if (pvh != null && pvh[0][0].Exists)
			{
				// One OID and one tag were requested, so the single value is at [0][0].
				// FromFileTime gives local time, and a changed category date forces a rebuild.
				categoryDate = DateTime.FromFileTime(pvh[0][0].Property.GettVal());
			}

			string virtualPath = "~/Content/CIC/" + imageName;
			try
			{
				// The icon is rebuilt when it is missing or was cached with a different date. Any
				// failure is swallowed and the path is still returned, in which case OpenFile may
				// return null for it.
				if (!BinnaryFilesCache.FileInCache(virtualPath, categoryDate)) {
					_SaveIconToCache(
						categoryDescriptionHolder.Session,
						categoryDescriptionHolder,
						iconType,
						virtualPath,
						categoryDate,
						size);
				}
			}
			catch
			{
				// Sme to kvoli buildingu
			}

			return virtualPath;
		}

		#endregion
		
		#endregion

		#region Methods - Private
		
		/// <summary>
		/// Unsized and 16x16 requests use IconManager; every other size uses IconManager2.
		/// </summary>
		private static void _CreateIconOnFileSystem(IJalmeZoSession iJalmeZoSession, ICategoryDescriptionHolder categoryDescriptionHolder, IconManager.IconTypes iconType, string imagePath, DateTime categoryDate, Size? size)
		{
			Icon icon = null;
			if (size == null || (size.Value.Height == 16 && size.Value.Width == 16))
			{
				icon = IconManager.GetIcon(IconManager.GetIconIndex(categoryDescriptionHolder.Session, categoryDescriptionHolder, iconType));
			}
			else
			{
				icon = IconManager2.GetIcon(IconManager2.GetIconIndex(categoryDescriptionHolder.Session, categoryDescriptionHolder, iconType));
			}

			if (size == null)
			{
				size = icon.Size;
			}

			using (var image = IconManager.FixSize(icon.ToBitmap(), size.Value))
			{
				image.Save(imagePath);
			}

			// Zmena casu vytvorenia
			var fi = new FileInfo(imagePath);
			// Set after saving, so the file's creation time carries the category date.
			fi.CreationTime = categoryDate;
		}

		private static void _SaveIconToCache(IJalmeZoSession iJalmeZoSession, ICategoryDescriptionHolder categoryDescriptionHolder, IconManager.IconTypes iconType, string virtualPath, DateTime categoryDate, Size? size)
		{
			Icon icon = null;
			if (size == null || (size.Value.Height == 16 && size.Value.Width == 16))
			{
				icon = IconManager.GetIcon(IconManager.GetIconIndex(categoryDescriptionHolder.Session, categoryDescriptionHolder, iconType));
			}
			else
			{
				icon = IconManager2.GetIcon(IconManager2.GetIconIndex(categoryDescriptionHolder.Session, categoryDescriptionHolder, iconType));
			}

			if (size == null)
			{
				// An unsized request keeps the source icon's own size.
				size = icon.Size;
			}

			using (var image = IconManager.FixSize(icon.ToBitmap(), size.Value))
			{
				using (MemoryStream ms = new MemoryStream())
				{
					// Always PNG, to match the .png extension in the name.
					image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
					// Save leaves the position at the end, so without the rewind ReadBytes would
					// return no bytes.
					ms.Position = 0;
					BinaryReader sr = new BinaryReader(ms);
					// Stored under the category date so that FileInCache(path, date) matches until
					// that date changes.
					BinnaryFilesCache.AddToCache(virtualPath, sr.ReadBytes((int)ms.Length), categoryDate);
				}
			}
		}

		#endregion
	}
}
