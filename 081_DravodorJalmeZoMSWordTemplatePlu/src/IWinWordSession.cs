/*
 * Declares the contract for a Word interop session that opens documents, starts and ends the
 * session, and manages named command-bar toolbars and their buttons.
 */
namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    using System.Drawing;

    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Word;

    public interface IWinWordSession
    {
        Document OpenDocument(string fileName, bool createNew);

        _Application WordApp { get; }

        void BeginSession();
        void EndSession(bool quit);
        bool SessionStarted { get; }

        CommandBar AddToolbar(string name);
        void ShowToolbar(string name, bool bShow);
        void RemoveToolbar(string name);

        /// <summary>
        /// Both button methods take a CommandBar, such as the one AddToolbar returns.
        /// </summary>
        CommandBarButton GetButtonByName(CommandBar toolBar, string buttonName);
        CommandBarButton AddButton(CommandBar toolBar, MsoButtonStyle buttonStyle, string buttonName, Image buttonImage);

        void Release();
    }
}
