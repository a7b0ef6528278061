/*
 * Moves sets of objects between the object database and XML dumps in both directions, each
 * operation holding a write transaction lock on the user connection. Every import goes through one
 * private method. That method asks the schema manager whether deployment is needed, passes
 * buffered streams to the import helper, and then records the schema. Exports pass buffered
 * streams and the shared settings to the export helper. Flags, depth limit, exclusions and
 * progress callback are fields set through properties before a call. Export2 instead takes its own
 * flags and depth and no progress callback.
 */
using System;
using System.Runtime.Remoting.Messaging;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Localization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement;
using DS;
using Dravodor.TemplateLibrary.IO;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeploer
{
	/// <summary>
	/// Deriving from MarshalByRefObject lets callers in another application domain use this
	/// instance through a proxy rather than a copy.
	/// </summary>
	internal class Deployer : MarshalByRefObject, IXmlObjectDeployer
	{
		#region class
		/// <summary>
		/// Each dependency is checked before it is stored, so a null argument throws
		/// ArgumentNullException naming it.
		/// </summary>
		public Deployer(IUserConnection userConnection, IObjectDataManager objectDataManager
			, IActorsAssistant actorsAssistant
			, ICategoriesController categoriesController
			, Localization.IManager localizationManager)
		{
			if (userConnection == null)
			{
				throw new ArgumentNullException("userConnection");
			}

			_UserConnection = userConnection;

			if (objectDataManager == null)
			{
				throw new ArgumentNullException("objectDataManager");
			}

			_ObjectDataManager = objectDataManager;

			if (actorsAssistant == null)
			{
				throw new ArgumentNullException("actorsAssistant");
			}

			_ActorsAssistant = actorsAssistant;

			if (categoriesController == null)
			{
				throw new ArgumentNullException("categoriesController");
			}

			_CategoriesController = categoriesController;

			if (localizationManager == null)
			{
				throw new ArgumentNullException("localizationManager");
			}

			_LocalizationManager = localizationManager;
		}
		#endregion class

		#region IXmlObjectDeploy Members
		public void Import(StreamEx objectDumpStream, StreamEx schemeDump)
		{
			// Every public import passes saveSchema as true. The plain overloads supply a schema
			// dump and no resource manager, and the localizable ones do the reverse.
			_Import(objectDumpStream, schemeDump, null, false, true);
		}

		public void Import(StreamEx objectDumpStream, StreamEx schemeDump, bool forceVersion)
		{
			_Import(objectDumpStream, schemeDump, null, forceVersion, true);
		}

		public void LocalizableImport(StreamEx objectDumpStream, IResourceManager resourceManager)
		{
			_Import(objectDumpStream, null, resourceManager, false, true);
		}

		public void LocalizableImport(StreamEx objectDumpStream, IResourceManager resourceManager, bool forceVersion)
		{
			_Import(objectDumpStream, null, resourceManager, forceVersion, true);
		}

		private void _Import(StreamEx objectDumpStream, StreamEx schemeDump, IResourceManager resourceManager, bool forceVersion, bool saveSchema)
		{
			if (objectDumpStream == null)
			{
				throw new ArgumentNullException("objectDumpStream");
			}

			// The deployment check, the import and the schema save all run under this single write
			// lock.
			using (TransactionLocker trans = new TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Write))
			{
				// The current cache state is captured so the finally block can put it back,
				// whatever the import helper changed and even if it threw.
				bool oldCacheState = false;

				if (_CategoriesController != null)
				{
					oldCacheState = _CategoriesController.CacheEnabled;
				}

				try
				{
					using (ImportHelper importHelper = new ImportHelper(_ObjectDataManager, _ActorsAssistant, resourceManager, _LocalizationManager, _CategoriesController))
					{
						// The schema manager reads tIns to decide NeedDeploy, and SaveSchema later
						// stores that same buffered view. The import helper gets its own fresh
						// wrappers over the same streams, and a null schemeDump stays null.
						StreamEx tIns = _OptimizeStream(objectDumpStream);
						SchemaManagement.Manager sm = new SchemaManagement.Manager(_ObjectDataManager, _LocalizationManager, false, resourceManager, tIns);

						// If the import is neither forced nor needed, nothing is imported and no
						// schema is saved, but the transaction is still committed.
						if (forceVersion || sm.NeedDeploy)
						{
							importHelper.Import(_OptimizeStream(objectDumpStream), _OptimizeStream(schemeDump), _Flags, _MaxDeepLevel, _CategoryNameAndAttributeNamesToExclude, _Progress, ref _Log, TransactionCommitsCount);
							if (saveSchema)
							{
								sm.SaveSchema(tIns);
							}
						}
					}
					// The commit runs only after the helper has been disposed, and an exception
					// anywhere above skips it.
					trans.CommitTransaction();
				}
				finally
				{
					if (_CategoriesController != null && _CategoriesController.CacheEnabled != oldCacheState)
					{
						_CategoriesController.CacheEnabled = oldCacheState;
					}
				}
			}
		}

		/// <summary>
		/// Only the object dump is buffered. schemeDumpStream is passed to the helper as given and
		/// is not checked here.
		/// </summary>
		public void Export(StreamEx objectDumpStream, StreamEx schemeDumpStream, OID[] objectOIDs)
		{
			if (objectDumpStream == null)
			{
				throw new ArgumentNullException("objectDumpStream");
			}

			if (objectOIDs == null)
			{
				throw new ArgumentNullException("objectOIDs");
			}

			if (objectOIDs.Length == 0)
			{
				throw new ArgumentException("objectOIDs.Length == 0", "objectOIDs");
			}

			using (TransactionLocker trans = new TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Write))
			{
				using (ExportHelper exportHelper = new ExportHelper(_ObjectDataManager))
				{
					exportHelper.Export(_OptimizeStream(objectDumpStream), schemeDumpStream, _CategoryNameAndAttributeNamesToExclude,
						_Flags,
						_MaxDeepLevel,
						_Progress,
						ref _Log,
						TransactionCommitsCount,
						objectOIDs);
				}
			}
		}

		public StreamEx Export2(OID[] objectOIDs, int maxDeepLevel, XmlObjectDeployerFlags flags)
		{
			if (objectOIDs == null)
			{
				throw new ArgumentNullException("objectOIDs");
			}

			if (objectOIDs.Length == 0)
			{
				throw new ArgumentException("objectOIDs.Length == 0");
			}

			using (TransactionLocker trans = new TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Write))
			{
				using (ExportHelper exportHelper = new ExportHelper(_ObjectDataManager))
				{
					// The file name is "dump_" plus the 32 hex digits of a new Guid with its
					// hyphens removed, plus ".xml", so concurrent exports do not collide.
					string tempFolder = TempFolder.CreateTempFolder("Dravodor-On-Line", _FOLDER_OBJECT_DEPLOYER);
					string tempXmlFilePath = "dump_" + Guid.NewGuid().ToString().Replace("-", string.Empty) + ".xml";
					FileStream tempXmlFileStream = File.Create(Path.Combine(tempFolder, tempXmlFilePath));
					DS.IProgressCallback progress = null;
					try
					{
						var streamEx = new StreamExWrapper(tempXmlFileStream);
						exportHelper.Export(streamEx, null, _CategoryNameAndAttributeNamesToExclude, flags, maxDeepLevel, progress, ref _Log, TransactionCommitsCount, objectOIDs);
						streamEx.Seek(0, SeekOrigin.Begin);
						// The caller receives the open file stream rewound to the start and
						// becomes responsible for it. The file stays in the temp folder.
						return streamEx;
					}
					catch
					{
						// The handle is closed before the delete so the partial file can be
						// removed, and then the original exception is rethrown.
						tempXmlFileStream.Dispose();
						File.Delete(Path.Combine(tempFolder, tempXmlFilePath));
						throw;
					}
				}
			}
		}

		public XmlObjectDeployerFlags Flags
		{
			get { return _Flags; }
			set { _Flags = value; }
		}

		public int MaxDeepLevel
		{
			get { return _MaxDeepLevel; }
			set
			{
				// Zero is accepted. It is also the value until the setter is called, because the
				// field has no initializer.
				if (value < 0)
				{
					throw new ArgumentException();
				}

				_MaxDeepLevel = value;
			}
		}

		public CategoryNameAndAttributeNames[] CategoryNameAndAttributeNamesToExclude
		{
			get { return _CategoryNameAndAttributeNamesToExclude; }
			set { _CategoryNameAndAttributeNamesToExclude = value; }
		}

		/// <summary>
		/// The log starts null and is replaced only by the helpers through their ref parameter.
		/// </summary>
		public JalmeZo.ApplicationServer.IO.StreamEx Log { get { return _Log; } }

		/// <summary>
		/// Write-only. Import and Export pass this callback on, while Export2 passes null.
		/// </summary>
		public DS.IProgressCallback Progress
		{
			set { _Progress = value; }
		}
		#endregion
 
		#region utils
		/// <summary>
		/// A null stream yields null, so optional dumps can pass straight through. Otherwise the
		/// stream is wrapped, buffered and wrapped again so callers still get a StreamEx.
		/// </summary>
		private StreamEx _OptimizeStream(System.IO.Stream stream)
		{
			if (stream == null)
			{
				return null;
			}
			return new StreamExWrapper(new System.IO.BufferedStream(new StreamExWrapper(stream), MIN_STREAM_BEFFER_SIZE));
		}

		#endregion

		#region data
		/// <summary>
		/// Название папки для создания временных файлов в процессе экспорта
		/// </summary>
		private const string _FOLDER_OBJECT_DEPLOYER = "OBJ_DEPL";

		/// <summary>
		/// Passed unchanged to both helpers.
		/// </summary>
		private const int TransactionCommitsCount = 200;

		/// <summary>
		/// 131072 bytes, that is 128 × 1024, is the buffer size for every stream that goes through
		/// _OptimizeStream.
		/// </summary>
		private const int MIN_STREAM_BEFFER_SIZE = 131072;

		/// <summary>
		/// By default the dump carries object data, binary data and relations.
		/// </summary>
		private XmlObjectDeployerFlags _Flags = XmlObjectDeployerFlags.ObjectsData
				| XmlObjectDeployerFlags.ObjectsBinaryData
				| XmlObjectDeployerFlags.ObjectRelations;
		private int _MaxDeepLevel;
		private CategoryNameAndAttributeNames[] _CategoryNameAndAttributeNamesToExclude;
		private Dravodor.JalmeZo.ApplicationServer.Localization.IManager _LocalizationManager;
		private Dravodor.JalmeZo.ApplicationServer.IO.StreamEx _Log;
		private IUserConnection _UserConnection;
		private IObjectDataManager _ObjectDataManager;
		private DS.IProgressCallback _Progress;
		private ICategoriesController _CategoriesController;
		private IActorsAssistant _ActorsAssistant;
		#endregion data
	}
}
