/*
 * Is the base for combo box entries that draw and measure themselves, plus the static glue that
 * turns any combo box into an owner-drawn one. Attach calls Renew to switch the combo box to fixed
 * owner-draw with one extra pixel of item height, then hooks the two static handlers. Those
 * handlers send ItemBase entries to their virtual Draw and Measure, and render every other entry
 * as plain text. Ordering, equality and hashing all rest on ToString.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox
{
    [Serializable]
    internal abstract class ItemBase : IComparable<ItemBase>, IComparable, IEquatable<ItemBase>
    {
        /// <summary>
        /// While this is true, Renew leaves every combo box unchanged, because the flag is static
        /// and shared.
        /// </summary>
        public static bool InDesignMode = true;

        protected virtual void Draw(ComboBox comboBox, DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();

            var Graphic = e.Graphics;

            using (Brush CurrentBrush = new SolidBrush(e.ForeColor))
            {
                Graphic.DrawString(ToString(), e.Font, CurrentBrush, e.Bounds.X, e.Bounds.Y);
            }
        }

        public virtual bool IsOutOfBounds(ComboBox comboBox, DrawItemEventArgs e)
        {
            // Returns true when the item's own text, measured in the event's font, is wider than
            // the item rectangle.
            return e.Graphics.MeasureString(ToString(), e.Font).Width > e.Bounds.Width;
        }

        protected virtual void Measure(ComboBox comboBox, MeasureItemEventArgs e)
        {
            // Removes one pixel, which is the counterpart of the pixel Renew adds to ItemHeight.
            e.ItemHeight -= 1;
        }

        internal static void Attach(ComboBox comboBox)
        {
            Renew(comboBox);

            comboBox.DrawItem += ComboBox_DrawItem;
            comboBox.MeasureItem += ComboBox_MeasureItem;
        }

        internal static void Renew(ComboBox comboBox)
        {
            if (!InDesignMode)
            {
                // The height is read before DrawMode changes. For example, an ItemHeight of 15
                // becomes 16, and each further call adds another pixel.
                int itemHeight = comboBox.ItemHeight;

                comboBox.DrawMode = DrawMode.OwnerDrawFixed;
                comboBox.ItemHeight = itemHeight + 1;
            }
        }

        internal static void Dettach(ComboBox comboBox)
        {
            comboBox.DrawItem -= ComboBox_DrawItem;
            comboBox.MeasureItem -= ComboBox_MeasureItem;
        }

        private static void ComboBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Index -1 means there is no item to measure, so Items is not read.
            if (e.Index == -1)
            {
                return;
            }

            ComboBox comboBox = (ComboBox)sender;

            // Adjustments apply only in OwnerDrawVariable mode. Under the OwnerDrawFixed mode set
            // by Renew, this handler returns at once.
            if (comboBox.DrawMode != DrawMode.OwnerDrawVariable)
            {
                return;
            }

            object item = comboBox.Items[e.Index];

            if (item is ItemBase)
            {
                ((ItemBase)item).Measure(comboBox, e);
                return;
            }

            e.ItemHeight -= 1;
        }

        private static void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index -1 means no item is being drawn. Using it to index Items would throw.
            if (e.Index == -1)
            {
                return;
            }

            ComboBox comboBox = (ComboBox)sender;

            object item = comboBox.Items[e.Index];
            Graphics graphic = e.Graphics;

            if (item is ItemBase)
            {
                ((ItemBase)item).Draw(comboBox, e);
            }
            else
            {
                // Entries that are not ItemBase get the same plain rendering as the default Draw:
                // background, focus rectangle, and text at the top-left of the bounds.
                e.DrawBackground();
                e.DrawFocusRectangle();

                using (Brush currentBrush = new SolidBrush(e.ForeColor))
                {
                    graphic.DrawString(item.ToString(), e.Font, currentBrush, e.Bounds.X, e.Bounds.Y);
                }
            }
        }

        public virtual int CompareTo(ItemBase other)
        {
            // Comparison uses the string's own CompareTo. Items with equal text are
            // interchangeable, and TitleItems, whose text is empty, sort before any named item and
            // equal each other.
            return ToString().CompareTo(other.ToString());
        }

        public virtual int CompareTo(object obj)
        {
            ItemBase Item = obj as ItemBase;

            // A null object makes this item sort first. A non-null object of another type is
            // rejected with ArgumentException.
            if (object.ReferenceEquals(obj, null))
            {
                return -1;
            }
            else if (Item == null)
            {
                throw new ArgumentException("Object is not an ItemBase.", "obj");
            }
            else
            {
                return CompareTo(Item);
            }
        }

        public override bool Equals(object obj)
        {
            ItemBase item = obj as ItemBase;

            if (item == null)
            {
                return false;
            }
            else
            {
                return Equals(item);
            }
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        #region INTERFACE IEquatable<ItemBase>

        public bool Equals(ItemBase other)
        {
            return ToString() == other.ToString();
        }

        #endregion
    } // ItemBase
} // Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox
