/*
 * One list row's sender OID and recipient OIDs, kept in ListViewItem.Tag.
 */
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailCopyTrigger
{
    public class ItemTrigger
    {
        public OID From { get; set; }

        public OID[] To { get; set; }
    }
}
