/*
 * Holds one process-wide current culture and a list of supported cultures, and copies that culture
 * onto threads. The static constructor takes the current culture from the thread that first uses
 * the class, then fills the supported list from three names. Setting CurrentCulture stores the
 * value and applies it to the calling thread at once, and restores the old value if that fails.
 * Other threads get the culture only when they call ApplyLocalizationSettingsToCurrentThread
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Dravodor.FUIS.Localization
{
    public static class LocalizationManager
    {
        #region Fields

        /// <summary>
        /// Replaced only as a whole through the property setter, which rejects null, so after type
        /// initialization it can be empty but is never null.
        /// </summary>
        static private CultureInfo[] _SupportedApplicationCultures;
        static private CultureInfo _CurrentCulture;

        #endregion

        #region Properties

        static public CultureInfo[] SupportedApplicationLocales
        {
            get { return _SupportedApplicationCultures; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                _SupportedApplicationCultures = value;
            }
        }

        #endregion

        #region Constructors

        static LocalizationManager()
        {
            // Read first, so the getter returns the culture of the first thread that used the
            // class until someone assigns CurrentCulture.
            _CurrentCulture = Thread.CurrentThread.CurrentCulture;
            // This call picks the string overload that traces and skips names it cannot resolve,
            // so a bad name makes the list shorter instead of making type initialization fail.
            SetSupportedApplicationLocales("en", "ru", "uk");
        }

        #endregion

        #region Methods

        static public void SetSupportedApplicationLocales(params CultureInfo[] cultureInfos)
        {
            if (cultureInfos == null)
                throw new ArgumentNullException("cultureInfos");
            SupportedApplicationLocales = cultureInfos;
        }

        /// <summary>
        /// The list is assigned only after every name has been tried. When throwExceptionOnError is
        /// true and a name fails, the previous list stays in place. Otherwise a failing name is
        /// traced and dropped, and input order is kept: from three names with one failing, the list
        /// holds the other two.
        /// </summary>
        static public void SetSupportedApplicationLocales(Boolean throwExceptionOnError, params String[] cultureInfoNames)
        {
            if (cultureInfoNames == null)
                throw new ArgumentNullException("cultureInfoNames");
            Int32 count = cultureInfoNames.Length;
            List<CultureInfo> infos = new List<CultureInfo>(count);
            for (Int32 i = 0; i != count; i++)
            {
                try
                {
                    infos.Add(CultureInfo.GetCultureInfo(cultureInfoNames[i]));
                }
                catch (System.Threading.ThreadAbortException)
                {
                    // Rethrown whatever the flag says, so a thread abort is never treated as a bad
                    // culture name.
                    throw;
                }
                catch (Exception ex)
                {
                    if (throwExceptionOnError == true)
                        throw;
                    System.Diagnostics.Trace.TraceWarning(ex.ToString());
                }
            }
            SupportedApplicationLocales = infos.ToArray();
        }

        static public void SetSupportedApplicationLocales(params String[] cultureInfoNames)
        {
            SetSupportedApplicationLocales(false, cultureInfoNames);
        }

        static public CultureInfo CurrentCulture
        {
            // Both accessors lock on the type. The setter reaches this getter again through
            // ApplyLocalizationSettingsToCurrentThread, which re-enters the same monitor on the
            // same thread.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _CurrentCulture; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                CultureInfo old = _CurrentCulture;
                _CurrentCulture = value;
                // If applying fails, for example because assigning null to a thread culture
                // throws, the old value is put back before rethrowing, so the stored culture still
                // matches the thread.
                try
                {
                    ApplyLocalizationSettingsToCurrentThread();
                }
                catch
                {
                    _CurrentCulture = old;
                    throw;
                }
            }
        }

        static public void ApplyLocalizationSettingsToCurrentThread(params CultureInfo[] supportedCultureInfos)
        {
            if (supportedCultureInfos == null)
                throw new ArgumentNullException("supportedCultureInfos");
            ApplyLocalizationSettingsToCurrentThread();
        }

        static public void ApplyLocalizationSettingsToCurrentThread()
        {
            Thread thread = Thread.CurrentThread;
            // The formatting culture and the UI culture of the calling thread both get the value
            // read through the synchronized getter; no other thread changes.
            thread.CurrentUICulture = thread.CurrentCulture = CurrentCulture;
        }

        #endregion
    }
}
