/*
 * Declares the contract for a form that shows an object container through an IObjectContainerView
 * and offers commands to create, append references to, delete, open and load objects. Each of
 * these five commands has a Before event of type CancelEventHandler, whose handlers can set
 * Cancel. Loading and deleting also have After events of plain EventHandler type.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
	/// <summary>
	/// интерфейс контейнера объектов
	/// </summary>
	public interface IObjectContainerInplaceForm
	{
		/// <summary>
		/// FormManager can be set, unlike ActionManager and ObjectContainerView, which are
		/// read-only.
		/// </summary>
		Plugins.Forms.IFormManager FormManager { get; set; }
		Plugins.Commands.IActionManager ActionManager { get; }
		IObjectContainerView ObjectContainerView { get; }

		Data.IAttributeDescriptionHolder ContainerAttribute { get; }

		void CreateObject();
		void AppendObjectsReferences();
		void DeleteSelectedObjects();
		void OpenSelectedObjects();

		void LoadObjectContainer();

		event CancelEventHandler BeforeOpenSelectedObjects;
		event CancelEventHandler BeforeLoadObjectContainerColumns;
		event CancelEventHandler BeforeLoadObjectContainer;
		event EventHandler AfterLoadObjectContainer;
		event CancelEventHandler BeforeAppendObjectsReferences;
		event CancelEventHandler BeforeCreateObject;
		event CancelEventHandler BeforeDeleteSelectedObjects;
		event EventHandler AfterDeleteSelectedObjects;
		event EventHandler AfterColumnsLoad;
		event ViewCangedEventHandler ViewChanged;

		void Reload();

		bool SearchPanelVisible { get; set; }
		Button SearchCloseButton { get; }

		event OpeningChildFormEventHandler OpeningChildForm;

		/// <summary>
		/// Two answers come back from one call for the given holder: the bool result and
		/// objectCreationAllowed through the out parameter.
		/// </summary>
		bool IsVirtualContainer(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder holder, 
			out bool objectCreationAllowed);

		bool IsObjectCreationInContainerAllowed {get; }

		Plugins.Forms.IFormsSupport FormPreviewSupport { get; }
	}


	public delegate void OpeningChildFormEventHandler(object sender, OpeningChildFormEventArgs e);
	public delegate void ViewCangedEventHandler(object sender, ViewCangedEventArgs e);
}
