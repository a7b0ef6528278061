/*
 * Renders a comma-separated list of clickable address links, followed by one script block. On
 * document ready, that script calls subscribeButtonShowAddressInfo for each link with its name,
 * address and type. A null or empty input yields an empty string.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Text;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Messaging;


namespace JalmeZo.Web.MailControls.Helpers
{
    public static class AddressViewerControlHelper
    {
        public static string AddressViewerControl(this HtmlHelper htmlHelper, string prefix, params AddressDescription[] addressDescriptions)
        {
            if(addressDescriptions == null || addressDescriptions.Length == 0)
            {
                return string.Empty;
            }
            StringBuilder html = new StringBuilder();
            List<string> uniqueIDs = new List<string>();
            for(int i = 0; i < addressDescriptions.Length; i++)
            {
                // The separator goes before every link except the first.
                if(html.Length != 0)
                {
                    html.Append(", ");
                }
                // A GUID without hyphens gives each anchor a distinct id even when the same prefix
                // is rendered more than once on a page. uniqueIDs keeps the ids in element order,
                // so the second loop binds each script call to its own anchor.
                string uniqueId = System.Guid.NewGuid().ToString().Replace("-", string.Empty);
                uniqueIDs.Add(uniqueId);
                html.Append(string.Format("<a id='AddressDescription_{0}_{1}'", prefix, uniqueId));
                html.Append(string.Format(" title='{0}'", HttpUtility.HtmlEncode(addressDescriptions[i].Address)));
                html.Append("style='cursor:pointer;color:Blue;text-decoration:underline;' >");
                html.Append(HttpUtility.HtmlEncode(addressDescriptions[i].ToString()));
                html.Append("</a>");
            }

            html.Append("<script type='text/javascript'>");
            html.Append("$(document).ready(function () {");
            for(int i = 0; i < addressDescriptions.Length; i++)
            {
                // Name and address first have single quotes swapped for double quotes, then are
                // encoded for the single-quoted script arguments. Type is only encoded.
                html.Append(string.Format("subscribeButtonShowAddressInfo('#AddressDescription_{0}_{1}', '{2}', '{3}', '{4}');", 
                    prefix, uniqueIDs[i], HttpUtility.JavaScriptStringEncode(_SmartReplace(addressDescriptions[i].Name)),
                    HttpUtility.JavaScriptStringEncode(_SmartReplace(addressDescriptions[i].Address)), HttpUtility.JavaScriptStringEncode(addressDescriptions[i].Type)));
            }

            html.Append("});");
            html.Append("</script>");

            return html.ToString();
        }

        /// <summary>
        /// Returns an empty string for null or empty input, and otherwise replaces every single
        /// quote with a double quote.
        /// </summary>
        private static string _SmartReplace(string value)
        {
            if(string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            return value.Replace('\'', '"');
        }
    }
}
