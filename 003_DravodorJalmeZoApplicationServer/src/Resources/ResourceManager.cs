using System;
using System.Text;
using System.IO;
using System.Globalization;
using System.Threading;

namespace Dravodor.JalmeZo.ApplicationServer.Resources
{
    using IO;

	/// <summary>
	/// <para>Обертка для System.Resources.ResourceManager. Этот класс можно торсировать внутри RPC.</para>
	/// <para>Выдает ресурсы, используя кормат StreamEx вместо Stream, чтобы можно было передать Stream через границу домена.</para>
	/// <para>Запоминает текущую культуру треда ApplicationServer'а при создании и возвращает ресурсы для этой культуры.</para>
	/// </summary>
	public class ResourceManager : Dravodor.TemplateLibrary.DisposableMarshalByRefObject, IResourceManager
	{
		/// <summary>
		/// Set by every public constructor and set to null by Dispose. Any call after Dispose
		/// therefore fails.
		/// </summary>
		private System.Resources.ResourceManager _ResourceManager;
		/// <summary>
		/// Captured once, on the thread that creates the object. Later calls without a culture name
		/// use it, whatever thread serves them.
		/// </summary>
		private CultureInfo _DefaultCulture;

		/// <summary>Этот конструктор используется только для того, чтобы переменная _DefaultCulture пролучила значения 
		/// текущей культуры ApplicationServer'a. _ResourceManager создается в остальных конструкторах</summary>
		protected ResourceManager()
		{
			// Запоминаем текущую культуру
			_DefaultCulture = Thread.CurrentThread.CurrentCulture;
		}

		/// <summary>
		/// Every public constructor chains to the protected one so that the creating thread's
		/// culture is recorded before the inner manager is built.
		/// </summary>
		public ResourceManager(Type resourceSource)
			: this()
		{
			_ResourceManager = new System.Resources.ResourceManager(resourceSource);
		}

		public ResourceManager(String baseName, System.Reflection.Assembly assembly)
			: this()
		{
			_ResourceManager = new System.Resources.ResourceManager(baseName, assembly);
		}

		public ResourceManager(String baseName, System.Reflection.Assembly assembly, Type usingResourceSet)
			: this()
		{
			_ResourceManager = new System.Resources.ResourceManager(baseName, assembly, usingResourceSet);
		}

		/// <summary>
		/// The resource must be a byte array, or the cast throws. A missing resource gives null,
		/// and MemoryStream rejects null. The stream is wrapped as StreamEx so it can be returned
		/// across the process boundary.
		/// </summary>
		private StreamEx _GetStream(string name, CultureInfo cultureInfo)
		{
			return new StreamExWrapper(new MemoryStream((byte[])_ResourceManager.GetObject(name, cultureInfo)));
		}

		public StreamEx GetStream(String name)
		{
			return _GetStream(name, _DefaultCulture);
		}

		/// <summary>
		/// GetCultureInfoByIetfLanguageTag throws for an unknown or null tag instead of falling
		/// back to the default culture.
		/// </summary>
		public StreamEx GetStream(String name, String cultureName)
		{
			// Get the resource stream.
			return _GetStream(name, CultureInfo.GetCultureInfoByIetfLanguageTag(cultureName));
		}

		private string _GetString(string name, CultureInfo cultureInfo)
		{
			// A null name returns null here instead of reaching System.Resources.ResourceManager,
			// which throws on null.
			if (name == null)
				return null;
			return _ResourceManager.GetString(name, cultureInfo);
		}

		/// <summary>Returns the value of the specified <see cref="T:System.String"></see> resource for the default culture.</summary>
		/// <returns>The value of the resource, localized for the default culture, or null if <paramref name="name"></paramref> is null or cannot be found in a resource set.</returns>
		/// <param name="name">The name of the resource to get. </param>
		/// <exception cref="T:System.Resources.MissingManifestResourceException">The main assembly does not contain a .resources file, which is required to fall back on when resource lookup fails, and was not supplied by the App.config file for the application. -or-The .resources file for the default culture was not found. </exception>
		/// <exception cref="T:System.Resources.MissingSatelliteAssemblyException">culture is not a neutral culture (see the Notes for Callers section).-or-The resources for culture could not be found, and the .resources file for the application's default culture could not be found. </exception>
		/// <exception cref="T:System.InvalidOperationException">The resource is not a string. </exception>
		public String GetString(String name)
		{
			return _GetString(name, _DefaultCulture);
		}

		/// <summary>Returns the value of the specified <see cref="T:System.String"></see> resource for the specified culture.</summary>
		/// <returns>The value of the resource, localized for the specified culture, or null if <paramref name="name"></paramref> is null or cannot be found in a resource set.</returns>
		/// <param name="name">The name of the resource to get. </param>
		/// <param name="cultureName">Culture name.</param>
		/// <exception cref="T:System.Resources.MissingManifestResourceException">The main assembly does not contain a .resources file, which is required to fall back on when resource lookup fails, and was not supplied by the App.config file for the application. -or-The .resources file for the default culture was not found. </exception>
		/// <exception cref="T:System.Resources.MissingSatelliteAssemblyException">culture is not a neutral culture (see the Notes for Callers section).-or-The resources for culture could not be found, and the .resources file for the application's default culture could not be found. </exception>
		/// <exception cref="T:System.InvalidOperationException">The resource is not a string. </exception>
		public string GetString(string name, string cultureName)
		{
			// The culture name is resolved on every call and is not cached.
			return _GetString(name, CultureInfo.GetCultureInfoByIetfLanguageTag(cultureName));
		}

		private String[] _GetStrings(String[] names, CultureInfo cultureInfo)
		{
			if (names == null)
				return null;
			// The result always has the same length as the input. A null name, or a name that is
			// not found, leaves null in its slot.
			String[] strings = new String[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				if (names[i] != null)
					strings[i] = _ResourceManager.GetString(names[i], cultureInfo);
			}
			return strings;
		}

		/// <summary>Returns the values of the specified <see cref="T:System.String"></see> resources for the default culture.</summary>
		/// <returns>The array of string resources, localized for the default culture.</returns>
		/// <param name="names">Resource names to get.</param>
		public String[] GetStrings(String[] names)
		{
			return _GetStrings(names, _DefaultCulture);
		}

		/// <summary>Returns the values of the specified <see cref="T:System.String"></see> resources for the specified culture.</summary>
		/// <returns>The array of string resources, localized for the specified culture.</returns>
		/// <param name="names">Resources names to get.</param>
		/// <param name="cultureName">Culture name.</param>
		public String[] GetStrings(String[] names, String cultureName)
		{
			return _GetStrings(names, CultureInfo.GetCultureInfoByIetfLanguageTag(cultureName));
		}

		/// <summary>
		/// Releases the cached resource sets. This object must not be used afterwards.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_ResourceManager.ReleaseAllResources();
				_ResourceManager = null;
			}
			base.Dispose(disposing);
		}
	}
}
