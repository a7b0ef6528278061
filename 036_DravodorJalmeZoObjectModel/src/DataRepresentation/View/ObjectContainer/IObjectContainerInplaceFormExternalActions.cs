using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
	/// <summary>
	/// Интерфейс, расширяющий <see cref="IObjectContainerInplaceForm"/> внешними действиями
	/// Применяется для расширения контейнера объектов действиями, описанными пользователем
	/// </summary>
	public interface IObjectContainerInplaceFormExternalActions
	{
		/// <summary>
		/// Takes any number of actions, including none, since params accepts an empty array.
		/// </summary>
		void AddExternalAction(params FUIS.Action[] actions);
	}
}
