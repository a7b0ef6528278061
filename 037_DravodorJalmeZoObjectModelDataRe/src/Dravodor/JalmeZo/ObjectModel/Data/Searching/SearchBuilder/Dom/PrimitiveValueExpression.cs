using System;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom {
    /// <summary>
    /// Определяет простое выражения представляющих однозначное значение.
    /// </summary>
    public class PrimitiveValueExpression : Expression {
        /// <summary>
        /// Инициализирует новый экземпляр класса.
        /// </summary>
        public PrimitiveValueExpression() { }

        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// указанным значением.
        /// </summary>
        /// <param name="value"></param>
        public PrimitiveValueExpression(Object value) {
            // Value is stored as given, and null is accepted. Date operations later cast it to
            // DateTime.
            this.Value = value;
        }

        /// <summary>
        /// Определяет значение.
        /// </summary>
        public Object Value {
            get;
            set;
        }
    }
}
