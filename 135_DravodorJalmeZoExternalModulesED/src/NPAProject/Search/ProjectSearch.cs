/*
 * Finds the NPA project that links to an outgoing document through the LinkedOutgoing attribute.
 * The result is the single parent, OID.Unspecified when there is none, or an ApplicationException
 * when more than one parent exists.
 */
using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer;
using Schema=Dravodor.JalmeZo.ExternalModules.EDMS.Schema;


namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject.Search 
{
  public class ProjectSearch : IProjectSearch
  {
    private IObjectDataManager _Obj;
    public ProjectSearch(IObjectDataManager obj)
    {
      if (obj == null)
        throw new ArgumentNullException("obj");
      _Obj = obj;
    }

    #region IProjectSearch Members

    /// <summary>
    /// Поиск проекта НПА для исходящего документа.
    /// </summary>
    /// <param name="outgoingLetterID">ID докумелнта.</param>
    /// <exception cref="ApplicationException">Более одного НПА для документа.</exception>
    public DS.OID FindNPAProjectForOutgoing(DS.OID outgoingLetterID)
    {
      // Looks for parents that point to the outgoing document through the LinkedOutgoing tag only.
      DS.OID[] parentIDs = _Obj.GetParents(new DS.OID[] { outgoingLetterID }
        , new DS.TPropertyTag[]{Schema.SEV.NPADocument.Attributes.LinkedOutgoing.Tag}
        , new DS.TableRestriction(), true, true
        );
      // No link is a normal outcome and gives the Unspecified OID instead of an exception, so
      // callers must compare against it.
      if (parentIDs == null || parentIDs.Length == 0)
        return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

      // At most three IDs go into the message. For example, five parents give an error naming the
      // first three, joined by ";".
      if (parentIDs.Length > 1)
      { 
        //Более одного НПА для исходящего документа.
        DS.OID[] errorList = parentIDs.Take(3).ToArray();
        string msg = string.Join(";", Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(errorList));
        throw new ApplicationException("Document " + outgoingLetterID.ToStringRepresentation() + " linked to more than one NPA projects " + msg);
      }

      return parentIDs[0];
    }

    #endregion
  }
}
