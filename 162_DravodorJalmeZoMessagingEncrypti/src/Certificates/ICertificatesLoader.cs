using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data;
namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Certificates
{
    /// <summary>
    /// Tells callers where a loader gets its certificates from.
    /// </summary>
    public enum LoaderTypes
    {
        /// <summary>
        /// Загрузчик по-умолчанию (чаще всего из адрес-бука).
        /// </summary>
        Default,
        /// <summary>
        /// Загрузчик из бинарного сертификата, который хранится в свойстве этого же объекта-получателя.
        /// </summary>
        ByBinarySertificate,
    }
    /// <summary>
    /// Results are valid only after Load and are replaced by the next Load call.
    /// </summary>
    public interface ICertificatesLoader
    {
        void Load(IObjectHolder messageObject, AddressDescription from, AddressDescription[] to);
        IList<UserCertificate> ProblemCertificates { get; }

        Dictionary<string, string> RecipientsAdressesErrorsDescriptions { get; }
        /// <summary>
        /// The acting user's own addresses, used to recognise the sender among recipients.
        /// </summary>
        string[] RealUserAddresses { get; }

        IEnumerable<string> RecipientsAddresses { get; }
        IEnumerable<UserCertificate> Certificates { get; }
        LoaderTypes LoaderType { get; }
    }


    /// <summary>
    /// Returns false when no binary certificate exists for the address.
    /// </summary>
    public interface IOneSertificateLoader
    {
        bool TryFind(string address, out byte[] sert);
    }
}
