/*
 * Carries the context of one access-control check to extensions: the manager under two interface
 * views, the action, and the affected objects with their tags. Values are fixed at construction
 * and exposed through read-only properties. The arrays are kept by reference, so changes made to
 * them by the caller or by an extension show through.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Extensions
{
    internal class AccessControlExtensionSite : IAccessControlExtensionSite
    {
        private Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager _AccessControlManager;
        private IManager _ObjectDataAccessControlManager;
        private ContextActionEnum _Action;
        private DS.OID[] _AffectedObjectOIDs;
        private DS.TPropertyTag[][] _AffectedTags;

        public AccessControlExtensionSite(Manager manager, ContextActionEnum action, DS.OID[] affectedObjectOIDs, DS.TPropertyTag[][] affectedTags)
        {
            // The same Manager instance backs both AccessControlManager and
            // ObjectDataAccessControlManager.
            this._AccessControlManager = manager;
            this._ObjectDataAccessControlManager = manager;
            this._Action = action;
            this._AffectedObjectOIDs = affectedObjectOIDs;
            this._AffectedTags = affectedTags;
        }

        #region  .  .  .  .  .  .  .  .  .  .  .  .  .  .  .  IAccessControlExtensionSite.

        /// <summary> <see cref="IAccessControlExtensionSite.AccessControlManager"/> </summary>
        public Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager AccessControlManager { get { return this._AccessControlManager; } }

        /// <summary> <see cref="IAccessControlExtensionSite.ObjectDataAccessControlManager"/> </summary>
        public IManager ObjectDataAccessControlManager { get { return this._ObjectDataAccessControlManager; } }

        /// <summary> <see cref="IAccessControlExtensionSite.Action"/> </summary>
        public ContextActionEnum Action { get { return this._Action; } }

        /// <summary> <see cref="IAccessControlExtensionSite.AffectedObjectOIDs"/> </summary>
        public DS.OID[] AffectedObjectOIDs { get { return this._AffectedObjectOIDs; } }

        /// <summary> <see cref="IAccessControlExtensionSite.AffectedTags"/> </summary>
        public DS.TPropertyTag[][] AffectedTags { get { return this._AffectedTags; } }

        #endregion .  .  .  .  .  .  .  .  .  .  .  .  .  .  .  IAccessControlExtensionSite.
    }
}
