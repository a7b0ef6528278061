/*
 * Declares an editable list of field settings and a manager that loads and saves such lists for an
 * object and an attribute container; a boolean on both calls picks administrator settings. Entries
 * are built from an attribute description or copied from other settings, and the list raises
 * CollectionChanged.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.Data.Views;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings {
    using System;
    using System.Collections.Generic;

    public interface IFieldSettingsCollection : IList<IFieldSettings> {
        IFieldSettings Add(IAttributeDescriptionHolder attribute);        
        IFieldSettings Add(IFieldSettings baseFieldSettings);

        event EventHandler CollectionChanged;

        /// <summary>
        /// The argument is the source, so its contents flow into this collection.
        /// </summary>
        void AssignFrom(IFieldSettingsCollection fieldSettingsCollection);
    }

    public interface IManager {
        IFieldSettingsCollection Load(IObjectHolder objectHolderDocument, IAttributeDescriptionHolder container, bool adminSetings);
        void Save(IObjectHolder objectHolder, IAttributeDescriptionHolder container, IFieldSettingsCollection fieldSettingsCollection, bool useAdminSetings);
    }
}
