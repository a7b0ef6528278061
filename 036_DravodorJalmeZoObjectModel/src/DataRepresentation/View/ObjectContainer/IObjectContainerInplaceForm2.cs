using System.Windows.Forms;
using System.ComponentModel;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
	/// <summary>
	/// Интерфейс, расширяющий <see cref="IObjectContainerInplaceForm"/> новыми возможностями
	/// </summary>
	public interface IObjectContainerInplaceForm2: IObjectContainerInplaceForm
	{
		/// <summary>
		/// Setting Cancel suppresses the context menu.
		/// </summary>
		event CancelEventHandler BeforeContextMenuShown;
		SearchControls.IExtendedSearchControl ExtendedSearchControl { get; }

		bool ViewsFilterInfoControlVisible { get; set; }

		/// <summary>
		/// Если True - то jalmezo пытается игнорировать обрезку данных по объему полученных мастер записей
		/// Расчитан только для работы небольших объемов данных ... иначе можно положить сервер отжирая ОЗУ
		/// По умолчанию - False
		/// </summary>
		bool IgnoreFilterRestriction { get; set; }

		/// <summary>
		/// Если True - то даже в том случае когда выбранс подчиненный объект groupIndex => 1 превью формы отображаетс
		/// если же False - то в том случае когда выбран подчиненный объект groupIndex => 1 превью формы не отображается 
		/// </summary>
		bool? ForceShowFormPreview { get; set; }

		bool VirtualFolderStateVisualizationPanelVisible { get; set; }
	}
}
