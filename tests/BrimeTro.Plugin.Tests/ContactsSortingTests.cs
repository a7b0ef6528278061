using System.Collections;
using System.Linq;
using System.Windows.Forms;
using BrimeTro.Client.Components;
using Xunit;

namespace BrimeTro.Plugin.Tests
{
    /// <summary>
    /// The recipients list of "Send to the portal": a click on a column header sorts the contacts by name (column 0) or
    /// by address (column 1), ascending or descending.
    /// </summary>
    public class ContactsSortingTests
    {
        private static ListViewItem Item(string name, string address)
        {
            var contact = new ContactEmail(Dravodor.JalmeZo.ApplicationServer.Converters.OID.NewOID(), name, address, "SMTP", "MB-" + name, "HOST");
            return new ListViewItem(name) { Tag = contact };
        }

        private static string[] Sort(int column, SortOrder order, params ListViewItem[] items)
        {
            var comparer = (IComparer)Plugin.Create("BrimeTro.Plugin.ListViewContactsItemComparer", column, order);
            var list = items.ToList();
            list.Sort(comparer.Compare);
            return list.Select(i => ((ContactEmail)i.Tag).Name).ToArray();
        }

        [Fact]
        public void SortsByNameOrByAddressInBothDirections()
        {
            ListViewItem b = Item("Bank", "a@bank"), a = Item("Agency", "z@agency"), c = Item("Court", "m@court");

            Assert.Equal(new[] { "Agency", "Bank", "Court" }, Sort(0, SortOrder.Ascending, b, a, c));
            Assert.Equal(new[] { "Court", "Bank", "Agency" }, Sort(0, SortOrder.Descending, b, a, c));
            Assert.Equal(new[] { "Bank", "Court", "Agency" }, Sort(1, SortOrder.Ascending, b, a, c));
            Assert.Equal(new[] { "Agency", "Court", "Bank" }, Sort(1, SortOrder.Descending, b, a, c));
        }

        [Fact]
        public void OtherColumnsKeepTheOrder()
        {
            ListViewItem b = Item("Bank", "a@bank"), a = Item("Agency", "z@agency");
            var comparer = (IComparer)Plugin.Create("BrimeTro.Plugin.ListViewContactsItemComparer", 2, SortOrder.Ascending);

            Assert.Equal(0, comparer.Compare(b, a));
        }
    }
}
