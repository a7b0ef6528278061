
namespace Dravodor.JalmeZo.Messaging.Plugin
{
    /// <summary>
    /// Имена действий.
    /// </summary>
    /// 
    public static class ActionNames
    {
        /// <summary>
        /// A const is copied into calling assemblies at compile time. The static readonly fields
        /// below are read at run time.
        /// </summary>
        public const string AddExistingMail = "Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ActionNames.AddExistingMail";

        /// <summary>
        /// Отвечает на сообщение.
        /// </summary>
        public static readonly string Reply = "Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ActionNames.Reply";

        /// <summary>
        /// Отвечает на сообщение всем.
        /// </summary>
        public static readonly string ReplyToAll = "Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ActionNames.ReplyToAll";

        /// <summary>
        /// Перенаправляет сообщение.
        /// </summary>
        public static readonly string Forward = "Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ActionNames.Forward";

        /// <summary>
        /// Печатает сообщение.
        /// </summary>
        public static readonly string Print = "Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ActionNames.Print";

        /// <summary>
        /// Свойства подписи: Увеличить приоритет.
        /// </summary>
        public static readonly string SignatureIncrementPriority = "Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ActionNames.SignatureIncrementPriority";

        /// <summary>
        /// Свойства подписи: Уменьшить приоритет.
        /// </summary>
        public static readonly string SignatureDecrementPriority = "Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ActionNames.SignatureDecrementPriority";

        /// <summary>
        /// Сохранить в формате.
        /// </summary>
        public static readonly string SaveAs = "Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ActionNames.SaveAs";

        /// <summary>
        /// Удаление сообщения в корзину.
        /// </summary>
        public static readonly string MoveToWastebasket = "Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ActionNames.MoveToWastebasket";
    }
}
