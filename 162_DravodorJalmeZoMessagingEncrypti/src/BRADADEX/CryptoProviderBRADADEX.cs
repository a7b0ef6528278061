/*
 * Turns one plugin library into a provider that marks message objects for signing or encryption
 * and opens the library's settings dialog. The constructor scans the library's plugins once and
 * keeps one encrypting plugin and one signing plugin. Each mark method refuses to run when its
 * plugin is missing. ShowSettings first reads the current user's directory record through
 * _LoadUserParams, which fetches many properties in one batched call and turns them into named
 * parameters. It then hands those parameters to the library's extended settings dialog and reloads
 * the plugins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.Messaging.CryptoPlugin;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.BRADADEX
{
    public class CryptoProviderBRADADEX : IEncryptionSignatureCryptoProvider
    {
        /// <summary>
        /// Supplies the plugin list, the library file name used in plugin option strings, and the
        /// settings dialog.
        /// </summary>
        private ICryptoPluginLibraryWrapper _CryptoPluginLibraryWrapper;
        /// <summary>
        /// Null when no plugin reports CanSign; MarkToSign then throws NotSupportedException.
        /// </summary>
        private ICryptoPluginWrapper _SignaturePlugin;
        private ICryptoPluginWrapper _EncryptionPlugin;

        public CryptoProviderBRADADEX(ICryptoPluginLibraryWrapper cryptoPluginLibraryWrapper)
        {
            _CryptoPluginLibraryWrapper = cryptoPluginLibraryWrapper;

            // Each matching plugin overwrites the earlier choice, so the last plugin with
            // CanEncrypt and the last with CanSign win, and one plugin may fill both fields. With
            // an empty list both fields stay null.
            foreach (ICryptoPluginWrapper plugin in _CryptoPluginLibraryWrapper.Plugins)
            {
                if (plugin.CanEncrypt)
                    _EncryptionPlugin = plugin;

                if (plugin.CanSign)
                    _SignaturePlugin = plugin;
            }
        }

        /// <summary>
        /// Not set here; the settings page lists providers by this value and passes it back to
        /// ShowSettings as pluginName.
        /// </summary>
        public string Name { get; set; }

        public string Description { get; set; }

        public void MarkToSign(IObjectHolder objectToApply)
        {
            if (_SignaturePlugin == null)
                throw new NotSupportedException(global::Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Resource.SignatureIsNotSupported);

            // Signing goes through the same SetEncryptionProperty call as encryption; only the
            // plugin type in the option string differs between the two mark methods.
            CryptoProvidersHelper.SetEncryptionProperty(objectToApply);
            // The option string joins the library file name and the plugin type with three dashes:
            // a library named "x.dll" gives "x.dll---" followed by the text
            // CryptoPluginTypeToStirng returns for Sign.
            CryptoProvidersHelper.InstallPluginOptions(objectToApply,
                string.Format("{0}---{1}", _CryptoPluginLibraryWrapper.LibraryDLLName,
                              CryptoPluginWrapper.CryptoPluginTypeToStirng(CryptoPluginTypes.Sign)));
            // ProviderName is set on the helper type itself, so it is shared and holds the library
            // name of whichever provider marked an object last.
            CryptoProvidersHelper.ProviderName = _CryptoPluginLibraryWrapper.LibraryDLLName;
        }

        public void MarkToEncrypt(IObjectHolder objectToApply)
        {
            if (_EncryptionPlugin == null)
                throw new NotSupportedException(global::Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Resource.EncryptionIsNotSupported);

            CryptoProvidersHelper.SetEncryptionProperty(objectToApply);
            CryptoProvidersHelper.InstallPluginOptions(objectToApply,
                string.Format("{0}---{1}", _CryptoPluginLibraryWrapper.LibraryDLLName,
                              CryptoPluginWrapper.CryptoPluginTypeToStirng(CryptoPluginTypes.Encrypt)));
            CryptoProvidersHelper.ProviderName = _CryptoPluginLibraryWrapper.LibraryDLLName;
        }

        /// <summary>
        /// The user parameters are loaded before the search, so the directory read happens even
        /// when no plugin matches pluginName; in that case no dialog is shown.
        /// </summary>
        public void ShowSettings(IntPtr handle, string pluginName, IJalmeZoSession session)
        {
            List<ICryptoPluginWrapper> plugins = _CryptoPluginLibraryWrapper.Plugins;
            Dictionary<ShowSettingsParamNames, string> exParams = new Dictionary<ShowSettingsParamNames, string>();
            _LoadUserParams(session.UserId, ref exParams, session);

            for (int index = 0; index < plugins.Count; index++)
            {
                // The match is a case-sensitive substring test on DisplayName, and only the first
                // match is used because the loop returns right after it.
                if (plugins[index].DisplayName.Contains(pluginName))
                {
                    uint flags = plugins[index].Flags;
                    // The matching plugin's Flags go to ShowSettingsEx together with the fixed
                    // "Default" string and the collected user parameters.
                    _CryptoPluginLibraryWrapper.ShowSettingsEx(handle, flags, "Default", exParams);
                    // Reloads the library's plugins once ShowSettingsEx returns, so later reads of
                    // Plugins come from a fresh load.
                    _CryptoPluginLibraryWrapper.ReloadPlugins();
                    return;
                }
            }
        }

        #region Вспомогательные методы

        /// <summary>
        /// Returns an empty string when the object has no display name. Used to turn department,
        /// position and organization references into text.
        /// </summary>
        private string _GetDisplayName(DS.OID objID, IJalmeZoSession session)
        {
            IPropertyValueHolder[][] ValueHolders = session.GetObjectsProperties(new[] { objID }, new[] { Address.PR_DISPLAY_NAME });
            if (!ValueHolders[0][0].Exists)
                return string.Empty;

            return ValueHolders[0][0].Property.GetstrVal();
        }

        /// <summary>
        /// Fills exParams from a single batched read of the user object. Results come back as
        /// [object][property], and every index used below is a position in the tag array, so
        /// inserting or reordering a tag shifts all later indices. Each key is added at most once,
        /// and Add throws on a repeated key, so exParams must arrive without these keys.
        /// </summary>
        private void _LoadUserParams(DS.OID userID, ref Dictionary<ShowSettingsParamNames, string> exParams, IJalmeZoSession session)
        {
            AddressNamedPropertiesHelper namedPropertiesHelper = new AddressNamedPropertiesHelper(session.Session);
            IPropertyValueHolder[][] propValueHolders = session.GetObjectsProperties
                (new[] {userID},
                 new[] 
                 {
                     ObjectWithAddresses.AddressHierarchyTag, Employee.Attributes.Department.Tag,
                     Employee.Attributes.Position.Tag, Employee.Attributes.Organization.Tag,
                     MailUser.Attributes.PR_SURNAME.Tag, MailUser.Attributes.PR_GIVEN_NAME.Tag,
                     MailUser.Attributes.PR_MIDDLE_NAME.Tag, UserAddress.Attributes.PR_POSTAL_CODE.Tag,
                     UserAddress.Attributes.PR_COUNTRY.Tag, UserAddress.Attributes.PR_STATE_OR_PROVINCE.Tag,
                     UserAddress.Attributes.PR_LOCALITY.Tag, UserAddress.Attributes.PR_STREET_ADDRESS.Tag,
                     Contacts.Attributes.Fax.Tag, Contacts.Attributes.BusinessPhone.Tag, Contacts.Attributes.WebPage.Tag,
                     PropertyTag.FromString("0x7ABF001E"), Address.PR_DISPLAY_NAME, 
                     namedPropertiesHelper.NamedTags[0], namedPropertiesHelper.NamedTags[1], namedPropertiesHelper.NamedTags[2],
                     namedPropertiesHelper.NamedTags[3], namedPropertiesHelper.NamedTags[4], namedPropertiesHelper.NamedTags[5], 
                   
                     namedPropertiesHelper.NamedTags[6], namedPropertiesHelper.NamedTags[7], namedPropertiesHelper.NamedTags[8], UserAddress.Attributes.PR_HOME_ADDRESS_POSTAL_CODE.Tag,
                     UserAddress.Attributes.PR_OTHER_ADDRESS_POSTAL_CODE.Tag, UserAddress.Attributes.PR_HOME_ADDRESS_COUNTRY.Tag,
                     UserAddress.Attributes.PR_OTHER_ADDRESS_COUNTRY.Tag, UserAddress.Attributes.PR_HOME_ADDRESS_STATE_OR_PROVINCE.Tag,
                     UserAddress.Attributes.PR_OTHER_ADDRESS_STATE_OR_PROVINCE.Tag, UserAddress.Attributes.PR_HOME_ADDRESS_CITY.Tag,
                     UserAddress.Attributes.PR_OTHER_ADDRESS_CITY.Tag, UserAddress.Attributes.PR_HOME_ADDRESS_STREET.Tag,
                     UserAddress.Attributes.PR_OTHER_ADDRESS_STREET.Tag
                 });


            // Index 17 is NamedTags[0], read as an integer that picks which address set feeds the
            // postal fields below. It stays -1 when absent, which falls to the default case.
            int addressKind = -1;
            if (propValueHolders[0][17].Exists)
                addressKind = propValueHolders[0][17].Property.GetlVal();

            if(propValueHolders[0][0].Exists)
            {
                // Index 0 holds a list of address object ids. Their email, type and display name
                // are read in a second batched call, and entries missing an email or a type are
                // skipped.
                foreach (var addressProperties in session.GetObjectsProperties(propValueHolders[0][0].Property.GetMVoidVal(), new[] { Address.PR_EMAIL_ADDRESS, Address.PR_ADDR_TYPE, Address.PR_DISPLAY_NAME }))
                {
                    if (!addressProperties[0].Exists || !addressProperties[1].Exists)
                        continue; 
                    
                    // Only the first address whose type equals "FMAIL", ignoring case, supplies
                    // EMAIL; the break also keeps EMAIL from being added twice.
                    if(string.Compare(addressProperties[1].Property.GetstrVal(), "FMAIL", true) == 0)
                    {
                        exParams.Add(ShowSettingsParamNames.EMAIL, addressProperties[0].Property.GetstrVal());
                        break;
                    }
                }
            }


            // Department, position and organization hold object references, so each one costs
            // another read through _GetDisplayName. A referenced object without a display name
            // yields an empty value rather than a missing key.
            IPropertyValueHolder departmentHolder = propValueHolders[0][1];
            if(departmentHolder.Exists)
                exParams.Add(ShowSettingsParamNames.DEPARTMENT, _GetDisplayName(departmentHolder.Property.GetoidVal(), session));
            
            IPropertyValueHolder positionHolder = propValueHolders[0][2];
            if(positionHolder.Exists)
                exParams.Add(ShowSettingsParamNames.POSITION, _GetDisplayName(positionHolder.Property.GetoidVal(), session));

            IPropertyValueHolder organizationHolder = propValueHolders[0][3];
            if (organizationHolder.Exists)
                exParams.Add(ShowSettingsParamNames.ORGANIZATION, _GetDisplayName(organizationHolder.Property.GetoidVal(), session));
            

            IPropertyValueHolder valueHolder = propValueHolders[0][4];
            if (valueHolder.Exists)
                exParams.Add(ShowSettingsParamNames.SURNAME, valueHolder.Property.GetstrVal());

            string givenName = string.Empty;
            IPropertyValueHolder givenNameHolder = propValueHolders[0][5];
            if (givenNameHolder.Exists)
                givenName = givenNameHolder.Property.GetstrVal();

            string middleName = string.Empty;
            IPropertyValueHolder middleNameHolder = propValueHolders[0][6];
            if (middleNameHolder.Exists)
                middleName = middleNameHolder.Property.GetstrVal();


            // INITIALS is always added as given name, a space, then middle name. A given name "A"
            // with no middle name gives "A ", and neither name gives a single space.
            exParams.Add(ShowSettingsParamNames.INITIALS, givenName + " " + middleName);

            // Collects the chosen parts in the order postal code, country, province, city, street.
            // Every part after the postal code gets a ", " prefix even when earlier parts are
            // missing, so postal code "01001" with city "X" gives "01001, X", while city "X" alone
            // gives ", X".
            string address = string.Empty;

            // All five switches use the same mapping. Kind 1 reads the home tags (26, 28, 30, 32,
            // 34), kind 3 the other-address tags (27, 29, 31, 33, 35), kind 2 the named tags at
            // 19, 25, 20, 18 and 21, and any other kind the main address tags 7 to 11.
            switch(addressKind)
            {
                case 1:
                    valueHolder = propValueHolders[0][26];
                    break;
                case 2:
                    valueHolder = propValueHolders[0][19];
                    break;
                case 3:
                    valueHolder = propValueHolders[0][27];
                    break;
                default:
                    valueHolder = propValueHolders[0][7];
                    break;
            }

            if(valueHolder.Exists)
            {
                address += valueHolder.Property.GetstrVal();
                exParams.Add(ShowSettingsParamNames.POSTAL_CODE, valueHolder.Property.GetstrVal());
            }

            switch (addressKind)
            {
                case 1:
                    valueHolder = propValueHolders[0][28];
                    break;
                case 2:
                    valueHolder = propValueHolders[0][25];
                    break;
                case 3:
                    valueHolder = propValueHolders[0][29];
                    break;
                default:
                    valueHolder = propValueHolders[0][8];
                    break;
            }

            if (valueHolder.Exists)
            {
                address = address + ", " + valueHolder.Property.GetstrVal();
                exParams.Add(ShowSettingsParamNames.COUNTRY, valueHolder.Property.GetstrVal());
            }


            switch (addressKind)
            {
                case 1:
                    valueHolder = propValueHolders[0][30];
                    break;
                case 2:
                    valueHolder = propValueHolders[0][20];
                    break;
                case 3:
                    valueHolder = propValueHolders[0][31];
                    break;
                default:
                    valueHolder = propValueHolders[0][9];
                    break;
            }

            if (valueHolder.Exists)
            {
                address = address + ", " + valueHolder.Property.GetstrVal();
                exParams.Add(ShowSettingsParamNames.PROVINCE, valueHolder.Property.GetstrVal());
            }


            switch (addressKind)
            {
                case 1:
                    valueHolder = propValueHolders[0][32];
                    break;
                case 2:
                    valueHolder = propValueHolders[0][18];
                    break;
                case 3:
                    valueHolder = propValueHolders[0][33];
                    break;
                default:
                    valueHolder = propValueHolders[0][10];
                    break;
            }

            if (valueHolder.Exists)
            {
                address = address + ", " + valueHolder.Property.GetstrVal();
                exParams.Add(ShowSettingsParamNames.CITY, valueHolder.Property.GetstrVal());
            }


            switch (addressKind)
            {
                case 1:
                    valueHolder = propValueHolders[0][34];
                    break;
                case 2:
                    valueHolder = propValueHolders[0][21];
                    break;
                case 3:
                    valueHolder = propValueHolders[0][35];
                    break;
                default:
                    valueHolder = propValueHolders[0][11];
                    break;
            }

            if (valueHolder.Exists)
            {                
                address = address + ", " + valueHolder.Property.GetstrVal();
                exParams.Add(ShowSettingsParamNames.ADDRESS_STREET, valueHolder.Property.GetstrVal());
            }

            // Always added, as an empty string when no address part exists.
            exParams.Add(ShowSettingsParamNames.POSTAL_ADDRESS, address);

            // Fax, business phone and web page are multi-valued. Only the first entry is passed,
            // and an empty list adds no key.
            valueHolder = propValueHolders[0][12];
            if (valueHolder.Exists)
            {
                if (valueHolder.Property.GetMVstrVal().Count() > 0)
                    exParams.Add(ShowSettingsParamNames.FAX, valueHolder.Property.GetMVstrVal()[0]);
            }

            valueHolder = propValueHolders[0][13];
            if (valueHolder.Exists)
            {
                if (valueHolder.Property.GetMVstrVal().Count() > 0)
                    exParams.Add(ShowSettingsParamNames.TELEPHONE, valueHolder.Property.GetMVstrVal()[0]);
            }

            valueHolder = propValueHolders[0][14];
            if (valueHolder.Exists)
            {
                if (valueHolder.Property.GetMVstrVal().Count() > 0)
                    exParams.Add(ShowSettingsParamNames.WEB_PAGE, valueHolder.Property.GetMVstrVal()[0]);
            }

            // Index 15 is the tag built from its hex string; its text is passed under DRFO.
            valueHolder = propValueHolders[0][15];
            if (valueHolder.Exists)
                exParams.Add(ShowSettingsParamNames.DRFO, valueHolder.Property.GetstrVal());

            valueHolder = propValueHolders[0][16];
            if (valueHolder.Exists)
                exParams.Add(ShowSettingsParamNames.DISPLAY_NAME, valueHolder.Property.GetstrVal());
        }

        #endregion






    }
} 
