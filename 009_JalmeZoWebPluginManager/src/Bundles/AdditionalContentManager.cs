/*
 * Builds six ASP.NET bundles, for scripts and for styles, each in a default, "ru" and "uk"
 * variant, and fills them with paths contributed by plugin modules. Initialize must run first,
 * because it creates the bundles and the folder manager that the fill methods and
 * AddScripts/AddStyles dereference. FillAditionalContent asks every module for script, style and
 * extra paths. It resolves each one to an assembly resource name, prefixes it with a temp URL and
 * includes it in the bundles. Localized variants use a "-ru" or "-uk" file when an embedded
 * resource or physical file exists, otherwise the plain path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Hosting;
using System.Web.Optimization;
using System.IO;
using System.Globalization;

namespace JalmeZo.Web.PluginManager.Bundles
{
	/// <summary>
	/// Представляет мененджер контента, добавленнного плагинами.
	/// </summary>
	public class AdditionalContentManager
	{
		#region Fields

		/// <summary>
		/// These static lists are only ever appended to, so their entries last as long as the type
		/// does and build up if filling runs more than once.
		/// </summary>
		private static readonly List<string> _ScriptPaths = new List<string>();
		private static readonly List<string> _StylePaths = new List<string>();
		private static WebSiteFolderManager _WebSiteFolderManager;

		private const string BandelScriptName = "~/bundles/AdditionalContent";
		private const string BandelScriptNameRu = "~/bundles/AdditionalContentRu";
		private const string BandelScriptNameUk = "~/bundles/AdditionalContentUk";

		private const string BandelStyleName = "~/bundles/AdditionalContentCss";
		private const string BandelStyleNameRu = "~/bundles/AdditionalContentCssRu";
		private const string BandelStyleNameUk = "~/bundles/AdditionalContentCssUk";

		#endregion // Fields

		#region Public methods

		/// <summary>
		/// Первый запуск менеджера контента.
		/// </summary>
		/// <param name="bundleCollection">Коллекция банделов.</param>
		public static void Initialize(BundleCollection bundleCollection)
		{
			_WebSiteFolderManager = new WebSiteFolderManager();
			// The as-is orderer keeps files in the order the modules registered them, rather than
			// letting the framework sort them.
			ScriptBundle = new ScriptBundle(BandelScriptName)
								{
									Orderer = new AsIsBundleOrderer()
								};
			// Clearing the default transforms leaves the YUI transform as the only processing step
			// for this bundle.
			ScriptBundle.Transforms.Clear();
			ScriptBundle.Transforms.Add(new YUITransform(contentType.javascript));
			bundleCollection.Add(ScriptBundle);
			ScriptBundleRu = new ScriptBundle(BandelScriptNameRu)
								{
									Orderer = new AsIsBundleOrderer()
								};
			ScriptBundleRu.Transforms.Clear();
			ScriptBundleRu.Transforms.Add(new YUITransform(contentType.javascript));
			bundleCollection.Add(ScriptBundleRu);
			ScriptBundleUk = new ScriptBundle(BandelScriptNameUk)
								{
									Orderer = new AsIsBundleOrderer()
								};
			ScriptBundleUk.Transforms.Clear();
			ScriptBundleUk.Transforms.Add(new YUITransform(contentType.javascript));
			bundleCollection.Add(ScriptBundleUk);

			StyleBundle = new StyleBundle(BandelStyleName)
								{
									Orderer = new AsIsBundleOrderer()
								};
			StyleBundle.Transforms.Clear();
			StyleBundle.Transforms.Add(new YUITransform(contentType.css));
			bundleCollection.Add(StyleBundle);
			StyleBundleRu = new StyleBundle(BandelStyleNameRu)
								{
									Orderer = new AsIsBundleOrderer()
								};
			StyleBundleRu.Transforms.Clear();
			StyleBundleRu.Transforms.Add(new YUITransform(contentType.css));
			bundleCollection.Add(StyleBundleRu);
			StyleBundleUk = new StyleBundle(BandelStyleNameUk)
								{
									Orderer = new AsIsBundleOrderer()
								};
			StyleBundleUk.Transforms.Clear();
			StyleBundleUk.Transforms.Add(new YUITransform(contentType.css));
			bundleCollection.Add(StyleBundleUk);
		}

		/// <summary>
		/// Заполняет контент из модулей.
		/// </summary>
		public static void FillAditionalContent()
		{
			// Scripts and styles are filled before the extra content, and only the first two
			// passes collect URLs into bundles.
			_InitializeScriptContent();
			_InitializeStyleContent();
			_InitializeAdditonalContent();
		}

		private static void _InitializeAdditonalContent()
		{
			var additionalContentVirtualPaths = new List<string>();
			foreach (Web.Modules.IModule module in PluginManager.Current.GetModules())
			{
				module.RegisterAdditionalContent(additionalContentVirtualPaths);
			}
			// Passing null for the URL list and an empty prefix means these paths are resolved but
			// are included in no bundle.
			_SaveFilesToFolder(additionalContentVirtualPaths, _WebSiteFolderManager.ContentTempPath, string.Empty, null);
		}

		private static void _InitializeScriptContent()
		{
			var scriptVirtualPaths = new List<string>();
			foreach (Web.Modules.IModule module in PluginManager.Current.GetModules())
			{
				module.RegisterScript(scriptVirtualPaths);
			}

			string folderPath = _WebSiteFolderManager.ScriptTempPath;
			// Each bundle entry becomes "~" plus this prefix plus the resource name, for example
			// "~/Scripts/Temp/" followed by the name.
			string prefixUrl = "/Scripts/Temp/";
			_SaveFilesToFolder(scriptVirtualPaths, folderPath, prefixUrl, _ScriptPaths);
			
			// Include is skipped when no module registered a script, so the bundles stay empty.
			if (_ScriptPaths.Count > 0)
			{
				ScriptBundle.Include(_ScriptPaths.Select(item => "~" + item).ToArray());
				// Each localized entry points to the "-ru" file when it exists as an embedded
				// resource or on disk, otherwise to the same path as the default bundle.
				ScriptBundleRu.Include(_ScriptPaths.Select(item => _GetResourceFilePath(item, folderPath, prefixUrl, "ru")).ToArray());
				ScriptBundleUk.Include(_ScriptPaths.Select(item => _GetResourceFilePath(item, folderPath, prefixUrl, "uk")).ToArray());
			}
		}

		private static string _GetResourceFilePath(string virtualPath, string folderPath, string prefix, string locale)
		{
			string localized = _GetLocalizationVirtualPath(virtualPath, locale);
			return "~" + localized;
		}

		private static void _SaveFilesToFolder(List<string> virtualPaths, string folderPath, string urlPrefix, List<string> scriptPaths)
		{
			foreach (string value in virtualPaths)
			{
				// Localized resources are looked up with an existence check, which returns an
				// empty string when the resource is absent.
				_TrySaveToFile(_AddLocalizationExtension(value, "ru"), folderPath, true);
				_TrySaveToFile(_AddLocalizationExtension(value, "uk"), folderPath, true);

				// The default path is looked up without the existence check, so every registered
				// path adds exactly one entry to scriptPaths.
				string path = _TrySaveToFile(value, folderPath, false);
				if (scriptPaths != null)
				{
					scriptPaths.Add(urlPrefix + path);
				}
			}
		}

		/// <summary>
		/// Inserts "-locale" before the extension, so "~/Scripts/app.js" with "ru" becomes
		/// "~/Scripts/app-ru.js". A path with no extension gets the suffix at its end, because
		/// Path.GetExtension returns an empty string, and a null path is returned unchanged.
		/// </summary>
		private static string _AddLocalizationExtension(string path, string locale)
		{
			string extension = Path.GetExtension(path);
			if (extension == null)
				return path;

			return path.Insert(path.Length - extension.Length, "-" + locale);
		}

		/// <summary>
		/// Возвращает имя ресурса сборки для указанного пути.
		/// </summary>
		/// <param name="virtualPath">Путь к ресурсу.</param>
		/// <param name="folderPath">Директория сохранения.</param>
		/// <param name="validateStreamExist">Проверять существует ли стрим.</param>
		/// <returns>Путь к ресурсу.</returns>
		private static string _TrySaveToFile(string virtualPath, string folderPath, bool validateStreamExist)
		{
			// The result is the wrapper's resource name, or an empty string when validation is
			// requested and the resource is missing.
			var file = new AssemblyResourceVirtualFile(virtualPath);
			if (validateStreamExist && !file.IsExist)
			{
				return string.Empty;
			}
			return file.ResourceName;
		}

		/// <summary>
		/// Добавляет список скриптов в аддитонал конент.
		/// </summary>
		/// <param name="virtualScriptPaths">Список скриптов.</param>
		public static void AddScripts(params string[] virtualScriptPaths)
		{
			// These paths are included as given, without resource resolution or a temp prefix, and
			// the Ru and Uk bundles get the localized file when it exists.
			foreach (string path in virtualScriptPaths)
			{
				ScriptBundle.Include(path);
				ScriptBundleRu.Include(_GetLocalizationVirtualPath(path, "ru"));
				ScriptBundleUk.Include(_GetLocalizationVirtualPath(path, "uk"));
			}
		}

		/// <summary>
		/// Добавляет список стилей в аддитонал конент.
		/// </summary>
		/// <param name="virtualStylePaths">Список стилей.</param>
		public static void AddStyles(params string[] virtualStylePaths)
		{
			// Styles follow the same rule as scripts: the path is used as given and localized only
			// when the suffixed file exists.
			foreach (string path in virtualStylePaths)
			{
				StyleBundle.Include(path);
				StyleBundleRu.Include(_GetLocalizationVirtualPath(path, "ru"));
				StyleBundleUk.Include(_GetLocalizationVirtualPath(path, "uk"));
			}
		}

		/// <summary>
		/// Возвращает виртуальный путь к ресурсу с учетом локали.
		/// </summary>
		/// <param name="virtualPath">Виртуальный путь к ресурсу.</param>
		/// <param name="locale">Локаль пользователя.</param>
		/// <returns>Виртуальны путь к ресурсу для переданной локали</returns>
		private static string _GetLocalizationVirtualPath(string virtualPath, string locale)
		{
			// The embedded resource is checked before the physical file. For example,
			// "/Content/Temp/site.css" with "uk" returns "/Content/Temp/site-uk.css" if either
			// exists, and otherwise the original path.
			string resourcePath = _AddLocalizationExtension(virtualPath, locale);
			if (AssemblyResourceVirtualFile.FileExists(resourcePath))
			{
				return resourcePath;
			}
			string filePath = HostingEnvironment.MapPath(resourcePath);
			if (File.Exists(filePath))
			{
				return resourcePath;
			}
			return virtualPath;
		}

		#endregion // Public methods

		#region Public properties

		/// <summary>
		/// Представляет бандел с файлом JS для подключения в проекте.
		/// </summary>
		public static ScriptBundle ScriptBundle { get; private set; }

		/// <summary>
		/// Представляет бандел с файлом JS для подключения в проекте.
		/// </summary>
		public static ScriptBundle ScriptBundleRu { get; private set; }

		/// <summary>
		/// Представляет бандел с файлом JS для подключения в проекте.
		/// </summary>
		public static ScriptBundle ScriptBundleUk { get; private set; }

		/// <summary>
		/// Представляет бандел с файлом CSS для подключения в проекте.
		/// </summary>
		public static StyleBundle StyleBundle { get; private set; }

		/// <summary>
		/// Представляет бандел с файлом CSS для подключения в проекте.
		/// </summary>
		public static StyleBundle StyleBundleRu { get; private set; }

		public static StyleBundle StyleBundleUk { get; private set; }

		/// <summary>
		/// Представляет наименование бандла скрипта.
		/// </summary>
		public static string GetScriptBandleName(CultureInfo cultureInfo)
		{
			// Only the exact neutral names "ru" and "uk" match, so "ru-RU" or a null culture falls
			// back to the default bundle.
			if (cultureInfo?.Name == "ru")
			{
				return BandelScriptNameRu;
			}
			if (cultureInfo?.Name == "uk")
			{
				return BandelScriptNameUk;
			}
			return BandelScriptName;
		}

		/// <summary>
		/// Представляет наименование бандла стиля.
		/// </summary>
		public static string GetStyleBandleName(CultureInfo cultureInfo)
		{
			// Uses the same matching as the script name: exact "ru" or "uk", with everything else,
			// null included, getting the default style bundle.
			if (cultureInfo?.Name == "ru")
			{
				return BandelStyleNameRu;
			}
			if (cultureInfo?.Name == "uk")
			{
				return BandelStyleNameUk;
			}
			return BandelStyleName;
		}

		#endregion // Public properties

		#region Private methods
		
		private static void _InitializeStyleContent()
		{
			var styleVirtualPaths = new List<string>();
			foreach (Web.Modules.IModule module in PluginManager.Current.GetModules())
			{
				module.RegisterStyle(styleVirtualPaths);
			}

			// Styles use the content temp folder and the "/Content/Temp/" prefix, mirroring the
			// script fill.
			string folderPath = _WebSiteFolderManager.ContentTempPath;
			string prefixUrl = "/Content/Temp/";
			_SaveFilesToFolder(styleVirtualPaths, folderPath, prefixUrl, _StylePaths);

			if (_StylePaths.Count > 0)
			{
				StyleBundle.Include(_StylePaths.Select(item => "~" + item).ToArray());
				StyleBundleRu.Include(_StylePaths.Select(item => _GetResourceFilePath(item, folderPath, prefixUrl, "ru")).ToArray());
				StyleBundleUk.Include(_StylePaths.Select(item => _GetResourceFilePath(item, folderPath, prefixUrl, "uk")).ToArray());
			}

		}
		
		#endregion // Private methods
	}
}
