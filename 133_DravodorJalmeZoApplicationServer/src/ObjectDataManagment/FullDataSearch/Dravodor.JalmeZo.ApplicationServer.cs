/*
 * Assigns content-type strings, file extensions such as ".txt" or ".html", to the property tags of
 * stored objects for full data search, and supports digital signatures. For content types,
 * OptimalAnalyzer asks MAPIAnalyzer first, then lets BinaryStringAnalyzer fill only the slots that
 * are still empty. For signatures, Controller reads a provider's assembly and class names from the
 * database and creates the provider through AssemblyManager, which caches loaded assemblies.
 * Deployer imports the signature schema objects and then fills missing provider settings.
 * ObjectSignableDataGatherer follows backslash-separated attribute paths through container
 * properties and collects the property tags to sign for each object it reaches.
 */
using System;
using DS;
using System.Collections.Generic;
using System.Linq;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.FullDataSearch {
    /// <summary>
    /// Trace source for this area; a derived source built with a name gets the name
    /// "FullDataSearch.&lt;name&gt;" under the parent trace source.
    /// </summary>
    internal class TraceSource : Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.TraceSource
    {   
        private TraceSource()
            : base(_Prefix)
        { }
        protected TraceSource(string name)
            : base(_Prefix + "." + name)
        { }
        /// <summary>
        /// Shared instance used by the analyzers for error tracing; it carries the bare prefix as
        /// its name.
        /// </summary>
        public static readonly TraceSource Instance = new TraceSource();
        private const string _Prefix = "FullDataSearch";
    }
}

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.FullDataSearch.ContentTypeAnalysis {
	/// <summary>
	/// Fallback analyzer: every tag whose type is binary gets ".txt", and every other tag keeps a
	/// null content type.
	/// </summary>
	internal class BinaryStringAnalyzer : IAnalyzer
	{
		public string[][] Analyze(ISession session, DatabaseProviderGlue.IUserConnection databaseProviderUserConnection, DS.OID[] oids, UserPropertyTag[][] tags, string[][] contentTypeHints)
		{
			string[][] result = new string[oids.Length][];
			for (int oidIndex = 0; oidIndex < oids.Length; oidIndex ++)
			{				
				// One slot per requested tag, in the same order as tags[oidIndex], so callers can
				// match results to tags by index.
				string[] currentOIDLongStringContentTypes = new string[tags[oidIndex].Length];
				for (int i = 0; i < tags[oidIndex].Length; i ++)
					if (tags[oidIndex][i].Tag.Type == (short)DS.ptBinary.ConstVal)
						currentOIDLongStringContentTypes[i] = _DefaultExtension;
				result[oidIndex] = currentOIDLongStringContentTypes;
			}
			return result;
		}

		public bool DataPropertyTagsCorrelationSupported
		{
			get { return false; }
		}

		public DS.TPropertyTag[][] GetDataPropertyTagsCorrelation(ISession session, DatabaseProviderGlue.IUserConnection databaseProviderUserConnection, DS.OID[] oids, DS.TPropertyTag[][] tags)
		{
			// Correlation is not supported here, so this returns one empty tag array per OID and
			// no nulls.
			return new DS.TPropertyTag[oids.Length][].Select(i => (i = new DS.TPropertyTag[] { })).ToArray();
		}

		private const string _DefaultExtension = ".txt";
	}

    /// <summary>
    /// Combines analyzers in a fixed order of precedence: a non-empty answer from an earlier
    /// analyzer is never replaced by a later one.
    /// </summary>
    internal class OptimalAnalyzer : IAnalyzer
    {
		public OptimalAnalyzer()
		{
			_MAPIAnalyzer = new MAPIAnalyzer();
			_LongStringAnalyzer = new BinaryStringAnalyzer();
		}

		public string[][] Analyze(ISession session, DatabaseProviderGlue.IUserConnection databaseProviderUserConnection, DS.OID[] oids, UserPropertyTag[][] tags, string[][] contentTypeHints)
		{
			// The order of this array is the order of precedence; the first entry's result becomes
			// the output array and later entries only fill its gaps.
			Func<ISession, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue.IUserConnection, DS.OID[], UserPropertyTag[][], string[][], string[][]>[] analyzers = 
				new Func<ISession, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue.IUserConnection, DS.OID[], UserPropertyTag[][], string[][], string[][]>[] {
					_MAPIAnalyzer.Analyze,
					_LongStringAnalyzer.Analyze,
				};

			// The first analyzer's arrays are changed in place below, so they must have one entry
			// per OID and one slot per tag, as MAPIAnalyzer's do.
			string[][] result = analyzers[0](session, databaseProviderUserConnection, oids, tags, contentTypeHints);

			for (int i = 1; i < analyzers.Length; i++)
			{
				string[][] currentAnalysis = analyzers[i](session, databaseProviderUserConnection, oids, tags, contentTypeHints);

				// Example: an attachment data tag with no extension stored gets null from
				// MAPIAnalyzer; if the tag's type is binary, BinaryStringAnalyzer's ".txt" is
				// taken, while a tag that already has ".pdf" keeps it.
				for (int j = 0; j < oids.Length; j++)
					for (int t = 0; t < tags[j].Length; t++)
						if (string.IsNullOrEmpty(result[j][t]) && !string.IsNullOrEmpty(currentAnalysis[j][t]))
							result[j][t] = currentAnalysis[j][t];
			}

			return result;
		}

		/// <summary>
		/// Correlation comes only from MAPIAnalyzer, because BinaryStringAnalyzer offers none.
		/// </summary>
		public bool DataPropertyTagsCorrelationSupported
		{
			get { return _MAPIAnalyzer.DataPropertyTagsCorrelationSupported; }
		}

		public DS.TPropertyTag[][] GetDataPropertyTagsCorrelation(ISession session, DatabaseProviderGlue.IUserConnection databaseProviderUserConnection, DS.OID[] oids, DS.TPropertyTag[][] tags)
		{
			return _MAPIAnalyzer.GetDataPropertyTagsCorrelation(session, databaseProviderUserConnection, oids, tags);
		}

		private MAPIAnalyzer _MAPIAnalyzer;
		private BinaryStringAnalyzer _LongStringAnalyzer;
	}

    /// <summary>
    /// Derives content types from attachment metadata and from a few fixed body tags.
    /// </summary>
    internal class MAPIAnalyzer : IAnalyzer
    {
		/// <summary>
		/// Returns one array per OID with one slot per requested tag; tags it does not recognise
		/// keep null.
		/// </summary>
		public string[][] Analyze(ISession session, DatabaseProviderGlue.IUserConnection databaseProviderUserConnection, DS.OID[] oids, UserPropertyTag[][] tags, string[][] contentTypeHints)
        {
			DS.ObjectProperty[][] properties;

			// The three attachment name properties are read for all OIDs in a single call while
			// the transaction lock is held; the lock is released before any analysis starts.
			using (var locker = new DatabaseProviderGlue.AutoTransactionLocker(databaseProviderUserConnection))
				properties = locker.Connection.GetObjectProperties(oids, new UserPropertyTag[]{new UserPropertyTag(PR_ATTACH_EXTENSION), new UserPropertyTag(PR_ATTACH_FILENAME), new UserPropertyTag(PR_ATTACH_LONG_FILENAME)});

            string[][] result = new string[oids.Length][];
            for (int oidIndex = 0; oidIndex < oids.Length; oidIndex ++)
            {
                UserPropertyTag[] someOIDTags = tags[oidIndex];

				string[] contentTypes = new string[someOIDTags.Length];
				try
				{
					string extension = null;
					DS.ObjectProperty[] currentOIDProperties = properties[oidIndex];
					// A null property array for an object leaves the extension null, so its data
					// tag gets no content type.
					if (currentOIDProperties != null)
					{
						// Order of preference: the stored extension, then the extension of the
						// short file name, then the extension of the long file name. Each step
						// runs only if the one before gave nothing and the property holds an 8-bit
						// string.
						if (currentOIDProperties[0].Value.Discriminator == (short)DS.ptString8.ConstVal)
							extension = currentOIDProperties[0].Value.GetstrVal();

						if (string.IsNullOrEmpty(extension) && currentOIDProperties[1].Value.Discriminator == (short)DS.ptString8.ConstVal)
						{
							// Path.GetExtension can throw on a name it cannot parse; that
							// candidate is then skipped and the next one is tried.
							try
							{
							extension = System.IO.Path.GetExtension(currentOIDProperties[1].Value.GetstrVal());
							}
							catch {}
						}

						if(string.IsNullOrEmpty(extension) && currentOIDProperties[2].Value.Discriminator == (short)DS.ptString8.ConstVal)
						{
							try
							{
							extension = System.IO.Path.GetExtension(currentOIDProperties[2].Value.GetstrVal());
							}
							catch {}
						}
					}
					// Adds a leading dot where it is missing: "pdf" becomes ".pdf", while ".pdf"
					// and an empty or null value stay as they are.
					if(!string.IsNullOrEmpty(extension) && !extension.StartsWith("."))
						extension = "." + extension;

					for (int i = 0; i < contentTypes.Length; i ++)
					{
						DS.TPropertyTag tag = someOIDTags[i].Tag;
						string contentType;
						// Tags are matched by full tag equality; only the attachment data, plain
						// body and HTML body tags get a value.
						if (Converters.PropertyTag.Equals(tag, PR_ATTACH_DATA_BIN))
							contentType = extension;
						else if (Converters.PropertyTag.Equals(tag, PR_BODY))
							contentType = ".txt";
						else if (Converters.PropertyTag.Equals(tag, PR_BODY_HTML))
							contentType = ".html";
						else
							continue;
						contentTypes[i] = contentType;
					}
				}
				catch (System.Threading.ThreadAbortException)
				{
					// A thread abort is rethrown so it is not logged as an analysis error like
					// other exceptions.
					throw;
				}
				catch (System.Exception e)
				{
					// Any other failure is traced with the object's OID and only affects this
					// object; slots filled before the failure are kept and the other objects are
					// still analysed.
					TraceSource.Instance.TraceError(string.Format("MAPIAnalyzer: " + Resource.AnErrorOccupiedWhileAnalisysObject, Converters.OID.ToString(oids[oidIndex]), e));
				}
				result[oidIndex] = contentTypes;
            }
			return result;
        }

		/// <summary>
		/// For each object, reports the attachment data tag as correlated when any of the extension
		/// or file name tags appears among its tags, because those tags decide the data's content
		/// type.
		/// </summary>
		public DS.TPropertyTag[][] GetDataPropertyTagsCorrelation(ISession session, DatabaseProviderGlue.IUserConnection databaseProviderUserConnection, DS.OID[] oids, DS.TPropertyTag[][] tags)
		{
			DS.TPropertyTag[][] result = new DS.TPropertyTag[oids.Length][];

			for (int oidIndex = 0; oidIndex < oids.Length; oidIndex++)
			{
				// At most one tag is added per object, so a capacity of one is enough.
				List<DS.TPropertyTag> currentObjectCorellation = new List<DS.TPropertyTag>(1);
				foreach (DS.TPropertyTag tag in tags[oidIndex])
				{
					if (Converters.PropertyTag.Equals(tag, PR_ATTACH_EXTENSION) || 
						Converters.PropertyTag.Equals(tag, PR_ATTACH_FILENAME) || Converters.PropertyTag.Equals(tag, PR_ATTACH_LONG_FILENAME))
					{
						currentObjectCorellation.Add(PR_ATTACH_DATA_BIN);
						// The loop stops at the first match, so the data tag appears only once
						// even if several name tags are present.
						break;
					}
				}
				result[oidIndex] = currentObjectCorellation.ToArray();
			}
			
			return result;
		}

		public bool DataPropertyTagsCorrelationSupported
		{
			get { return true; }
		}

		private static readonly DS.TPropertyTag PR_ATTACH_DATA_BIN		= Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN;
		private static readonly DS.TPropertyTag PR_ATTACH_FILENAME		= Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_FILENAME;
		private static readonly DS.TPropertyTag PR_ATTACH_LONG_FILENAME = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME;
		private static readonly DS.TPropertyTag PR_ATTACH_EXTENSION		= Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_EXTENSION;
		/// <summary>
		/// The body tags are built here with the binary type and must match the caller's tags
		/// exactly, type included, for Converters.PropertyTag.Equals to succeed.
		/// </summary>
		private static readonly DS.TPropertyTag PR_BODY					= new DS.TPropertyTag((short)DS.ptBinary.ConstVal, 0x1000);
		private static readonly DS.TPropertyTag PR_BODY_HTML			= new DS.TPropertyTag((short)DS.ptBinary.ConstVal, 0x1013);
    }
}

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature
{
	/// <summary>
	/// Used to load assemblies and create types by assembly name.
	/// </summary>
	internal class AssemblyManager
	{
		/// <summary>
		/// Loads assembly.
		/// </summary>
		/// <param name="assemblyName">Assembly name.</param>
		/// <returns>Assembly instance.</returns>
		internal System.Reflection.Assembly LoadAssembly(string assemblyName)
		{
			// Assemblies are cached by the name given, before the ".dll" suffix is added, so each
			// name is loaded only once per manager.
			System.Reflection.Assembly result;
			if (_LoadedAssemblies.TryGetValue(assemblyName, out result))
				return result;
			// Only a successful load is cached; if loading throws, nothing is stored and a later
			// call tries again.
			result = _ReallyLoadAssembly(assemblyName);
			_LoadedAssemblies[assemblyName] = result;
			return result;
		}

		/// <summary>
		/// Creates type using specified assembly name and type name.
		/// </summary>
		/// <param name="assemblyName">Assembly name.</param>
		/// <param name="typeName">Type name.</param>
		/// <returns>Instance of created type.</returns>
		internal object CreateType(string assemblyName, string typeName)
		{
			// The instance is created through the type's public parameterless constructor; a type
			// name the assembly does not contain gives null.
			return LoadAssembly(assemblyName).CreateInstance(typeName);
		}

		private System.Reflection.Assembly _ReallyLoadAssembly(string assemblyName)
		{
			// The suffix is appended to every name, so callers pass names without an extension.
			assemblyName += ".dll";

			try
			{
				return System.Reflection.Assembly.Load(assemblyName);
			}
			catch
			{
				// If Assembly.Load fails for any reason, the same string is tried as a file path
				// with LoadFrom; an exception from LoadFrom reaches the caller.
				return System.Reflection.Assembly.LoadFrom(assemblyName);
			}
		}

		/// <summary>
		/// The dictionary has no lock of its own; in the code shown, the manager is used only from
		/// inside Controller's lock.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, System.Reflection.Assembly> _LoadedAssemblies = new System.Collections.Generic.Dictionary<string, System.Reflection.Assembly>();
	}

	/// <summary>
	/// Performs digital signature operations.
	/// </summary>
	internal class Controller : IDigitalSignatureController, System.IDisposable
	{
		/// <summary>
		/// Creates new instance. Administrative session is opened during construction.
		/// </summary>
		/// <param name="sessionFactory">Session factory.</param>
		public Controller(ISessionFactory sessionFactory, Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.IProvider databaseProvider)
		{
			AssemblyManager = new AssemblyManager();
			// The session lives as long as the controller and is released in Dispose; every
			// database read here goes through it.
			Session = sessionFactory.CreateInternalAdministrativeSession();
			DatabaseProvider = databaseProvider;
		}

        private Dravodor.JalmeZo.ApplicationServer.ISession Session { get; set; }

        private AssemblyManager AssemblyManager { get; set; }

        internal Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.IProvider DatabaseProvider { get; set; }

		/// <summary>
		/// Creates crypto provider hash context.
		/// </summary>
		/// <param name="providerOID">Provider OID.</param>
		/// <param name="site">Site implementation.</param>
		/// <returns>Created ICryptoProviderContext or null if provider cannot be loaded.</returns>
		public ICryptoProviderContext CreateProviderHashContext(DS.OID providerOID, ICryptoProviderContextSite site)
		{
			// Providers are created once per OID and then taken from the cache, so each call gets
			// a new hash context from a shared provider.
			ICryptoProvider cryptoSignProvider = _LoadProvider(providerOID);
			if (cryptoSignProvider == null)
				return null;

			return cryptoSignProvider.CreateHashContext(site);
		}

		/// <summary>
		/// Returns component folder name for current crypto provider.
		/// </summary>
		/// <returns>Folder name or null if it is not specified.</returns>
		public string GetCurrentProviderComponentsFolderName()
		{
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager objectDataManager = Session.ObjectDataManager;
			
			// Two reads: the providers dictionary gives the default provider's OID, then that
			// provider gives its components folder name.
			DS.ObjectProperty[] properties = objectDataManager.GetProperties(Schema.Objects.ProvidersDictionary, 
				new DS.TPropertyTag[1] { Schema.PropertyTags.DefaultProvider});
				
			// A null result means the object is missing, which is an error, while a returned tag
			// that differs from the requested one means the property is not set, which gives null.
			if (properties == null)
				throw new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists("Digital signature providers dictionary not exists:" + Schema.Objects.ProvidersDictionary.ToStringRepresentation());

			if (!properties[0].PropertyTag.IsEquals(Schema.PropertyTags.DefaultProvider))
				return null;
			
			DS.OID defaultProviderOID = properties[0].Value.GetoidVal();
			properties = objectDataManager.GetProperties(defaultProviderOID, new DS.TPropertyTag[1] {Schema.PropertyTags.ProviderComponentsFolderName});

			if (properties == null)
				throw new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists("Digital signature provider not exists: " + defaultProviderOID.ToStringRepresentation());

			if (!properties[0].PropertyTag.IsEquals(Schema.PropertyTags.ProviderComponentsFolderName))
				return null;

			return properties[0].Value.GetstrVal();
		}

		/// <summary>
		/// Calling Dispose again does nothing, because the session reference is cleared after it is
		/// released.
		/// </summary>
		public void Dispose()
		{
			if (Session != null)
			{
				Session.Dispose();
				Session = null;
			}
		}

		/// <summary>
		/// Double-checked caching: the lookup and the insert happen under the lock, but the
		/// database read between them does not, so a slow read does not block callers asking for
		/// providers that are already loaded.
		/// </summary>
		private ICryptoProvider _LoadProvider(DS.OID providerOID)
		{
			ICryptoProvider result = null;

			lock (this)
				if (_LoadedProviders.TryGetValue(providerOID, out result))
					return result;

			DS.ObjectProperty[] properties = this.Session.ObjectDataManager.GetProperties(providerOID, new DS.TPropertyTag[2] {Schema.PropertyTags.ServerProviderFilename, Schema.PropertyTags.ServerProviderClassname});
			
			// The provider is skipped (null) unless both the assembly file name and the class name
			// come back with the expected tag types; a different type means the property is
			// absent.
			if (properties == null || properties[0].PropertyTag.Type != Schema.PropertyTags.ServerProviderFilename.Type || properties[1].PropertyTag.Type != Schema.PropertyTags.ServerProviderClassname.Type)
				return null;

			lock (this)
			{
				// Checked again because another thread may have loaded the same provider while the
				// properties were being read; its instance is returned instead of a second one.
				if (_LoadedProviders.TryGetValue(providerOID, out result))
					return result;

				// The file name goes to AssemblyManager.CreateType as the assembly name, which
				// appends ".dll", and the class name is the full type name; a type that does not
				// implement ICryptoProvider gives null through the "as" cast.
				_LoadedProviders[providerOID] = result = AssemblyManager.CreateType(properties[0].Value.GetstrVal(), properties[1].Value.GetstrVal()) as ICryptoProvider;
			}
			// Each newly created provider is given a site that carries its own OID; cached
			// providers are returned without a new site.
			result.SetProviderSite(new CryptoProviderSite(providerOID));
			return result as ICryptoProvider;
		}

		private System.Collections.Generic.Dictionary<DS.OID, ICryptoProvider> _LoadedProviders = new System.Collections.Generic.Dictionary<DS.OID, ICryptoProvider>(Converters.OID.EqualityComparer.Instance);
	}

	/// <summary>
	/// Provides site for crypto providers.
	/// </summary>
	public class CryptoProviderSite : ICryptoProviderSite
	{
		/// <summary>
		/// Create new instance.
		/// </summary>
		/// <param name="providerOID">Provider OID.</param>
		public CryptoProviderSite(DS.OID providerOID)
		{
			ProviderOID = providerOID;
		}

		/// <summary>
		/// Holds provider OID.
		/// </summary>
		public DS.OID ProviderOID { get; private set; }
	}
}

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature
{
	/// <summary>
	/// Deploys objects for digital signature. Should be called on database installation. 
	/// </summary>
	internal class Deployer
	{
		/// <summary>
		/// Creates new instance.
		/// </summary>
		/// <param name="xmlDeployer">XML object deployer.</param>
		/// <param name="obj">Object data manager to work with data.</param>
		/// <exception cref="System.ArgumentNullException">any parameter is a null reference.</exception>
		public Deployer(IXmlObjectDeployer xmlDeployer, IObjectDataManager obj)
		{
			// Both dependencies are checked before anything is stored, so a half-built deployer is
			// never returned.
			if (xmlDeployer == null)
				throw new System.ArgumentNullException("xmlDeployer");
			_XmlDeployer = xmlDeployer;

			if (obj == null)
				throw new System.ArgumentNullException("obj");
			_Obj = obj;
		}

		/// <summary>
		/// Deploys all objects.
		/// </summary>
		public void Deploy()
		{
			// The objects XML and its localized strings both come from resources embedded in this
			// assembly; both streams are disposed once the import finishes.
			using (IO.StreamEx objectsPropertiesFileStream = new JalmeZo.ApplicationServer.IO.StreamExWrapper
				(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(_ObjectsPropertiesFileName)))
			using (Resources.ResourceManager database = new Resources.ResourceManager(_ObjectsPropertiesResourceFileManifestName, System.Reflection.Assembly.GetExecutingAssembly()))
			{
				// The import has to run first: the two steps after it read and change the provider
				// object it creates.
				_XmlDeployer.LocalizableImport(objectsPropertiesFileStream, database, true);
			}

			// Both follow-up steps only add values that are missing, so running Deploy again keeps
			// values that are already set.
			_ApplyStoreSignatureInSeparateFile(IIT_PROVIDER_ID);
			_SetIITFilesURLs();
		}

		/// <summary>
		/// Set IIT provider attribute URLCACertificates_p7b and URLCAs_json to the right URL addresses.
		/// </summary>
		private void _SetIITFilesURLs()
		{
			// Both URL attributes are read in one call; a tag that differs from the requested one
			// marks the attribute as unset.
			DS.ObjectProperty[] providerProperties = _Obj.GetProperties(IIT_PROVIDER_ID, 
				new DS.TPropertyTag[2] { Schema.Providers.IIT.Attributes.URLCACertificates_p7b.Tag, Schema.Providers.IIT.Attributes.URLCAs_json.Tag }); 
			System.Collections.Generic.List<DS.ObjectProperty> propertiesToSet = new System.Collections.Generic.List<DS.ObjectProperty>();
			// If the object is missing or the result does not have exactly two entries, nothing is
			// written.
			if (providerProperties != null && providerProperties.Length == 2)
			{
				if (!providerProperties[0].PropertyTag.IsEquals(Schema.Providers.IIT.Attributes.URLCACertificates_p7b.Tag))
					propertiesToSet.Add(Converters.Properties.ObjectPropertyBuilder.Create("https://iit.com.ua/download/productfiles/CACertificates.p7b",
						Schema.Providers.IIT.Attributes.URLCACertificates_p7b.Tag));
				if (!providerProperties[1].PropertyTag.IsEquals(Schema.Providers.IIT.Attributes.URLCAs_json.Tag))
					propertiesToSet.Add(Converters.Properties.ObjectPropertyBuilder.Create("https://iit.com.ua/download/productfiles/CAs.json",
						Schema.Providers.IIT.Attributes.URLCAs_json.Tag));
			}
			// Writes only when at least one URL was missing, and both missing URLs go in a single
			// SetProperties call.
			if (propertiesToSet.Count > 0)
				_Obj.SetProperties(IIT_PROVIDER_ID, propertiesToSet.ToArray());
		}

		/// <summary>
		/// Sets property Schema.PropertyTags.StoreFileSignatureInSeparateFile to true for provider with specified ID if 
		/// neither it nor the Schema.PropertyTags.StoreSignedFileAsSinglePackage property is set.
		/// </summary>
		/// <param name="providerID">Provider ID.</param>
		private void _ApplyStoreSignatureInSeparateFile(DS.OID providerID)
		{
			// The default is written only when neither setting is present, so an existing choice
			// of single package or separate file is kept.
			DS.ObjectProperty[] properties = _Obj.GetProperties(providerID, new DS.TPropertyTag[2]{ Schema.PropertyTags.StoreSignedFileAsSinglePackage,
				Schema.PropertyTags.StoreFileSignatureInSeparateFile});
			if (properties == null)
				return;
			// True here means that neither property came back set; either one being present clears
			// it.
			bool valueReceived = true;

			if (properties[0].PropertyTag.IsEquals(Schema.PropertyTags.StoreSignedFileAsSinglePackage))
				valueReceived = false;
			
			if (properties[1].PropertyTag.IsEquals(Schema.PropertyTags.StoreFileSignatureInSeparateFile))
				valueReceived = false;
			
			if (valueReceived)
			{
				DS.ObjectProperty prop = Converters.Properties.ObjectPropertyBuilder.Create(true, Schema.PropertyTags.StoreFileSignatureInSeparateFile);
				_Obj.SetProperties(providerID, new DS.ObjectProperty[1] {prop});
			}
		}

        /// <summary>
        /// Fixed OID of the provider object whose settings Deploy fills in.
        /// </summary>
        public static readonly DS.OID IIT_PROVIDER_ID = Converters.OID.FromString("00000004DCFE4F97AAC743929A5C2CF9AB11CADD");

		private const string _ObjectsPropertiesFileName = "Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.objects.xml";
		private const string _ObjectsPropertiesResourceFileManifestName = "Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.objects";
		private readonly IXmlObjectDeployer _XmlDeployer;
		private readonly IObjectDataManager _Obj;
    }
}

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature
{
	/// <summary>
	/// Each attribute name is a path of unique attribute names joined by backslashes. Every level
	/// resolves one step, and only the last step gives a tag to collect; earlier steps must lead to
	/// container properties whose OIDs form the next level.
	/// </summary>
	internal class ObjectSignableDataGatherer
	{
		public System.Collections.Generic.List<GatherableOIDWithTags> GatheredOIDWithTags { get; private set; }

		/// <summary>
		/// Every name is split at construction; an empty or null name throws before any gathering
		/// starts.
		/// </summary>
		public ObjectSignableDataGatherer(IObjectDataManager objectDataManager, string[] attributeNames)
		{
			GatheredOIDWithTags = new System.Collections.Generic.List<GatherableOIDWithTags>();
			_ObjectDataManager = objectDataManager;
			_CategoriesManager = _ObjectDataManager.CategoriesManager;
			// These path lists are used up by gathering: each level removes its first step and
			// drops finished paths, so a second Gather call sees only what is left.
			_AttributeNameList = new System.Collections.Generic.List<System.Collections.Generic.IList<string>>(attributeNames.Length);
			foreach (string unsplitAttributeName in attributeNames)
			{
				if (string.IsNullOrEmpty(unsplitAttributeName))
					throw new System.ArgumentException("Attribute name cannot be empty.", "attributeNames");
				// Example: "A\B" becomes ["A", "B"] and "C" becomes ["C"].
				string[] attributeSubstrings = unsplitAttributeName.Split(_Separator);
				_AttributeNameList.Add(new System.Collections.Generic.List<string>(attributeSubstrings));
			}
		}

		/// <summary>
		/// Display name harvesting is on only after RequestDisplayAttributeNamesHarvest has created
		/// the array.
		/// </summary>
		private bool _AttributeDisplayNamesHarvestRequested
		{
			get { return _AttributeDisplayNames != null; }
		}

		public string[] DisplayAttributeNames
		{
			get { return _AttributeDisplayNames; }
		}
		
		/// <summary>
		/// Must be called before Gather. It maps each still-open path to its original position so
		/// that display names from every level land in that attribute's slot.
		/// </summary>
		public void RequestDisplayAttributeNamesHarvest()
		{
			int attributeCount = _AttributeNameList.Count;
			_AttributeDisplayNames = new string[attributeCount];
			_GlobalAttributeIndicesMap = new System.Collections.Generic.List<int>(attributeCount);
			for (int i = 0; i < attributeCount; i++)
				_GlobalAttributeIndicesMap.Add(i);
		}

		public void Gather(params DS.OID[] signableObjects)
		{
			_Gather(signableObjects);
		}

		/// <summary>
		/// Resolves one level for all given objects, then recurses once with every container OID
		/// found across all of them.
		/// </summary>
		private void _Gather(params DS.OID[] signableObjects)
		{
			int attributeCount = _AttributeNameList.Count;
			string[] attributeNames = new string[attributeCount];
			int[] gatherMap;
			// gatherMap turns this level's attribute index into the original attribute index; it
			// exists only when harvesting was requested.
			if (_GlobalAttributeIndicesMap != null)
				gatherMap = new int[attributeCount]; else
				gatherMap = null;
			System.Collections.Generic.List<int> completedAttributesIndices = new System.Collections.Generic.List<int>(attributeCount);
			System.Collections.Generic.List<int> incompleteAttributesIndices = new System.Collections.Generic.List<int>(attributeCount);

			// i walks the shrinking path list and is stepped back after each removal, while j
			// counts every path of this level; j indexes this level's local arrays.
			for (int i = 0, j = 0; i < _AttributeNameList.Count; i++, j++)
			{
				System.Collections.Generic.IList<string> currentAttrCollection = _AttributeNameList[i];
				attributeNames[j] = currentAttrCollection[0];
				// The first step is taken off the path and used as this level's attribute name.
				currentAttrCollection.RemoveAt(0);
				if (_GlobalAttributeIndicesMap != null)
					gatherMap[j] = _GlobalAttributeIndicesMap[i];
				// Example for "A\B" and "C": at the first level, A still has B left and is
				// incomplete at j 0, while C is finished and completed at j 1. At the next level,
				// B alone remains and is completed.
				if (currentAttrCollection.Count == 0)
				{
					completedAttributesIndices.Add(j);
					// The map entry is removed together with the path so both lists stay aligned
					// by index.
					if (_GlobalAttributeIndicesMap != null)
						_GlobalAttributeIndicesMap.RemoveAt(i);
					_AttributeNameList.RemoveAt(i);
					i--;
				}
				else
					incompleteAttributesIndices.Add(j);
			}

			int completedAttributesCount = completedAttributesIndices.Count;
			int incompleteAttributesCount = incompleteAttributesIndices.Count;
			// Categories are looked up per object, in the same order as signableObjects.
			DS.OID[] classes = _CategoriesManager.GetObjectsCategory(signableObjects);

			if (_AttributeDisplayNamesHarvestRequested)
			{
				string[] currentLevelAttrDisplayNames = new string[attributeCount];
				// For each distinct category, the first non-empty display name found for an
				// attribute is the one used at this level.
				foreach (DS.OID objClass in Arrays.Uniquize(classes, Converters.OID.EqualityComparer.Instance))
				{
					string[] classAttrDisplayNames = _CategoriesManager.GetAttributeDisplayNamesFromUniqueNames(objClass, attributeNames);
					for (int j = 0; j < attributeCount; j++)
					{
						if (string.IsNullOrEmpty(currentLevelAttrDisplayNames[j]) && !string.IsNullOrEmpty(classAttrDisplayNames[j]))
							currentLevelAttrDisplayNames[j] = classAttrDisplayNames[j];
					}
				}
				// Display names of the levels are joined with a backslash in the original slot, so
				// "A\B" can become "Display A\Display B".
				for (int j = 0; j < attributeCount; j++)
				{
					string curAttrName = currentLevelAttrDisplayNames[j];
					if (!string.IsNullOrEmpty(curAttrName))
					{
						int k = gatherMap[j];
						string existingAttrName = DisplayAttributeNames[k];
						if (string.IsNullOrEmpty(existingAttrName))
							existingAttrName = curAttrName;
						else
							existingAttrName = existingAttrName + _Separator[0] + curAttrName;
						// Needs gatherMap, which exists whenever harvesting was requested, because
						// both depend on RequestDisplayAttributeNamesHarvest.
						_AttributeDisplayNames[k] = existingAttrName;
					}
				}
			}

			// The code reads the result per object first and then per attribute name of this
			// level.
			DS.TPropertyTag[][] attrPropertyTags = _CategoriesManager.GetPropertyTags(classes, attributeNames, true);
			System.Collections.Generic.List<DS.OID> containersForFurtherProcessing = new System.Collections.Generic.List<DS.OID>();
			// Each object gets one entry holding only the tags of the paths that end at this
			// level, in the order of completedAttributesIndices.
			for (int i = 0; i < signableObjects.Length; i++)
			{
				DS.TPropertyTag[] currentObjectCompeletePropertyTags = attrPropertyTags[i];
				DS.TPropertyTag[] currentObjectReducedPropertyTags = new DS.TPropertyTag[completedAttributesCount];
				for (int j = 0; j < completedAttributesCount; j++)
				{
					currentObjectReducedPropertyTags[j] = currentObjectCompeletePropertyTags[completedAttributesIndices[j]];
				}
				DS.OID currentObjectID = signableObjects[i];

				GatheredOIDWithTags.Add(new GatherableOIDWithTags(currentObjectID, currentObjectReducedPropertyTags));

				// Only paths with steps left lead further, and only through tags that are
				// container tags.
				if (incompleteAttributesCount != 0)
				{
					System.Collections.Generic.List<DS.TPropertyTag> currentObjectContainerTags = new System.Collections.Generic.List<DS.TPropertyTag>(incompleteAttributesCount);
					for (int j = 0; j < incompleteAttributesCount; j++)
					{
						DS.TPropertyTag currentTag = currentObjectCompeletePropertyTags[incompleteAttributesIndices[j]];
						if (Converters.PropertyTag.IsContainerTag(currentTag))
							currentObjectContainerTags.Add(currentTag);
					}
					// Duplicate container tags are removed so each one is read once per object.
					DS.TPropertyTag[] currentObjectUniqueContainerTags = Arrays.Uniquize(currentObjectContainerTags.ToArray(), Converters.PropertyTag.EqualityComparer.Instance);
					DS.ObjectProperty[] containerProperties = _ObjectDataManager.GetProperties(currentObjectID, currentObjectUniqueContainerTags);
					for (int j = 0; j < containerProperties.Length; j++)
					{
						DS.ObjectProperty currentProperty = containerProperties[j];
						// Only multi-valued OID values are followed; other value types, including
						// missing properties, are ignored.
						if (currentProperty.Value.Discriminator == (short)DS.ptmvOID.ConstVal)
						{
							containersForFurtherProcessing.AddRange(currentProperty.Value.GetMVoidVal());
						}
					}
				}
			}
			// Recursion ends when no container OIDs are found, even if some paths still have steps
			// left.
			if (containersForFurtherProcessing.Count != 0)
				_Gather(containersForFurtherProcessing.ToArray());
		}

		/// <summary>
		/// The same backslash both splits the attribute paths and joins the display names.
		/// </summary>
		private static readonly char[] _Separator = new char[1] { '\\' };
		private IObjectDataManager _ObjectDataManager;
		private Categories.IManager _CategoriesManager;
		private System.Collections.Generic.IList<System.Collections.Generic.IList<string>> _AttributeNameList;
		/// <summary>
		/// Stays null until harvesting is requested; after that it holds one joined display name
		/// per original attribute.
		/// </summary>
		private string[] _AttributeDisplayNames;
		/// <summary>
		/// Original attribute index for each path still in _AttributeNameList, kept in step with
		/// it.
		/// </summary>
		private System.Collections.Generic.List<int> _GlobalAttributeIndicesMap;
	}

	/// <summary>
	/// One gathered object and the tags collected for it at its level; the tags may be an empty
	/// array.
	/// </summary>
	public class GatherableOIDWithTags : IComparable<GatherableOIDWithTags>
	{
		public readonly DS.OID OID;
		public readonly DS.TPropertyTag[] Tags;

		public GatherableOIDWithTags(DS.OID oid, DS.TPropertyTag[] tags)
		{
			OID = oid;
			Tags = tags;
		}
		/// <summary>
		/// Ordering is by the OID's _base first, then by its uid converted to a Guid, so objects
		/// with equal bases are ordered by identifier.
		/// </summary>
		public int CompareTo(GatherableOIDWithTags other)
		{
			DS.OID thatOID = this.OID;
			DS.OID otherOID = other.OID;
			int baseComparison = thatOID._base.CompareTo(otherOID._base);
			if (baseComparison != 0)
				return baseComparison;
			return Converters.DCEUUID.ToGuid(thatOID.uid).CompareTo(Converters.DCEUUID.ToGuid(otherOID.uid));
		}
	}
}
