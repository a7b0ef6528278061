using System;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook.Hosting
{
    using Dravodor.JalmeZo.ApplicationServer.Messaging.TransportHosting;

    /// <summary>
    /// Представляет узел провайдеров-поставщиков контекстов адресной книги.
    /// </summary>
    internal sealed class Host
    {
        #region Fields

        private TransportHost _TransportHost;

        #endregion

        #region .ctors

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Host"/>.
        /// </summary>
        /// <param name="transportHost">Сервер обмена почтовыми сообщениями</param>
        public Host(TransportHost transportHost)
        {
            _TransportHost = transportHost;
        }

        #endregion

        private bool _ForEachProvidersSupplier(Predicate<IProvidersSupplier> action)
        {
            // Определяем колекцию поставщиков контекстов адресной книги
            return
                _TransportHost.ForEachTransportProvider(
                    (transportProvider) =>
                        {
                            IProvidersSupplier providersSupplier = transportProvider.AddressBookProvidersSupplier;
                            if (providersSupplier == null)
                            {
                                return true;
                            }

                            return action(providersSupplier);
                        });
        }

        /// <summary>
        /// Выполняет итерацию по всем экземплярам провайдеров-поставщиков контекстов адрес○ной книги, 
        /// вызывая метод <paramref name="action"/> для каждого из них.
        /// </summary>
        /// <param name="addrType">Тип адреса для фильтрации итераций</param>
        /// <param name="action">Метод для вызова при итерации</param>
        /// <returns>Стоит ли продолжить итерацию экземпляров провайдеров-поставщиков контекстов адресной книги</returns>
        public bool ForEachProvider(string addrType, Predicate<IProvider> action)
        {
            // Only transports that list addrType (compared case-insensitively) are visited; the
            // others return true so the outer loop carries on.
            return _TransportHost.ForEachTransportProvider(transportProvider =>
            {
                string[] addressTypes = transportProvider.AddressTypes;
                Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.IProvider addrTypeProvider = null;

                for (int j = 0; j < addressTypes.Length; j++)
                {
                    if (string.Compare(addressTypes[j], addrType, true) == 0)
                    {
                        addrTypeProvider = transportProvider;
                        break;
                    }
                }

                if (addrTypeProvider == null)
                {
                    return true;
                }

                IProvidersSupplier providersSupplier = addrTypeProvider.AddressBookProvidersSupplier;
                if (providersSupplier == null)
                {
                    return true;
                }

                IProvider[] providers = providersSupplier.Providers;

                for (int i = 0; i < providers.Length; i++)
                {
                    // A false from the action stops this transport and, through the returned
                    // false, the whole iteration.
                    if (!action(providers[i]))
                    {
                        return false;
                    }
                }

                return true;
            });
        }

        /// <summary>
        /// Выполняет итерацию по всем экземплярам провайдеров-поставщиков контекстов адресной книги, 
        /// вызывая метод <paramref name="action"/> для каждого из них.
        /// </summary>
        /// <param name="action">Метод для вызова при итерации</param>
        /// <returns>Стоит ли продолжить итерацию экземпляров провайдеров-поставщиков контекстов адресной книги</returns>
        public bool ForEachProvider(Predicate<IProvider> action)
        {
            return _ForEachProvidersSupplier((providersSupplier) =>
                                                {
                                                    foreach (IProvider provider in providersSupplier.Providers)
                                                    {
                                                        if (!action(provider))
                                                        {
                                                            return false;
                                                        }
                                                    }

                                                    return true;
                                                });
        }
    }
}
