using System.Collections.Generic;

namespace Dravodor.GalviNor.Provider.FPKProcessor
{
    /// <summary>
    /// Информация о ключе в секции словаря
    /// </summary>
    public class Dictionary
    {
        /// <summary>
        /// Ключ в секции, для которой нужно получить значения из закрытых pkey
        /// </summary>        
        public string Key { get; set; }
        /// <summary>
        /// Значения получаемых полей в закрытом pkey
        /// </summary>        
        public string Value { get; set; }

    }
}
