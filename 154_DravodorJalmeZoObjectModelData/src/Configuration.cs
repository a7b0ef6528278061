/*
 * Combines the answers of registered configuration providers into one displayable-or-not flag for
 * each attribute, form or command. Providers are kept under a lock, keyed by their unique name,
 * and read through a snapshot array. Each public check passes a lambda to a shared routine that
 * calls every provider in the snapshot, adds up their Visibility values for each position, and
 * treats a non-negative total as displayable.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
    internal class Configuration : IConfiguration
    {
        /// <summary>
        /// Lets one summing routine serve attribute, form and command queries; each provider
        /// returns one Visibility for each queried item, in the same order.
        /// </summary>
        private delegate Visibility[] CheckDelegate(IConfigurationProvider provider);

        #region IVisibility Members

		public Boolean[] IsAttributesDisplayable(AttributesQueryContext mode, ICategoryDescriptionHolder category, params IAttributeDescriptionHolder[] attributes)
        {
			return _CheckVisibility(attributes.Length, (provider) => provider.IsAttributesDisplayable(mode, category, attributes));
        }

		/// <summary>
		/// Sums each position's Visibility as an integer over all providers, so one provider's
		/// value can be outweighed by others. With no providers registered the sums stay at the
		/// default zero, and every entry comes out true.
		/// </summary>
		private Boolean[] _CheckVisibility(Int32 length, CheckDelegate checkDelegate)
        {
            Boolean[] result = new Boolean[length];

            // Reading the property once gives a copy, so providers added or removed during the
            // loop do not affect this call.
            IConfigurationProvider[] providers = this.Providers;
            if (providers == null)
            {
                Array.ForEach(result, (b) => b = true);
            }
            else
            {
                Visibility[] localResult = new Visibility[result.Length];
                for (Int32 i = 0; i < providers.Length; i++)
                {
                    Visibility[] provResult = checkDelegate(providers[i]);
                    for (Int32 j = 0; j < provResult.Length; j++)
                    {
                        localResult[j] += (Int32)provResult[j];
                    }
                }
                for (Int32 i = 0; i < localResult.Length; i++)
                {
                    result[i] = localResult[i] >= 0;
                }
            }

            return result;
        }

		public Boolean[] IsFormsDisplayable(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext formContext, params String[] uniqNames)
        {
			return _CheckVisibility(uniqNames.Length, (provider) => provider.IsFormDisplayable(formContext, uniqNames));
        }

		public Boolean[] IsCommandsDisplayable(params String[] uniqNames)
        {
			return _CheckVisibility(uniqNames.Length, (provider) => provider.IsCommandsDisplayable(uniqNames));
        }

        #endregion

        #region IConfiguration Members

        /// <summary>
        /// A provider with a null or empty UniqName is ignored, and a second provider with the same
        /// name replaces the first.
        /// </summary>
        public void AddProvider(IConfigurationProvider provider)
        {
            lock (_LockRoot)
            {
                if (provider != null && !String.IsNullOrEmpty(provider.UniqName))
                {
                    _Providers[provider.UniqName] = provider;
                }                
            }
        }

        /// <summary>
        /// Removal goes by UniqName, so it also removes a different instance registered under the
        /// same name.
        /// </summary>
        public void RemoveProvider(IConfigurationProvider provider)
        {
            lock (_LockRoot)
            {
                if (provider != null && !String.IsNullOrEmpty(provider.UniqName))
                {
                    _Providers.Remove(provider.UniqName);
                }                
            }
        }

        public IConfigurationProvider[] Providers
        {
            get 
            {
                lock (_LockRoot)
                {
                    IConfigurationProvider[] result = new IConfigurationProvider[_Providers.Count];
                    _Providers.Values.CopyTo(result, 0);
                    return result;
                }                
            }
        }

        #endregion

        private Object _LockRoot = new Object();

        private Dictionary<String, IConfigurationProvider> _Providers = new Dictionary<String, IConfigurationProvider>();
    }
}
