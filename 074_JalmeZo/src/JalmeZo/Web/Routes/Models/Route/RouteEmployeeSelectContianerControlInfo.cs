/*
 * Carries the state of an employee selection control between server and page. OIDs are kept as
 * text so they serialize, and typed properties convert to and from DS.OID on each access.
 */
using System;
using JalmeZo.Web.Extenders;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;

namespace JalmeZo.Web.Routes.Models.Route
{
	public class RouteEmployeeSelectContianerControlInfo
	{
		public bool MultiSelect { get; set; }
		public string[] SelectedObjectsOIDsText { get; set; }

		/// <summary>
		/// Excluded from JavaScriptSerializer output, so only the text array goes to the client; a
		/// null text array reads back as an empty OID array.
		/// </summary>
		[System.Web.Script.Serialization.ScriptIgnore]
		public DS.OID[] SelectedObjectsOIDs
		{
			get
			{
				if (SelectedObjectsOIDsText == null)
				{
					return new DS.OID[0];
				}
				return Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromStrings(SelectedObjectsOIDsText);
			}
			set
			{
				SelectedObjectsOIDsText = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(value);
			}
		}

		/// <summary>
		/// Получает или устанавливает имя, отображаемое для поля пользоветеля
		/// </summary>
		public string FieldDisplayName { get; set; }

		public string RoutePointCategoryOIDText { get; set; }

		public DS.OID RoutePointCategoryOID
		{
			get
			{
				// Blank or whitespace text reads as OID.Unspecified instead of being parsed.
				if (String.IsNullOrWhiteSpace(RoutePointCategoryOIDText))
				{
					return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
				}
				return Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString(RoutePointCategoryOIDText);
			}
			set
			{
				RoutePointCategoryOIDText = value.ToStringRepresentation();
			}
		}

		/// <summary>
		/// Получает или устанавливает размер иконки
		/// </summary>
		public int IconSize { get; set; }
		public int IsMobile { get; set; }

	}
}
