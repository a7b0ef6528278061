using System;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.QRCodes.Plugin;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
	/// <summary>
	/// Вспомогательный класс для работы с форматом QR кодов Phantom
	/// </summary>
	internal class QRPhantomHelper
	{
		private IViewSite _ViewSite;

		/// <summary>
		/// Создает экземпляр <see cref="QRPhantomHelper"/>
		/// </summary>
		/// <param name="viewSite">информация об окружении вокруг представления объекта в интерфейсе</param>
		public QRPhantomHelper(IViewSite viewSite)
		{
			// A null view site is rejected here, so an instance always has one.
			this._ViewSite = viewSite
				?? throw new ArgumentNullException(nameof(viewSite));
		}


		/// <summary>
		/// Получает компонент QRCode для подстановки кода
		/// </summary>
		/// <param name="basePropControl">контрол с карточкой объекта</param>
		/// <returns>форма <see cref="IQRCodesPhantomForm"/>, иначе null</returns>
		public IQRCodesPhantomForm GetQRCodesPhantomForm(out BasePropertiesControl basePropControl)
		{
			IQRCodesPhantomForm phantomInplaceForm = null;
			basePropControl = null;

			if (this._ViewSite != null && this._ViewSite.ContextForm != null)
			{
				basePropControl = this._ViewSite.ContextForm as BasePropertiesControl;

				if (basePropControl != null)
				{
					IInplaceFormCollectionContainer inplaceFormCollectionContainer = basePropControl.InplaceFormCollectionContainer;
					if (inplaceFormCollectionContainer != null)
					{
						// The form is looked up by its fixed type-name string, so renaming that
						// class makes this lookup return null.
						IInplaceFormView phantomQrCodesFormView = inplaceFormCollectionContainer.GetFormView("Dravodor.JalmeZo.QRCodes.Plugin.PhantomInplaceForm");
						if (phantomQrCodesFormView != null)
						{
							// A hard cast: a registered form that does not implement
							// IQRCodesPhantomForm throws InvalidCastException.
							phantomInplaceForm = (IQRCodesPhantomForm)phantomQrCodesFormView.InplaceForm;
						}
					}
				}
			}
			return phantomInplaceForm;
		}
	}
}
