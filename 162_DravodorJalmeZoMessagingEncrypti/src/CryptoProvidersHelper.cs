/*
 * Static helpers that write crypto plugin state onto a message's property holder. One forces the
 * encryption flag property to 1. The other appends an options string to the plugin options
 * multi-string property, creating that property when it is missing. ProviderName is static, so one
 * value is shared by every caller in the process.
 */
using System.Security.Cryptography;
using Dravodor.JalmeZo.Messaging.CryptoPlugin;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.TemplateLibrary;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail;
using Dravodor.InternetMail.Mime;
using Dravodor.JalmeZo.Messaging.Plugin;

using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.Messaging.CryptoPlugin.Interfaces;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    class CryptoProvidersHelper
    {
        /// <summary>
        /// Sets the encryption property of the object to 1
        /// </summary>
        /// <param name="objectHolder"></param>
        public static void SetEncryptionProperty(IObjectHolder objectHolder)
        {
            // The indexer yields a property object whether or not a value is stored, and Exists
            // tells the two apart. A missing property is created with 1, and an existing one
            // holding any other number is overwritten with 1.
            var encryptionProperty = objectHolder[AdditionalPropertyTags.EncryptionPropery.Tag];
            // Encryption property shuldn't be overwritten, once ist was set
            if (!encryptionProperty.Exists || encryptionProperty.IntValue != 1)
                encryptionProperty.IntValue = 1;
        }

        public static void InstallPluginOptions(IObjectHolder objectHolder, string options)
        {
            var pluginOptionsProperty = objectHolder[CryptedMessage.PluginOptionsTag];
            if (pluginOptionsProperty.Exists)
            {
                var pluginOptions = pluginOptionsProperty.StringValues;
                // Merge works on the local array passed by ref, so the result only reaches the
                // object when it is assigned back to StringValues on the next line.
                Arrays.Merge<string>(ref pluginOptions, new[] { options });
                pluginOptionsProperty.StringValues = pluginOptions;
            }
            else
                pluginOptionsProperty.StringValues = new[] { options };
        }

        /// <summary>
        /// Name of crypto provider
        /// </summary>
        public static string ProviderName { get; set; }
    }

}
