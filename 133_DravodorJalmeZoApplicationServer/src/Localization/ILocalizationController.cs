/*
 * Disposable localization controller whose second initialization phase takes a session factory. It
 * also reports whether localizable properties need revalidation.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Localization
{
    internal interface ILocalizationController : IDisposable
    {
        void InitializePhase2( ISessionFactory sessionFactory );
        bool LocalizablePropertiesRevalidationRequired { get; }

    };
}
