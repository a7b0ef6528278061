namespace JalmeZo.WebApi.Interfaces.Documents
{
	/// <summary>
	/// Расширнное описание документа
	/// </summary>
	public class AdvancedDocumentDescription
	{
		/// <summary>
		/// Наименование документа для отображения
		/// </summary>
		public string DisplayName { get; set; }
		/// <summary>
		/// Признак наличия вложения документа
		/// </summary>
		public bool HasAttach { get; set; }
		/// <summary>
		/// Перечень доп.полей
		/// </summary>
		public FieldDescription[] Fields { get; set; }
	}

	/// <summary>
	/// Расширнное описание поля документа
	/// </summary>
	public class FieldDescription
	{
		/// <summary>
		/// Имя поля для отображения 
		/// </summary>
		public string DisplayName;
		/// <summary>
		/// Формат поля
		/// </summary>
		public FieldFormat Format;
		/// <summary>
		/// Тег поля
		/// </summary>
		public string Tag;
		/// <summary>
		/// Признак только для чтения
		/// </summary>
		public bool ReadOnly;
		/// <summary>
		/// Признак, скрывающий отображение поля
		/// </summary>
		public bool Hidden;
		/// <summary>
		/// Признак, установки обязательности значения
		/// </summary>
		public bool ValueRequired;
		/// <summary>
		/// Символ используемой валюты, если поле типа Currency
		/// </summary>
		public string CurrencySymbol;
		/// <summary>
		/// Минимальное значение для свойств типа Int32 и Double
		/// </summary>
		public double? Minimum;
		/// <summary>
		/// Максимальное значение для свойств типа Int32 и Double
		/// </summary>
		public double? Maximum;
		/// <summary>
		/// Количество десятичных знаков для свойств типа Double
		/// </summary>
		public int? NumberOfDecimalPlaces;
		/// <summary>
		/// Признак возможности редактирования поля
		/// </summary>
		public bool CanModify;
		/// <summary>
		/// Значение поля
		/// </summary>
		public object Value;

		/// <summary>
		/// Lists every field in one line for logging; nullable members with no value print as
		/// empty, so for example "Minimum:;" means no lower bound was set.
		/// </summary>
		public override string ToString()
		{
			// Value is printed through its own ToString, so arrays and complex objects show their
			// type name, not their contents.
			return $"DisplayName:{DisplayName}; Format:{Format}; Tag:{Tag}; ReadOnly:{ReadOnly}; "+
						$"Hidden:{Hidden}; ValueRequired:{ValueRequired}; CurrencySymbol:{CurrencySymbol}; " +
							$"Minimum:{Minimum}; Maximum:{Maximum}; NumberOfDecimalPlaces:{NumberOfDecimalPlaces}; " +
								$"CanModify:{CanModify}; Value:{Value};";
		}
	}

	/// <summary>
	/// Простое описание объекта (документа)
	/// </summary>
	public class Record
	{
		/// <summary>
		/// OID объекта (документа)
		/// </summary>
		public string OID { get; set; }
		/// <summary>
		/// Имя объекта (документа) для отображения
		/// </summary>
		public string DisplayName { get; set; }
	}
}
