/*
 * Sorts list view rows of email contacts by one column. Each row's Tag must hold a ContactEmail.
 * Column 0 compares names, column 1 compares short address names, and the sort order given at
 * construction sets the direction.
 */
using BrimeTro.Client.Components;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace BrimeTro.Plugin
{
    internal class ListViewContactsItemComparer : IComparer
    {
        private int _Column;
        private SortOrder _SortOrder;

        public ListViewContactsItemComparer(int column, SortOrder sortOrder)
        {
            _Column = column;
            _SortOrder = sortOrder;
        }

        public int Compare(object x, object y)
        {
            // The casts throw InvalidCastException when an item is not a ListViewItem or its Tag
            // is not a ContactEmail. A null Tag, Name or ShortAddressName on the calling side
            // throws NullReferenceException.
            ListViewItem left = (ListViewItem)x;
            ListViewItem right = (ListViewItem)y;

            ContactEmail contactLeft = (ContactEmail)left.Tag;
            ContactEmail contactRight = (ContactEmail)right.Tag;

            // Descending order is done by swapping the operands; any order other than Ascending,
            // SortOrder.None included, sorts descending.
            if (_Column == 0) //name
            {
                if (_SortOrder == SortOrder.Ascending)
                {
                    return contactLeft.Name.CompareTo(contactRight.Name);
                }
                else
                {
                    return contactRight.Name.CompareTo(contactLeft.Name);
                }
            }
            else if (_Column == 1)  //address
            {
                if (_SortOrder == SortOrder.Ascending)
                {
                    return contactLeft.ShortAddressName.CompareTo(contactRight.ShortAddressName);
                }
                else
                {
                    return contactRight.ShortAddressName.CompareTo(contactLeft.ShortAddressName);
                }
            }

            // Any column other than 0 or 1 makes all rows compare equal, leaving their order to
            // the sort algorithm.
            return 0;
        }
    }
}
