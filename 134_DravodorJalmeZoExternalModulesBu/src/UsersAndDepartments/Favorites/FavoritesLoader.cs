/*
 * Lists a user's favourites, which are the children of the user object under
 * FAVORITES_CONTAINER_TAG. Each child becomes a GenericObject built from its ID and from the
 * category and display name fetched in one GetProperties call.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Favorites
{
	internal class FavoritesLoader : IFavoritesLoader
	{
		/// <summary>
		/// Tag of the child list under a user object that holds the favourites.
		/// </summary>
		public static DS.TPropertyTag FAVORITES_CONTAINER_TAG = PropertyTag.FromUInt32(2174557952u);

		private static readonly DS.TPropertyTag[] _TAGS = new DS.TPropertyTag[2]
		{
			PropertyTags.DisplayName,
			PropertyTags.ObjectCategoryOID
		};

		private IObjectDataManager _Obj;

		public FavoritesLoader(IObjectDataManager obj)
		{
			_Obj = obj ?? throw new ArgumentNullException("obj");
		}

		public GenericObject[] GetUserFavorites(DS.OID userID)
		{
			if (DS.OIDExtensions.IsEmptyOrUnspecified(userID))
			{
				// An empty or unspecified user ID raises ArgumentException.
				throw new ArgumentException("userID", "userID");
			}
			DS.OID[] children = _Obj.GetChildren(userID, FAVORITES_CONTAINER_TAG);
			if (children == null || children.Length == 0)
			{
				// A user with no favourites gets an empty array, not null.
				return new GenericObject[0];
			}
			// Rows come back in children order, each with the name at index 0 and the category at
			// index 1.
			DS.ObjectProperty[][] properties = _Obj.GetProperties(children, _TAGS);
			List<GenericObject> list = new List<GenericObject>(children.Length);
			for (int i = 0; i < children.Length; i++)
			{
				DS.ObjectProperty[] array = properties[i];
				if (array == null)
				{
					continue;
				}
				// A missing name slot leaves the name empty, while a missing category slot drops
				// the child.
				string text = string.Empty;
				if (DS.TPropertyTagExtensions.IsEquals(array[0].PropertyTag, PropertyTags.DisplayName))
				{
					text = array[0].Value.GetstrVal();
				}
				if (DS.TPropertyTagExtensions.IsEquals(array[1].PropertyTag, PropertyTags.ObjectCategoryOID))
				{
					DS.OID oID = array[1].Value.GetoidVal();
					GenericObject item = new GenericObject(children[i], oID, text);
					list.Add(item);
				}
			}
			return list.ToArray();
		}
	}
}
