/*
 * Supplies product branding. The static constructor takes the product name from the registry, or
 * falls back to "JalmeZo". The Google Analytics account is chosen from that name and a culture.
 * GetProductInfo returns product texts and links that are read once from the common objects
 * through a session's ObjectDataManager and then cached in static fields for the whole process.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Attributes = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Categories.CommonObjects.Attributes;
using Microsoft.Win32;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer
{
	public static class ProductName
	{
		/// <summary>
		/// The native registry path is read first. The Wow6432Node path is tried only when the
		/// first key does not exist, so an existing first key with an empty ProductName keeps the
		/// default.
		/// </summary>
		static ProductName()
		{
			Name = "JalmeZo"; // default product name
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\DRAVODOR\JalmeZo Application Server"))
			{
				if (key != null)
				{
					var name = key.GetValue("ProductName") as string;
					if (!string.IsNullOrEmpty(name))
					{
						Name = name;
						return;
					}
				}
				else
				{
					using (RegistryKey key64 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\DRAVODOR\JalmeZo Application Server"))
					{
						if (key64 != null)
						{
							var name = key64.GetValue("ProductName") as string;
							if (!string.IsNullOrEmpty(name))
							{
								Name = name;
							}
						}
						return;
					}
				}
			}
		}

		/// <summary>
		/// The public setter lets callers replace the registry value after the static constructor
		/// has run; IsRalteVan and the ProductName fallback in GetProductInfo follow the new value.
		/// </summary>
		public static string Name { get; set; }

		/// <summary>
		/// The comparison ignores case, so "raltevan" in the registry also selects the
		/// per-language accounts.
		/// </summary>
		public static bool IsRalteVan => string.Compare(Name, RALTEVAN, true) == 0;

		/// <summary>
		/// Needs a non-null session, because its culture name is read before the product check. Any
		/// product other than RalteVan gets the shared default account whatever the culture.
		/// </summary>
		public static string GetGoogleAnalyticsAccount(ISession session)
		{
			// Аккаунт по умолчанию
            string cultName = session.LocalizationManager.SolutionCultureName;
			string defaultAccount = "UA-00000000-1";
			if (IsRalteVan)
			{
			    defaultAccount = _GetAccountByCultureNameForRalteVan(cultName);
			}
            return defaultAccount;
        }

	    /// <summary>
	    /// Uses case-sensitive substring tests, and the "uk" test runs last, so it wins when both
	    /// match: "ru-RU" gives the -3 account, "uk-UA" the -4 one, and "en-US" or any other name
	    /// the -2 one. A null name throws.
	    /// </summary>
	    private static string _GetAccountByCultureNameForRalteVan(string cultName)
	    {
	        // По умолчанию аккаунт для английской версии
	        string account = "UA-00000000-2";
	        if (cultName.Contains("ru")) // Аккаунт для русской версии
	        {
	            account = "UA-00000000-3";
	        }
            if (cultName.Contains("uk")) // Аккаунт для украинской версии
	        {
	            account = "UA-00000000-4";
	        }
	        return account;
	    }

        /// <summary>
        /// Makes the same choice as GetGoogleAnalyticsAccount, but uses the current thread's
        /// culture instead of a session's.
        /// </summary>
        public static string GoogleAnalyticsAccount
        {
            get
            {
                // Аккаунт по умолчанию
                var defaultAccount = "UA-00000000-1";
                if (IsRalteVan)
                {
                    defaultAccount = _GetAccountByCultureNameForRalteVan(System.Globalization.CultureInfo.CurrentCulture.Name);
                }
                return defaultAccount;
            }
        }

		/// <summary>
		/// Loads the cache first if needed. A blank stored product name falls back to Name, other
		/// fields return null when they are not loaded or not stored, and an unknown field value
		/// returns null.
		/// </summary>
		public static string GetProductInfo(ISession session, ProductInfoFields fields)
		{
			_LoadProductInfo(session);

			switch (fields)
			{
				case ProductInfoFields.ProductName:
					return String.IsNullOrWhiteSpace(_ProductName) ? Name : _ProductName;
				case ProductInfoFields.SupportEmail:
					return _SupportEmail;
				case ProductInfoFields.ProductSite:
					return _ProductSite;
				case ProductInfoFields.ProductForum:
					return _ProductForum;
				case ProductInfoFields.AdminDocumentationURL:
					return _AdminDocumentationURL;
				case ProductInfoFields.UserDocumentationURL:
					return _UserDocumentationURL;
				case ProductInfoFields.FeedbackURL:
					return _FeedbackURL;
				case ProductInfoFields.SurveyURL:
					return _SurveyURL;

				default:
					return null;
			}
		}

		/// <summary>
		/// Загружает информацию о продукте.
		/// </summary>
		/// <param name="session"></param>
		private static void _LoadProductInfo(ISession session)
		{
			// Once loaded, the cache is never refreshed, even for later sessions.
			if (_Loaded)
			{
				return;
			}

			// A null session leaves _Loaded false, so a later call with a session still loads.
			if (session == null)
			{
				return;
			}

			// The result is read by position, slots 0 to 7 in the order the tags are requested
			// here, so at least eight entries are expected. Each slot is assigned only when its
			// tag matches, otherwise that field stays null; reordering the tags means reordering
			// the checks below.
			DS.ObjectProperty[] properties = session.ObjectDataManager.GetProperties(Objects.CommonObjectsOID, Attributes.Forum.Tag,
                                                                                     Attributes.ProductName.Tag, Attributes.SupportEmail.Tag,
                                                                                     Attributes.WebSite.Tag, Attributes.AdministratorDocumentation.Tag,
                                                                                     Attributes.UserDocumentation.Tag, Attributes.FeedbackPage.Tag,
                                                                                     Attributes.SurveyPage.Tag);

			if (properties != null)
			{
				if (properties[0].PropertyTag.IsEquals(Attributes.Forum.Tag))
				{
					_ProductForum = properties[0].Value.GetstrVal();
				}

				if (properties[1].PropertyTag.IsEquals(Attributes.ProductName.Tag))
				{
					_ProductName = properties[1].Value.GetstrVal();
				}

				if (properties[2].PropertyTag.IsEquals(Attributes.SupportEmail.Tag))
				{
					_SupportEmail = properties[2].Value.GetstrVal();
				}

				if (properties[3].PropertyTag.IsEquals(Attributes.WebSite.Tag))
				{
					_ProductSite = properties[3].Value.GetstrVal();
				}

				if (properties[4].PropertyTag.IsEquals(Attributes.AdministratorDocumentation.Tag))
				{
					_AdminDocumentationURL = properties[4].Value.GetstrVal();
				}

				if (properties[5].PropertyTag.IsEquals(Attributes.UserDocumentation.Tag))
				{
					_UserDocumentationURL = properties[5].Value.GetstrVal();
				}

				if (properties[6].PropertyTag.IsEquals(Attributes.FeedbackPage.Tag))
				{
					_FeedbackURL = properties[6].Value.GetstrVal();
				}

				if (properties[7].PropertyTag.IsEquals(Attributes.SurveyPage.Tag))
				{
					_SurveyURL = properties[7].Value.GetstrVal();
				}

				// Set only when properties came back, so a null result is retried on the next
				// call.
				_Loaded = true;
			}
		}

		/// <summary>
		/// Process-wide cache holding the values from whichever session first loaded them.
		/// </summary>
		private static string _ProductName;
		private static string _SupportEmail;
		private static string _ProductSite;
		private static string _ProductForum;
		private static string _AdminDocumentationURL;
		private static string _UserDocumentationURL;
		private static string _FeedbackURL;
		private static string _SurveyURL;
		private static bool _Loaded;

		/// <summary>
		/// IsRalteVan compares against this value without regard to case.
		/// </summary>
		public const string RALTEVAN = "RalteVan";
	}
}
