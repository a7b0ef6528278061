/*
 * Works out the help address for the object browser and opens it. GetHelpUrl accepts one of three
 * kinds of link: a web address, a 40-character identifier of an online help record, or nothing.
 * When the link is empty it falls back to a built-in website or to the documentation setting read
 * through the session. ShowHelp passes the link through GetHelpUrl and starts whatever address
 * comes back. The category map is built lazily on first access.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.OnlineHelp.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser
{
    public static class HelpManager
    {
        /// <summary>
        /// Backing cache for DictionaryCategoryOIDURL, left null until the property is first read.
        /// </summary>
        static System.Collections.Generic.Dictionary<DS.OID, DS.OID> _DictionaryCategoryOIDURL;

        /// <summary>
        /// Maps a category identifier to a help record identifier, comparing keys with
        /// OID.EqualityComparer.Instance. Each value is parsed from a 40-character string, the same
        /// form GetHelpUrl treats as a record identifier.
        /// </summary>
        public static System.Collections.Generic.Dictionary<DS.OID, DS.OID> DictionaryCategoryOIDURL
        {
            get
            {
                if (_DictionaryCategoryOIDURL == null)
                {
                    _DictionaryCategoryOIDURL = new System.Collections.Generic.Dictionary<DS.OID, DS.OID>(OID.EqualityComparer.Instance)
                    {
                        {Categories.CategoryUserOID, OID.FromString("000000042023799A98C247F89C08BDC292F587DE")},
                        {Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Category.OID, OID.FromString("000000049A57C7E7CB454EA487CFA44E366836A1")},
                        {Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Category.OID, OID.FromString("00000004ED4D577E0736497F920B8464A723CBDB")},
                        {Categories.CategoryGroupOID, OID.FromString("000000044DDE1C0949B64CCAAFE51E5C170CDB27")}
                    };
                }
                return _DictionaryCategoryOIDURL;
            }
        }
        
        /// <summary>
        /// Returns null when no address resolves, and also when any step throws, because the
        /// exception is swallowed.
        /// </summary>
        public static string GetHelpUrl(string url, ObjectModel.Data.IJalmeZoSession session)
        {
            string uri = null;

            try
            {
                // The built-in website is used only when both the session and the link are
                // missing.
                if ((session == null) && string.IsNullOrWhiteSpace(url))
                {
                    if (!ApplicationServer.ProductName.IsRalteVan)
                    {
                        url = "https://docs-product.example";
                    }
                    else
                    {
                        var culture = System.Globalization.CultureInfo.CurrentCulture.Name;
                        // Matching is by substring on the culture name, so "ru-RU" matches the
                        // first test, and "ru" is checked before "uk".
                        if (culture.Contains("ru"))
                        {
                            url = "https://viewer-product-ru.example";
                        }
                        else if (culture.Contains("uk"))
                        {
                            url = "https://viewer-product-ua.example";
                        }
                        else
                        {
                            url = "https://viewer-product.example";
                        }
                    }
                }

                if (string.IsNullOrWhiteSpace(url))
                {
                    // Reached only with a session, since a null session with no link is given a
                    // website address above.
                    url = ApplicationServer.ProductName.GetProductInfo(session.Session, ApplicationServer.ProductInfoFields.UserDocumentationURL);
                }
                if (!string.IsNullOrWhiteSpace(url))
                {
                    // Any link beginning with "http", including "https", is returned unchanged.
                    if (url.StartsWith("http"))
                    {
                        uri = url;
                    }
                    else if (url.Length == 40 && (session != null))
                    {
                        var urlOID = OID.FromString(url);
                        var onlhelpRecords = session.GetObjectProperties(urlOID, new []
                                                                                     {
                                                                                       OnlineHelpRecord.Attributes.URL.Tag
                                                                                     });
                        // If the record is missing or absent, uri stays null.
                        if (onlhelpRecords != null && onlhelpRecords.Length > 0 && onlhelpRecords[0].Exists)
                        {
                            uri = onlhelpRecords[0].Property.GetstrVal();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return uri;
        }

        internal static void ShowHelp(Control parent, string url, ObjectModel.Data.IJalmeZoSession session)
        {
            try
            {
                var uri = GetHelpUrl(url, session);
                // An unresolved link simply does nothing, so the user sees no error.
                if (string.IsNullOrWhiteSpace(uri))
                {
                    return;
                }
                // The resolved address is started as a process. Any failure is caught below, so
                // asking for help never throws to the caller.
                System.Diagnostics.Process.Start(uri);
            }
            catch (Exception)
            {
            }
        }
    }
}
