/*
 * Base class for owner-drawn combo items, plus the static event plumbing that attaches them to a
 * ComboBox. Attach runs Renew, which outside design mode switches the combo to OwnerDrawFixed with
 * one extra pixel of height, and then routes DrawItem and MeasureItem to each item's virtual Draw
 * and Measure. Entries that are not ItemBase are drawn as plain text. Equality, hashing and
 * ordering all rest on ToString alone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox
{
    [Serializable]
    internal abstract class ItemBase :
        IComparable<ItemBase>,
        IComparable,
        IEquatable<ItemBase>
    {
        /// <summary>
        /// Starts true, so Renew changes nothing until some caller sets this false.
        /// </summary>
        static public bool InDesignMode = true;

        protected virtual void Draw(ComboBox comboBox, DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();

            Graphics g = e.Graphics;

            using (Brush textBrush = new SolidBrush(e.ForeColor))
            {
                g.DrawString(
                    ToString(), e.Font, textBrush, e.Bounds.X, e.Bounds.Y);
            }
        }

        /// <summary>
        /// Compares widths only; text taller than the row is not detected.
        /// </summary>
        public virtual bool IsOutOfBounds(ComboBox comboBox, DrawItemEventArgs e)
        {
            return e.Graphics.MeasureString(ToString(), e.Font).Width > e.Bounds.Width;
        }

        protected virtual void Measure(ComboBox comboBox, MeasureItemEventArgs e)
        {
            e.ItemHeight -= 1;
        }

        static internal void Attach(ComboBox comboBox)
        {
            // Renew runs before subscribing. Calling Attach twice without Dettach would subscribe
            // each handler twice.
            Renew(comboBox);
            comboBox.DrawItem += new DrawItemEventHandler(ComboBox_DrawItem);
            comboBox.MeasureItem += new MeasureItemEventHandler(ComboBox_MeasureItem);
        }

        static internal void Renew(ComboBox comboBox)
        {
            if (!InDesignMode) // http://support.microsoft.com/default.aspx?scid=kb;en-us;836275
            {
                // The height is read before DrawMode changes and then raised by one. Each call
                // adds another pixel, so 13 becomes 14 after Attach and 15 after a later Renew
                // from a parent's Load.
                int itemHeight = comboBox.ItemHeight; // also corresponds to AgileComboBox value (like its Resource) and HotTrack tooltip.
                comboBox.DrawMode = DrawMode.OwnerDrawFixed;
                comboBox.ItemHeight = itemHeight + 1;
            }
        }

        static internal void Dettach(ComboBox comboBox)
        {
            // Only the handlers are removed; DrawMode and ItemHeight keep the values Renew set.
            comboBox.DrawItem -= new DrawItemEventHandler(ComboBox_DrawItem);
            comboBox.MeasureItem -= new MeasureItemEventHandler(ComboBox_MeasureItem);
        }

        static private void ComboBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // An index of -1 has no item to look up.
            if (e.Index == -1)
                return;

            ComboBox comboBox = (ComboBox)sender;

            // Measurement only matters for variable-height rows; with OwnerDrawFixed the combo's
            // ItemHeight applies.
            if (comboBox.DrawMode != DrawMode.OwnerDrawVariable)
                return;

            object item = comboBox.Items[e.Index];

            if (item is ItemBase)
            {
                ItemBase itemBase = (ItemBase)item;
                itemBase.Measure(comboBox, e);
            }
            else
                e.ItemHeight -= 1;
        }

        static private void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index == -1)
                return;

            ComboBox comboBox = (ComboBox)sender;

            object item = comboBox.Items[e.Index];

            Graphics g = e.Graphics;

            if (item is ItemBase)
            {
                ItemBase itemBase = (ItemBase)item;
                itemBase.Draw(comboBox, e);
            }
            else
            {
                e.DrawBackground();
                e.DrawFocusRectangle();

                using (Brush textBrush = new SolidBrush(e.ForeColor))
                {
                    g.DrawString(item.ToString(), e.Font, textBrush, e.Bounds.X, e.Bounds.Y);
                }
            }
        }

        #region IComparable<ItemBase> Members & Co.

        /// <summary>
        /// String.CompareTo is culture-sensitive. A null argument throws, because ToString is
        /// called on it.
        /// </summary>
        public virtual int CompareTo(ItemBase other)
        {
            return ToString().CompareTo(other.ToString());
        }

        public virtual int CompareTo(object obj)
        {
            ItemBase itemBase = obj as ItemBase;

            // A null or non-ItemBase argument always sorts after this item.
            if (itemBase == null)
                return -1;

            return CompareTo(itemBase);
        }

        public override bool Equals(object obj)
        {
            ItemBase itemBase = obj as ItemBase;

            if (itemBase == null)
                return false;

            return Equals(itemBase);
        }

        /// <summary>
        /// Uses the same ToString as Equals, so equal items always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public bool Equals(ItemBase other)
        {
            return ToString() == other.ToString();
        }

        #endregion
    }
}
