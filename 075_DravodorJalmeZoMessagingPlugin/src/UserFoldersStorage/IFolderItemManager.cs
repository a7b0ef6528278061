/*
 * Disposable contract that exposes the session, browser form and Windows Forms control a folder
 * item manager works with.
 */
using System;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;

namespace Dravodor.JalmeZo.Messaging.Plugin.UserFoldersStorage
{
	internal interface IFolderItemManager : IDisposable
	{
		IJalmeZoSession JalmeZoSession { get; }
		IBrowserForm BrowserForm { get; }
		Control Control { get; }
	}
}
