using System;
using Dravodor.JalmeZo.Messaging.CryptoPlugin;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{ 
    /// <summary>
    /// Исключение, возникающее при ошибках шифрования / подписи.
    /// </summary>
    [Serializable]
    public class FPKCryptedException : Exception
    {
        /// <summary>
        /// Информация об ошибке
        /// </summary>
        public FpkPluginErrorInfo ErrorInfo { get; protected set; }

        /// <summary>
        /// Создает екземляр <see cref="FPKCryptedException"/> с
        /// заданной информацией об ошибке.
        /// </summary>
        /// <param name="errorInfo">Информация об ошибке</param>
        public FPKCryptedException(FpkPluginErrorInfo errorInfo)
        {
            // Only this constructor and the message-plus-info one set ErrorInfo. With the other
            // constructors it stays null, so handlers must check it before use. Here the exception
            // message is the base class default, because no text is passed.
            ErrorInfo = errorInfo;
        }

        /// <summary>
        /// Создает екземляр <see cref="FPKCryptedException"/> с
        /// заданным сообщением.
        /// </summary>
        /// <param name="message">Сообщение</param>
        public FPKCryptedException(string message)
            : base(message)
        { }

        /// <summary>
        /// Создает екземляр <see cref="FPKCryptedException"/> с
        /// заданным сообщением и информацией об ошибке.
        /// </summary>
        /// <param name="message">сообщение</param>
        /// <param name="errorInfo">Информация об ошибке</param>
        public FPKCryptedException(string message, FpkPluginErrorInfo errorInfo)
            : base(message)
        {
            // Both the text and the error info are kept, so handlers can show the message and
            // still inspect ErrorInfo.
            ErrorInfo = errorInfo;
        }

        /// <summary>
        /// Создает екземляр <see cref="FPKCryptedException"/> с
        /// заданным сообщением и внутренним екземпляром исключения.
        /// </summary>
        /// <param name="message">сообщение</param>
        /// <param name="inner">Внутренний екземпляр исключения</param>
        public FPKCryptedException(string message, Exception inner)
            : base(message, inner)
        { }

        /// <summary>
        /// Создает екземпляр <see cref="FPKCryptedException"/>, 
        /// используя данные сериализации.
        /// </summary>
        /// <param name="info">информация о сериализации</param>
        /// <param name="context">контекст сериализации</param>
        protected FPKCryptedException(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            ErrorInfo = (FpkPluginErrorInfo)info.GetValue("ErrorInfo", typeof(FpkPluginErrorInfo));
        }

        /// <summary>
        /// Заполняет данные сериализации, включая информацию об ошибке.
        /// </summary>
        /// <param name="info">информация о сериализации</param>
        /// <param name="context">контекст сериализации</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ErrorInfo", ErrorInfo, typeof(FpkPluginErrorInfo));
        }
    }
}
