namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан средством StronglyTypedResourceBuilder
    // класс через такие средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport.Reso" +
                            "urce", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ActionGenerateReport_Description {
            get {
                return ResourceManager.GetString("ActionGenerateReport_Description", resourceCulture);
            }
        }
        
        internal static string ActionsAndInactivityWorkersBodiesSocialWelfareAndPensionFundUkraine {
            get {
                return ResourceManager.GetString("ActionsAndInactivityWorkersBodiesSocialWelfareAndPensionFundUkraine", resourceCulture);
            }
        }
        
        internal static string ActionSaveReportDesciption {
            get {
                return ResourceManager.GetString("ActionSaveReportDesciption", resourceCulture);
            }
        }
        
        internal static string ActivitiesOfASUAndUWandCMU {
            get {
                return ResourceManager.GetString("ActivitiesOfASUAndUWandCMU", resourceCulture);
            }
        }
        
        internal static string ActivitiesOfCentralBodiesOfExecutivePower {
            get {
                return ResourceManager.GetString("ActivitiesOfCentralBodiesOfExecutivePower", resourceCulture);
            }
        }
        
        internal static string ActivitiesOfCharities {
            get {
                return ResourceManager.GetString("ActivitiesOfCharities", resourceCulture);
            }
        }
        
        internal static string ActivitiesOfCivicAssociationsReligionAndInterfaithRelations {
            get {
                return ResourceManager.GetString("ActivitiesOfCivicAssociationsReligionAndInterfaithRelations", resourceCulture);
            }
        }
        
        internal static string ActivitiesOfEmploymentServicesEmploymentUnemployment {
            get {
                return ResourceManager.GetString("ActivitiesOfEmploymentServicesEmploymentUnemployment", resourceCulture);
            }
        }
        
        internal static string ActivitiesOfJusticeNotaryAndCivilRegistration {
            get {
                return ResourceManager.GetString("ActivitiesOfJusticeNotaryAndCivilRegistration", resourceCulture);
            }
        }
        
        internal static string ActivitiesOfLocalAdministrations {
            get {
                return ResourceManager.GetString("ActivitiesOfLocalAdministrations", resourceCulture);
            }
        }
        
        internal static string ActivitiesOfLocalAndRegionalCableTelevisionOperators {
            get {
                return ResourceManager.GetString("ActivitiesOfLocalAndRegionalCableTelevisionOperators", resourceCulture);
            }
        }
        
        internal static string ActivitiesOfLocalExecutiveBodies {
            get {
                return ResourceManager.GetString("ActivitiesOfLocalExecutiveBodies", resourceCulture);
            }
        }
        
        internal static string ActivitiesOfRegionalKyivAndSevastopolCityCouncils {
            get {
                return ResourceManager.GetString("ActivitiesOfRegionalKyivAndSevastopolCityCouncils", resourceCulture);
            }
        }
        
        internal static string ActivitiesOfThePresidentOfUkraine {
            get {
                return ResourceManager.GetString("ActivitiesOfThePresidentOfUkraine", resourceCulture);
            }
        }
        
        internal static string ActivitiesOfTheStateBorderService {
            get {
                return ResourceManager.GetString("ActivitiesOfTheStateBorderService", resourceCulture);
            }
        }
        
        internal static string ActivitiesOfTradeUnions {
            get {
                return ResourceManager.GetString("ActivitiesOfTradeUnions", resourceCulture);
            }
        }
        
        internal static string ActivitiesUkrposhtaTariffsCommunication {
            get {
                return ResourceManager.GetString("ActivitiesUkrposhtaTariffsCommunication", resourceCulture);
            }
        }
        
        internal static string ActivityOfExecutiveServiceEnforcement {
            get {
                return ResourceManager.GetString("ActivityOfExecutiveServiceEnforcement", resourceCulture);
            }
        }
        
        internal static string ActivityOfTheCabinetOfMinistersOfUkraineAndItsMembers {
            get {
                return ResourceManager.GetString("ActivityOfTheCabinetOfMinistersOfUkraineAndItsMembers", resourceCulture);
            }
        }
        
        internal static string ActivityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine {
            get {
                return ResourceManager.GetString("ActivityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine", resourceCulture);
            }
        }
        
        internal static string ActivityParliamentaryAndCabinetPU {
            get {
                return ResourceManager.GetString("ActivityParliamentaryAndCabinetPU", resourceCulture);
            }
        }
        
        internal static string ActsAndOmissionsOfEmployeesOfHealthCareInappropriateTreatmentOfPatients {
            get {
                return ResourceManager.GetString("ActsAndOmissionsOfEmployeesOfHealthCareInappropriateTreatmentOfPatients", resourceCulture);
            }
        }
        
        internal static string ActsAndOmissionsOfEmployeesOfPublicUtilitiesAndHousingMaintenanceOrganizations {
            get {
                return ResourceManager.GetString("ActsAndOmissionsOfEmployeesOfPublicUtilitiesAndHousingMaintenanceOrganizations", resourceCulture);
            }
        }
        
        internal static string ActsAndOmissionsOfOfficialsOfCentralExecutiveBodiesReviewTheirDecisionsOr {
            get {
                return ResourceManager.GetString("ActsAndOmissionsOfOfficialsOfCentralExecutiveBodiesReviewTheirDecisionsOr", resourceCulture);
            }
        }
        
        internal static string ActsAndOmissionsOfOfficialsOfLocalAuthoritiesReviewTheirDecisionsOr {
            get {
                return ResourceManager.GetString("ActsAndOmissionsOfOfficialsOfLocalAuthoritiesReviewTheirDecisionsOr", resourceCulture);
            }
        }
        
        internal static string Addition {
            get {
                return ResourceManager.GetString("Addition", resourceCulture);
            }
        }
        
        internal static string AdministrativeDivision {
            get {
                return ResourceManager.GetString("AdministrativeDivision", resourceCulture);
            }
        }
        
        internal static string AdministrativeReform {
            get {
                return ResourceManager.GetString("AdministrativeReform", resourceCulture);
            }
        }
        
        internal static string AdoptionOfChildrenGuardianshipAndTrusteeshipOverThemPlacementInFosterHomesAndFosterFamilies {
            get {
                return ResourceManager.GetString("AdoptionOfChildrenGuardianshipAndTrusteeshipOverThemPlacementInFosterHomesAndFosterFamilies", resourceCulture);
            }
        }
        
        internal static string AggregatedDataOfAppealsReceivedByTheExecutiveCommitteeAlravanCityCouncilIn {
            get {
                return ResourceManager.GetString("AggregatedDataOfAppealsReceivedByTheExecutiveCommitteeAlravanCityCouncilIn", resourceCulture);
            }
        }
        
        internal static string AgrarianPolicyAndLandRelations {
            get {
                return ResourceManager.GetString("AgrarianPolicyAndLandRelations", resourceCulture);
            }
        }
        
        internal static string AgriculturalPolicyAndLandRelations {
            get {
                return ResourceManager.GetString("AgriculturalPolicyAndLandRelations", resourceCulture);
            }
        }
        
        internal static string AgriculturalProductionGovernmentPoliciesInAgricultureSupportForAgriculturalProducersAndProcessorsReformingAgriculture {
            get {
                return ResourceManager.GetString("AgriculturalProductionGovernmentPoliciesInAgricultureSupportForAgriculturalProducersAndProcessorsReformingAgriculture", resourceCulture);
            }
        }
        
        internal static string Agriculture {
            get {
                return ResourceManager.GetString("Agriculture", resourceCulture);
            }
        }
        
        internal static string AirTransportJobs {
            get {
                return ResourceManager.GetString("AirTransportJobs", resourceCulture);
            }
        }
        
        internal static string AllAppealsByCategoryAuthors {
            get {
                return ResourceManager.GetString("AllAppealsByCategoryAuthors", resourceCulture);
            }
        }
        
        internal static string AllAppealsByGenderLabels {
            get {
                return ResourceManager.GetString("AllAppealsByGenderLabels", resourceCulture);
            }
        }
        
        internal static string AllAppealsByType {
            get {
                return ResourceManager.GetString("AllAppealsByType", resourceCulture);
            }
        }
        
        internal static string AllAppealsByViews {
            get {
                return ResourceManager.GetString("AllAppealsByViews", resourceCulture);
            }
        }
        
        internal static string AllAppealsInFormArrivals {
            get {
                return ResourceManager.GetString("AllAppealsInFormArrivals", resourceCulture);
            }
        }
        
        internal static string AllAppealsOnTheGroundsOfReceipt {
            get {
                return ResourceManager.GetString("AllAppealsOnTheGroundsOfReceipt", resourceCulture);
            }
        }
        
        internal static string Anonymous {
            get {
                return ResourceManager.GetString("Anonymous", resourceCulture);
            }
        }
        
        internal static string AppealSenttoTheProper {
            get {
                return ResourceManager.GetString("AppealSenttoTheProper", resourceCulture);
            }
        }
        
        internal static string AppointmentOfJudges {
            get {
                return ResourceManager.GetString("AppointmentOfJudges", resourceCulture);
            }
        }
        
        internal static string AppointmentPaymentOfRegression {
            get {
                return ResourceManager.GetString("AppointmentPaymentOfRegression", resourceCulture);
            }
        }
        
        internal static string AppointmentTransferPaymentOfLaborAndSocialPension {
            get {
                return ResourceManager.GetString("AppointmentTransferPaymentOfLaborAndSocialPension", resourceCulture);
            }
        }
        
        internal static string ApprovalOfTheDeputiesOfUkraine {
            get {
                return ResourceManager.GetString("ApprovalOfTheDeputiesOfUkraine", resourceCulture);
            }
        }
        
        internal static string ArrangementInInstitutionsOfSocialProtectionActivitiesOrphanagesUTOCUTOH {
            get {
                return ResourceManager.GetString("ArrangementInInstitutionsOfSocialProtectionActivitiesOrphanagesUTOCUTOH", resourceCulture);
            }
        }
        
        internal static string AVillageTownCityCityDistrictCouncilsAndTheirExecutiveBodies {
            get {
                return ResourceManager.GetString("AVillageTownCityCityDistrictCouncilsAndTheirExecutiveBodies", resourceCulture);
            }
        }
        
        internal static string AwardConfermentOfHonoraryDegreesAndOther {
            get {
                return ResourceManager.GetString("AwardConfermentOfHonoraryDegreesAndOther", resourceCulture);
            }
        }
        
        internal static string Borrowing {
            get {
                return ResourceManager.GetString("Borrowing", resourceCulture);
            }
        }
        
        internal static string BudgetProcess {
            get {
                return ResourceManager.GetString("BudgetProcess", resourceCulture);
            }
        }
        
        internal static string Bulk {
            get {
                return ResourceManager.GetString("Bulk", resourceCulture);
            }
        }
        
        internal static string ByCategoryText {
            get {
                return ResourceManager.GetString("ByCategoryText", resourceCulture);
            }
        }
        
        internal static string BySocialStateText {
            get {
                return ResourceManager.GetString("BySocialStateText", resourceCulture);
            }
        }
        
        internal static string BySubjectText {
            get {
                return ResourceManager.GetString("BySubjectText", resourceCulture);
            }
        }
        
        internal static string ByTypeText {
            get {
                return ResourceManager.GetString("ByTypeText", resourceCulture);
            }
        }
        
        internal static string Children {
            get {
                return ResourceManager.GetString("Children", resourceCulture);
            }
        }
        
        internal static string ChildrenOfWar {
            get {
                return ResourceManager.GetString("ChildrenOfWar", resourceCulture);
            }
        }
        
        internal static string CitizenshipPardon {
            get {
                return ResourceManager.GetString("CitizenshipPardon", resourceCulture);
            }
        }
        
        internal static string Clarified {
            get {
                return ResourceManager.GetString("Clarified", resourceCulture);
            }
        }
        
        internal static string Collective {
            get {
                return ResourceManager.GetString("Collective", resourceCulture);
            }
        }
        
        internal static string Combatants {
            get {
                return ResourceManager.GetString("Combatants", resourceCulture);
            }
        }
        
        internal static string CommodityPeasantFarmerFacilitiesLogisticalSupportFinancialSupport {
            get {
                return ResourceManager.GetString("CommodityPeasantFarmerFacilitiesLogisticalSupportFinancialSupport", resourceCulture);
            }
        }
        
        internal static string Complaint {
            get {
                return ResourceManager.GetString("Complaint", resourceCulture);
            }
        }
        
        internal static string ComplaintsAboutDelaysInCourts {
            get {
                return ResourceManager.GetString("ComplaintsAboutDelaysInCourts", resourceCulture);
            }
        }
        
        internal static string ComplaintsAboutTheActionsOfDeputiesOfUkraine {
            get {
                return ResourceManager.GetString("ComplaintsAboutTheActionsOfDeputiesOfUkraine", resourceCulture);
            }
        }
        
        internal static string ComplaintsAboutTheActionsOfTheProsecution {
            get {
                return ResourceManager.GetString("ComplaintsAboutTheActionsOfTheProsecution", resourceCulture);
            }
        }
        
        internal static string ComplaintsAboutTheConductOfJudges {
            get {
                return ResourceManager.GetString("ComplaintsAboutTheConductOfJudges", resourceCulture);
            }
        }
        
        internal static string ComplaintsOfIllegalMethodsOfInvestigationTheInvestigationOfTheDelays {
            get {
                return ResourceManager.GetString("ComplaintsOfIllegalMethodsOfInvestigationTheInvestigationOfTheDelays", resourceCulture);
            }
        }
        
        internal static string ComplaintsOfJudicialDecisionsAndJudgments {
            get {
                return ResourceManager.GetString("ComplaintsOfJudicialDecisionsAndJudgments", resourceCulture);
            }
        }
        
        internal static string ComplaintsOfPoliceOfficersAndTheGAO {
            get {
                return ResourceManager.GetString("ComplaintsOfPoliceOfficersAndTheGAO", resourceCulture);
            }
        }
        
        internal static string ComplaintsOfUnlawfulDetention {
            get {
                return ResourceManager.GetString("ComplaintsOfUnlawfulDetention", resourceCulture);
            }
        }
        
        internal static string ConcessionalLoansForHigherEducationEnrollmentTransferToTheBudgetFreeEducationFoundation {
            get {
                return ResourceManager.GetString("ConcessionalLoansForHigherEducationEnrollmentTransferToTheBudgetFreeEducationFoundation", resourceCulture);
            }
        }
        
        internal static string ConstitutionalReform {
            get {
                return ResourceManager.GetString("ConstitutionalReform", resourceCulture);
            }
        }
        
        internal static string ConstructionOwnershipAndReturnOfCultBuildings {
            get {
                return ResourceManager.GetString("ConstructionOwnershipAndReturnOfCultBuildings", resourceCulture);
            }
        }
        
        internal static string ConstructionUrbanPlanningArchitectureBuildingMaterialsIndustry {
            get {
                return ResourceManager.GetString("ConstructionUrbanPlanningArchitectureBuildingMaterialsIndustry", resourceCulture);
            }
        }
        
        internal static string ConsumerProtection {
            get {
                return ResourceManager.GetString("ConsumerProtection", resourceCulture);
            }
        }
        
        internal static string Corruption {
            get {
                return ResourceManager.GetString("Corruption", resourceCulture);
            }
        }
        
        internal static string CorruptionInLawEnforcement {
            get {
                return ResourceManager.GetString("CorruptionInLawEnforcement", resourceCulture);
            }
        }
        
        internal static string CorruptionInLocalGovernment {
            get {
                return ResourceManager.GetString("CorruptionInLocalGovernment", resourceCulture);
            }
        }
        
        internal static string CorruptionInTheExecutiveBranch {
            get {
                return ResourceManager.GetString("CorruptionInTheExecutiveBranch", resourceCulture);
            }
        }
        
        internal static string CulturalActivities {
            get {
                return ResourceManager.GetString("CulturalActivities", resourceCulture);
            }
        }
        
        internal static string CultureAndArtFolkCrafts {
            get {
                return ResourceManager.GetString("CultureAndArtFolkCrafts", resourceCulture);
            }
        }
        
        internal static string CultureAndHeritageTourism {
            get {
                return ResourceManager.GetString("CultureAndHeritageTourism", resourceCulture);
            }
        }
        
        internal static string CustomsCustomsActivities {
            get {
                return ResourceManager.GetString("CustomsCustomsActivities", resourceCulture);
            }
        }
        
        internal static string DefenseSovereigntyInterstateAndInternationalRelations {
            get {
                return ResourceManager.GetString("DefenseSovereigntyInterstateAndInternationalRelations", resourceCulture);
            }
        }
        
        internal static string DenialOfFreeTreatment {
            get {
                return ResourceManager.GetString("DenialOfFreeTreatment", resourceCulture);
            }
        }
        
        internal static string DeterminationOfSocialStatusVeteranLabourLiquidatorVetEtc {
            get {
                return ResourceManager.GetString("DeterminationOfSocialStatusVeteranLabourLiquidatorVetEtc", resourceCulture);
            }
        }
        
        internal static string DevelopmentAndImplementationOfModernInformationTechnologyAccessToInformationDisseminationOnTheInternet {
            get {
                return ResourceManager.GetString("DevelopmentAndImplementationOfModernInformationTechnologyAccessToInformationDisseminationOnTheInternet", resourceCulture);
            }
        }
        
        internal static string DevelopmentAndImplementationOfStateProgramsForIndustrialDevelopment {
            get {
                return ResourceManager.GetString("DevelopmentAndImplementationOfStateProgramsForIndustrialDevelopment", resourceCulture);
            }
        }
        
        internal static string DisabilityGroupI {
            get {
                return ResourceManager.GetString("DisabilityGroupI", resourceCulture);
            }
        }
        
        internal static string DisabilityGroupII {
            get {
                return ResourceManager.GetString("DisabilityGroupII", resourceCulture);
            }
        }
        
        internal static string DisabilityGroupIII {
            get {
                return ResourceManager.GetString("DisabilityGroupIII", resourceCulture);
            }
        }
        
        internal static string DisabledChildren {
            get {
                return ResourceManager.GetString("DisabledChildren", resourceCulture);
            }
        }
        
        internal static string DisabledVeterans {
            get {
                return ResourceManager.GetString("DisabledVeterans", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap document_gear {
            get {
                object obj = ResourceManager.GetObject("document_gear", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DoesNotContainerTypeTagText {
            get {
                return ResourceManager.GetString("DoesNotContainerTypeTagText", resourceCulture);
            }
        }
        
        internal static string DomesticServices {
            get {
                return ResourceManager.GetString("DomesticServices", resourceCulture);
            }
        }
        
        internal static string Doublet {
            get {
                return ResourceManager.GetString("Doublet", resourceCulture);
            }
        }
        
        internal static string EcologyAndNaturalResources {
            get {
                return ResourceManager.GetString("EcologyAndNaturalResources", resourceCulture);
            }
        }
        
        internal static string EconomicPricingInvestment {
            get {
                return ResourceManager.GetString("EconomicPricingInvestment", resourceCulture);
            }
        }
        
        internal static string EconomicReform {
            get {
                return ResourceManager.GetString("EconomicReform", resourceCulture);
            }
        }
        
        internal static string EducationOfYouthLeisureSchoolEducation {
            get {
                return ResourceManager.GetString("EducationOfYouthLeisureSchoolEducation", resourceCulture);
            }
        }
        
        internal static string EducationScience {
            get {
                return ResourceManager.GetString("EducationScience", resourceCulture);
            }
        }
        
        internal static string EducationScienceScienceTechnologyInnovationAndIntellectualProperty {
            get {
                return ResourceManager.GetString("EducationScienceScienceTechnologyInnovationAndIntellectualProperty", resourceCulture);
            }
        }
        
        internal static string ElectionOfLocalGovernmentVillageTownship {
            get {
                return ResourceManager.GetString("ElectionOfLocalGovernmentVillageTownship", resourceCulture);
            }
        }
        
        internal static string ElectionsOfDeputiesOfUkraine {
            get {
                return ResourceManager.GetString("ElectionsOfDeputiesOfUkraine", resourceCulture);
            }
        }
        
        internal static string EliminationOfRadiationContaminationImplementationOfWorkPlanOnChNPPOperating {
            get {
                return ResourceManager.GetString("EliminationOfRadiationContaminationImplementationOfWorkPlanOnChNPPOperating", resourceCulture);
            }
        }
        
        internal static string Employees {
            get {
                return ResourceManager.GetString("Employees", resourceCulture);
            }
        }
        
        internal static string EmployeesOfPublicSector {
            get {
                return ResourceManager.GetString("EmployeesOfPublicSector", resourceCulture);
            }
        }
        
        internal static string EnforcementOfLawAndLawEnforcementTheRightsAndFreedoms {
            get {
                return ResourceManager.GetString("EnforcementOfLawAndLawEnforcementTheRightsAndFreedoms", resourceCulture);
            }
        }
        
        internal static string EnterpriseBankruptcyProcedureLaparosanationActivitiesArbitrationManagersAndLiquidatorsRaid {
            get {
                return ResourceManager.GetString("EnterpriseBankruptcyProcedureLaparosanationActivitiesArbitrationManagersAndLiquidatorsRaid", resourceCulture);
            }
        }
        
        internal static string Entrepreneurs {
            get {
                return ResourceManager.GetString("Entrepreneurs", resourceCulture);
            }
        }
        
        internal static string EntrepreneurshipDevelopmentCommercialActivitiesForeignPolicyProtectionOfEconomicRightsAndLawfulInterestsOfUkraineAndItsForeignBusinessActivities {
            get {
                return ResourceManager.GetString("EntrepreneurshipDevelopmentCommercialActivitiesForeignPolicyProtectionOfEconomicRightsAndLawfulInterestsOfUkraineAndItsForeignBusinessActivities", resourceCulture);
            }
        }
        
        internal static string EnvironmentAndNaturalResources {
            get {
                return ResourceManager.GetString("EnvironmentAndNaturalResources", resourceCulture);
            }
        }
        
        internal static string EstablishmentOfLocalTaxesAndFees {
            get {
                return ResourceManager.GetString("EstablishmentOfLocalTaxesAndFees", resourceCulture);
            }
        }
        
        internal static string ExecutiveCommitteeAlravanCityCouncil {
            get {
                return ResourceManager.GetString("ExecutiveCommitteeAlravanCityCouncil", resourceCulture);
            }
        }
        
        internal static string Families {
            get {
                return ResourceManager.GetString("Families", resourceCulture);
            }
        }
        
        internal static string FamiliesChildrenYouth {
            get {
                return ResourceManager.GetString("FamiliesChildrenYouth", resourceCulture);
            }
        }
        
        internal static string FamiliesChildrenYouthGenderPhysicalCultureAndPports {
            get {
                return ResourceManager.GetString("FamiliesChildrenYouthGenderPhysicalCultureAndPports", resourceCulture);
            }
        }
        
        internal static string Female {
            get {
                return ResourceManager.GetString("Female", resourceCulture);
            }
        }
        
        internal static string FinancialTaxAndCustomsPolicy {
            get {
                return ResourceManager.GetString("FinancialTaxAndCustomsPolicy", resourceCulture);
            }
        }
        
        internal static string FinancingOfCultureHistoricalMonumentsPatronageSponsorship {
            get {
                return ResourceManager.GetString("FinancingOfCultureHistoricalMonumentsPatronageSponsorship", resourceCulture);
            }
        }
        
        internal static string FormDisplayCaption {
            get {
                return ResourceManager.GetString("FormDisplayCaption", resourceCulture);
            }
        }
        
        internal static string FromCount {
            get {
                return ResourceManager.GetString("FromCount", resourceCulture);
            }
        }
        
        internal static string FromOtherAgenciesInstitutionsOrganizations {
            get {
                return ResourceManager.GetString("FromOtherAgenciesInstitutionsOrganizations", resourceCulture);
            }
        }
        
        internal static string GettingVehiclesWheelchairsProsthetics {
            get {
                return ResourceManager.GetString("GettingVehiclesWheelchairsProsthetics", resourceCulture);
            }
        }
        
        internal static string HandicappedTheGreatPatrioticWar {
            get {
                return ResourceManager.GetString("HandicappedTheGreatPatrioticWar", resourceCulture);
            }
        }
        
        internal static string Health {
            get {
                return ResourceManager.GetString("Health", resourceCulture);
            }
        }
        
        internal static string HealthProtection {
            get {
                return ResourceManager.GetString("HealthProtection", resourceCulture);
            }
        }
        
        internal static string HeatingGasInstallationsProvidingFuel {
            get {
                return ResourceManager.GetString("HeatingGasInstallationsProvidingFuel", resourceCulture);
            }
        }
        
        internal static string HeroesOfSocialistLabor {
            get {
                return ResourceManager.GetString("HeroesOfSocialistLabor", resourceCulture);
            }
        }
        
        internal static string HeroesOfTheSovietUnion {
            get {
                return ResourceManager.GetString("HeroesOfTheSovietUnion", resourceCulture);
            }
        }
        
        internal static string HeroesOfUkraine {
            get {
                return ResourceManager.GetString("HeroesOfUkraine", resourceCulture);
            }
        }
        
        internal static string HoldingOfLocalReferendums {
            get {
                return ResourceManager.GetString("HoldingOfLocalReferendums", resourceCulture);
            }
        }
        
        internal static string HousingPolicy {
            get {
                return ResourceManager.GetString("HousingPolicy", resourceCulture);
            }
        }
        
        internal static string HtmlFilter {
            get {
                return ResourceManager.GetString("HtmlFilter", resourceCulture);
            }
        }
        
        internal static string Including {
            get {
                return ResourceManager.GetString("Including", resourceCulture);
            }
        }
        
        internal static string Individual {
            get {
                return ResourceManager.GetString("Individual", resourceCulture);
            }
        }
        
        internal static string IndividualHousingConstructionHousingLoansMortgage {
            get {
                return ResourceManager.GetString("IndividualHousingConstructionHousingLoansMortgage", resourceCulture);
            }
        }
        
        internal static string IndividualLandAndHorticulturalSocietiesPrivateSubsidiaryFarms {
            get {
                return ResourceManager.GetString("IndividualLandAndHorticulturalSocietiesPrivateSubsidiaryFarms", resourceCulture);
            }
        }
        
        internal static string IndustrialActivities {
            get {
                return ResourceManager.GetString("IndustrialActivities", resourceCulture);
            }
        }
        
        internal static string IndustrialPolicy {
            get {
                return ResourceManager.GetString("IndustrialPolicy", resourceCulture);
            }
        }
        
        internal static string InformationPolicyMedia {
            get {
                return ResourceManager.GetString("InformationPolicyMedia", resourceCulture);
            }
        }
        
        internal static string InformationPolicyOfTheMedia {
            get {
                return ResourceManager.GetString("InformationPolicyOfTheMedia", resourceCulture);
            }
        }
        
        internal static string InnovationPolicyOfMachineryConstructionModernizationOfProduction {
            get {
                return ResourceManager.GetString("InnovationPolicyOfMachineryConstructionModernizationOfProduction", resourceCulture);
            }
        }
        
        internal static string InnovativeActivitiesFinancingAndImplementationOfNewTechnologies {
            get {
                return ResourceManager.GetString("InnovativeActivitiesFinancingAndImplementationOfNewTechnologies", resourceCulture);
            }
        }
        
        internal static string InterfaithRelations {
            get {
                return ResourceManager.GetString("InterfaithRelations", resourceCulture);
            }
        }
        
        internal static string InTheCollectiveSignatures {
            get {
                return ResourceManager.GetString("InTheCollectiveSignatures", resourceCulture);
            }
        }
        
        internal static string InvalidValueText {
            get {
                return ResourceManager.GetString("InvalidValueText", resourceCulture);
            }
        }
        
        internal static string InvestmentPolicyTheCreationAndFunctioningOfSpecialFreeEconomicZones {
            get {
                return ResourceManager.GetString("InvestmentPolicyTheCreationAndFunctioningOfSpecialFreeEconomicZones", resourceCulture);
            }
        }
        
        internal static string JobAndSalary {
            get {
                return ResourceManager.GetString("JobAndSalary", resourceCulture);
            }
        }
        
        internal static string JobMSECTheDefinitionOfDisability {
            get {
                return ResourceManager.GetString("JobMSECTheDefinitionOfDisability", resourceCulture);
            }
        }
        
        internal static string Knigovidavnitstvo {
            get {
                return ResourceManager.GetString("Knigovidavnitstvo", resourceCulture);
            }
        }
        
        internal static string LabourAndWages {
            get {
                return ResourceManager.GetString("LabourAndWages", resourceCulture);
            }
        }
        
        internal static string LabourMigrationWorkAbroadGuaranteeSocialSecurity {
            get {
                return ResourceManager.GetString("LabourMigrationWorkAbroadGuaranteeSocialSecurity", resourceCulture);
            }
        }
        
        internal static string LandscapingRoadConstructionAndMaintenance {
            get {
                return ResourceManager.GetString("LandscapingRoadConstructionAndMaintenance", resourceCulture);
            }
        }
        
        internal static string LawEnforcementAndPolicing {
            get {
                return ResourceManager.GetString("LawEnforcementAndPolicing", resourceCulture);
            }
        }
        
        internal static string Letter {
            get {
                return ResourceManager.GetString("Letter", resourceCulture);
            }
        }
        
        internal static string LiquidationOfConsequencesOfNaturalDisastersEnvironmentalDisastersAnimalHealth {
            get {
                return ResourceManager.GetString("LiquidationOfConsequencesOfNaturalDisastersEnvironmentalDisastersAnimalHealth", resourceCulture);
            }
        }
        
        internal static string LiquidatorsOftheChernobylAccident {
            get {
                return ResourceManager.GetString("LiquidatorsOftheChernobylAccident", resourceCulture);
            }
        }
        
        internal static string LocalGovernment {
            get {
                return ResourceManager.GetString("LocalGovernment", resourceCulture);
            }
        }
        
        internal static string MailQuestionText {
            get {
                return ResourceManager.GetString("MailQuestionText", resourceCulture);
            }
        }
        
        internal static string Male {
            get {
                return ResourceManager.GetString("Male", resourceCulture);
            }
        }
        
        internal static string Mayor {
            get {
                return ResourceManager.GetString("Mayor", resourceCulture);
            }
        }
        
        internal static string MediaAdvertising {
            get {
                return ResourceManager.GetString("MediaAdvertising", resourceCulture);
            }
        }
        
        internal static string Militaries {
            get {
                return ResourceManager.GetString("Militaries", resourceCulture);
            }
        }
        
        internal static string MothersHeroines {
            get {
                return ResourceManager.GetString("MothersHeroines", resourceCulture);
            }
        }
        
        internal static string NationalDefenseSovereigntyIntergovernmentalAndInternationalRelations {
            get {
                return ResourceManager.GetString("NationalDefenseSovereigntyIntergovernmentalAndInternationalRelations", resourceCulture);
            }
        }
        
        internal static string NationalInformationPolicyReformOfTheMediaPublicTelevision {
            get {
                return ResourceManager.GetString("NationalInformationPolicyReformOfTheMediaPublicTelevision", resourceCulture);
            }
        }
        
        internal static string NationBuildingTheAdministrativeTerritorial {
            get {
                return ResourceManager.GetString("NationBuildingTheAdministrativeTerritorial", resourceCulture);
            }
        }
        
        internal static string NATOMembershipCOTEUAndOtherForeignPolicyPriorities {
            get {
                return ResourceManager.GetString("NATOMembershipCOTEUAndOtherForeignPolicyPriorities", resourceCulture);
            }
        }
        
        internal static string NetworkHospitalsAndProvidingThemWithMedicalEquipment {
            get {
                return ResourceManager.GetString("NetworkHospitalsAndProvidingThemWithMedicalEquipment", resourceCulture);
            }
        }
        
        internal static string NumberOfSubparagraph {
            get {
                return ResourceManager.GetString("NumberOfSubparagraph", resourceCulture);
            }
        }
        
        internal static string OfCentralExecutiveBodies {
            get {
                return ResourceManager.GetString("OfCentralExecutiveBodies", resourceCulture);
            }
        }
        
        internal static string OfferComment {
            get {
                return ResourceManager.GetString("OfferComment", resourceCulture);
            }
        }
        
        internal static string OfLocalAuthorities {
            get {
                return ResourceManager.GetString("OfLocalAuthorities", resourceCulture);
            }
        }
        
        internal static string OneOf {
            get {
                return ResourceManager.GetString("OneOf", resourceCulture);
            }
        }
        
        internal static string OnFormReceiptText {
            get {
                return ResourceManager.GetString("OnFormReceiptText", resourceCulture);
            }
        }
        
        internal static string OnGenderText {
            get {
                return ResourceManager.GetString("OnGenderText", resourceCulture);
            }
        }
        
        internal static string OnResultText {
            get {
                return ResourceManager.GetString("OnResultText", resourceCulture);
            }
        }
        
        internal static string OnSignReceiptText {
            get {
                return ResourceManager.GetString("OnSignReceiptText", resourceCulture);
            }
        }
        
        internal static string OnThePersonalReception {
            get {
                return ResourceManager.GetString("OnThePersonalReception", resourceCulture);
            }
        }
        
        internal static string OnTypeText {
            get {
                return ResourceManager.GetString("OnTypeText", resourceCulture);
            }
        }
        
        internal static string OperationMaintenanceRepairAndPublicHousingAndUtilities {
            get {
                return ResourceManager.GetString("OperationMaintenanceRepairAndPublicHousingAndUtilities", resourceCulture);
            }
        }
        
        internal static string Oral {
            get {
                return ResourceManager.GetString("Oral", resourceCulture);
            }
        }
        
        internal static string OrganizationAndLaborProtectionEmployerComplianceWithLaborLaw {
            get {
                return ResourceManager.GetString("OrganizationAndLaborProtectionEmployerComplianceWithLaborLaw", resourceCulture);
            }
        }
        
        internal static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        internal static string OtherCategories {
            get {
                return ResourceManager.GetString("OtherCategories", resourceCulture);
            }
        }
        
        internal static string OtherCodificator {
            get {
                return ResourceManager.GetString("OtherCodificator", resourceCulture);
            }
        }
        
        internal static string OtherEconomicQuestionsPricingInvestmentForeignAndRegionalPolicyAndConstructionBusiness {
            get {
                return ResourceManager.GetString("OtherEconomicQuestionsPricingInvestmentForeignAndRegionalPolicyAndConstructionBusiness", resourceCulture);
            }
        }
        
        internal static string OtherFinancialQuestionsOfTaxAndCustomsPolicy {
            get {
                return ResourceManager.GetString("OtherFinancialQuestionsOfTaxAndCustomsPolicy", resourceCulture);
            }
        }
        
        internal static string OtherHealthQuestions {
            get {
                return ResourceManager.GetString("OtherHealthQuestions", resourceCulture);
            }
        }
        
        internal static string OtherMattersOfLawEnforcementAndLawEnforcementTheRightsAndFreedoms {
            get {
                return ResourceManager.GetString("OtherMattersOfLawEnforcementAndLawEnforcementTheRightsAndFreedoms", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsActivitiesOfPublicAssociationsReligionAndInterfaithRelations {
            get {
                return ResourceManager.GetString("OtherQuestionsActivitiesOfPublicAssociationsReligionAndInterfaithRelations", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsActivitiesOfTheVerkhovnaRadaOfUkrainePresidentOfUkraineAndTheCabinetOfMinistersOfUkraine {
            get {
                return ResourceManager.GetString("OtherQuestionsActivitiesOfTheVerkhovnaRadaOfUkrainePresidentOfUkraineAndTheCabinetOfMinistersOfUkraine", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsCongratulationsOnTheOccasion {
            get {
                return ResourceManager.GetString("OtherQuestionsCongratulationsOnTheOccasion", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsForTheCentralAuthorities {
            get {
                return ResourceManager.GetString("OtherQuestionsForTheCentralAuthorities", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsGetPhotosAutographs {
            get {
                return ResourceManager.GetString("OtherQuestionsGetPhotosAutographs", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsMunicipal {
            get {
                return ResourceManager.GetString("OtherQuestionsMunicipal", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsOfAgrarianPolicyAndLandRelations {
            get {
                return ResourceManager.GetString("OtherQuestionsOfAgrarianPolicyAndLandRelations", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsOfCultureAndCulturalHeritageTourism {
            get {
                return ResourceManager.GetString("OtherQuestionsOfCultureAndCulturalHeritageTourism", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsOfEducationScientificTechnicalInnovationAndIntellectualProperty {
            get {
                return ResourceManager.GetString("OtherQuestionsOfEducationScientificTechnicalInnovationAndIntellectualProperty", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsOfEnvironmentAndNaturalResources {
            get {
                return ResourceManager.GetString("OtherQuestionsOfEnvironmentAndNaturalResources", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsOfFamilyChildrenYouthGenderEqualityPhysicalCultureAndSports {
            get {
                return ResourceManager.GetString("OtherQuestionsOfFamilyChildrenYouthGenderEqualityPhysicalCultureAndSports", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsOfHousingPolicy {
            get {
                return ResourceManager.GetString("OtherQuestionsOfHousingPolicy", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsOfIndustrialPolicy {
            get {
                return ResourceManager.GetString("OtherQuestionsOfIndustrialPolicy", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsOfInformationPolicyMediaActivities {
            get {
                return ResourceManager.GetString("OtherQuestionsOfInformationPolicyMediaActivities", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsOfLaborAndWages {
            get {
                return ResourceManager.GetString("OtherQuestionsOfLaborAndWages", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsOfLocalAuthorities {
            get {
                return ResourceManager.GetString("OtherQuestionsOfLocalAuthorities", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsOfLocalGovernment {
            get {
                return ResourceManager.GetString("OtherQuestionsOfLocalGovernment", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsOfNationalDefenseSovereigntyIntergovernmentalAndInternationalRelations {
            get {
                return ResourceManager.GetString("OtherQuestionsOfNationalDefenseSovereigntyIntergovernmentalAndInternationalRelations", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsOfSocialProtection {
            get {
                return ResourceManager.GetString("OtherQuestionsOfSocialProtection", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsReceivingGifts {
            get {
                return ResourceManager.GetString("OtherQuestionsReceivingGifts", resourceCulture);
            }
        }
        
        internal static string OtherQuestionsTransportAndCommunications {
            get {
                return ResourceManager.GetString("OtherQuestionsTransportAndCommunications", resourceCulture);
            }
        }
        
        internal static string Others {
            get {
                return ResourceManager.GetString("Others", resourceCulture);
            }
        }
        
        internal static string OvercomingTheEnergyDependenceOfIndustrialProduction {
            get {
                return ResourceManager.GetString("OvercomingTheEnergyDependenceOfIndustrialProduction", resourceCulture);
            }
        }
        
        internal static string OwnershipOfLandPrivatizationOfandAcquisitionOnTheBasisOfCivilLawAgreementsFreeTransferInheritanceShareAllocation {
            get {
                return ResourceManager.GetString("OwnershipOfLandPrivatizationOfandAcquisitionOnTheBasisOfCivilLawAgreementsFreeTransferInheritanceShareAllocation", resourceCulture);
            }
        }
        
        internal static string PaymentForHousingAndCommunalServicesTariffs {
            get {
                return ResourceManager.GetString("PaymentForHousingAndCommunalServicesTariffs", resourceCulture);
            }
        }
        
        internal static string Peasants {
            get {
                return ResourceManager.GetString("Peasants", resourceCulture);
            }
        }
        
        internal static string PersonalitiesWhoLackTheWill {
            get {
                return ResourceManager.GetString("PersonalitiesWhoLackTheWill", resourceCulture);
            }
        }
        
        internal static string Personally {
            get {
                return ResourceManager.GetString("Personally", resourceCulture);
            }
        }
        
        internal static string PersonsAffectedByTheChernobylDisaster {
            get {
                return ResourceManager.GetString("PersonsAffectedByTheChernobylDisaster", resourceCulture);
            }
        }
        
        internal static string PhysicalCultureAndSportsTheNetworkOfSportsFacilitiesPlaygroundsPhysicalEducationInSecondaryAndHigherEducation {
            get {
                return ResourceManager.GetString("PhysicalCultureAndSportsTheNetworkOfSportsFacilitiesPlaygroundsPhysicalEducationInSecondaryAndHigherEducation", resourceCulture);
            }
        }
        
        internal static string PointRouteQuarterlyReportDescription {
            get {
                return ResourceManager.GetString("PointRouteQuarterlyReportDescription", resourceCulture);
            }
        }
        
        internal static string PoliticalParties {
            get {
                return ResourceManager.GetString("PoliticalParties", resourceCulture);
            }
        }
        
        internal static string PollutionEnterprisesTheDisposalProcessOfWasteIndustrialSafetyRecyclingAndDisposalOfExplosiveAndToxicSubstancesWaste {
            get {
                return ResourceManager.GetString("PollutionEnterprisesTheDisposalProcessOfWasteIndustrialSafetyRecyclingAndDisposalOfExplosiveAndToxicSubstancesWaste", resourceCulture);
            }
        }
        
        internal static string Positively {
            get {
                return ResourceManager.GetString("Positively", resourceCulture);
            }
        }
        
        internal static string PreservationOfParksGardensGreenery {
            get {
                return ResourceManager.GetString("PreservationOfParksGardensGreenery", resourceCulture);
            }
        }
        
        internal static string PresidentialElectionsInUkraine {
            get {
                return ResourceManager.GetString("PresidentialElectionsInUkraine", resourceCulture);
            }
        }
        
        internal static string PricingOfEnergyTheWorkOfAFuelAndEnergyComplex {
            get {
                return ResourceManager.GetString("PricingOfEnergyTheWorkOfAFuelAndEnergyComplex", resourceCulture);
            }
        }
        
        internal static string Primary {
            get {
                return ResourceManager.GetString("Primary", resourceCulture);
            }
        }
        
        internal static string PrivatizationBuySellRentShareAccommodation {
            get {
                return ResourceManager.GetString("PrivatizationBuySellRentShareAccommodation", resourceCulture);
            }
        }
        
        internal static string PrivatizationOfStateAndMunicipalPropertyAbuseOfPrivatizationCorporatizationOfEnterprisesAndOrganizationsShareholderRights {
            get {
                return ResourceManager.GetString("PrivatizationOfStateAndMunicipalPropertyAbuseOfPrivatizationCorporatizationOfEnterprisesAndOrganizationsShareholderRights", resourceCulture);
            }
        }
        
        internal static string ProposalForChangesInLegislationIndustrialPolicy {
            get {
                return ResourceManager.GetString("ProposalForChangesInLegislationIndustrialPolicy", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLawEnforcementOfLawAndLawEnforcementTheRightsAndFreedoms {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLawEnforcementOfLawAndLawEnforcementTheRightsAndFreedoms", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationActivitiesOfLocalAuthorities {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationActivitiesOfLocalAuthorities", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationActivitiesOfTheCentralExecutive {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationActivitiesOfTheCentralExecutive", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationAgriculturalPolicyAndLandRelations {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationAgriculturalPolicyAndLandRelations", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationCultureAndCulturalHeritageTourism {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationCultureAndCulturalHeritageTourism", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationDefensiveSovereigntyIntergovernmentalAndInternationalRelations {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationDefensiveSovereigntyIntergovernmentalAndInternationalRelations", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationEconomicPricingInvestmentForeignTradeRegionalPolicyAndConstructionBusiness {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationEconomicPricingInvestmentForeignTradeRegionalPolicyAndConstructionBusiness", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationEducationScienceScientificTechnicalInnovationalActivityAndIntellectualProperty {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationEducationScienceScientificTechnicalInnovationalActivityAndIntellectualProperty", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationEnvironmentAndNaturalResources {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationEnvironmentAndNaturalResources", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationFamilyChildrenYouthTenderEqualityPhysicalCultureAndSport {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationFamilyChildrenYouthTenderEqualityPhysicalCultureAndSport", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationFinancialTaxCustomsPolicy {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationFinancialTaxCustomsPolicy", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationHealth {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationHealth", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationHousing {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationHousing", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationInformationPolicyTheMedia {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationInformationPolicyTheMedia", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationLaborAndWages {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationLaborAndWages", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationMunicipal {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationMunicipal", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationSocialSecurity {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationSocialSecurity", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationStateBuildingTheAdministrativeTerritorialDivision {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationStateBuildingTheAdministrativeTerritorialDivision", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationTheActivityOfPublicAssociationsReligionAndInterfaithRelations {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationTheActivityOfPublicAssociationsReligionAndInterfaithRelations", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationTheActivityOfTheVerkhovnaRadaOfUkrainePresidentOfUkraineAndTheCabinetOfMinistersOfUkraine {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationTheActivityOfTheVerkhovnaRadaOfUkrainePresidentOfUkraineAndTheCabinetOfMinistersOfUkraine", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationTheLocalGovernment {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationTheLocalGovernment", resourceCulture);
            }
        }
        
        internal static string ProposalsForChangesInLegislationTransportAndCommunications {
            get {
                return ResourceManager.GetString("ProposalsForChangesInLegislationTransportAndCommunications", resourceCulture);
            }
        }
        
        internal static string ProtectionOfAirQualityForestsAndWaterBodiesRiparianAreasNaturalResources {
            get {
                return ResourceManager.GetString("ProtectionOfAirQualityForestsAndWaterBodiesRiparianAreasNaturalResources", resourceCulture);
            }
        }
        
        internal static string ProtectionOfCulturalHeritageResponsibleForTheDestructionOfCulturalMonuments {
            get {
                return ResourceManager.GetString("ProtectionOfCulturalHeritageResponsibleForTheDestructionOfCulturalMonuments", resourceCulture);
            }
        }
        
        internal static string ProtectionOfIntellectualPropertyCopyrightRegistration {
            get {
                return ResourceManager.GetString("ProtectionOfIntellectualPropertyCopyrightRegistration", resourceCulture);
            }
        }
        
        internal static string ProvidingALivingWagePricePolicyRefundTheLossesCitizensFromInflation {
            get {
                return ResourceManager.GetString("ProvidingALivingWagePricePolicyRefundTheLossesCitizensFromInflation", resourceCulture);
            }
        }
        
        internal static string ProvidingBenefitsToPersonsEligible {
            get {
                return ResourceManager.GetString("ProvidingBenefitsToPersonsEligible", resourceCulture);
            }
        }
        
        internal static string ProvidingFinancialAssistance {
            get {
                return ResourceManager.GetString("ProvidingFinancialAssistance", resourceCulture);
            }
        }
        
        internal static string ProvidingHousingToCitizensWhoAreEntitledToReceiveIt {
            get {
                return ResourceManager.GetString("ProvidingHousingToCitizensWhoAreEntitledToReceiveIt", resourceCulture);
            }
        }
        
        internal static string ProvidingMeansOfTreatmentAndProsthetics {
            get {
                return ResourceManager.GetString("ProvidingMeansOfTreatmentAndProsthetics", resourceCulture);
            }
        }
        
        internal static string ProvisionOfElectricity {
            get {
                return ResourceManager.GetString("ProvisionOfElectricity", resourceCulture);
            }
        }
        
        internal static string ProvisionOfSanatoriumAndResortVouchersTheirCompensation {
            get {
                return ResourceManager.GetString("ProvisionOfSanatoriumAndResortVouchersTheirCompensation", resourceCulture);
            }
        }
        
        internal static string PupilsStudents {
            get {
                return ResourceManager.GetString("PupilsStudents", resourceCulture);
            }
        }
        
        internal static string QueryDocumentsFromAllDatabase {
            get {
                return ResourceManager.GetString("QueryDocumentsFromAllDatabase", resourceCulture);
            }
        }
        
        internal static string QueryDocumentsInfo {
            get {
                return ResourceManager.GetString("QueryDocumentsInfo", resourceCulture);
            }
        }
        
        internal static string QuestionSuffrageActivitiesOfElectionCommissions {
            get {
                return ResourceManager.GetString("QuestionSuffrageActivitiesOfElectionCommissions", resourceCulture);
            }
        }
        
        internal static string RailTransport {
            get {
                return ResourceManager.GetString("RailTransport", resourceCulture);
            }
        }
        
        internal static string Re {
            get {
                return ResourceManager.GetString("Re", resourceCulture);
            }
        }
        
        internal static string ReceiptOfSocialBenefitsSubsidies {
            get {
                return ResourceManager.GetString("ReceiptOfSocialBenefitsSubsidies", resourceCulture);
            }
        }
        
        internal static string ReceivedMail {
            get {
                return ResourceManager.GetString("ReceivedMail", resourceCulture);
            }
        }
        
        internal static string ReceivedPhisicalPersonsRequestDescription {
            get {
                return ResourceManager.GetString("ReceivedPhisicalPersonsRequestDescription", resourceCulture);
            }
        }
        
        internal static string Referendums {
            get {
                return ResourceManager.GetString("Referendums", resourceCulture);
            }
        }
        
        internal static string ReferralForTreatmentToMedicalInstitutionsInUkraineAndAbroad {
            get {
                return ResourceManager.GetString("ReferralForTreatmentToMedicalInstitutionsInUkraineAndAbroad", resourceCulture);
            }
        }
        
        internal static string ReformOfLocalGovernment {
            get {
                return ResourceManager.GetString("ReformOfLocalGovernment", resourceCulture);
            }
        }
        
        internal static string RegionalPolicyAndDevelopmentAreas {
            get {
                return ResourceManager.GetString("RegionalPolicyAndDevelopmentAreas", resourceCulture);
            }
        }
        
        internal static string RehabilitationAndSocialProtectionOfDisabled {
            get {
                return ResourceManager.GetString("RehabilitationAndSocialProtectionOfDisabled", resourceCulture);
            }
        }
        
        internal static string Rejected {
            get {
                return ResourceManager.GetString("Rejected", resourceCulture);
            }
        }
        
        internal static string RelationsBetweenChurchAndStateTheRightsOfBelievers {
            get {
                return ResourceManager.GetString("RelationsBetweenChurchAndStateTheRightsOfBelievers", resourceCulture);
            }
        }
        
        internal static string RelationshipsBetweenUkraine {
            get {
                return ResourceManager.GetString("RelationshipsBetweenUkraine", resourceCulture);
            }
        }
        
        internal static string RelationshipsInTheFamilyTenderEquality {
            get {
                return ResourceManager.GetString("RelationshipsInTheFamilyTenderEquality", resourceCulture);
            }
        }
        
        internal static string ReligiousQuestions {
            get {
                return ResourceManager.GetString("ReligiousQuestions", resourceCulture);
            }
        }
        
        internal static string Repeated {
            get {
                return ResourceManager.GetString("Repeated", resourceCulture);
            }
        }
        
        internal static string RequestMotion {
            get {
                return ResourceManager.GetString("RequestMotion", resourceCulture);
            }
        }
        
        internal static string ReturnOfSavingsAndDeposits {
            get {
                return ResourceManager.GetString("ReturnOfSavingsAndDeposits", resourceCulture);
            }
        }
        
        internal static string ReviewsOfSocialAndPoliticalEventsAtHomeAndAbroad {
            get {
                return ResourceManager.GetString("ReviewsOfSocialAndPoliticalEventsAtHomeAndAbroad", resourceCulture);
            }
        }
        
        internal static string RewardingCitizenshipPardon {
            get {
                return ResourceManager.GetString("RewardingCitizenshipPardon", resourceCulture);
            }
        }
        
        internal static string RightOfServitudeGoodNeighborhoodProtectLandRightsSettlementOfLandDisputes {
            get {
                return ResourceManager.GetString("RightOfServitudeGoodNeighborhoodProtectLandRightsSettlementOfLandDisputes", resourceCulture);
            }
        }
        
        internal static string ScientificResearchInventionsDevelopmentAndImplementationActivitiesHAHUkraineWakoAwardingOfDegreesAndAcademicRanks {
            get {
                return ResourceManager.GetString("ScientificResearchInventionsDevelopmentAndImplementationActivitiesHAHUkraineWakoAwardingOfDegreesAndAcademicRanks", resourceCulture);
            }
        }
        
        internal static string Seniors {
            get {
                return ResourceManager.GetString("Seniors", resourceCulture);
            }
        }
        
        internal static string ServingInReligiousOrganizations {
            get {
                return ResourceManager.GetString("ServingInReligiousOrganizations", resourceCulture);
            }
        }
        
        internal static string SingleMothers {
            get {
                return ResourceManager.GetString("SingleMothers", resourceCulture);
            }
        }
        
        internal static string SocialProtection {
            get {
                return ResourceManager.GetString("SocialProtection", resourceCulture);
            }
        }
        
        internal static string SocialRuralDevelopment {
            get {
                return ResourceManager.GetString("SocialRuralDevelopment", resourceCulture);
            }
        }
        
        internal static string StateBuildingTheAdministrativeTerritorialStructure {
            get {
                return ResourceManager.GetString("StateBuildingTheAdministrativeTerritorialStructure", resourceCulture);
            }
        }
        
        internal static string StateEmployees {
            get {
                return ResourceManager.GetString("StateEmployees", resourceCulture);
            }
        }
        
        internal static string StateHousingPolicyHousingConstruction {
            get {
                return ResourceManager.GetString("StateHousingPolicyHousingConstruction", resourceCulture);
            }
        }
        
        internal static string StateSovereigntyAndInternationalRelations {
            get {
                return ResourceManager.GetString("StateSovereigntyAndInternationalRelations", resourceCulture);
            }
        }
        
        internal static string StateSupportForIndustrialEnterprisesPreferentialTaxationAndCrediting {
            get {
                return ResourceManager.GetString("StateSupportForIndustrialEnterprisesPreferentialTaxationAndCrediting", resourceCulture);
            }
        }
        
        internal static string SubjectsAndQualityOfTelevisionAndRadioBroadcastsPublications {
            get {
                return ResourceManager.GetString("SubjectsAndQualityOfTelevisionAndRadioBroadcastsPublications", resourceCulture);
            }
        }
        
        internal static string TaxPolicyTaxAdministrationActivitiesTheTaxPolice {
            get {
                return ResourceManager.GetString("TaxPolicyTaxAdministrationActivitiesTheTaxPolice", resourceCulture);
            }
        }
        
        internal static string Telegram {
            get {
                return ResourceManager.GetString("Telegram", resourceCulture);
            }
        }
        
        internal static string TelephoneHousingActivityUkrtelecomAndPrivateTelephoneCompanies {
            get {
                return ResourceManager.GetString("TelephoneHousingActivityUkrtelecomAndPrivateTelephoneCompanies", resourceCulture);
            }
        }
        
        internal static string TheActivitiesOfLocalAuthorities {
            get {
                return ResourceManager.GetString("TheActivitiesOfLocalAuthorities", resourceCulture);
            }
        }
        
        internal static string TheActivityOfAgriculturalEnterprisesAndTheRightsOfTheirMembersAndRentRelations {
            get {
                return ResourceManager.GetString("TheActivityOfAgriculturalEnterprisesAndTheRightsOfTheirMembersAndRentRelations", resourceCulture);
            }
        }
        
        internal static string TheActivityOfPublicAssociationsHumanRightsOrganizationsEtc {
            get {
                return ResourceManager.GetString("TheActivityOfPublicAssociationsHumanRightsOrganizationsEtc", resourceCulture);
            }
        }
        
        internal static string TheActivityOfPublicAssociationsReligionAndInterfaithRelations {
            get {
                return ResourceManager.GetString("TheActivityOfPublicAssociationsReligionAndInterfaithRelations", resourceCulture);
            }
        }
        
        internal static string TheActivityOfTheVerkhovnaRadaOfUkraineTheVerkhovnaRadaOfUkraineOnHumanRights {
            get {
                return ResourceManager.GetString("TheActivityOfTheVerkhovnaRadaOfUkraineTheVerkhovnaRadaOfUkraineOnHumanRights", resourceCulture);
            }
        }
        
        internal static string TheArmedForcesMATNationalGuardBorderTroopsAndCustomsAuthorities {
            get {
                return ResourceManager.GetString("TheArmedForcesMATNationalGuardBorderTroopsAndCustomsAuthorities", resourceCulture);
            }
        }
        
        internal static string TheArmedForcesOfReformTheTransitionToProfessionalArmy {
            get {
                return ResourceManager.GetString("TheArmedForcesOfReformTheTransitionToProfessionalArmy", resourceCulture);
            }
        }
        
        internal static string TheConstitutionOfUkraineLawsOfUkraineActsOfThePresidentOfUkraineAndCabinetOfMinistersOfUkraine {
            get {
                return ResourceManager.GetString("TheConstitutionOfUkraineLawsOfUkraineActsOfThePresidentOfUkraineAndCabinetOfMinistersOfUkraine", resourceCulture);
            }
        }
        
        internal static string TheCostOfMedicalServicesAndInsurance {
            get {
                return ResourceManager.GetString("TheCostOfMedicalServicesAndInsurance", resourceCulture);
            }
        }
        
        internal static string TheExemptionReinstated {
            get {
                return ResourceManager.GetString("TheExemptionReinstated", resourceCulture);
            }
        }
        
        internal static string TheFunctioningOfLanguagesLanguagePolicyProtectionOfTheStateLanguage {
            get {
                return ResourceManager.GetString("TheFunctioningOfLanguagesLanguagePolicyProtectionOfTheStateLanguage", resourceCulture);
            }
        }
        
        internal static string TheFunctioningOfNationalAndPrivateTelevisionAndRadioCompaniesInternetService {
            get {
                return ResourceManager.GetString("TheFunctioningOfNationalAndPrivateTelevisionAndRadioCompaniesInternetService", resourceCulture);
            }
        }
        
        internal static string ThePowersOfStateAndCommercialBanksOtherFinancialInstitutionsTheRightsOfDepositors {
            get {
                return ResourceManager.GetString("ThePowersOfStateAndCommercialBanksOtherFinancialInstitutionsTheRightsOfDepositors", resourceCulture);
            }
        }
        
        internal static string TheQuestionOfNationalMinorities {
            get {
                return ResourceManager.GetString("TheQuestionOfNationalMinorities", resourceCulture);
            }
        }
        
        internal static string TheReturnOfSavingsTheirIndexing {
            get {
                return ResourceManager.GetString("TheReturnOfSavingsTheirIndexing", resourceCulture);
            }
        }
        
        internal static string TheUseOfNaturalResourcesMinerals {
            get {
                return ResourceManager.GetString("TheUseOfNaturalResourcesMinerals", resourceCulture);
            }
        }
        
        internal static string TheWorkOfMedicalInstitutions {
            get {
                return ResourceManager.GetString("TheWorkOfMedicalInstitutions", resourceCulture);
            }
        }
        
        internal static string TheWorkOfMinistriesAndOtherCentralExecutiveBodies {
            get {
                return ResourceManager.GetString("TheWorkOfMinistriesAndOtherCentralExecutiveBodies", resourceCulture);
            }
        }
        
        internal static string TheWorkOfMunicipalAndPublicPassengerVehicles {
            get {
                return ResourceManager.GetString("TheWorkOfMunicipalAndPublicPassengerVehicles", resourceCulture);
            }
        }
        
        internal static string TheWorkOfPrivateMotorCarriers {
            get {
                return ResourceManager.GetString("TheWorkOfPrivateMotorCarriers", resourceCulture);
            }
        }
        
        internal static string ThroughAuthoritiesWithPower {
            get {
                return ResourceManager.GetString("ThroughAuthoritiesWithPower", resourceCulture);
            }
        }
        
        internal static string ThroughOfTheAuthorizedPerson {
            get {
                return ResourceManager.GetString("ThroughOfTheAuthorizedPerson", resourceCulture);
            }
        }
        
        internal static string ThroughTheMedia {
            get {
                return ResourceManager.GetString("ThroughTheMedia", resourceCulture);
            }
        }
        
        internal static string TotalCollective {
            get {
                return ResourceManager.GetString("TotalCollective", resourceCulture);
            }
        }
        
        internal static string TotalDownloadsForSubject {
            get {
                return ResourceManager.GetString("TotalDownloadsForSubject", resourceCulture);
            }
        }
        
        internal static string TotalHitsOnTheirOutcome {
            get {
                return ResourceManager.GetString("TotalHitsOnTheirOutcome", resourceCulture);
            }
        }
        
        internal static string TotalHitsOnTheSocialStatusOfTheirAuthors {
            get {
                return ResourceManager.GetString("TotalHitsOnTheSocialStatusOfTheirAuthors", resourceCulture);
            }
        }
        
        internal static string TotalReceivedAppealsText {
            get {
                return ResourceManager.GetString("TotalReceivedAppealsText", resourceCulture);
            }
        }
        
        internal static string TourismDevelopmentTourismOperatorsWork {
            get {
                return ResourceManager.GetString("TourismDevelopmentTourismOperatorsWork", resourceCulture);
            }
        }
        
        internal static string TradeAndCatering {
            get {
                return ResourceManager.GetString("TradeAndCatering", resourceCulture);
            }
        }
        
        internal static string TransferHousesHostelsInCommunalOwnershipExceptMilitary {
            get {
                return ResourceManager.GetString("TransferHousesHostelsInCommunalOwnershipExceptMilitary", resourceCulture);
            }
        }
        
        internal static string TransportAndCommunications {
            get {
                return ResourceManager.GetString("TransportAndCommunications", resourceCulture);
            }
        }
        
        internal static string TreatmentAreNotSubjectToReview {
            get {
                return ResourceManager.GetString("TreatmentAreNotSubjectToReview", resourceCulture);
            }
        }
        
        internal static string TreatmentIsNotSubjectToReviewInAccordanceWithArticles {
            get {
                return ResourceManager.GetString("TreatmentIsNotSubjectToReviewInAccordanceWithArticles", resourceCulture);
            }
        }
        
        internal static string TreatmentReturnedToTheAuthor {
            get {
                return ResourceManager.GetString("TreatmentReturnedToTheAuthor", resourceCulture);
            }
        }
        
        internal static string Unemployeds {
            get {
                return ResourceManager.GetString("Unemployeds", resourceCulture);
            }
        }
        
        internal static string UnlawfulActionsAndDecisionsOfOfficialsOfLocalGovernments {
            get {
                return ResourceManager.GetString("UnlawfulActionsAndDecisionsOfOfficialsOfLocalGovernments", resourceCulture);
            }
        }
        
        internal static string UnsustainableLandUseReclamation {
            get {
                return ResourceManager.GetString("UnsustainableLandUseReclamation", resourceCulture);
            }
        }
        
        internal static string Utilities {
            get {
                return ResourceManager.GetString("Utilities", resourceCulture);
            }
        }
        
        internal static string VeteranLabour {
            get {
                return ResourceManager.GetString("VeteranLabour", resourceCulture);
            }
        }
        
        internal static string ViolationAppealsHumanRightsInInternationalOrganizations {
            get {
                return ResourceManager.GetString("ViolationAppealsHumanRightsInInternationalOrganizations", resourceCulture);
            }
        }
        
        internal static string ViolationOfHousingLegislationConstructionAndReconstructionOfHousing {
            get {
                return ResourceManager.GetString("ViolationOfHousingLegislationConstructionAndReconstructionOfHousing", resourceCulture);
            }
        }
        
        internal static string WagesPaymentOfWagesVacationPayCalculateTheDischargeRepayment {
            get {
                return ResourceManager.GetString("WagesPaymentOfWagesVacationPayCalculateTheDischargeRepayment", resourceCulture);
            }
        }
        
        internal static string WarVeterans {
            get {
                return ResourceManager.GetString("WarVeterans", resourceCulture);
            }
        }
        
        internal static string WaterSupplyWaterSupply {
            get {
                return ResourceManager.GetString("WaterSupplyWaterSupply", resourceCulture);
            }
        }
        
        internal static string WhoConsidered {
            get {
                return ResourceManager.GetString("WhoConsidered", resourceCulture);
            }
        }
        
        internal static string WorkingChildrenPreschoolSecondarySpecialAndHigherEducationalInstitutionsEducationalProgramsTesting {
            get {
                return ResourceManager.GetString("WorkingChildrenPreschoolSecondarySpecialAndHigherEducationalInstitutionsEducationalProgramsTesting", resourceCulture);
            }
        }
        
        internal static string СontinuationAddition {
            get {
                return ResourceManager.GetString("СontinuationAddition", resourceCulture);
            }
        }
    }
}
