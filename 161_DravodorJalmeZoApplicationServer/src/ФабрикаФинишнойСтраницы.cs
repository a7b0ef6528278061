/*
 * Creates one ФинишнаяСтраница on first access and returns that same instance afterwards, so every
 * caller, including the uninstall page and the last-pages factory, shares a single finish page.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.КомпонентыНастройки;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
	class ФабрикаФинишнойСтраницы
	{
		private ФинишнаяСтраница _ФинишнаяСтраница;

		public ФинишнаяСтраница ФинишнаяСтраница
		{
			get
			{
				if ( _ФинишнаяСтраница == null )
				{
					_ФинишнаяСтраница = new ФинишнаяСтраница();
				}
				return _ФинишнаяСтраница;
			}
		}
	}
}
