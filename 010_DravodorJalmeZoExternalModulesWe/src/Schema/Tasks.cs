/*
 * Holds schema identifiers for task types; only one OID is defined, and the other regions stay
 * empty.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Schema
{
    public static class Tasks
    {
        #region Description
        #region object categories

        #endregion

        #region object classes

        #endregion

        #region attributes

        #endregion

        #region transaction classes

        #endregion

        #region task types

        /// <summary>
        /// Parsed once during type initialization, then shared by all readers.
        /// </summary>
        public static readonly OID UpdatingIITFilesTaskOID = ApplicationServer.Converters.OID.FromString("0000000082F3D29A3029497594E8B36F4A217085");

        #endregion

        #region tasks

        #endregion

        #region other objects

        #endregion

        #endregion
    }
}
