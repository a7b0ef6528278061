/*
 * Builds, for each object, the property tags to publish as LDAP attributes. For each OID it asks
 * the session for all property tags, drops those whose flag-stripped type is 10, 258 or 3840, and
 * fills three parallel arrays: Categories, always "Tag"; Attributes, the tag's string form; and
 * Tags. The result lines up with oids by index. The slot is null where the session returned no tag
 * list, and GetObjectsAttributes skips those objects.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Server.DataStorage
{
	internal class ObjectSchema
	{
		public string[] Categories;

		public string[] Attributes;

		public DS.TPropertyTag[] Tags;

		public static ObjectSchema[] FromObjects(
			Dravodor.JalmeZo.ApplicationServer.ISession session,
			params DS.OID[] oids)
		{
			ObjectSchema[] result = new ObjectSchema[oids.Length];

			DS.TPropertyTag[][] propertyTags =
				session.
					ObjectDataManager.
						GetAllPropertiesTags(oids);

			for (int i = 0; i < propertyTags.Length; i++)
			{
				DS.TPropertyTag[] pt = propertyTags[i];
				if (pt != null)
				{
					var os = new ObjectSchema();
					result[i] = os;

					var newTags = new List<DS.TPropertyTag>(pt.Length);
					for (int j = 0; j < pt.Length; j++)
					{
						var propertyTag = pt[j];
						switch (PropertyTag.TypeRemoveFlags(propertyTag.Type))
						{
							case 10:
							case 258:
							case 3840:
								continue;
							default:
								newTags.Add(propertyTag);
								break;
						}
					}

					os.Attributes = new string[newTags.Count];
					os.Categories = new string[newTags.Count];

					for (int j = 0; j < os.Categories.Length; j++)
					{
						os.Categories[j] = "Tag";
					}

					for (int j = 0; j < os.Attributes.Length; j++)
					{
						os.Attributes[j] = PropertyTag.ToString(newTags[j]);
					}
					os.Tags = newTags.ToArray();
				}
			}
			return result;
		}
	}
}
