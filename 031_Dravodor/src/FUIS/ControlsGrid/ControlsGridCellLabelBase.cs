/*
 * Holds a label-style cell's text and color before any control exists, then forwards them to the
 * control once a derived class assigns Control in CreateControl. Until then Text and TextColor
 * read and write the cached fields; afterwards they read from the control. It also supplies a
 * shared default location and a text-height measurement for derived classes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.FUIS.ControlsGrid.Interface;

namespace Dravodor.FUIS.ControlsGrid
{
    public class ControlsGridCellLabelBase : IControlsGridCellLabel, IControlsGridCell
    {
        private Color _TextColor;
        protected string _Value;



        public ControlsGridCellLabelBase(string value)
        {
            _Value = value;

            _TextColor = SystemColors.ControlText;
        }


        #region IControlsGridCellLabel 成员

        public string Text
        {
            get { return Control == null ? _Value : Control.Text; }
            // The cached value is kept current even after creation, so GetLabelHeight measures the
            // latest text.
            set { _Value = value; if (Control != null) Control.Text = value; }
        }

        public virtual Color TextColor
        {
            get { return ControlCreated == false ? _TextColor : Control.ForeColor; }
            set
            {
                _TextColor = value;

                if (ControlCreated == false) return;

                Control.ForeColor = value;
            }
        }

        #endregion


        /// <summary>
        /// Does nothing here, so Control stays null and ControlCreated false unless a derived class
        /// overrides it.
        /// </summary>
        public virtual void CreateControl()
        {

        }


        #region IControlsGridCell 成员

        public virtual bool ControlCreated
        {
            get { return Control != null; }
        }

        public virtual Control Control { get; protected set; }


        public object Tag
        {
            // Tag is stored only on the control, so it is usable only after CreateControl has
            // assigned Control.
            get { return Control.Tag; }
            set { Control.Tag = value; }
        }


        public IControlsGridDataSite ControlsGridDataSite { get; set; }

        public virtual bool ReadOnly { get; set; }


        #endregion


        #region 样式相关
        /// <summary>Label相关</summary>
        public Point DefaultLocation
        {
            get
            {
                return new Point(12, 6);
            }
        }


        public int GetLabelHeight(Control control)
        {
            int height = 0;
            using (Graphics g = control.CreateGraphics())
            {
                // Rounds the measured height up; for example, 13.2 becomes 14 pixels.
                height = (int)Math.Ceiling(g.MeasureString(this._Value, control.Font).Height);
            }

            return height;
        }
        #endregion
    }
}
