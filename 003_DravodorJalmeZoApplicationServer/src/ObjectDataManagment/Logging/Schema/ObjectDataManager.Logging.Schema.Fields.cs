using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Logging.Schema
{
    public static class Categories
    {
        /// <summary>
        /// Not readonly, so any code can reassign this OID.
        /// </summary>
        public static DS.OID LogSettings = OID.FromString("000000046301CF47CC794C3D8312DB49F7C7E6B8");
    }






    public static class PropertyTags
    {
        /// <summary>
        /// Cвойство отвечающее за количество сообщений, которое может одновременно находиться в памяти.
        /// </summary>
        /// 
        public static readonly DS.TPropertyTag MaximumMessageCount = new DS.TPropertyTag() { Id = unchecked((int)0xffff808b), Type = 0x0003 };

        /// <summary>
        /// Cвойство отвечающее за срок жизни сообщения в хранилище сообщений, по истечении которого, оно (сообщение) удаляется.
        /// </summary>
        public static readonly DS.TPropertyTag MessageLifetime = new DS.TPropertyTag() { Id = unchecked((int)0xffff808a), Type = 0x001F };

    }
}
