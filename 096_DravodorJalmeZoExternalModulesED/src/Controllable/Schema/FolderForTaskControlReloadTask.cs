using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema
{
    ///<summary>
    /// Данная папка необходима для отправки сигнала о необходимости обновить информацию о контрольных заданиях в объектах
    /// Пока папка добавляется в контекст каждое обновление каждого контрольного задания создает новый тип перерасчета (новый объект)
    ///</summary>
    public static class FolderForTaskControlReloadTask
    {
        /// <summary>
        /// Fixed folder OID whose presence in the context signals that control task information in
        /// objects must be recalculated.
        /// </summary>
        public static readonly DS.OID ID = OID.FromString("000000009A694B40335641CC9C6E0F1690AB8D89");
    }
}
