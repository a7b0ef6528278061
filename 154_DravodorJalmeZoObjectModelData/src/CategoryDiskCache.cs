using System;
using System.IO;
using System.Runtime.Serialization;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
    /// <summary>
    /// Stores one DataContract-serialized CategoryDescription per category in "&lt;oid&gt;.dat"
    /// under the directory. It asks the server for an update by sending the hash of each cached
    /// copy.
    /// </summary>
    internal class CategoryDiskCache
    {
        #region Fields

        private string _Directory;
        private IManager _CategoryManager;

        #endregion

        #region Constructors

        /// <summary>
        /// ctor 
        /// </summary>
        public CategoryDiskCache(String directoryForCache, IManager manager)
        {
            _Directory = directoryForCache;
            _CategoryManager = manager;
        }

        #endregion

        /// <summary>
		/// Retrieves the class for specified OID. First tries to find in disk cache the data. 
        /// If found, checks whether the cache is current. If found and not current, than requests server for new one.
        /// If not found, requests data from server.
        /// 
		/// Method is blocking.
		/// </summary>
        public CategoryDescription[] GetFromCache(OID[] categories)
        {
            var currentCacheHashes = new String[categories.Length];
            var cached = new CategoryDescriptionWithHash[categories.Length];

            for (var i = 0; i < categories.Length; i++)
            {
                CategoryDescriptionWithHash categoryDescriptionWithHash = _LoadCategory(categories[i]);
                cached[i] = categoryDescriptionWithHash;
                if (categoryDescriptionWithHash != null)
                {
                    currentCacheHashes[i] = categoryDescriptionWithHash.Hash;
                }
            }

            CategoryDescriptionWithHash[] results = _CategoryManager.GetCategoryDescriptionsWithHash(categories, currentCacheHashes);
            
            var categoryDescriptions = new CategoryDescription[categories.Length];
            for (var i = 0; i < categories.Length; i++)
            {
                CategoryDescriptionWithHash categoryDescriptionWithHash = results[i];
                if (categoryDescriptionWithHash == null)
                {
                    categoryDescriptions[i] = cached[i].CategoryDescription;
                    continue;
                }
                categoryDescriptions[i] = categoryDescriptionWithHash.CategoryDescription;
                _SaveCategory(categoryDescriptionWithHash.CategoryDescription);
            }

            return categoryDescriptions;
        }

        #region Private methods

        /// <summary>
        /// Serializes and saves a given Category class into file.
        /// </summary>
        /// <param name="catDescr">The category to be saved.</param>
        private void _SaveCategory(CategoryDescription catDescr)
        {
            try
            {
                OID categoryOID = catDescr.CategoryOID;

                // Empty or unspecified OIDs are never written, so they never get a file name.
                if (OIDExtensions.IsEmptyOrUnspecified(categoryOID))
                    return;
                using (FileStream fs = File.Create(Path.Combine(_Directory, String.Format("{0}.dat", OIDExtensions.ToStringRepresentation(categoryOID)))))
                {
                    var serializer = new DataContractSerializer(typeof(CategoryDescription));
                    serializer.WriteObject(fs, catDescr);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Tries to retrieve a serialized Category class from file, if it exists.
        /// </summary>
        /// <param name="categoryID">OID specifying a serialized file. If it doesn't exist, null is returned.</param>
        private CategoryDescriptionWithHash _LoadCategory(OID categoryID)
        {
            CategoryDescriptionWithHash retVal = null;

            try
            {
                var filename = Path.Combine(_Directory, String.Format("{0}.dat", OIDExtensions.ToStringRepresentation(categoryID)));
                if (!File.Exists(filename))
                    return null;

                // FileShare.ReadWrite allows another reader or writer on the same file. Any read
                // or deserialization error gives null, which the server treats as having no cached
                // copy.
                using (FileStream fs = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    var serializer = new DataContractSerializer(typeof(CategoryDescription));

                    retVal = new CategoryDescriptionWithHash((CategoryDescription)serializer.ReadObject(fs));
                }
            }
            catch (Exception)
            {
            }

            return retVal;
        }

        #endregion

    }

}
