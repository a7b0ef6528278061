/*
 * Decides when a non-commercial installation may show a banner, and then shows one.
 * ShowAdvertisingForm checks CheckShowAdvertising, tries to download an Advertising list from
 * beside the product site, and otherwise falls back to built-in banners chosen by license values
 * and culture. _ShowDialog then picks a random event, shows it in AdvertFormURL when it has an
 * image URL and in AdvertForm otherwise, and opens the event URL after a click. It also stores the
 * show time in Settings, which the next CheckShowAdvertising reads.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Advertising;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

using DS;

namespace Dravodor.JalmeZo.UserHelp
{
	/// <summary>
	/// Advertising service
	/// </summary>
	public class AdvertisingManager : IAdvertisingManager
	{
		private IJalmeZoSession _Session;
	    private DateTime _StartShowTime;
	    private Settings _Settings;
		const string ADVERTISING_XML = "advertising.xml";
		const string LICENSE_COMMERCIAL = "Commercial";
		const string LICENSE_LOCALIZATION = "Localization";
		const string LICENSE_RALTEVAN = "RalteVan";
		const string LICENSE_MIDDLE_EAST = "MiddleEast";
		const int ADVERTISING_INTERVAL = 3; //days
		const string _SPRITE_1_THANKS_GOTO_SITE = "sprite1-thanks-goto-site";
		const string _SPRITE_2_BUY = "sprite2-buy";
		const string _SPRITE_3_LEAVE_REPLY = "sprite3-leave-reply";

		/// <summary>
		/// Instance
		/// </summary>
		/// <param name="session">session</param>
		public AdvertisingManager(IJalmeZoSession session)
		{
			_Session = session;
	        _Settings = new Settings(session.Session);
	        var ran = new Random();

	        // Random.Next excludes its upper bound, so the first show is held back 60 to 120
	        // minutes after this manager is created.
	        _StartShowTime = DateTime.Now.AddMinutes(ran.Next(60, 121));
		}

		/// <summary>
		/// Gets if advertising
		/// </summary>
		public bool CheckShowAdvertising
		{
			get
			{
				if (_Settings.IsCommercialLicense)
				{
					return false;
				}

				if (!_Settings.IsFirstStartDateChecked)
				{
					return false;
				}

				var passedTime = DateTime.Now - _Settings.UserLastAdvertisingDate;

			    // A show is suppressed only when the last show lies between 0 and 3 days in the
			    // past. For example, 1.5 days ago gives false, while 3 days or more, or a stored
			    // date in the future (a negative span), lets the check continue.
			    if (passedTime.TotalDays > 0 && passedTime.TotalDays < ADVERTISING_INTERVAL)
			    {
				    return false;
			    }

			    if (DateTime.Now < _StartShowTime)
			    {
				    return false;
			    }

			    return true;
			}
		}

		Advertising _LoadAdvertisingXML()
		{			
			var documentUrl1 = ProductName.GetProductInfo(_Session.Session, ProductInfoFields.ProductSite);

			if (string.IsNullOrWhiteSpace(documentUrl1))
            {
				return null;
            }

			// Resolves advertising.xml relative to the site URL, so the last path segment is
			// replaced unless the site URL ends with a slash. A site value that is not an absolute
			// URI throws here, and ShowAdvertisingForm catches that.
			var documentUrl2 = new Uri(new Uri(documentUrl1), ADVERTISING_XML);

			using (var webClient = new WebClient())
			{
			    var advert = Advertising.Deserialize(webClient.DownloadData(documentUrl2));

                return advert;
			}
		}		

		private void _ShowDialog(IWin32Window parentWindow, Advertising advertising, string installedVersion)
		{
			bool showed = false;
			bool hasExceptionWithImage = false;

			// Null when there are no events; returning here also leaves the last-shown date
			// unchanged.
			var eventData = advertising.GetRandomBanner(installedVersion);

			if (eventData == null)
			{
				return;
			}

			// True here means there is an image URL to try. It is reset to false if loading or
			// showing the image form throws, which makes the text form below appear instead.
			hasExceptionWithImage = !string.IsNullOrWhiteSpace(eventData.ImageURL);

			if (hasExceptionWithImage)
			{
				try
				{
					var full = new AdvertFormURL { URL = eventData.URL };

					full.Image.Load(eventData.ImageURL);

					full.Session = _Session;

					full.ShowDialog(parentWindow);

					// A picture click sets UserClicked and closes the form, which leads to
					// eventData.URL being opened below.
					showed = full.UserClicked;
				}
				catch
				{
					hasExceptionWithImage = false;
				}
			}

			if (!hasExceptionWithImage)
			{
				var form = new AdvertForm
				{
					URL = eventData.URL,
					ProductDisplayName = ProductName.GetProductInfo(null, ProductInfoFields.ProductName),
					Session = _Session
				};

				form.ShowDialog(parentWindow);

				showed = form.UserClicked;
			}

			if (showed && _IsWebUrl(eventData.URL))
			{
				try
				{
					var info = new ProcessStartInfo { FileName = eventData.URL, UseShellExecute = true };

					Process.Start(info);
				}
				catch (Exception) { }
			}

			// Written even when nothing was clicked, which starts the next three-day gap in
			// CheckShowAdvertising.
			_Settings.UserLastAdvertisingDate = DateTime.Now;
		}

		private static bool _IsWebUrl(string url)
		{
			Uri uri;

			return Uri.TryCreate(url, UriKind.Absolute, out uri)
				&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
		}

		/// <summary>
		/// sprites and results are parallel arrays indexed together, so each branch must give them
		/// the same length. A non-blank RalteVan value takes precedence. Otherwise a MiddleEast
		/// value that parses as true gives one event with no image, and anything else gives the
		/// default three.
		/// </summary>
		private void _LoadOfflineBanners(Advertising advert)
		{
			var licensingManager = _Session.Session.LicensingManager;
			Bitmap[] sprites;
			string[] results;
			string ralteVanLicense = licensingManager.GetLicenseUserValue(LICENSE_RALTEVAN);
			var cultureName = licensingManager.GetLicenseUserValue(LICENSE_LOCALIZATION);

			if (string.IsNullOrWhiteSpace(cultureName))
            {
				cultureName = _Session.Session.LocalizationManager.SolutionCultureName;
            }

			// This is a substring test, so any culture name containing "en", such as "en-US",
			// picks the English set; a null name picks the other set.
			bool isEn = cultureName != null && cultureName.Contains("en");

			if (!string.IsNullOrWhiteSpace(ralteVanLicense))
			{
				if (isEn)
				{
					sprites = new[]
						{
							Resource.raltevan_en_sprite1_thanks_goto_site,
							Resource.raltevan_en_sprite2_buy,
							Resource.raltevan_en_sprite3_leave_reply,
						};

					results = new[]
					{
						"https://mail-product.example",
						"https://mail-product.example/buy",
						"https://mail-product.example/contacts",
					};
				}
				else
				{
					sprites = new[]
						{
							Resource.raltevan_ru_sprite1_thanks_goto_site,
							Resource.raltevan_ru_sprite2_buy,
							Resource.raltevan_ru_sprite3_leave_reply,
						};

					results = new[]
					{
						"https://mail-product-local.example",
						"https://mail-product-local.example/buy",
						"https://mail-product-local.example/about-us",
					};
				}
			}
			else
			{				
				var middleEastLicense = licensingManager.GetLicenseUserValue(LICENSE_MIDDLE_EAST);
				var isMiddleEast = false;

				if (!string.IsNullOrWhiteSpace(middleEastLicense) &&
					bool.TryParse(middleEastLicense, out isMiddleEast) &&
					isMiddleEast)
				{
					sprites = new Bitmap[]
					{
						null
					};

					results = new[]
					{
						"https://regional-partner.example/"
					};
				}
				else
				{
					sprites = new[]
						{
							Resource.jalmezo_sprite1_thanks_goto_site,
							Resource.jalmezo_sprite2_buy,
							Resource.jalmezo_sprite3_leave_reply,
						};

					results = new[]
					{
						"https://docs-product.example",
						"https://docs-product.example/individualcalculation",
						"https://docs-product.example/contacts",
					};
				}
			}

			var events = new System.Collections.Generic.List<AdvertisingURL>();

			for (int i = 0; i < sprites.Length; i++)
			{
				var aURL = new AdvertisingURL();

				aURL.Date = DateTime.Now;
				aURL.Image = sprites[i];
				// Offline events have no image URL, so _ShowDialog shows them in AdvertForm.
				aURL.ImageURL = null;
				aURL.Name = string.Empty;
				aURL.URL = results[i];

				events.Add(aURL);
			}

			advert.Events = events.ToArray();
		}


		/// <summary>
		/// Show advertising form if conditions met
		/// </summary>
		/// <param name="parentWindow">parent window</param>
	    public void ShowAdvertisingForm(IWin32Window parentWindow)
		{
			if (!CheckShowAdvertising)
			{
				return;
			}

			Advertising advert = null;

			//читаем обновление с сайта
			try
			{
				advert = _LoadAdvertisingXML();
			}
			catch (Exception) { }

			if (advert == null)
			{
				// A fresh Advertising has no ProductVersion, so GetRandomBanner chooses only among
				// the offline events.
				advert = new Advertising();

				//если с сайта не получилось забираем встроенное
				_LoadOfflineBanners(advert);
			}

			// GetRandomBanner adds a downloaded list itself as a candidate when its ProductVersion
			// differs from this value.
			var installedVersion = _Session.Session.LicensingManager.GetLicenseUserValue("Version");

			_ShowDialog(parentWindow, advert, installedVersion);
        }
	}
}
