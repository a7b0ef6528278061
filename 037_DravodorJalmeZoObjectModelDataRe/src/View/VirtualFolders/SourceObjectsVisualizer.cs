using System.Text;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders
{
	/// <summary>
	/// Joins objects' display names with "; ", e.g. "A; B".
	/// </summary>
	public static class SourceObjectsVisualizer
	{
		/// <summary>
		/// Создает строку визуализации по набору свойств объектов
		/// </summary>
		/// <param name="props"></param>
		/// <returns></returns>
		public static string Visualize(params IPropertyValueHolder[][] props)
		{
			var sb = new StringBuilder();

			foreach(var prop in props)
			{
				if(prop != null)
				{
					string value = null;
					// Only the first property of each object is read; null entries and missing or
					// empty values add no separator.
					if(prop[0].Exists)
					{
						value = prop[0].Property.GetstrVal();

						if(!string.IsNullOrEmpty(value))
						{
							if(sb.Length != 0) { sb.Append("; "); }
							sb.Append(value);
						}
					}
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Создает строку визуализации по набору locationStrings
		/// </summary>
		/// <param name="session"></param>
		/// <param name="locationStrings"></param>
		/// <returns></returns>
		public static string Visualize(IJalmeZoSession session, params string[] locationStrings)
		{
			if(locationStrings == null || locationStrings.Length == 0)
			{
				return string.Empty;
			}

			return Visualize(session, LocationStringUtility.GetOIDs(locationStrings));
		}

		/// <summary>
		/// Формирует строку визуализации по набору OID объектов
		/// </summary>
		/// <param name="session"></param>
		/// <param name="oids"></param>
		/// <returns></returns>
		public static string Visualize(IJalmeZoSession session, params OID[] oids)
		{
			if(oids == null || oids.Length == 0)
			{
				return string.Empty;
			}

			// One DisplayName tag is requested per object, so it is the property the first
			// overload reads at index 0.
			return Visualize(session.GetObjectsProperties(oids, new[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName }));
		}
	}
}
