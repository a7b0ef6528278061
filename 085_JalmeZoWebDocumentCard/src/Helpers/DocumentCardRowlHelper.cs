/*
 * HtmlHelper extensions that render one- or two-cell document card rows through the _Row and
 * _Row2Cell partial views. The overloads that take control settings and titles wrap them in
 * settings objects and pass them to the overloads that render. Null input renders nothing.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using JalmeZo.Web.DocumentCard.Models.DocumentCard;
using JalmeZo.Web.SimpleControls.Model;

namespace JalmeZo.Web.DocumentCard.Helpers
{
    public static class DocumentCardRowlHelper
    {
        public static void DocumentCardRowControl(this HtmlHelper htmlHelper, SimpleControlSettings simpleControlSettings, String title)
        {
            // A missing control gives no row at all.
            if (simpleControlSettings == null)
                return;
            DocumentCardRowControl(htmlHelper, new DocumentCardRowSettings() { SimpleControlSettings = simpleControlSettings, Title = title });
        }

        public static void DocumentCardRowControl(this HtmlHelper htmlHelper, DocumentCardRowSettings documentCardRowSettings)
        {
            if (documentCardRowSettings == null || documentCardRowSettings.SimpleControlSettings == null)
                return;
            htmlHelper.RenderPartial("~/Views/DocumentCard/_Row.cshtml", documentCardRowSettings);
        }

        /// <summary>
        /// Renders when at least one cell has control settings. The missing cell still gets a
        /// settings object, but its SimpleControlSettings is null, so the view must handle an empty
        /// cell.
        /// </summary>
        public static void DocumentCardRow2CellControl(this HtmlHelper htmlHelper, SimpleControlSettings simpleControlSettings1Cell, String title1Cell, SimpleControlSettings simpleControlSettings2Cell, String title2Cell)
        {
            if (simpleControlSettings1Cell == null && simpleControlSettings2Cell == null)
                return;
            DocumentCardRow2CellControl(htmlHelper, new DocumentCardRow2CellSettings()
                                                    {
                                                        Cell1Settings = new DocumentCardRowSettings() { SimpleControlSettings = simpleControlSettings1Cell, Title = title1Cell },
                                                        Cell2Settings = new DocumentCardRowSettings() { SimpleControlSettings = simpleControlSettings2Cell, Title = title2Cell }
                                                    });
        }

        public static void DocumentCardRow2CellControl(this HtmlHelper htmlHelper, DocumentCardRow2CellSettings documentCardRow2CellSettings)
        {
            // The settings-based overload above always builds both cells. This null-cell check
            // therefore only matters for direct callers.
            if (documentCardRow2CellSettings == null || (documentCardRow2CellSettings.Cell1Settings == null && documentCardRow2CellSettings.Cell2Settings == null))
                return;
            htmlHelper.RenderPartial("~/Views/DocumentCard/_Row2Cell.cshtml", documentCardRow2CellSettings);
        }
    }
}
