using System;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders
{
	/// <summary>
	/// Work that has to wait until an object is saved: once attached, <see cref="Save"/> runs after
	/// the object's next successful save. The base Save detaches, so the work runs once.
	/// </summary>
	public abstract class BaseObjectHolderDefferedSaver : IDisposable
	{
		private IObjectHolder _ObjectHolder;

		public void Attach(IObjectHolder objectHolder)
		{
			_Detach();
			_ObjectHolder = objectHolder;
			_ObjectHolder.AfterSave += _ObjectHolder_AfterSave;
			_ObjectHolder.Disposing += _ObjectHolder_Disposing;
		}

		private void _ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
		{
			if (e.Succeeded)
				Save();
		}

		private void _ObjectHolder_Disposing(object sender, EventArgs e)
		{
			_Detach();
		}

		public virtual void Save()
		{
			_Detach();
		}

		private void _Detach()
		{
			if (_ObjectHolder == null)
				return;
			_ObjectHolder.AfterSave -= _ObjectHolder_AfterSave;
			_ObjectHolder.Disposing -= _ObjectHolder_Disposing;
			_ObjectHolder = null;
		}

		public void Dispose()
		{
			_Detach();
		}
	}
}
