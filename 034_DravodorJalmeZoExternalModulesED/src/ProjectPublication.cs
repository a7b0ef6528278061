/*
 * Lists the parent unique names of the publication dictionary records that belong to a given
 * document category. One GetChildren query reads the records under the dictionary, restricted on
 * their publish category. One batched GetProperties call then reads each record's parent unique
 * name.
 */
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema;

using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema.PublicationDictionary;
using DS;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
    public class ProjectPublication
    {
        private ISession _Session;

        public ProjectPublication(ISession session)
        {
            _Session = session;
        }

        public string[] GetPublicationInformation(DS.OID documentCategoryOID)
        {
            List<string> publicationInfo = new List<string>();

            DS.OID[] recordsOIDs = _Session.ObjectDataManager.GetChildren(new DS.OID[] { Objects.Dictionary },
                        new DS.TPropertyTag[] { Attributes.Records.Tag },
                        new TableRestrictionHelper(4,//Create AND
                            new PropertyRestrictionHelper(PublicationByUniqueName.Attributes.PublishCategory.Tag, 
                                                        documentCategoryOID,
                                                        4)).GetTableRestriction());

            // When no records come back, the method returns an empty array.
            if (recordsOIDs != null)
            {
                DS.ObjectProperty[][] props = _Session.ObjectDataManager.GetProperties(recordsOIDs,
                          new DS.TPropertyTag[] { PublicationByUniqueName.Attributes.PublishParentUniqueName.Tag } );
                for (int i = 0; i < recordsOIDs.Length; i++)
                {
                    DS.ObjectProperty[] recordProperty = props[i];
                    // Records without a parent unique name are skipped, so the result can be
                    // shorter than recordsOIDs but keeps their order.
                    if (recordProperty != null && recordProperty[0].PropertyTag.IsEquals(PublicationByUniqueName.Attributes.PublishParentUniqueName.Tag))
                    {
                        publicationInfo.Add(recordProperty[0].Value.GetstrVal());
                    }
                }
            }

            return publicationInfo.ToArray();
        }
    }
}
