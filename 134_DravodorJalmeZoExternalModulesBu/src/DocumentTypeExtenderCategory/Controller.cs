/*
 * Links categories to a document type as parent categories and unlinks them, keeping the document
 * type's own attribute list in step. Manager checks the arguments and hands them to an instance
 * built on a SessionHolder, while the static DeploySchema runs Schema.Deployer. Adding copies the
 * category attributes whose integer key the document type lacks, then adds the parent links.
 * Removing marks current attributes that match the removed categories' attributes by property id
 * and type, removes them, then removes the parent links. In both methods the writes share one
 * transaction when the method opens it.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentTypeExtenderCategory
{
    /// <summary>
    /// Очередной контроллер
    /// </summary>
    class Controller
        : IDocumentTypeExtenderCategory
        , IDisposable
    {
        #region Поля
        /// <summary>
        /// Session holder given at construction and used for every data call. Dispose sets it to
        /// null, so any call made after Dispose fails with a null reference.
        /// </summary>
        SessionHolder _Session;
        #endregion

        #region Конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
        public Controller(SessionHolder serverSessionHolder)
        {
            _Session = serverSessionHolder;
        }
        #endregion // constructor

        #region Методы
        /// <summary>
        /// Развертывание схемы.
        /// </summary>
        /// <param name="serverSessionHolder"></param>
        public static void DeploySchema(SessionHolder serverSessionHolder)
        {
            // Start and success go to the main trace source, and the deployer gets the module's
            // own source. If Deploy throws, the success message is not written, and the using
            // block still disposes the deployer.
            TraceSources.Main.Instance.TraceInformation(Resources.ControllerStart);
            using (var processor = new Schema.Deployer(serverSessionHolder, TraceSources.DocumentTypeExtenderCategory.Instance))
            {
                processor.Deploy();
            }
            TraceSources.Main.Instance.TraceInformation(Resources.ControllerStartSucceeded);
        }

        /// <summary>
        /// Добавить расширения категорий
        /// </summary>
        /// <param name="documentTypeOID"></param>
        /// <param name="addCategoriesOIDs"></param>
        public void AddExtenderCategories(DS.OID documentTypeOID, params DS.OID[] addCategoriesOIDs)
        {
            // Collects the attribute-container children of all given categories in one call. Here
            // removeAttributesOIDs holds the attributes that the added categories bring.
            var removeAttributesOIDs = _Session.ObjectDataManager.GetChildren(addCategoriesOIDs, new[] { ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer }, default(DS.TableRestriction));
            // With no attributes to copy only the categories are linked as parents.
            if (removeAttributesOIDs == null || removeAttributesOIDs.Length < 1)
            {
                // With no category attributes there is nothing to copy, so this path adds the
                // links without opening a transaction.
                _Session.ObjectDataManager.AddChildren(documentTypeOID, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ParentCategories, addCategoriesOIDs);
                return;
            }

            // Reads the document type's current attributes, then reads the single property named
            // by the tag built from 458754u for both lists. That property's integer value is the
            // key used to find attributes already present.
            var currentAttributesOIDs = _Session.Session.ObjectDataManager.GetChildren(documentTypeOID, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer);
            var propertyTag = ApplicationServer.Converters.PropertyTag.FromUInt32(458754u);

            var currentPropsAttr = _Session.Session.ObjectDataManager.GetProperties(currentAttributesOIDs, new[] { propertyTag });
            var addPropsAttr = _Session.Session.ObjectDataManager.GetProperties(removeAttributesOIDs, new[] { propertyTag });

            // Collects the keys of the existing attributes. Each row is read at index 0, so every
            // attribute is expected to return that property.
            var currentIds = new List<int>();
            for (int i = 0; i < currentPropsAttr.Length; i++)
            {
                var id = currentPropsAttr[i][0].Value.GetiVal();
                currentIds.Add(id);
            }

            // Keeps only category attributes whose key is not among the current keys. Example:
            // current keys 5 and 7 with category attributes keyed 7 and 9 copy one attribute, the
            // one keyed 9. addPropsAttr is read with the same index i, so it must line up
            // one-to-one with removeAttributesOIDs.
            var copyAttributesOIDs = new List<DS.OID>();
            for (int i = 0; i < removeAttributesOIDs.Length; i++)
            {
                var id = addPropsAttr[i][0].Value.GetiVal();
                if (!currentIds.Contains(id))
                    copyAttributesOIDs.Add(removeAttributesOIDs[i]);
            }

            // Copy and link share one transaction. Commit is called only when a non-null
            // transaction came back. An exception skips Commit, and using still disposes the
            // object.
            using (var tran = _Session.TransactionManager.BeginTransactionIfNotExist())
            {
                // CopyObjects is skipped when every category attribute is already present, but the
                // parent links are added either way.
                if (copyAttributesOIDs.Count > 0)
                    _Session.ObjectDataManager.CopyObjects(copyAttributesOIDs.ToArray(), documentTypeOID, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer, new DS.TPropertyTag[] { });

                _Session.ObjectDataManager.AddChildren(documentTypeOID, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ParentCategories, addCategoriesOIDs);

                if (tran != null)
                    tran.Commit();
            }
        }

        /// <summary>
        /// Удалить расширения категорий
        /// </summary>
        /// <param name="documentTypeOID"></param>
        /// <param name="removeCategoriesOIDs"></param>
        public void RemoveExtenderCategories(DS.OID documentTypeOID, params DS.OID[] removeCategoriesOIDs)
        {
            // With no attributes to remove only the categories are unlinked as parents.
            var currentAttributesOIDs = _Session.ObjectDataManager.GetChildren(documentTypeOID, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer);
            if (currentAttributesOIDs == null || currentAttributesOIDs.Length < 1)
            {
                _Session.ObjectDataManager.RemoveChildren(documentTypeOID, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ParentCategories, removeCategoriesOIDs);
                return;
            }

            var removeAttributesOIDs = _Session.ObjectDataManager.GetChildren(removeCategoriesOIDs, new[] { ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer }, default(DS.TableRestriction));
            // The same links-only exit applies when the removed categories carry no attributes of
            // their own.
            if (removeAttributesOIDs == null || removeAttributesOIDs.Length < 1)
            {
                _Session.ObjectDataManager.RemoveChildren(documentTypeOID, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ParentCategories, removeCategoriesOIDs);
                return;
            }

            // Each current attribute is keyed by its PropertyId and PropertyType pair. Rows that
            // are null, not exactly two values long, or not both ptLong are ignored.
            var currentPropPairs = _Session.ObjectDataManager.GetProperties(currentAttributesOIDs, new[] { 
                ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyId, 
                ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyType });

            var currentPropAttr = new Dictionary<DS.TPropertyTag, DS.OID>(ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
            var removeAttributesOIDs2 = new List<DS.OID>();
            for (int i = 0; i < currentPropPairs.Length; i++)
            {
                if (currentPropPairs[i] != null && currentPropPairs[i].Length == 2
                    && currentPropPairs[i][0].Value.Discriminator == DS.ptLong.ConstVal
                    && currentPropPairs[i][1].Value.Discriminator == DS.ptLong.ConstVal)
                {
                    var propPair = new DS.TPropertyTag(currentPropPairs[i][0].Value.GetiVal(), currentPropPairs[i][1].Value.GetiVal());
                    DS.OID oid;
                    // When two current attributes share a pair, the earlier OID goes to the
                    // removal list and the later one takes its place in the map. Example: A and B
                    // both with pair (3, 4) mark A for removal and leave (3, 4) mapped to B.
                    if (currentPropAttr.TryGetValue(propPair, out oid))
                        removeAttributesOIDs2.Add(oid);
                    currentPropAttr[propPair] = currentAttributesOIDs[i];
                }
            }

            var addPropPairs = _Session.ObjectDataManager.GetProperties(removeAttributesOIDs, new[] { 
                ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyId, 
                ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyType });

            // For each attribute of the removed categories, the current attribute with the same
            // pair is marked for removal. Pairs the document type does not have are skipped.
            for (int i = 0; i < addPropPairs.Length; i++)
            {
                if (addPropPairs[i] != null && addPropPairs[i].Length == 2
                    && addPropPairs[i][0].Value.Discriminator == DS.ptLong.ConstVal
                    && addPropPairs[i][1].Value.Discriminator == DS.ptLong.ConstVal)
                {
                    var propPair = new DS.TPropertyTag(addPropPairs[i][0].Value.GetiVal(), addPropPairs[i][1].Value.GetiVal());
                    DS.OID oid;
                    if (currentPropAttr.TryGetValue(propPair, out oid))
                        removeAttributesOIDs2.Add(oid);
                }
            }

            // RemoveAttributes runs only when something was marked, while the parent links are
            // removed either way, in the same transaction. Commit is called only for a non-null
            // transaction.
            using (var tran = _Session.TransactionManager.BeginTransactionIfNotExist())
            {
                if (removeAttributesOIDs2.Count > 0)
                    _Session.CategoryManager.RemoveAttributes(documentTypeOID, removeAttributesOIDs2.ToArray());

                _Session.ObjectDataManager.RemoveChildren(documentTypeOID, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ParentCategories, removeCategoriesOIDs);

                if (tran != null)
                    tran.Commit();
            }
        }
        #endregion // methods

        #region IDisposable
        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path clears the session, and it does so under a lock on this
            // instance.
            if (disposing)
                lock (this)
                {
                    _Session = null;
                }
        }
        #endregion // IDisposable
    }
}
