using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider    
{
    /// <summary>
    /// Реализация интерфейса <see cref="IProviderFeatures"/> для реляционной БД.
    /// </summary>
    public class ProviderFeatures : IProviderFeatures, ICloneable
    {
        #region IsLoadAnyoneBinaryDataAtOnce

        /// <summary>
        /// Прочитать бинарные данные сразу для всех бинарных свойств, а не по мере необходимости.
        /// </summary>
        public bool AtOnceBinaryStreamFetch { get; set; }

        #endregion

        #region IsLazyBinaryDataFetch

        /// <summary>
        /// Читать данные потоков не по требованию, а сразу - только тогда будет работать закрытие транзакции даже до чтения данных.
        /// Также проверка свойства <see cref="UserProperty.Value"/> на <b>null</b> будет бесполезной.
        /// </summary>
        public bool LazyBinaryStreamFetch { get; set; }

        #endregion        

        #region DatabaseType

        /// <summary>
        /// Тип БД.
        /// </summary>
        public DatabaseTypeEnum DatabaseType { get; set; }

        #endregion
        
        #region IsDetachedBinaryStreamFetch

        /// <summary>
        /// Отсоединить и читать данные потоков асинхронно в независимом потоке исполнения.
        /// </summary>
        public bool DetachedBinaryStreamFetch { get; set; }

        #endregion

        #region IsObjectParentForImplemented

        /// <summary>
        /// Является ли поддерживаемой возможность вытавскивать родительские объекты по конкретному свойству типа <see cref="RelationType.ObjectParentFor"/>. 
        /// </summary>
        public bool IsObjectParentForImplemented { get; set; }

        #endregion

        #region IsMoveObjectReferencesDestinationTagsValidationNeeded

        /// <summary>
        /// Нужно ли проверять теги назначения при перемещении <see cref="RelationType.ObjectReference"/>. 
        /// </summary>
        public bool MoveObjectReferencesDestinationTagsValidation { get; set; }

        #endregion

        #region MaxBinaryPropertySizeForWriteObjectPropertiesMethod

        /// <summary>
        /// Максимальный разрешённый провайдером размер бинарного свойства для вызова <see cref="IJalmeZoStorageProvider.WriteObjectProperties"/>.
        /// </summary>
        public long MaxBinaryPropertySizeForWriteObjectPropertiesMethod { get; set; }
        #endregion

        #region MaxBinaryPropertySizeForGetObjectPropertiesMethod

        /// <summary>
        /// Максимальный разрешённый провайдером размер бинарного свойства для вызова <see cref="IJalmeZoStorageProvider.GetObjectProperties"/>.
        /// </summary>
        public long MaxBinaryPropertySizeForGetObjectPropertiesMethod { get; set; }

        #endregion

        #region MaxStringPropertySize

        /// <summary>
        /// Максимально возможный размер строкового свойства. В останом для бинарных свойств есть <see cref="MaxBinaryPropertySizeForWriteObjectPropertiesMethod"/>
        /// и <see cref="MaxBinaryPropertySizeForGetObjectPropertiesMethod"/> соотвественно.
        /// </summary>
        public int MaxStringPropertySize { get; set; }

        #endregion

        #region MaxCommandSize

        /// <summary>
        /// Размер самой большой комманды возможный для выполнения в текущей БД в байтах (не в символах).
        /// </summary>
        public long MaxAllowedCommandSize { get; set; }

        #endregion

        #region Transactions

        /// <summary>
        /// Plain backing field with no checks, so null is allowed, and Clone tests for it before
        /// cloning.
        /// </summary>
        private ITransactionProviderFeatures _Transactions;

        /// <summary>
        /// Возможности транзакций текущей БД.
        /// </summary>
        public ITransactionProviderFeatures Transactions
        {
            get { return _Transactions; }
            set { _Transactions = value; }
        }

        #endregion

        #region FullDataIndex

        /// <summary>
        /// Null is allowed here; Clone copies it through unchanged.
        /// </summary>
        private IFullDataIndexProviderFeatures _FullDataIndex;

        /// <summary>
        /// Индексирование и полнотекстовый поиск.
        /// </summary>
        public IFullDataIndexProviderFeatures FullDataIndex
        {
            get { return _FullDataIndex; }
            set { _FullDataIndex = value; }
        }

        #endregion

        #region FullDataSearchTagsCollection

        /// <summary>
        /// Not deep-cloned by Clone, so copies of this object share one collection.
        /// </summary>
        private IFullDataSearchTagsCollection _FullDataSearchTagsCollection;

        /// <summary>
        /// Список тегов которые больше походят для полнотекстового поиска (например для Fast Search), т.е. для тегов с этого списка <see cref="IFullDataSearchTagsCollection.Includes(uint)"/>
        /// вернёт истину.
        /// </summary>
        public IFullDataSearchTagsCollection FullDataSearchTagsCollection
        {
            get { return _FullDataSearchTagsCollection; }
            set { _FullDataSearchTagsCollection = value; }            
        }

        #endregion

        #region FastObjectsRealtionForACL

        /// <summary>
        /// Plain backing field; the value is copied by value in Clone.
        /// </summary>
        private bool _FastObjectsRealtionForACL;

        /// <summary>
        /// Работать с <see cref="IJalmeZoStorageProvider.GetObjectRelations"/> для доступа ко свойства ACLS с ограничением до 1 объекта назначения и исходного если это предусмотренно (только для Fast Data).
        /// </summary>
        public bool FastObjectsRealtionForACL
        {
            get { return _FastObjectsRealtionForACL; }
            set { _FastObjectsRealtionForACL = value; }            
        }

        #endregion

        #region LargeBinaryPropertyTagSet

        /// <summary>
        /// Коллекция тегов бинарных типов тегов, для которых необходимо выводить большей размер (по умолчанию <see cref="long.MaxValue"/>, т.к. провайдер сам может иметь информацию о 
        /// максимально разрешённом размере бинарного типа).
        /// </summary>
        public HashSet<DS.TPropertyTag> LargeBinaryPropertyTagSet { get; set; }

        #endregion

        #region FileStreamAllowed

        /// <summary>
        /// Доступно ли в БД использование механизма FILESTREAM.
        /// </summary>
        public bool FileStreamAllowed { get; set; }

        #endregion

        #region FileStreamEnabled

        /// <summary>
        /// Включен ли FILESTREAM для текущей БД.
        /// </summary>
        public bool FileStreamEnabled { get; set; }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Copies all flags, limits and references in one step, then replaces only the Transactions
        /// and FullDataIndex objects with their own clones. FullDataSearchTagsCollection and
        /// LargeBinaryPropertyTagSet stay shared with the source, so changing them through the copy
        /// also changes the source.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone also copies the backing fields of the auto-properties, so any new
            // settable property lands in the copy with no extra code here.
            ProviderFeatures features = (ProviderFeatures)MemberwiseClone();

            // A null Transactions stays null in the copy. Because of the "as" cast, a Clone that
            // returns some other type also leaves it null.
            if (Transactions != null)
                features.Transactions = Transactions.Clone() as ITransactionProviderFeatures;

            // Same rule as for Transactions: null stays null, and a clone of another type becomes
            // null.
            if (FullDataIndex != null)
                features.FullDataIndex = FullDataIndex.Clone() as IFullDataIndexProviderFeatures;

            return features;
        }

        #endregion
    }
}
