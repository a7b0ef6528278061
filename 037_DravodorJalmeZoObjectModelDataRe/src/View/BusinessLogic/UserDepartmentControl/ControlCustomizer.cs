using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl
{
    /// <summary>
    /// Control customizer for CORE DataRepresentation CIs
    /// </summary>
    public class ControlCustomizer
    {
        #region Members

        /// <summary>
        /// Control objecte
        /// </summary>
        private Control _Control = null;

        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="control">control</param>
        public ControlCustomizer(Control control)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            _Control = control;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Moves first control next to another control
        /// </summary>
        /// <param name="control">control</param>
        public virtual void MoveRightTo(Control control)
        {
            // Leaves a 6-pixel gap, e.g. a target at Left 200 gives a right edge of 194.
            int offset = control.Left - 6;
            _Control.Left = offset - _Control.Width;
        }

        /// <summary>
        /// Resizes the first control to cover all remaining space till the second control
        /// </summary>
        /// <param name="control">control</param>
        public void ResizeRightTo(Control control)
        {
            AnchorStyles savedAnchor = _Control.Anchor;
            // Dropping the right anchor keeps the layout engine from recomputing the right margin
            // while the width changes.
            _Control.Anchor &= ~AnchorStyles.Right;
            int offset = control.Left - 6;
            //отдаем его ширину...
            _Control.Width += offset - _Control.Right;
            // The original anchor comes back so later resizing of the parent behaves as before.
            _Control.Anchor = savedAnchor;
        }

        #endregion
    }
}
