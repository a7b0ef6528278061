namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom {
    /// <summary>
    /// Определяет простое выражение для отображения значения имеющее соответствующее
    /// форматированное представление.
    /// </summary>
    public class FormattedPrimitiveValueExpression : PrimitiveValueExpression {
        /// <summary>
        /// Инициализирует новый экземпляр класса.
        /// </summary>
        public FormattedPrimitiveValueExpression() { }

        /// <summary>
        /// Инициализирует новый экземпляр класса с указанным значением и отображаемым именем.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="displayName"></param>
        public FormattedPrimitiveValueExpression(object value, string displayName)
            : base(value) {
            // DisplayName is only the text shown to the user. Value is what takes part in the
            // search.
            this.DisplayName = displayName;
        }

        /// <summary>
        /// Определяет отображаемое имя значения выражения.
        /// </summary>
        public string DisplayName {
            get;
            set;
        }
    }
}
