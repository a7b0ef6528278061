/*
 * Builds, on first use, the set of category OIDs a library relies on: its own category, its base
 * categories for dictionary and folder types, and its document types. The set is a dictionary with
 * OID keys and null values, compared with the OID equality comparer. It is cached, so later reads
 * of Categories return the same instance without another property query.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using OM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using BS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary;
using TL = Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
	/// <summary>
	/// Get all categories from library.
	/// </summary>
	internal class LibraryCategories
	{
		private DS.OID _LibraryID;
		private ApplicationServer.ISession _Session;
		private Dictionary<DS.OID, object> _DictCategories;

		/// <summary>
		/// Create new instance of LibraryCategories.
		/// </summary>
		/// <param name="session">Current session.</param>
		/// <param name="library">Library ID.</param>
		public LibraryCategories(ApplicationServer.ISession session, DS.OID library)
		{
			_LibraryID = library;
			_Session = session;
		}
		/// <summary>
		/// Load all category OID's.
		/// </summary>
		private void _LoadCategories()
		{
			// Once loaded, the cached dictionary is returned as is, so later changes to the
			// library are not seen.
			if (_DictCategories != null)
			{
				return;
			}

			Dictionary<DS.OID, object> dict = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);

			DS.ObjectProperty[] libProperties = _Session.ObjectDataManager.GetProperties(_LibraryID,
				new DS.TPropertyTag[]{
								OM.Schema.PropertyTags.ObjectCategoryOID,
								BS.Attributes.BaseCategoryForDictionaryType.Tag,
								BS.Attributes.BaseCategoryForFolderType.Tag,
								BS.Attributes.DocumentTypes.Tag
				});

			// Each slot is used only when the returned tag equals the requested one, so a property
			// that is not returned adds nothing.
			if (Converters.PropertyTag.Equals(libProperties[0].PropertyTag,OM.Schema.PropertyTags.ObjectCategoryOID))
			{
				DS.OID libCatOID = libProperties[0].Value.GetoidVal();

				dict[libCatOID] = null;
			}
			if (Converters.PropertyTag.Equals(libProperties[1].PropertyTag, BS.Attributes.BaseCategoryForDictionaryType.Tag))
			{
				DS.OID baseCatOID = libProperties[1].Value.GetoidVal();

				dict[baseCatOID] = null;
			}
			if (Converters.PropertyTag.Equals(libProperties[2].PropertyTag, BS.Attributes.BaseCategoryForFolderType.Tag))
			{
				DS.OID baseFolderOID = libProperties[2].Value.GetoidVal();

				dict[baseFolderOID] = null;
			}
			if (Converters.PropertyTag.Equals(libProperties[3].PropertyTag, BS.Attributes.DocumentTypes.Tag))
			{
				DS.OID[] categories = libProperties[3].Value.GetMVoidVal();
				// The document-type OIDs are passed to TL.Sets.FillDictionary together with the
				// same dictionary that already holds the single-valued categories.
				TL.Sets.FillDictionary(dict, categories);
			}
			// The cache is set only after the dictionary is filled, so an exception above leaves
			// it null and the next read retries the load.
			_DictCategories = dict;
		}

		/// <summary>
		/// Library categories dictionary.
		/// </summary>
		public Dictionary<DS.OID, object> Categories 
		{
			get
			{
				_LoadCategories();
				return _DictCategories;
			}
		}
	}
}
