/*
 * Schema upgrade step that sets the SMTP authorization type on external POP3 accounts that have
 * none. FixMailAccounts first finds accounts in the address hierarchy containers whose category is
 * ExternalPop3Account. It then reads three properties for every account in one call and picks
 * accounts that lack a usable auth type but have either the same-as-POP3 flag or an SMTP password.
 * Each selected account gets the auth type constant, and all changes are written in a single
 * SetProperties call.
 */
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Versioning
{
    class ExternalMailAccountsFix
    {
        private const int RelationalOperatorEqual = 4;
        private const int UpdatedSmtpAuthType = 1024;

        public static void FixMailAccounts(ApplicationServer.ISession session)
        {
            DS.OID[] accounts = session.ObjectDataManager.GetObjectsInContainers(
                new DS.TPropertyTag[] { ObjectWithAddresses.AddressHierarchyTag },
                new TableRestrictionHelper(0, 
                    new IRestrictionHelper[]{new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID,
                    ExternalPop3Account.Category.OID,
                    RelationalOperatorEqual) }).GetTableRestriction(), new DS.SortOrderSet());

            // allActualProperties[i] belongs to accounts[i], and each inner array follows the
            // order of the three requested tags.
            DS.ObjectProperty[][] allActualProperties = session.ObjectDataManager.GetProperties(accounts,
                                                                    new DS.TPropertyTag[] 
                                                                        { ExternalPop3Account.Attributes.SmtpAuthorizationSamePop3.Tag,
                                                                          ExternalPop3Account.Attributes.SmtpAuthType.Tag,
                                                                          ExternalPop3Account.Attributes.SmtpPassword.Tag });

            if (allActualProperties == null
                || allActualProperties.Length == 0)
                return;

            System.Collections.Generic.List<DS.ObjectProperty[]> accountsProperties = new System.Collections.Generic.List<DS.ObjectProperty[]>();
            System.Collections.Generic.List<DS.OID> changedAccounts = new System.Collections.Generic.List<DS.OID>();
            for (int i = 0; i < allActualProperties.Length; ++i)
            {
                // This is only a presence test: any boolean-typed value counts, whether true or
                // false.
                bool setSmtpAuthTypeAsNone = allActualProperties[i][0].Value.Discriminator == DS.ptBoolean.ConstVal;
                // Counts as having no auth type when the value is not a long, or is a long equal
                // to 0. For example, a missing value or 0 gives true, while 5 gives false.
                bool noSmtpAuthType = allActualProperties[i][1].Value.Discriminator != DS.ptLong.ConstVal
                                        || (allActualProperties[i][1].Value.Discriminator == DS.ptLong.ConstVal
                                           && allActualProperties[i][1].Value.GetlVal() == 0);
                bool smtpPasswordExist = allActualProperties[i][2].Value.Discriminator == DS.ptString8.ConstVal;

                // Example: an account with an SMTP password and auth type 0 is changed, while an
                // account with auth type 2 is left alone whatever its other values are.
                if ((setSmtpAuthTypeAsNone && noSmtpAuthType) || (smtpPasswordExist && noSmtpAuthType))
                {
                    changedAccounts.Add(accounts[i]);
                    accountsProperties.Add(new DS.ObjectProperty[]
                    {
                        ObjectPropertyBuilder.Create(UpdatedSmtpAuthType, ExternalPop3Account.Attributes.SmtpAuthType.Tag)
                    });
                }
            }

            // The two lists grow together, so their entries stay paired by index. The call is made
            // even when no account changed, with empty arrays.
            session.ObjectDataManager.SetProperties(changedAccounts.ToArray(), accountsProperties.ToArray());
        }
    }
}
