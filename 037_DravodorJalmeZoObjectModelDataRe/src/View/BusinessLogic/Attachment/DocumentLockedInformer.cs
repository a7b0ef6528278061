using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// Tells the user that a document cannot be changed because another user holds its lock.
    /// </summary>
    public static class DocumentLockedInformer
    {
        /// <summary>
        /// Shows the message and returns true when the document is locked by another user; returns
        /// false, showing nothing, when it is not locked or is locked by the acting user.
        /// </summary>
        public static bool Show(IObjectHolder document, IWin32Window owner)
        {
            if (document == null || document.IsNew)
                return false;

            DS.OID lockingUserOID;
            IJalmeZoSession session = document.Session;
            if (!session.ObjectDataManager.TryGetLockObjectInfo(document.Id, out lockingUserOID))
                return false;
            if (ApplicationServer.Converters.OID.Equals(lockingUserOID, session.ActAsUserOID))
                return false;

            string text = string.Format(JalmeZo.ObjectModel.Properties.Resources.ObjectLockedByUser,
                document.DisplayName, session.ObjectDataManager.GetObjectDisplayName(lockingUserOID));
            MessageBox.Show(owner, text, ApplicationServer.ProductName.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }
    }
}
