/*
 * Picks the solution culture at server start and decides whether localizable properties must be
 * refilled from resources. The constructor reads the stored solution culture and the last applied
 * culture from the localization settings object and applies the stored one to the current thread.
 * When no culture is stored, it falls back to a culture named in the license. InitializePhase2,
 * called later with a session factory, makes sure the settings object exists and writes back any
 * culture values the constructor found missing. Dispose restores the culture that was current
 * before construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Dravodor.FUIS.Localization;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Localization.Schema;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;

using DS;

namespace Dravodor.JalmeZo.ApplicationServer.Localization
{
    internal class Controller : ILocalizationController, IDisposable
    {
        #region //Public

        /// <summary>
        /// Runs once before the type is first used, registering ru, en and uk as the supported
        /// application locales.
        /// </summary>
        static Controller()
        {
            string[] supportedAppLocales = new string[]
            {
                "ru",
                "en",
                "uk",
            };
            LocalizationManager.SetSupportedApplicationLocales(supportedAppLocales);
        }

        #region static //Public

        /// <summary>
        /// Применяет решение для текущего потока
        /// </summary>
        public static void ApplyLocalizationToCurrentThread()
        {
            LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
        }
        
        /// <summary>
        /// Решение
        /// </summary>
        /// <remarks>
        /// Только для текущего потока
        /// </remarks>
        public static CultureInfo CurrentCulture
        {
            get
            {
                return LocalizationManager.CurrentCulture;
            }
            set
            {
                LocalizationManager.CurrentCulture = value;
            }
        }
        
        #endregion

        public Controller(IUserConnection userConnection, License license)
        {
            // Saved so Dispose can undo the culture change made below.
            _OriginalCultureInfo = Controller.CurrentCulture;

            // The transaction is committed only when the block completes normally; an exception
            // leaves it uncommitted.
            Locker locker = new AutoTransactionLocker(userConnection);
            using (locker)
            {
                // Both tags are requested for one object, so props[0][0] is the solution culture
                // and props[0][1] the last applied culture.
                DS.ObjectProperty[][] props = locker.Connection.GetObjectProperties(
                    new DS.OID[]{LocalizationSettings.Category.ObjectOID},
                    new UserPropertyTag[]{
                        new UserPropertyTag(LocalizationSettings.Attributes.SolutionCultureTag),
                        new UserPropertyTag(LocalizationSettings.Attributes.LastAppliedSolutionCultureTag)});
                // Only a string8 value counts as a stored culture; anything else takes the license
                // fallback branch.
                if (props != null && props[0] != null && props[0][0].Value.Discriminator == DS.ptString8.ConstVal)
                {
                    string cultureName = props[0][0].Value.GetstrVal();
                    if (!String.IsNullOrEmpty(cultureName))
                    {
                        // Set as soon as the name is non-empty, even if it later fails to parse or
                        // apply, so InitializePhase2 will not overwrite the stored name.
                        _SolutionCultureNameWasReadSuccessfully = true;

                        CultureInfo cultureInfo;
                        try
                        {
                            cultureInfo = CultureInfo.GetCultureInfoByIetfLanguageTag(cultureName);
                        }
                        catch (ArgumentException ex)
                        {
                            // An unknown IETF tag is only logged, and the thread keeps its
                            // previous culture.
                            MainTraceSource.Instance.TraceError(Resource.SolutionCultureApplyingFailure, ex.Message);
                            cultureInfo = null;
                        }
                        if (cultureInfo != null)
                        {
                            try
                            {
                                Controller.CurrentCulture = cultureInfo;
                                MainTraceSource.Instance.TraceVerbose(Resource.SolutionLocalizationHasBeenChangedTo, cultureName);
                            }
                            catch (System.Threading.ThreadAbortException)
                            {
                                // A thread abort is rethrown so the general catch below does not
                                // treat it as a culture failure.
                                throw;
                            }
                            catch (Exception ex)
                            {
                                MainTraceSource.Instance.TraceError(Resource.SolutionCultureApplyingFailure, ex.Message);
                            }
                        }
                    }

                    if (!_SolutionCultureNameWasReadSuccessfully)
                    {
                        // An empty stored name forces revalidation; InitializePhase2 then stores
                        // the current culture as both solution and last applied culture.
                        _LocalizablePropertiesRevalidationRequired = true;
                    }
                    else
                    {
                        if (props[0][1].Value.Discriminator == DS.ptString8.ConstVal)
                        {
                            _LastAppliedSolutionLocalizationName = props[0][1].Value.GetstrVal();
                        }
                        // With no record of a previously applied culture, the properties are
                        // assumed stale.
                        if (String.IsNullOrEmpty(_LastAppliedSolutionLocalizationName))
                        {
                            _LocalizablePropertiesRevalidationRequired = true;
                        }
                        else
                        {
                            // If the stored culture failed to apply, this compares the thread's
                            // earlier culture, not the stored one.
                            string currentSolutionIetf = Controller.CurrentCulture.IetfLanguageTag;
                            // A revalidation is needed when the active culture IETF tag differs from
                            // the one last applied; for example, "en" against "ru" gives true.
                            _LocalizablePropertiesRevalidationRequired = currentSolutionIetf != _LastAppliedSolutionLocalizationName;
                        }
                    }
                }
                else
                {
                    string localizationNameFromLicense;

                    // The license info value under "Localization" is taken as an IETF tag; a
                    // missing or blank value leaves the current culture as it is.
                    if (license.TryGetInfoValue(_LOCALIZATION_LICENSE_KEY, out localizationNameFromLicense) && !String.IsNullOrWhiteSpace(localizationNameFromLicense))
                    {
                        try
                        {
                            CurrentCulture = CultureInfo.GetCultureInfoByIetfLanguageTag(localizationNameFromLicense);
                        }
                        catch (ArgumentException ex)
                        {
                            MainTraceSource.Instance.TraceError(Resource.SolutionCultureApplyingFailure, ex.Message);
                        }
                    }

                    // With no stored culture, revalidation is always required in this branch.
                    _LocalizablePropertiesRevalidationRequired = true;
                }

                locker.CommitTransaction();
            }
        }

        /// <summary>
        /// Сделать необходимую пост-обработку
        /// </summary>
        public void InitializePhase2(ISessionFactory sessionFactory)
        {
            // Validation runs first so the settings object exists before its properties are set
            // below.
            using (ISession session = sessionFactory.CreateInternalAdministrativeSession())
            {
                DataValidator validator = new DataValidator(session.ObjectDataManager);
                validator.Validate();

                List<ObjectProperty> list = new List<ObjectProperty>();
                // Stores the active culture as the solution culture only when none was read, so
                // the next start takes the stored-culture branch.
                if (!_SolutionCultureNameWasReadSuccessfully)
                {
                    list.Add(ObjectPropertyBuilder.Create(
                        Controller.CurrentCulture.IetfLanguageTag, LocalizationSettings.Attributes.SolutionCultureTag));
                }
                // Marks the active culture as applied; for example, with "ru" stored and "en" last
                // applied, revalidation is required and "ru" is written here, so the next start
                // compares equal and skips it.
                if (_LocalizablePropertiesRevalidationRequired)
                {
                    list.Add(ObjectPropertyBuilder.Create(
                        Controller.CurrentCulture.IetfLanguageTag, LocalizationSettings.Attributes.LastAppliedSolutionCultureTag));
                }
                // When both flags are false, nothing is written.
                if (list.Count > 0)
                {
                    session.ObjectDataManager.SetProperties(LocalizationSettings.Category.ObjectOID, list.ToArray());
                }
            }
        }

        /// <summary>
        /// Стоит ли перезаполнять локализуемые поля из ресурсов
        /// </summary>
        public Boolean LocalizablePropertiesRevalidationRequired
        {
            get
            {
                return _LocalizablePropertiesRevalidationRequired;
            }
        }
        #endregion

        public void Dispose()
        {
            Controller.CurrentCulture = _OriginalCultureInfo;
        }

        #region // Private
        #region Const //Private

        /// <summary>
        /// License info key read when the settings object holds no culture.
        /// </summary>
        private const String _LOCALIZATION_LICENSE_KEY = "Localization";

        #endregion

        private CultureInfo _OriginalCultureInfo;

        /// <summary>
        /// True when a non-empty culture name was stored, whether or not it could be applied.
        /// </summary>
        private Boolean _SolutionCultureNameWasReadSuccessfully;
        private string _LastAppliedSolutionLocalizationName;

        /// <summary>
        /// Set only in the constructor; read by InitializePhase2 and the public property.
        /// </summary>
        private Boolean _LocalizablePropertiesRevalidationRequired;
        #endregion
    }
}
