/*
 * HtmlHelper extensions that build the HTML for single table cells in a grid row: a row-selection
 * input, a text cell and an icon cell. Each public method writes into a StringBuilder, opens the
 * cell with _AppendEasyContainerCellDynamicDivStart, closes it with _AppendEasyContainerCellDivEnd
 * and wraps the result in MvcHtmlString so Razor writes it out without encoding it again. Two
 * overloads only delegate, filling in a default tooltip flag or empty extra attributes.
 */
using JalmeZo.Web.ObjectContainer.Extenders;
using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace JalmeZo.Web.ObjectContainer.Extenders
{
	public static class EasyContainerExtender
	{
		/// <summary>
		/// Returns empty markup when the settings are null or ShowCheckbox is false, so a view can
		/// call it for every row. The id comes from Index, so Index 3 gives "selectCheckbox-3", and
		/// ids stay distinct only while row indexes do.
		/// </summary>
		public static MvcHtmlString EasyContainerSelectRowInput(this HtmlHelper htmlHelper, EasyContainerRowSettings easyContainerRowSettings)
		{
			if (easyContainerRowSettings == null || !easyContainerRowSettings.ShowCheckbox)
			{
				return MvcHtmlString.Empty;
			}
			string uniqueId = "selectCheckbox-" + easyContainerRowSettings.Index.ToString();
			StringBuilder stringBuilder = new StringBuilder();
			// Null column settings give a bare "<td>" with no column attributes.
			_AppendEasyContainerCellDynamicDivStart(stringBuilder, null);
			// SingleSelect swaps the checkbox for a radio button that shares one name with the
			// other rows, so only one row can be selected.
			stringBuilder.AppendFormat("<input class='SelectedRowCheckBox' type='{0}' id='{1}' {2}/>", easyContainerRowSettings.SingleSelect ? "radio" : "checkbox", uniqueId, easyContainerRowSettings.SingleSelect ? "name='SelectedRowRadio' " : string.Empty);
			_AppendEasyContainerCellDivEnd(stringBuilder);

			return MvcHtmlString.Create(stringBuilder.ToString());
		}

		/// <summary>
		/// Writes "&lt;td  attrs &gt;" with the column's Attributes inserted verbatim when they are
		/// not blank, otherwise "&lt;td&gt;"; the early return keeps it to one opening tag.
		/// </summary>
		static void _AppendEasyContainerCellDynamicDivStart(StringBuilder stringBuilder, EasyColumnSettings easyColumnSettings)
		{
			if (easyColumnSettings != null && !string.IsNullOrWhiteSpace(easyColumnSettings.Attributes))
			{
				stringBuilder.AppendFormat("<td {0} >", " " + easyColumnSettings.Attributes);
				return;
			}
			stringBuilder.Append("<td>");
		}

		/// <summary>
		/// Each call to the start helper needs one call here so the cell closes.
		/// </summary>
		static void _AppendEasyContainerCellDivEnd(StringBuilder stringBuilder)
		{
			stringBuilder.Append("</td>");
		}

		/// <summary>
		/// Always asks for the title tooltip; only the shadow class is optional.
		/// </summary>
		public static MvcHtmlString EasyContainerTextCellControl(this HtmlHelper htmlHelper, EasyColumnSettings easyColumnSettings, string value, bool showShadow = true)
		{
			return EasyContainerTextCellControl2(htmlHelper, easyColumnSettings, value, true, showShadow);
		}

		public static MvcHtmlString EasyContainerTextCellControl2(this HtmlHelper htmlHelper, EasyColumnSettings easyColumnSettings, string value, bool showSpanToolTip, bool showShadow = true)
		{
			// Null column settings produce no td at all, so the row ends up one cell short.
			if (easyColumnSettings == null)
			{
				return MvcHtmlString.Empty;
			}
			StringBuilder stringBuilder = new StringBuilder();
			_AppendEasyContainerCellDynamicDivStart(stringBuilder, easyColumnSettings);

			// Encoded once and reused for both the span text and the title attribute.
			string encodedValue = HttpUtility.HtmlEncode(value);
			string toolTip = string.Empty;
			if (showSpanToolTip)
			{
				toolTip = string.Format("title='{0}'", encodedValue);
			}
			stringBuilder.AppendFormat("<span {1} {2}>{0}</span>", encodedValue, showShadow ? "class='CellShadow' " : string.Empty, toolTip);

			_AppendEasyContainerCellDivEnd(stringBuilder);

			return MvcHtmlString.Create(stringBuilder.ToString());
		}

		public static MvcHtmlString EasyContainerIconCellControl(this HtmlHelper htmlHelper, string imageUrl, bool setImageSize = true)
		{
			return EasyContainerIconCellControl(htmlHelper, imageUrl, string.Empty, setImageSize);
		}

		/// <summary>
		/// additionalData is placed inside the img tag as given, so it must already be valid
		/// attribute markup.
		/// </summary>
		public static MvcHtmlString EasyContainerIconCellControl(this HtmlHelper htmlHelper, string imageUrl, string additionalData, bool setImageSize = true)
		{
			StringBuilder stringBuilder = new StringBuilder();
			_AppendEasyContainerCellDynamicDivStart(stringBuilder, null);

			// A null or empty URL still yields an empty "<td></td>", keeping the row's cell count.
			if (!string.IsNullOrEmpty(imageUrl))
			{
				stringBuilder.AppendFormat("<img src='{0}' {1} {2}/>", HttpUtility.HtmlAttributeEncode(imageUrl), setImageSize ? "style='width:16px; height:16px;'" : string.Empty, additionalData);
			}

			_AppendEasyContainerCellDivEnd(stringBuilder);

			return MvcHtmlString.Create(stringBuilder.ToString());
		}
	}
}
