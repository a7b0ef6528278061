using System;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject
{
  /// <summary>
  /// Класс для заполения org и доп. полей отчета НПА
  /// </summary>
  internal class ReportingNPAFiller
  {

    #region FillOrgContext

    /// <summary>
    /// Заполнение реквизитов проекта НПА.
    /// </summary>
    /// <param name="exp">Expansion для заполнения.</param>
    public static void FillLegalActReporting(JalmeZo.ExternalModules.EDMS.SEV.Expansion exp
        , string npaDescription
        , string npaGuid
        , string npaName
        , string npaProjectTypeCode
        , int npaStage
        , string npaURN)
    {
     

      // Only exp is checked; null strings are stored as they are.
      if (exp == null)
        throw new ArgumentNullException("exp");

      LegalActApproval legal = new LegalActApproval();
      legal.Name = npaName;
      legal.Description = npaDescription;
      legal.GUID = npaGuid;
      // Stage is carried as text, for example 2 becomes "2".
      legal.Stage = string.Format("{0}", npaStage);
      legal.URN = npaURN;
      legal.Type = npaProjectTypeCode;

      exp.LegalAct = legal;
    }

    #endregion

  }
}
