/*
 * A Splitter with a flat button on its top or left edge; clicking the button toggles Collapsed.
 * Collapsed decides the cursor, whether a mouse-down reaches the base Splitter to start a drag,
 * and which arrow the button paints. SplitterButton keeps a reference to its owning splitter and
 * reads Orientation and Collapsed on every paint, so the splitter invalidates the button whenever
 * either value changes. OnLayout recomputes the button's bounds from the splitter's
 * DisplayRectangle.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Dravodor.FUIS.SplitterWithButton
{
    [DesignerCategory("Code")]
    class SplitterButton : Button
    {

        private SplitterWithButton _Splitter;
        /// <summary>
        /// The arrow is drawn 3 px in from the button edge along the long axis and 1 px across it.
        /// ButtonBounds adds 6 px (3 px on each side), so the arrow sits centred in the button.
        /// </summary>
        public const int ImageOffset = 3;

        public SplitterButton(SplitterWithButton splitter)
        {
            _Splitter = splitter;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.MouseOverBackColor = SystemColors.ControlDarkDark;
            FlatAppearance.MouseDownBackColor = SystemColors.ControlDark;
            Cursor = Cursors.Default;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            System.Drawing.Image imageToDraw;

            // Vertical splitters show a right arrow when collapsed and a left arrow when expanded.
            // Horizontal splitters show an up arrow when collapsed and a down arrow when expanded.
            if (_Splitter.Orientation == Orientation.Vertical)
            {
                if (_Splitter.Collapsed)
                {
                    imageToDraw = Dravodor.FUIS.SplitterWithButton.Resources.ArrowRight;
                }
                else
                {
                    imageToDraw = Dravodor.FUIS.SplitterWithButton.Resources.ArrowLeft;
                }
                e.Graphics.DrawImage(imageToDraw, 1, ImageOffset);
            }
            else
            {
                if (_Splitter.Collapsed)
                {
                    imageToDraw = Dravodor.FUIS.SplitterWithButton.Resources.ArrowUp;
                }
                else
                {
                    imageToDraw = Dravodor.FUIS.SplitterWithButton.Resources.ArrowDown;
                }
                e.Graphics.DrawImage(imageToDraw, ImageOffset, 1);
            }
        }
    }
    [ToolboxItem(true)]
    [DefaultEvent("ButtonClick")]
    [ToolboxBitmap(typeof(SplitterWithButton),
        "Splitter.ico")]
    [DesignerCategory("Code")]
    public class SplitterWithButton : Splitter
    {
        private const int ButtonHeight = 100;
        private SplitterButton _Button;
        private Orientation _Orientation = Orientation.Vertical;
        /// <summary>
        /// The splitter starts collapsed, so OnMouseDown blocks dragging until the button is first
        /// clicked.
        /// </summary>
        private bool _Collapsed = true;

        #region Ctor
        #region SplitterWithButton
        /// <summary>
        /// Konstruktor zur Initialisierung der Controls
        /// </summary>
        public SplitterWithButton()
        {
            // "Schaltfläche"-Control initialisieren
            _Button = new SplitterButton(this);
            _Button.Dock = DockStyle.Top;
            // This is only the first size; OnLayout replaces it with ButtonBounds.
            _Button.Size = Resources.ArrowRight.Size;

            this.Controls.Add(_Button);

            // EventHandler eintragen
            _Button.Click += new EventHandler(_Button_Click);
        }
        #endregion

        #region ControllType Eigenschaft
        /// <summary>
        /// Orientierung des Splitterbalken
        /// </summary>
        [DefaultValue(Orientation.Vertical)]
        public Orientation Orientation
        {
            get
            {
                return _Orientation;
            }
            set
            {
                // Returning early on an unchanged value avoids a needless layout pass and repaint.
                if (_Orientation == value) { return; }
                _Orientation = value;
                // The cursor is the default one while collapsed, otherwise VSplit for vertical and
                // HSplit for horizontal. The Collapsed setter repeats this rule, so both places
                // must stay the same.
                Cursor = _Collapsed ? Cursors.Default : _Orientation == Orientation.Vertical ? Cursors.VSplit : Cursors.HSplit;
                // PerformLayout runs OnLayout, which resizes the button for the new orientation.
                // Invalidate makes the button repaint with the matching arrow.
                PerformLayout();
                _Button.Invalidate();
            }
        }
        #endregion
        #endregion

        #region Leerer Rand
        #region OnMouseDown
        /// <summary>
        /// Leitet den Mausklick nur weiter, wenn der Splitter nicht eingeklappt ist
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Swallowing mouse-down while collapsed stops the base Splitter from starting a resize
            // drag.
            if (Collapsed)
            {
                return;
            }
            base.OnMouseDown(e); // Klick weiterleiten
        }
        #endregion
        #endregion

        #region Ereignisbehandlung
        #region Button.Click
        /// <summary>
        /// Behandelt den Button.Click Event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void _Button_Click(object sender, EventArgs e)
        {
            // Toggling through the property, not the field, keeps the cursor update, the repaint
            // and CollapsedStateChanged together.
            Collapsed = !Collapsed;
        }
        #endregion

        #region OnLayout
        /// <summary>
        /// Ändert das Layout
        /// </summary>
        /// <param name="levent"></param>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Every Button child gets the same bounds, not only _Button.
            foreach (object c in Controls)
            {
                if (c is Button)
                {
                    ((Button)c).Bounds = ButtonBounds;
                }
            }
        }
        #endregion
        #endregion

        #region Hilfsmethoden
        #region ButtonBounds
        /// <summary>
        /// Liefert die aktuellen Bounds für den Schalter
        /// </summary>
        private Rectangle ButtonBounds
        {
            get
            {
                Rectangle bounds = new Rectangle();

                // The button keeps the full cross-axis size of the display area and is shrunk
                // along the other axis. A vertical splitter with an arrow 10 px tall gets a button
                // 16 px tall at the top.
                bounds = this.DisplayRectangle;
                
                if (Orientation == Orientation.Vertical)
                { 
                    bounds.Height = Resources.ArrowRight.Size.Height;
                    bounds.Height += 6;
                }
                else
                {
                    // Horizontal splitters size the width from the ArrowDown image plus the same 6
                    // px margin.
                    bounds.Width = Resources.ArrowDown.Width;
                    bounds.Width += 6;
                }
                return bounds;
            }
        }
        #endregion
        #endregion

        #region Collapsed
        public bool Collapsed
        {
            get
            {
                return _Collapsed;
            }
            set
            {
                if (_Collapsed == value) return;
                _Collapsed = value;
                Cursor = _Collapsed ? Cursors.Default : Orientation == Orientation.Vertical ? Cursors.VSplit : Cursors.HSplit;
                _Button.Invalidate();
                // The event is raised after the field, cursor and repaint are updated, so handlers
                // read the new Collapsed value.
                OnCollapsedStateChanged();
            }
        }
        public event EventHandler CollapsedStateChanged;        
        private void OnCollapsedStateChanged()
        {
            if (CollapsedStateChanged != null)
            {
                CollapsedStateChanged(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
