/*
 * On first access, builds the closing pages of the wizard in this order: a confirmation page, an
 * actions page and the finish page from the shared factory.
 */
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
	class ФабрикаПоследнихСтраниц
	{
		private ФабрикаФинишнойСтраницы _ФабрикаФинишнойСтраницы;
		private Page[] _ПоследниеСтраницы;

		public ФабрикаПоследнихСтраниц(ФабрикаФинишнойСтраницы фабрикаФинишнойСтраницы)
		{
			_ФабрикаФинишнойСтраницы = фабрикаФинишнойСтраницы;
		}

		public Page[] ПоследниеСтраницы
		{
			get
			{
				// Built only once; later calls return the same array and the same page instances.
				if ( _ПоследниеСтраницы == null )
				{
					_ПоследниеСтраницы = new Page[3];
					_ПоследниеСтраницы[0] = new ActionsConfirmationPage();
					_ПоследниеСтраницы[1] = new ActionsPage();
					_ПоследниеСтраницы[2] = _ФабрикаФинишнойСтраницы.ФинишнаяСтраница;
				}

				return _ПоследниеСтраницы;
			}
		}
	}
}
