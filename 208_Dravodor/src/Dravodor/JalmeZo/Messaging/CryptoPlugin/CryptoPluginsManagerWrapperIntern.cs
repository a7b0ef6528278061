/*
 * Stands in for a crypto plugin manager that finds no plugins: it reports no libraries and no
 * signing or encryption plugin, and it always counts as loaded, while Clear and Load do nothing.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.Messaging.CryptoPlugin.Interfaces;

namespace Dravodor.JalmeZo.Messaging.CryptoPlugin
{
    internal class CryptoPluginsManagerWrapperIntern : ICryptoPluginsManagerWrapper
    {
        /// <summary>
        /// A single static list shared by every instance, so Libraries stays empty only as long as
        /// no caller adds to it.
        /// </summary>
        private static readonly List<ICryptoPluginLibraryWrapper> _EMPTY_LIBS = new List<ICryptoPluginLibraryWrapper>();

        #region ICryptoPluginsManagerWrapper Members
        public List<ICryptoPluginLibraryWrapper> Libraries
        {
            get
            {
                return _EMPTY_LIBS;
            }
        }

        public bool IsSignPluginFound
        {
            get
            {
                return false;
            }
        }

        public bool IsEncryptPluginFound
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Reports true even if Load was never called.
        /// </summary>
        public bool Loaded
        {
            get
            {
                return true;
            }
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Ignores both arguments and always returns 0.
        /// </summary>
        public int Load(string pcszProfileName, uint outlookVersion)
        {
            return 0;
        }
        #endregion
    }
}
