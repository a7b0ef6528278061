/*
 * Hooks a ComboBox into ItemBase's owner-draw handlers and renews its drawing setup when the
 * combo's containing UserControl or Form loads. Attaching a combo subscribes its draw events and
 * its ParentChanged event. A parent change records the new parent as the loader and subscribes to
 * its Load event, and Load calls ItemBase.Renew and then clears the loader. In design mode no
 * handlers are attached or removed. TitleItem is a header row drawn with a vertical gradient and a
 * centred image and text. It also provides a selection handler that steps over title rows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox
{
    internal class AgileComboBoxSatellite : Component
    {
        private ComboBox _ComboBox;
        /// <summary>
        /// The container whose Load event is awaited; null when no load is pending.
        /// </summary>
        private ContainerControl _ComboBoxLoader;
        private IContainer components = null;

        public AgileComboBoxSatellite()
        {
            InitializeComponent();
        }

        public AgileComboBoxSatellite(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Setting null runs the setter's detach branch, removing the loader subscription
                // and the draw handlers.
                AttachedComboBox = null; // detach before releasing 'components'

                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        [DefaultValue(null)]
        public ComboBox AttachedComboBox
        {
            get { return _ComboBox; }
            set
            {
                // Reassigning the same combo returns early, so handlers are never subscribed
                // twice.
                if (value == _ComboBox)
                    return;

                if (_ComboBox != null)
                {
                    // Clears the pending loader first so the old parent's Load can no longer renew
                    // a combo that is being detached.
                    ComboBoxLoader = null;
                    // Handlers were only attached outside design mode, so they are only removed
                    // there too.
                    if (!DesignMode)
                    {
                        _ComboBox.ParentChanged -= new EventHandler(ComboBox_ParentChanged);
                        ItemBase.Dettach(_ComboBox);
                    }
                }

                _ComboBox = value;

                if (_ComboBox != null)
                {
                    if (!DesignMode)
                    {
                        ItemBase.Attach(_ComboBox);
                        _ComboBox.ParentChanged += new EventHandler(ComboBox_ParentChanged);
                    }
                }
            }
        }

        private ContainerControl ComboBoxLoader
        {
            get { return _ComboBoxLoader; }
            set
            {
                // An unchanged loader returns early, keeping a single Load subscription.
                if (value == _ComboBoxLoader)
                    return;

                if (_ComboBoxLoader != null)
                {
                    // This also unhooks the combo's ParentChanged. After a loader is replaced or
                    // cleared, further parent moves no longer reach ComboBox_ParentChanged.
                    if (_ComboBox != null)
                        _ComboBox.ParentChanged -= new EventHandler(ComboBox_ParentChanged);

                    // http://support.microsoft.com/?scid=kb%3Ben-us%3B836275&x=14&y=22
                    // Agile ComboBox only.
                    UserControl userControl = _ComboBoxLoader as UserControl;

                    // Only UserControl and Form expose Load here; any other ContainerControl is
                    // stored without a subscription.
                    if (userControl != null)
                        userControl.Load -= new EventHandler(Parent_Load);
                    else
                    {
                        Form form = _ComboBoxLoader as Form;
                        if (form != null)
                            form.Load -= new EventHandler(Parent_Load); // Unsubscribe just for sure.
                    }
                }

                _ComboBoxLoader = value;

                if (_ComboBoxLoader != null)
                {
                    // http://support.microsoft.com/?scid=kb%3Ben-us%3B836275&x=14&y=22
                    // Agile ComboBox only.
                    UserControl userControl = _ComboBoxLoader as UserControl;

                    if (userControl != null)
                        userControl.Load += new EventHandler(Parent_Load);
                    else
                    {
                        Form form = _ComboBoxLoader as Form;
                        if (form != null)
                            form.Load += new EventHandler(Parent_Load);
                    }
                }
            }
        }

        private void ComboBox_ParentChanged(object sender, EventArgs e)
        {
            // A parent that is not a ContainerControl, such as a Panel, yields null and clears any
            // pending loader.
            ComboBoxLoader = _ComboBox.Parent as ContainerControl;
        }

        /// <summary>
        /// Runs at most once per loader, because clearing the loader at the end unsubscribes this
        /// handler.
        /// </summary>
        private void Parent_Load(object sender, EventArgs e)
        {
            // AgileComboBox only - http://support.microsoft.com/?scid=kb%3Ben-us%3B836275&x=14&y=22
            if (_ComboBox != null) // Just for sure ... rarely if e.g. AfterLoader mode changed.
                ItemBase.Renew(_ComboBox);

            ComboBoxLoader = null;
        }
    }

    internal class TitleItem : ItemBase
    {
        private string _Text;
        private System.Drawing.Image _Image;
        private Color _GradientAColor;
        private Color _GradientBColor;
        private Brush _TextBrush;

        /// <summary>
        /// Defaults to a light-green to green gradient with white text.
        /// </summary>
        public TitleItem(string text, System.Drawing.Image image) :
            this(text, image, Color.LightGreen, Color.Green, Color.White)
        { }

        public TitleItem(string text, System.Drawing.Image image, Color gradientAColor, Color gradientBColor, Color textColor)
        {
            _Text = text;
            _Image = image;
            _GradientAColor = gradientAColor;
            _GradientBColor = gradientBColor;
            // The text brush lives as long as the item, while the gradient brush is created and
            // disposed on each draw.
            _TextBrush = new SolidBrush(textColor);
        }

        /// <summary>
        /// The base removes one pixel, and then the row grows to fit the image. Example: a height
        /// of 15 becomes 14, then 16 for a 16-pixel image. This only runs when the combo is
        /// OwnerDrawVariable.
        /// </summary>
        protected override void Measure(ComboBox comboBox, MeasureItemEventArgs e)
        {
            base.Measure(comboBox, e);
            if (_Image != null)
                e.ItemHeight = Math.Max(e.ItemHeight, _Image.Height);
        }

        /// <summary>
        /// Returns the start that centres a span of size s2 inside a span of size s1 starting at c.
        /// Example: c=10, s1=100, s2=40 gives 40. Integer division truncates, and the result falls
        /// before c when s2 &gt; s1.
        /// </summary>
        static int _Center(int c, int s1, int s2)
        {
            return c + (s1 - s2) / 2;
        }

        protected override void Draw(ComboBox comboBox, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = e.Bounds;

            // The gradient rectangle is larger than the filled one. Bounds (0,0,100,20) become
            // (-1,-1,100,20) after Offset and (-2,-2,102,22) after Inflate.
            Rectangle gr = r;
            gr.Offset(-1, -1);
            gr.Inflate(1, 1);

            using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(gr, _GradientAColor, _GradientBColor, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, r);
            }

            Font font = e.Font;
            SizeF textSize = g.MeasureString(_Text, font);

            // The text is first centred alone. The image then shifts it left by half its width, so
            // image and text are centred together. Example: bounds X=0, width 200, text 60 and
            // image 20 give x=70, then the image at 60 and the text at 80, spanning 60..140.
            int x = _Center(e.Bounds.X, e.Bounds.Width, (int)textSize.Width);
            int y = e.Bounds.Y;

            if (_Image != null)
            {
                x -= _Image.Width / 2;
                g.DrawImageUnscaled(_Image, x, _Center(y, e.Bounds.Height, _Image.Height));
                x += _Image.Width;
            }

            g.DrawString(
                _Text, font, _TextBrush, x, _Center(y, e.Bounds.Height, (int)textSize.Height));
        }

        /// <summary>
        /// An empty string makes every TitleItem equal, hash alike and compare equal under
        /// ItemBase's ToString-based identity, and reports it as never out of bounds.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }

        /// <summary>
        /// The state argument holds the previously selected index, and the caller must keep it
        /// between calls. A selected title is skipped in the direction of travel. Example: items
        /// [Title, A, Title, B] with state 1 and a new selection of 2 move to 3, while going from 3
        /// to 2 moves to 1. Setting SelectedIndex raises this event again, so a run of titles is
        /// skipped one step at a time.
        /// </summary>
        static public void ComboBox_SelectedIndexChanged(object sender, EventArgs e, ref int state)
        {
            ComboBox comboBox = (ComboBox)sender;

            // An index of -1 means nothing is selected, and the state is left unchanged.
            if (comboBox.SelectedIndex == -1)
                return;

            if (comboBox.SelectedItem is TitleItem)
            {
                int iSelected = comboBox.SelectedIndex;

                if (iSelected > state) // moving Down
                {
                    // A title in the last position stays selected when moving down.
                    if (iSelected != comboBox.Items.Count - 1)
                        comboBox.SelectedIndex += 1;
                }
                else if (iSelected != 0) // moving Up and next item is not the first - so move just Up
                    comboBox.SelectedIndex -= 1;
                else // the first item i.e. title - propose to skip it
                {
                    if (comboBox.Items.Count > 1)
                    {
                        // Resetting the state to 0 makes the nested event for index 1 count as
                        // moving down, so a title at index 1 is skipped too.
                        state = 0; // hack to move Down
                        comboBox.SelectedIndex = 1;
                    }
                }
            }

            // Always records the final index, including the one reached by a nested call.
            state = comboBox.SelectedIndex;
        }
    }
}
