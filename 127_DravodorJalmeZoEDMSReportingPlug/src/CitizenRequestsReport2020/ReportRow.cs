using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizenRequestsReport2020
{
  /// <summary>
  /// One template row: the appeal-form codes it covers, its counters, and the per-sheet cells that
  /// BuildRow derives from them.
  /// </summary>
  class ReportRow
  {
    #region Fields

    /// <summary>
    /// Used as a set of codes; the values always stay null.
    /// </summary>
    public readonly Dictionary<string, object> RequestFormCodifiers = new Dictionary<string, object>();

    /// <summary>
    /// Maps column letter to value for sheet 1 (ColumnToValue1) and sheet 2 (ColumnToValue2). Both
    /// stay empty until BuildRow runs.
    /// </summary>
    public readonly Dictionary<string, int> ColumnToValue1 = new Dictionary<string, int>();
    public readonly Dictionary<string, int> ColumnToValue2 = new Dictionary<string, int>();

    #endregion Fields

    public ReportRow(string rowDisplayName, int rowIndex, string[] requestFormCodifiers)
    {
      // A null name throws; an empty name is accepted.
      this.RowDisplayName = rowDisplayName ?? throw new ArgumentNullException("rowDisplayName");
      this.RowIndex = rowIndex;

      if (requestFormCodifiers == null || requestFormCodifiers.Length == 0)
      {
        throw new ArgumentException("requestFormCodifiers", "requestFormCodifiers");
      }

      foreach (string requestFormCodifier in requestFormCodifiers)
      {
        // Indexer assignment instead of Add, so duplicate codes collapse into one entry rather
        // than throwing. For example, {"a", "a", "b"} gives two entries.
        this.RequestFormCodifiers[requestFormCodifier] = null;
      }
    }

    #region Properties

    /// <summary>
    /// Gets row display name.
    /// </summary>
    public string RowDisplayName { get; private set; }

    public override string ToString()
    {
      return this.RowDisplayName;
    }

    /// <summary>
    /// The Excel row number in the template, which ReportForm uses as is. Nothing here checks its
    /// range.
    /// </summary>
    public int RowIndex { get; private set; }

    /// <summary>
    /// Copies the counters into the column maps. Call it after all counters are set and before the
    /// Excel fill; a second call overwrites the same keys with current values. Count goes to column
    /// C on both sheets. RequestCitizensCount goes to S on sheet 1 and AE on sheet 2.
    /// </summary>
    public void BuildRow()
    {
      //Общее количество (+)
      this.ColumnToValue1["C"] = this.Count;
      //в т.ч. коллективных обращений
      this.ColumnToValue1["D"] = this.CollectiveCount;
      // Повторных
      this.ColumnToValue1["E"] = this.RepeatCount;
      //героев и инвалидов ВОВ
      this.ColumnToValue1["F"] = this.HeroesAndInvalidsWW2;
      // ветеранов ВОВ и боевых действий
      this.ColumnToValue1["G"] = this.LaborVeteransAndWWCount;

      //Предложений (+ в тч по классификаторам)
      this.ColumnToValue1["H"] = this.Proposals;
      //Заявления, жалобы (либо в одну колонку либо по отдельности)
      this.ColumnToValue1["I"] = this.ZayaviKlopotannya;
      // J is written separately from I, so the template needs two distinct columns for
      // ZayaviKlopotannya and Skargi.
      this.ColumnToValue1["J"] = this.Skargi;

      //Решено положительно (+)
      this.ColumnToValue1["K"] = this.PositiveSolved;
      //Отказано (+)
      this.ColumnToValue1["L"] = this.RequestDenied;
      //Даны разъяснения (+)
      this.ColumnToValue1["M"] = this.InformingDone;
      //Возвращено без рассмотрения (ст.57) (+)
      this.ColumnToValue1["N"] = this.Returned57Articles;
      //Переадрессовано по компетенции (8 в тч) (ст.7)(+)
      this.ColumnToValue1["O"] = this.Forwarded7Article;

      //Решение не принималось (лицо воздержалось от дальнейшего решения)(+)
      this.ColumnToValue1["P"] = this.DontNeedResolve;
      //Решено с нарушением сроков
      this.ColumnToValue1["Q"] = this.ResolvedButWithFailedTerm;
      //На рассмотрении
      this.ColumnToValue1["R"] = this.ResolveInProgress;

      //*Количество граждан, которые обратились с запросами*
      this.ColumnToValue1["S"] = this.RequestCitizensCount;


      //Общее количество вопросов, содержащихся в документах (если возможно, чтобы сумма не вычислялась, а вписывалась цифра)
      this.ColumnToValue2["C"] = this.Count;
      // Промислової політики
      this.ColumnToValue2["D"] = this.IndustrialPolicyCount;
      // Агарної політики та земельних відносин
      this.ColumnToValue2["E"] = this.AgrarianPolicyAndLandRelationsCount;
      // Транспорту та зв ' язку
      this.ColumnToValue2["F"] = this.TransportAndCommunicationsCount;
      //Економіки, ціноутворення та інвестицій
      this.ColumnToValue2["G"] = this.EconomicPricingInvestmentCount;
      // Фінансово-бюджетної екологічної, торговельної та митної політики
      this.ColumnToValue2["H"] = this.FinancialTaxCustomsPolicyCount;
      //Соціальної політики та соціального захисту
      this.ColumnToValue2["I"] = this.SocialPolicySocialProtectionCount;
      // Праці та заробітної плати
      this.ColumnToValue2["J"] = this.LaborAndWagesCount;
      //Промислової безпеки, охорони праці, нагляду та контролю атомному електроенергетичному комплексі
      this.ColumnToValue2["K"] = this.LaborSafetyCount;
      // Охорони здоров ' я
      this.ColumnToValue2["L"] = this.HealthcareCount;
      // Комунального господарства
      this.ColumnToValue2["M"] = this.MunicipalEconomyCount;
      // Житлової політики
      this.ColumnToValue2["N"] = this.HousingPolicyCount;
      //Екології та природних ресурсів
      this.ColumnToValue2["O"] = this.EcologyAndNaturalResourcesCount;
      //Забезпечення дотримання законності прав і свобод громадян; діяльності правоохоронних та судових органів
      this.ColumnToValue2["P"] = this.EnsureTheObservanceOfTheRuleOfLawAndTheProtectionCount;
      //Сімейної та ґендерної політики; захисту прав дітей
      this.ColumnToValue2["Q"] = this.FamilyAndGenderPoliciesProtectingTheRightsOfChildrenCount;
      //Молодіжної політики, фізичної культури та спорту
      this.ColumnToValue2["R"] = this.YouthPhysicalCultureAndSportsCount;
      //Культури та культурної спадщини
      this.ColumnToValue2["S"] = this.CultureAndCulturalHeritageTourismCount;
      //Освіти; наукової, науково-технічної та інноваційної діяльності
      this.ColumnToValue2["T"] = this.EducationScientificScientificAndTechnicalInnovativeActivityCount;
      // Інформаційної політики та ЗМІ
      this.ColumnToValue2["U"] = this.InformationPolicyMediaActivityCount;
      // Діяльності об'єднань громадян; релігій та конфесійних відносин
      this.ColumnToValue2["V"] = this.ActivitiesOfAssociationsOfCitizensReligionAndConfessionalRelationsCount;
      // Із питань діяльності ВР України Президента України та КМУ
      this.ColumnToValue2["W"] = this.ActivitiesOfTheVRUThePresidentAndCMUCount;
      //Діяльності ЦОВВ
      this.ColumnToValue2["X"] = this.ActivitiesOfCentralExecutiveOrgansCount;
      //Діяльності МОВВ
      this.ColumnToValue2["Y"] = this.ActivitiesOfLocalExecutiveOrgansCount;
      //Діяльності ОМВ ( сільського, селищного, міського рад та їх виконавчих комітетів, головами яких є відповідно сільські, селищні, міські голови)
      this.ColumnToValue2["Z"] = this.ActivitiesOfLocalSelfGovernmentOrgansCount;
      //Фабрик та ін.(цукрові, ландшафтний дизайн, фабрика народних промислів та ін.)
      this.ColumnToValue2["AA"] = this.FactoriesAndOthersCount;
      // Діяльності аерондрому, відділу державного архіву та ін.)
      this.ColumnToValue2["AB"] =
        this.DefensivenessAndSovereigntyInterstateAndInterethnicRelationsCount;
      // Державного будівництва та адміністративно-територіального устрою
      this.ColumnToValue2["AC"] =
        this.StateConstructionAdministrativeTerritorialStructureCount;
      // Інші питання
      this.ColumnToValue2["AD"] = this.Other;

      //*Количество граждан, которые обратились с запросами*
      this.ColumnToValue2["AE"] = this.RequestCitizensCount;


    }

    #endregion Properties

    /// <summary>
    /// Counters start at zero and accept any value. Nothing here requires the outcome or topic
    /// columns to add up to Count.
    /// </summary>
    public int Count { get; set; }

    public int CollectiveCount { get; set; }

    public int RepeatCount { get; set; }

    public int HeroesAndInvalidsWW2 { get; set; }

    public int LaborVeteransAndWWCount { get; set; }

    //Предложений (+ в тч по классификаторам)
    public int Proposals { get; set; }

    //Заявления, жалобы (либо в одну колонку либо по отдельности)
    public int ZayaviKlopotannya { get; set; }

    public int Skargi { get; set; }

    public int PositiveSolved { get; set; }

    public int RequestDenied { get; set; }
    //Даны разъяснения (+)
    public int InformingDone { get; set; }
    //Возвращено без рассмотрения (ст.57) (+)
    public int Returned57Articles { get; set; }
    //Переадрессовано по компетенции (8 в тч) (ст.7)(+)
    public int Forwarded7Article { get; set; }

    //Решение не принималось (лицо воздержалось от дальнейшего решения)(+)
    public int DontNeedResolve { get; set; }
    //Решено с нарушением сроков
    public int ResolvedButWithFailedTerm { get; set; }
    //На рассмотрении
    public int ResolveInProgress { get; set; }

    //*Количество граждан, которые обратились с запросами*
    public int RequestCitizensCount { get; set; }

    //Общее количество вопросов, содержащихся в документах (если возможно, чтобы сумма не вычислялась, а вписывалась цифра)
    // Промислової політики
    public int IndustrialPolicyCount { get; set; }
    // Агарної політики та земельних відносин
    public int AgrarianPolicyAndLandRelationsCount { get; set; }
    // Транспорту та зв ' язку
    public int TransportAndCommunicationsCount { get; set; }
    //Економіки, ціноутворення та інвестицій
    public int EconomicPricingInvestmentCount { get; set; }
    // Фінансово-бюджетної екологічної, торговельної та митної політики
    public int FinancialTaxCustomsPolicyCount { get; set; }
    //Соціальної політики та соціального захисту
    public int SocialPolicySocialProtectionCount { get; set; }
    // Праці та заробітної плати
    public int LaborAndWagesCount { get; set; }
    //Промислової безпеки, охорони праці, нагляду та контролю атомному електроенергетичному комплексі
    public int LaborSafetyCount { get; set; }
    // Охорони здоров ' я
    public int HealthcareCount { get; set; }
    // Комунального господарства
    public int MunicipalEconomyCount { get; set; }
    // Житлової політики
    public int HousingPolicyCount { get; set; }
    //Екології та природних ресурсів
    public int EcologyAndNaturalResourcesCount { get; set; }
    //Забезпечення дотримання законності прав і свобод громадян; діяльності правоохоронних та судових органів
    public int EnsureTheObservanceOfTheRuleOfLawAndTheProtectionCount { get; set; }
    //Сімейної та ґендерної політики; захисту прав дітей
    public int FamilyAndGenderPoliciesProtectingTheRightsOfChildrenCount { get; set; }
    //Молодіжної політики, фізичної культури та спорту
    public int YouthPhysicalCultureAndSportsCount { get; set; }
    //Культури та культурної спадщини
    public int CultureAndCulturalHeritageTourismCount { get; set; }
    //Освіти; наукової, науково-технічної та інноваційної діяльності
    public int EducationScientificScientificAndTechnicalInnovativeActivityCount { get; set; }
    // Інформаційної політики та ЗМІ
    public int InformationPolicyMediaActivityCount { get; set; }
    // Діяльності об'єднань громадян; релігій та конфесійних відносин
    public int ActivitiesOfAssociationsOfCitizensReligionAndConfessionalRelationsCount { get; set; }
    // Із питань діяльності ВР України Президента України та КМУ
    public int ActivitiesOfTheVRUThePresidentAndCMUCount { get; set; }
    //Діяльності ЦОВВ
    public int ActivitiesOfCentralExecutiveOrgansCount { get; set; }
    //Діяльності МОВВ
    public int ActivitiesOfLocalExecutiveOrgansCount { get; set; }
    //Діяльності ОМВ ( сільського, селищного, міського рад та їх виконавчих ...
    public int ActivitiesOfLocalSelfGovernmentOrgansCount { get; set; }
    //Фабрик та ін.(цукрові, ландшафтний дизайн, фабрика народних промислів та ін.)
    public int FactoriesAndOthersCount { get; set; }
    // Діяльності аерондрому, відділу державного архіву та ін.)
    public int DefensivenessAndSovereigntyInterstateAndInterethnicRelationsCount { get; set; }
    // Державного будівництва та адміністративно-територіального устрою
    public int StateConstructionAdministrativeTerritorialStructureCount { get; set; }
    // Інші питання
    public int Other { get; set; }

  }
}
