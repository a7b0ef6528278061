using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты
{
	/// <summary>
	/// A list view that paints through a back buffer, so owner-drawn rows do not flicker when the list is rebuilt.
	/// </summary>
	internal class ОтображаемыйСписокСДвойнойБуфферизацией : ListView
	{
		public ОтображаемыйСписокСДвойнойБуфферизацией()
		{
			DoubleBuffered = true;
		}
	}
}
