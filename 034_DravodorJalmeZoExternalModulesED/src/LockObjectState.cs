namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
    /// <summary>
    /// Состояние блокировки объекта
    /// </summary>
    public enum LockObjectState
    {
        /// <summary>
        /// Zero is the default value, so an unset state reads as not locked.
        /// </summary>
        NotLocked = 0,
        LockedByInternalUser = 1,
        LockedByUser = 2
    }
}
