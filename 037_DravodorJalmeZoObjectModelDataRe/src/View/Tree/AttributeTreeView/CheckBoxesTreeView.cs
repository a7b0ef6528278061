using System;
using System.Windows.Forms;
using System.Drawing;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.AttributeTreeView
{
    /// <summary>
    /// Дерево с флажками, не обрабатывающее двойной щелчок по флажку
    /// </summary>
    internal class CheckBoxesTreeView : TreeView
    {
        /// <summary>
        /// Обработка сообщений системы Windows.
        /// </summary>
        /// <param name="m">Обрабатываемое сообщение</param>
        protected override void WndProc(ref Message m)
        {
            // A double-click on a checkbox would otherwise reach the native tree view, which can
            // leave the displayed check state out of step with the Checked value seen by the
            // control.
            if (m.Msg == 0x0203) // WM_LBUTTONDBLCLK
            {
                // The hit position is taken from the current cursor position, not from the message
                // parameters.
                Point p = this.PointToClient(Cursor.Position);
                if (this.HitTest(p).Location == TreeViewHitTestLocations.StateImage)
                {
                    // Cancel Double-click
                    m.Result = IntPtr.Zero;
                    return;
                }//if
            }//if

            // Every other message, including double-clicks outside the checkbox, keeps the normal
            // behaviour.
            base.WndProc(ref m);
        }//WndProc
    }//CheckBoxesTreeView
}//namespace
