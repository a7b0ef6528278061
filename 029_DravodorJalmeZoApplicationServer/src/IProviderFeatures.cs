using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider
{
    /// <summary>
    /// What a database provider can do; <see cref="ProviderFeatures"/> is the settable form.
    /// </summary>
    public interface IProviderFeatures : ICloneable
    {
        bool AtOnceBinaryStreamFetch { get; }
        bool LazyBinaryStreamFetch { get; }
        DatabaseTypeEnum DatabaseType { get; }
        bool DetachedBinaryStreamFetch { get; }
        bool IsObjectParentForImplemented { get; }
        bool MoveObjectReferencesDestinationTagsValidation { get; }
        long MaxBinaryPropertySizeForWriteObjectPropertiesMethod { get; }
        long MaxBinaryPropertySizeForGetObjectPropertiesMethod { get; }
        int MaxStringPropertySize { get; }
        long MaxAllowedCommandSize { get; }
        ITransactionProviderFeatures Transactions { get; }
        IFullDataIndexProviderFeatures FullDataIndex { get; }
        IFullDataSearchTagsCollection FullDataSearchTagsCollection { get; }
        bool FastObjectsRealtionForACL { get; }
        HashSet<DS.TPropertyTag> LargeBinaryPropertyTagSet { get; }
        bool FileStreamAllowed { get; }
        bool FileStreamEnabled { get; }
    }
}
