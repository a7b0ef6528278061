/*
 * Makes a saved view the default for its parent container once the view has been saved to the
 * server successfully. Only a true defaultChecked hooks the holder. The handlers read the
 * container tag stored on the view, call SetDefaultView, and unhook after the first successful
 * server save or when the holder is disposed.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Views
{
	internal class CustomizeViewDeferredSaver
	{
		private IObjectHolder _Holder;
     
		public CustomizeViewDeferredSaver(IObjectHolder holder, bool defaultChecked)
		{
			if (!defaultChecked) return;

			_Holder = holder;

			_Holder.AfterSave += holder_AfterSave;
			_Holder.Disposing += holder_Disposing;
		}

		private void holder_Disposing(object sender, EventArgs e)
		{
			_Holder.AfterSave -= holder_AfterSave;
			_Holder.Disposing -= holder_Disposing;
		}

		//після збереження об'єкта
		private void holder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
		{
			// Local or failed saves keep the subscription, so a later successful server save still
			// sets the default.
			if(e.SavingToServer && e.Succeeded)
			{
				DS.TPropertyTag containerTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromInt32(_Holder[ApplicationServer.ObjectDataManagment.Views.Schema.StoredView.Attributes.ContainerTag.Tag].IntValue);
				_Holder.Session.ViewsManager.SetDefaultView(_Holder.Id, _Holder.Parent.Id, containerTag);

				_Holder.AfterSave -= holder_AfterSave;
			}
		}
	}
	}
