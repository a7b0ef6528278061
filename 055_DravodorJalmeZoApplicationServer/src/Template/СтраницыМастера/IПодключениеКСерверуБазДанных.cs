/*
 * Two wizard contracts: the first exposes a page of the second type, which holds a settable
 * connection string and a settable array of following Page objects.
 */
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.СтраницыМастера
{
	public interface IПодключениеКСерверуБазДанных
	{
		IПроцессПодключенияКСерверуБазДанных СтраницаПроцессаПодключения
		{
			get;
		}
	}

	public interface IПроцессПодключенияКСерверуБазДанных
	{
		Page[] СледующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора
		{
			get;
			set;
		}

		string СтрокаПодключения
		{
			get;
			set;
		}
	}
}
