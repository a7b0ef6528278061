using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema
{
    /// <summary>
    /// Описание сводных папок инкапсулирующихся в объекты
    /// </summary>
    public static class FoldersInObjects
    {
        /// <summary>
        /// Сводная папка к контролю 
        /// </summary>
        public static DS.TPropertyTag ToControl = PropertyTag.FromUInt32(0x76440F00);//1984171776
        /// <summary>
        /// Сводная папка контроль
        /// </summary>
        public static DS.TPropertyTag Control = PropertyTag.FromUInt32(0x7ECE0F00);
        /// <summary>
        /// Сводная папка снятых с контроля
        /// </summary>
        public static DS.TPropertyTag TakenOffFromControl = PropertyTag.FromUInt32(0x50310F00);//1345392384
    }
}
