/*
 * Describes one item's span inside the text as a start and end index plus the item itself, with
 * value equality so descriptors can serve as dictionary keys. Equality and hashing use only
 * IndexStart and IndexEnd, never Item, so two descriptors over the same span are interchangeable
 * as keys.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox
{
    internal class ItemDescriptor
    {
        public ItemDescriptor()
        {
        }
        public ItemDescriptor(int indexStart, int indexEnd, RichEditItem item)
        {
            IndexStart = indexStart;
            IndexEnd = indexEnd;
            Item = item;
        }
        public int IndexStart { get; set; }
        public int IndexEnd { get; set; }
        public RichEditItem Item { get; set; }
        /// <summary>
        /// A non-null object that is not an ItemDescriptor becomes null through the cast and then
        /// compares unequal in the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            var p = obj as ItemDescriptor;
            return Equals(p);
        }
        public bool Equals(ItemDescriptor p)
        {
            // Casting to object forces a reference check, so the overloaded == below is not
            // re-entered.
            if ((object)p == null)
            {
                return false;
            }
            return IndexStart == p.IndexStart && IndexEnd == p.IndexEnd;
        }
        public override int GetHashCode()
        {
            // Descriptors with equal indexes always give the same hash; for example, start 4 and
            // end 9 give 4 ^ 9 = 13.
            return IndexStart ^ IndexEnd;
        }
        public static bool operator ==(ItemDescriptor a, ItemDescriptor b)
        {
            // This reference check is true when both are null or both are the same instance,
            // before any null test.
            if ((object)a == b)
            {
                return true;
            }

            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            return a.Equals(b);
        }
        public static bool operator !=(ItemDescriptor a, ItemDescriptor b)
        {
            return !(a == b);
        }
    }
}
