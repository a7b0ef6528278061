using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
    /// Extends form with window operations.
    /// </summary>
    public interface IWindowForm : IForm, IDisposable
    {
        /// <summary>
        /// Show non-modal window form.
        /// </summary>
        void Show();
        /// <summary>
        /// Show non-modal window form with a given owner.
        /// </summary>
        /// <param name="parent">Owner window form.</param>
        void Show(IWin32Window parent);
        /// <summary>
        /// Show modal window form.
        /// </summary>
        /// <returns>Dialog result.</returns>
        DialogResult ShowModal();
        /// <summary>
        /// Show modal window form with a given owner.
        /// </summary>
        /// <param name="parent">Owner.</param>
        /// <returns>Dialog result.</returns>
        DialogResult ShowModal(IWin32Window parent);
        /// <summary>
        /// Return form representation.
        /// Do not use this property for change anything in form.
        /// Only informations, obtained from controls placed in the form
        /// are correct.
        /// </summary>
        Form Form { get; }
        /// <summary>
        /// Activates and displays this form.
        /// </summary>
        void Activate();
    }
}
