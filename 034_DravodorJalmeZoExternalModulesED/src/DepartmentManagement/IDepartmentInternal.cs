/*
 * Declares a department's internal contract: resolving folder unique names to DS.OID identifiers,
 * plus computed properties for linked user, inbox folder, default registrator and registration
 * routing.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.DepartmentManagement
{
    public interface IDepartmentInternal
    {
        #region Методы
        DS.OID GetFolderIDFromUniqueName(String folderUniqueName);
        /// <summary>
        /// Because of params, callers may pass names one by one or as a single array.
        /// </summary>
        DS.OID[] GetFolderIDsFromUniqueNames(params string[] folderUniqueName);
        #endregion

        #region Вычисляемые свойства
        DS.OID IncomingToDepartmentOriginal { get; }
        DS.OID LinkedUser { get; }
        DS.OID LinkedUserInboxFolder { get; }
        Boolean SendIncomingForExecutionDocumentsForRegistration { get; }
        DS.OID DefaultRegistrator { get; }
        #endregion
    }
}
