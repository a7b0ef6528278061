using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
    /// <summary>
    /// Shows server exceptions that the user must understand, in their own words.
    /// </summary>
    public static class UIException
    {
        /// <summary>
        /// Tells the user which object is locked and by whom.
        /// </summary>
        public static void ShowJalmeZoObjectLockedException(IJalmeZoSession session, JalmeZoObjectLockedException exception, string caption)
        {
            string text = string.Format(Properties.Resources.ObjectLockedByUser,
                session.ObjectDataManager.GetObjectDisplayName(exception.ObjectOID),
                session.ObjectDataManager.GetObjectDisplayName(exception.UserOID));
            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
