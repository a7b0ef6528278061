/*
 * Declares a plain data holder with no methods, constructor or other logic. It has two kinds of
 * members. The first is a long list of read-write string properties named Field_ with a number,
 * which a caller fills and reads back. The second is a long list of read-only Header properties,
 * each returning a string member of Resource. The Field values live in each instance and start as
 * null until something assigns them. The Header values are not stored in the instance; each read
 * goes back to Resource. The only order the code needs is that a Field be set before it is read,
 * or the read yields null.
 */
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces;
using Microsoft.Office.Interop.Word;
using MessageBox = System.Windows.Forms.MessageBox;


namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport
{
    /// <summary>
    /// Being internal, the class is usable only inside its own assembly. Since no constructor is
    /// declared, the compiler supplies a parameterless one that leaves every Field property null.
    /// The class has no validation anywhere, so any string, including null or empty, is accepted
    /// and returned unchanged.
    /// </summary>
    internal class AdditionalQuaterlyDocument
    {
        /// <summary>
        /// Field_010 and Field_10 are separate properties: the leading zero makes a different
        /// identifier, so setting one leaves the other null. This opening group holds only
        /// multiples of ten, in no numeric order: 60, 70, 80, 90, 100, 110, 120, 140, 150, 170, 180
        /// and 200 are declared only here. Other multiples of ten, namely 20 to 50, 130, 160, 190
        /// and 210 to 250, sit in the running list below, so look for a number in both places
        /// before adding it.
        /// </summary>
        public string Field_010 { get; set; }
        public string Field_110 { get; set; }
        public string Field_100 { get; set; }
        public string Field_90 { get; set; }
        public string Field_150 { get; set; }
        public string Field_140 { get; set; }
        public string Field_80 { get; set; }
        public string Field_70 { get; set; }
        public string Field_60 { get; set; }
        public string Field_120 { get; set; }
        public string Field_200 { get; set; }
        public string Field_170 { get; set; }
        public string Field_180 { get; set; }
        /// <summary>
        /// From here the properties run mostly in ascending order, but the numbering skips values
        /// such as 17, 57, 107, 135 to 137, 193 to 197, 203 to 207 and 244 to 249, which have no
        /// property at all. A number that seems absent may also be declared at the top of the class
        /// or at its end, so search by name rather than by position.
        /// </summary>
        public string Field_10 { get; set; }
        public string Field_11 { get; set; }
        public string Field_12 { get; set; }
        public string Field_13 { get; set; }
        public string Field_14 { get; set; }
        public string Field_15 { get; set; }
        public string Field_16 { get; set; }
        public string Field_18 { get; set; }
        public string Field_19 { get; set; }
        /// <summary>
        /// Field_20 is declared in the running list, unlike 60 through 120, which appear only in
        /// the opening group. Placing a new multiple of ten in either spot makes no difference to
        /// the compiler; only a duplicate name would fail to compile.
        /// </summary>
        public string Field_20 { get; set; }
        public string Field_21 { get; set; }
        public string Field_22 { get; set; }
        public string Field_23 { get; set; }
        public string Field_24 { get; set; }
        public string Field_25 { get; set; }
        public string Field_26 { get; set; }
        public string Field_27 { get; set; }
        public string Field_28 { get; set; }
        public string Field_29 { get; set; }
        public string Field_30 { get; set; }
        public string Field_31 { get; set; }
        public string Field_32 { get; set; }
        public string Field_33 { get; set; }
        public string Field_34 { get; set; }
        public string Field_35 { get; set; }
        public string Field_36 { get; set; }
        public string Field_37 { get; set; }
        public string Field_38 { get; set; }
        public string Field_39 { get; set; }
        public string Field_40 { get; set; }
        public string Field_41 { get; set; }
        public string Field_42 { get; set; }
        public string Field_43 { get; set; }
        public string Field_44 { get; set; }
        public string Field_45 { get; set; }
        public string Field_46 { get; set; }
        public string Field_47 { get; set; }
        public string Field_48 { get; set; }
        public string Field_49 { get; set; }
        public string Field_50 { get; set; }
        public string Field_51 { get; set; }
        public string Field_52 { get; set; }
        public string Field_53 { get; set; }
        public string Field_54 { get; set; }
        public string Field_55 { get; set; }
        public string Field_56 { get; set; }
        public string Field_58 { get; set; }
        public string Field_59 { get; set; }
        /// <summary>
        /// The list moves from Field_59 straight to Field_63, because Field_60 is in the opening
        /// group and Field_61 and Field_62 are declared at the end of the class.
        /// </summary>
        public string Field_63 { get; set; }
        public string Field_64 { get; set; }
        public string Field_65 { get; set; }
        public string Field_66 { get; set; }
        public string Field_67 { get; set; }
        public string Field_68 { get; set; }
        public string Field_69 { get; set; }
        /// <summary>
        /// Field_69_1 to Field_69_3 are independent properties that merely share a prefix with
        /// Field_69; setting Field_69 has no effect on them, and each keeps its own value or null.
        /// </summary>
        public string Field_69_1 { get; set; }
        public string Field_69_2 { get; set; }
        public string Field_69_3 { get; set; }
        public string Field_71 { get; set; }
        public string Field_72 { get; set; }
        public string Field_73 { get; set; }
        public string Field_74 { get; set; }
        public string Field_75 { get; set; }
        public string Field_76 { get; set; }
        public string Field_77 { get; set; }
        public string Field_78 { get; set; }
        public string Field_79 { get; set; }
        public string Field_81 { get; set; }
        public string Field_82 { get; set; }
        public string Field_83 { get; set; }
        public string Field_84 { get; set; }
        public string Field_85 { get; set; }
        public string Field_86 { get; set; }
        public string Field_87 { get; set; }
        public string Field_88 { get; set; }
        /// <summary>
        /// Field_89_1 and Field_89_2 exist, but there is no plain Field_89, so any code expecting
        /// that name will not compile.
        /// </summary>
        public string Field_89_1 { get; set; }
        public string Field_89_2 { get; set; }
        public string Field_91 { get; set; }
        public string Field_92 { get; set; }
        /// <summary>
        /// Field_94 is declared before Field_93, so declaration order here is not numeric order
        /// even within the running list.
        /// </summary>
        public string Field_94 { get; set; }
        public string Field_93 { get; set; }
        public string Field_95 { get; set; }
        public string Field_96 { get; set; }
        public string Field_97 { get; set; }
        public string Field_98 { get; set; }
        public string Field_99 { get; set; }
        public string Field_101 { get; set; }
        public string Field_102 { get; set; }
        public string Field_103 { get; set; }
        public string Field_104 { get; set; }
        public string Field_105 { get; set; }
        public string Field_106 { get; set; }
        public string Field_108 { get; set; }
        public string Field_109 { get; set; }
        public string Field_111 { get; set; }
        public string Field_112 { get; set; }
        public string Field_113 { get; set; }
        public string Field_114 { get; set; }
        public string Field_115 { get; set; }
        public string Field_116 { get; set; }
        public string Field_117 { get; set; }
        public string Field_118 { get; set; }
        public string Field_119 { get; set; }
        public string Field_121 { get; set; }
        public string Field_122 { get; set; }
        public string Field_123 { get; set; }
        public string Field_124 { get; set; }
        public string Field_125 { get; set; }
        public string Field_126 { get; set; }
        public string Field_127 { get; set; }
        public string Field_128 { get; set; }
        public string Field_129 { get; set; }
        /// <summary>
        /// Field_129_1 to Field_129_6 sit beside Field_129 as six separate string properties with
        /// no link between their values.
        /// </summary>
        public string Field_129_1 { get; set; }
        public string Field_129_2 { get; set; }
        public string Field_129_3 { get; set; }
        public string Field_129_4 { get; set; }
        public string Field_129_5 { get; set; }
        public string Field_129_6 { get; set; }
        public string Field_130 { get; set; }
        public string Field_131 { get; set; }
        public string Field_132 { get; set; }
        public string Field_133 { get; set; }
        public string Field_134 { get; set; }
        /// <summary>
        /// After Field_134 the next number is Field_138; Field_140 is in the opening group.
        /// </summary>
        public string Field_138 { get; set; }
        public string Field_139 { get; set; }
        public string Field_141 { get; set; }
        public string Field_142 { get; set; }
        public string Field_143 { get; set; }
        public string Field_144 { get; set; }
        public string Field_145 { get; set; }
        public string Field_148 { get; set; }
        public string Field_149 { get; set; }
        /// <summary>
        /// Field_151 and Field_152 are not declared here; they appear with Field_61, Field_62,
        /// Field_181 and Field_182 at the end of the class.
        /// </summary>
        public string Field_153 { get; set; }
        public string Field_154 { get; set; }
        public string Field_155 { get; set; }
        public string Field_158 { get; set; }
        public string Field_159 { get; set; }
        public string Field_160 { get; set; }
        public string Field_161 { get; set; }
        public string Field_162 { get; set; }
        public string Field_163 { get; set; }
        public string Field_164 { get; set; }
        public string Field_165 { get; set; }
        public string Field_166 { get; set; }
        public string Field_168 { get; set; }
        public string Field_169 { get; set; }
        public string Field_171 { get; set; }
        public string Field_172 { get; set; }
        public string Field_173 { get; set; }
        public string Field_174 { get; set; }
        public string Field_175 { get; set; }
        public string Field_176 { get; set; }
        public string Field_177 { get; set; }
        public string Field_178 { get; set; }
        public string Field_179 { get; set; }
        /// <summary>
        /// The list moves from Field_179 to Field_183; Field_180 is in the opening group, and
        /// Field_181 and Field_182 are declared at the end.
        /// </summary>
        public string Field_183 { get; set; }
        public string Field_184 { get; set; }
        public string Field_185 { get; set; }
        public string Field_186 { get; set; }
        public string Field_187 { get; set; }
        public string Field_188 { get; set; }
        public string Field_189 { get; set; }
        public string Field_190 { get; set; }
        public string Field_191 { get; set; }
        public string Field_192 { get; set; }
        /// <summary>
        /// After Field_192 the numbering jumps to Field_198. Field_200 is in the opening group, and
        /// after Field_202 the next number is Field_208.
        /// </summary>
        public string Field_198 { get; set; }
        public string Field_199 { get; set; }
        public string Field_201 { get; set; }
        public string Field_202 { get; set; }
        public string Field_208 { get; set; }
        public string Field_209 { get; set; }
        public string Field_210 { get; set; }
        public string Field_211 { get; set; }
        public string Field_212 { get; set; }
        public string Field_213 { get; set; }
        public string Field_214 { get; set; }
        public string Field_215 { get; set; }
        public string Field_216 { get; set; }
        public string Field_218 { get; set; }
        public string Field_219 { get; set; }
        public string Field_220 { get; set; }
        public string Field_221 { get; set; }
        public string Field_222 { get; set; }
        public string Field_223 { get; set; }
        public string Field_224 { get; set; }
        public string Field_225 { get; set; }
        public string Field_226 { get; set; }
        public string Field_228 { get; set; }
        public string Field_229 { get; set; }
        public string Field_230 { get; set; }
        public string Field_231 { get; set; }
        public string Field_232 { get; set; }
        public string Field_233 { get; set; }
        public string Field_234 { get; set; }
        public string Field_235 { get; set; }
        public string Field_236 { get; set; }
        public string Field_237 { get; set; }
        public string Field_238 { get; set; }
        public string Field_239 { get; set; }
        /// <summary>
        /// Field_239_1 has no siblings beyond itself: it is the only suffixed member of the 239
        /// number.
        /// </summary>
        public string Field_239_1 { get; set; }
        public string Field_240 { get; set; }
        public string Field_241 { get; set; }
        public string Field_242 { get; set; }
        public string Field_243 { get; set; }
        /// <summary>
        /// The Field list stops at Field_243 and resumes at Field_250 to Field_253, which are the
        /// highest numbers in the class.
        /// </summary>
        public string Field_250 { get; set; }
        public string Field_251 { get; set; }
        public string Field_252 { get; set; }
        public string Field_253 { get; set; }
        /// <summary>
        /// Each Header property has only a getter, so assigning to one is a compile error. The
        /// getter keeps no backing field and reads the named Resource member through the type name
        /// on every call, so the result is the same for every instance of this class. It also
        /// reflects whatever Resource returns at the moment of the read. Apart from the Header
        /// prefix, each property name normally repeats its Resource member name.
        /// </summary>
        public string HeaderIndustrialPolicy { get { return Resource.IndustrialPolicy; } }
        public string HeaderDevelopmentAndImplementationOfStateProgramsForIndustrialDevelopment { get { return Resource.DevelopmentAndImplementationOfStateProgramsForIndustrialDevelopment; } }
        public string HeaderStateSupportForIndustrialEnterprisesPreferentialTaxationAndCrediting { get { return Resource.StateSupportForIndustrialEnterprisesPreferentialTaxationAndCrediting; } }
        public string HeaderInnovationPolicyOfMachineryConstructionModernizationOfProduction { get { return Resource.InnovationPolicyOfMachineryConstructionModernizationOfProduction; } }
        public string HeaderOvercomingTheEnergyDependenceOfIndustrialProduction { get { return Resource.OvercomingTheEnergyDependenceOfIndustrialProduction; } }
        public string HeaderIndustrialActivities { get { return Resource.IndustrialActivities; } }
        public string HeaderPricingOfEnergyTheWorkOfAFuelAndEnergyComplex { get { return Resource.PricingOfEnergyTheWorkOfAFuelAndEnergyComplex; } }
        public string HeaderOtherQuestionsOfIndustrialPolicy { get { return Resource.OtherQuestionsOfIndustrialPolicy; } }
        public string HeaderProposalForChangesInLegislationIndustrialPolicy { get { return Resource.ProposalForChangesInLegislationIndustrialPolicy; } }
        /// <summary>
        /// A new run of Header properties starts here, following the same getter-only pattern. Each
        /// property maps to exactly one Resource member, and none of them combines or formats
        /// strings, so the text returned is the Resource string as it stands.
        /// </summary>
        public string HeaderAgrarianPolicyAndLandRelations { get { return Resource.AgrarianPolicyAndLandRelations; } }
        public string HeaderAgriculturalProductionGovernmentPoliciesInAgricultureSupportForAgriculturalProducersAndProcessorsReformingAgriculture { get { return Resource.AgriculturalProductionGovernmentPoliciesInAgricultureSupportForAgriculturalProducersAndProcessorsReformingAgriculture; } }
        public string HeaderTheActivityOfAgriculturalEnterprisesAndTheRightsOfTheirMembersAndRentRelations { get { return Resource.TheActivityOfAgriculturalEnterprisesAndTheRightsOfTheirMembersAndRentRelations; } }
        public string HeaderCommodityPeasantFarmerFacilitiesLogisticalSupportFinancialSupport { get { return Resource.CommodityPeasantFarmerFacilitiesLogisticalSupportFinancialSupport; } }
        public string HeaderIndividualLandAndHorticulturalSocietiesPrivateSubsidiaryFarms { get { return Resource.IndividualLandAndHorticulturalSocietiesPrivateSubsidiaryFarms; } }
        public string HeaderSocialRuralDevelopment { get { return Resource.SocialRuralDevelopment; } }
        public string HeaderOwnershipOfLandPrivatizationOfandAcquisitionOnTheBasisOfCivilLawAgreementsFreeTransferInheritanceShareAllocation { get { return Resource.OwnershipOfLandPrivatizationOfandAcquisitionOnTheBasisOfCivilLawAgreementsFreeTransferInheritanceShareAllocation; } }
        public string HeaderRightOfServitudeGoodNeighborhoodProtectLandRightsSettlementOfLandDisputes { get { return Resource.RightOfServitudeGoodNeighborhoodProtectLandRightsSettlementOfLandDisputes; } }
        public string HeaderOtherQuestionsOfAgrarianPolicyAndLandRelations { get { return Resource.OtherQuestionsOfAgrarianPolicyAndLandRelations; } }
        public string HeaderProposalsForChangesInLegislationAgriculturalPolicyAndLandRelations { get { return Resource.ProposalsForChangesInLegislationAgriculturalPolicyAndLandRelations; } }
        /// <summary>
        /// As with every Header property, renaming the Resource member would break this getter at
        /// compile time, while renaming the property itself leaves the returned text unchanged.
        /// </summary>
        public string HeaderTransportAndCommunications { get { return Resource.TransportAndCommunications; } }
        public string HeaderTheWorkOfMunicipalAndPublicPassengerVehicles { get { return Resource.TheWorkOfMunicipalAndPublicPassengerVehicles; } }
        public string HeaderRailTransport { get { return Resource.RailTransport; } }
        public string HeaderTheWorkOfPrivateMotorCarriers { get { return Resource.TheWorkOfPrivateMotorCarriers; } }
        public string HeaderAirTransportJobs { get { return Resource.AirTransportJobs; } }
        public string HeaderTelephoneHousingActivityUkrtelecomAndPrivateTelephoneCompanies { get { return Resource.TelephoneHousingActivityUkrtelecomAndPrivateTelephoneCompanies; } }
        public string HeaderActivitiesUkrposhtaTariffsCommunication { get { return Resource.ActivitiesUkrposhtaTariffsCommunication; } }
        public string HeaderTheFunctioningOfNationalAndPrivateTelevisionAndRadioCompaniesInternetService { get { return Resource.TheFunctioningOfNationalAndPrivateTelevisionAndRadioCompaniesInternetService; } }
        public string HeaderOtherQuestionsTransportAndCommunications { get { return Resource.OtherQuestionsTransportAndCommunications; } }
        public string HeaderProposalsForChangesInLegislationTransportAndCommunications { get { return Resource.ProposalsForChangesInLegislationTransportAndCommunications; } }
        public string HeaderEconomicPricingInvestment { get { return Resource.EconomicPricingInvestment; } }
        public string HeaderPrivatizationOfStateAndMunicipalPropertyAbuseOfPrivatizationCorporatizationOfEnterprisesAndOrganizationsShareholderRights { get { return Resource.PrivatizationOfStateAndMunicipalPropertyAbuseOfPrivatizationCorporatizationOfEnterprisesAndOrganizationsShareholderRights; } }
        public string HeaderEnterpriseBankruptcyProcedureLaparosanationActivitiesArbitrationManagersAndLiquidatorsRaid { get { return Resource.EnterpriseBankruptcyProcedureLaparosanationActivitiesArbitrationManagersAndLiquidatorsRaid; } }
        public string HeaderProvidingALivingWagePricePolicyRefundTheLossesCitizensFromInflation { get { return Resource.ProvidingALivingWagePricePolicyRefundTheLossesCitizensFromInflation; } }
        public string HeaderEntrepreneurshipDevelopmentCommercialActivitiesForeignPolicyProtectionOfEconomicRightsAndLawfulInterestsOfUkraineAndItsForeignBusinessActivities { get { return Resource.EntrepreneurshipDevelopmentCommercialActivitiesForeignPolicyProtectionOfEconomicRightsAndLawfulInterestsOfUkraineAndItsForeignBusinessActivities; } }
        public string HeaderInvestmentPolicyTheCreationAndFunctioningOfSpecialFreeEconomicZones { get { return Resource.InvestmentPolicyTheCreationAndFunctioningOfSpecialFreeEconomicZones; } }
        public string HeaderRegionalPolicyAndDevelopmentAreas { get { return Resource.RegionalPolicyAndDevelopmentAreas; } }
        public string HeaderConstructionUrbanPlanningArchitectureBuildingMaterialsIndustry { get { return Resource.ConstructionUrbanPlanningArchitectureBuildingMaterialsIndustry; } }
        public string HeaderOtherEconomicQuestionsPricingInvestmentForeignAndRegionalPolicyAndConstructionBusiness { get { return Resource.OtherEconomicQuestionsPricingInvestmentForeignAndRegionalPolicyAndConstructionBusiness; } }
        public string HeaderProposalsForChangesInLegislationEconomicPricingInvestmentForeignTradeRegionalPolicyAndConstructionBusiness { get { return Resource.ProposalsForChangesInLegislationEconomicPricingInvestmentForeignTradeRegionalPolicyAndConstructionBusiness; } }
        public string HeaderFinancialTaxAndCustomsPolicy { get { return Resource.FinancialTaxAndCustomsPolicy; } }
        public string HeaderBudgetProcess { get { return Resource.BudgetProcess; } }
        public string HeaderThePowersOfStateAndCommercialBanksOtherFinancialInstitutionsTheRightsOfDepositors { get { return Resource.ThePowersOfStateAndCommercialBanksOtherFinancialInstitutionsTheRightsOfDepositors; } }
        public string HeaderTheReturnOfSavingsTheirIndexing { get { return Resource.TheReturnOfSavingsTheirIndexing; } }
        public string HeaderTaxPolicyTaxAdministrationActivitiesTheTaxPolice { get { return Resource.TaxPolicyTaxAdministrationActivitiesTheTaxPolice; } }
        public string HeaderCustomsCustomsActivities { get { return Resource.CustomsCustomsActivities; } }
        public string HeaderBorrowing { get { return Resource.Borrowing; } }
        public string HeaderOtherFinancialQuestionsOfTaxAndCustomsPolicy { get { return Resource.OtherFinancialQuestionsOfTaxAndCustomsPolicy; } }
        public string HeaderProposalsForChangesInLegislationFinancialTaxCustomsPolicy { get { return Resource.ProposalsForChangesInLegislationFinancialTaxCustomsPolicy; } }
        /// <summary>
        /// Adding a new Header means adding the matching string to Resource first; otherwise the
        /// new getter will not compile.
        /// </summary>
        public string HeaderSocialProtection { get { return Resource.SocialProtection; } }
        public string HeaderAppointmentTransferPaymentOfLaborAndSocialPension { get { return Resource.AppointmentTransferPaymentOfLaborAndSocialPension; } }
        public string HeaderDeterminationOfSocialStatusVeteranLabourLiquidatorVetEtc { get { return Resource.DeterminationOfSocialStatusVeteranLabourLiquidatorVetEtc; } }
        public string HeaderProvidingBenefitsToPersonsEligible { get { return Resource.ProvidingBenefitsToPersonsEligible; } }
        public string HeaderGettingVehiclesWheelchairsProsthetics { get { return Resource.GettingVehiclesWheelchairsProsthetics; } }
        public string HeaderProvisionOfSanatoriumAndResortVouchersTheirCompensation { get { return Resource.ProvisionOfSanatoriumAndResortVouchersTheirCompensation; } }
        public string HeaderReceiptOfSocialBenefitsSubsidies { get { return Resource.ReceiptOfSocialBenefitsSubsidies; } }
        public string HeaderProvidingFinancialAssistance { get { return Resource.ProvidingFinancialAssistance; } }
        public string HeaderRehabilitationAndSocialProtectionOfDisabled { get { return Resource.RehabilitationAndSocialProtectionOfDisabled; } }
        public string HeaderArrangementInInstitutionsOfSocialProtectionActivitiesOrphanagesUTOCUTOH { get { return Resource.ArrangementInInstitutionsOfSocialProtectionActivitiesOrphanagesUTOCUTOH; } }
        public string HeaderActionsAndInactivityWorkersBodiesSocialWelfareAndPensionFundUkraine { get { return Resource.ActionsAndInactivityWorkersBodiesSocialWelfareAndPensionFundUkraine; } }
        public string HeaderOtherQuestionsOfSocialProtection { get { return Resource.OtherQuestionsOfSocialProtection; } }
        public string HeaderProposalsForChangesInLegislationSocialSecurity { get { return Resource.ProposalsForChangesInLegislationSocialSecurity; } }
        public string HeaderLabourAndWages { get { return Resource.LabourAndWages; } }
        public string HeaderActivitiesOfEmploymentServicesEmploymentUnemployment { get { return Resource.ActivitiesOfEmploymentServicesEmploymentUnemployment; } }
        public string HeaderTheExemptionReinstated { get { return Resource.TheExemptionReinstated; } }
        public string HeaderOrganizationAndLaborProtectionEmployerComplianceWithLaborLaw { get { return Resource.OrganizationAndLaborProtectionEmployerComplianceWithLaborLaw; } }
        public string HeaderWagesPaymentOfWagesVacationPayCalculateTheDischargeRepayment { get { return Resource.WagesPaymentOfWagesVacationPayCalculateTheDischargeRepayment; } }
        public string HeaderAppointmentPaymentOfRegression { get { return Resource.AppointmentPaymentOfRegression; } }
        public string HeaderLabourMigrationWorkAbroadGuaranteeSocialSecurity { get { return Resource.LabourMigrationWorkAbroadGuaranteeSocialSecurity; } }
        public string HeaderOtherQuestionsOfLaborAndWages { get { return Resource.OtherQuestionsOfLaborAndWages; } }
        public string HeaderProposalsForChangesInLegislationLaborAndWages { get { return Resource.ProposalsForChangesInLegislationLaborAndWages; } }
        public string HeaderHealth { get { return Resource.Health; } }
        public string HeaderJobMSECTheDefinitionOfDisability { get { return Resource.JobMSECTheDefinitionOfDisability; } }
        public string HeaderTheWorkOfMedicalInstitutions { get { return Resource.TheWorkOfMedicalInstitutions; } }
        public string HeaderProvidingMeansOfTreatmentAndProsthetics { get { return Resource.ProvidingMeansOfTreatmentAndProsthetics; } }
        public string HeaderReferralForTreatmentToMedicalInstitutionsInUkraineAndAbroad { get { return Resource.ReferralForTreatmentToMedicalInstitutionsInUkraineAndAbroad; } }
        public string HeaderDenialOfFreeTreatment { get { return Resource.DenialOfFreeTreatment; } }
        public string HeaderTheCostOfMedicalServicesAndInsurance { get { return Resource.TheCostOfMedicalServicesAndInsurance; } }
        public string HeaderNetworkHospitalsAndProvidingThemWithMedicalEquipment { get { return Resource.NetworkHospitalsAndProvidingThemWithMedicalEquipment; } }
        public string HeaderActsAndOmissionsOfEmployeesOfHealthCareInappropriateTreatmentOfPatients { get { return Resource.ActsAndOmissionsOfEmployeesOfHealthCareInappropriateTreatmentOfPatients; } }
        public string HeaderOtherHealthQuestions { get { return Resource.OtherHealthQuestions; } }
        public string HeaderProposalsForChangesInLegislationHealth { get { return Resource.ProposalsForChangesInLegislationHealth; } }
        public string HeaderUtilities { get { return Resource.Utilities; } }
        public string HeaderPaymentForHousingAndCommunalServicesTariffs { get { return Resource.PaymentForHousingAndCommunalServicesTariffs; } }
        public string HeaderHeatingGasInstallationsProvidingFuel { get { return Resource.HeatingGasInstallationsProvidingFuel; } }
        public string HeaderLandscapingRoadConstructionAndMaintenance { get { return Resource.LandscapingRoadConstructionAndMaintenance; } }
        public string HeaderOperationMaintenanceRepairAndPublicHousingAndUtilities { get { return Resource.OperationMaintenanceRepairAndPublicHousingAndUtilities; } }
        public string HeaderProvisionOfElectricity { get { return Resource.ProvisionOfElectricity; } }
        public string HeaderActsAndOmissionsOfEmployeesOfPublicUtilitiesAndHousingMaintenanceOrganizations { get { return Resource.ActsAndOmissionsOfEmployeesOfPublicUtilitiesAndHousingMaintenanceOrganizations; } }
        public string HeaderOtherQuestionsMunicipal { get { return Resource.OtherQuestionsMunicipal; } }
        public string HeaderProposalsForChangesInLegislationMunicipal { get { return Resource.ProposalsForChangesInLegislationMunicipal; } }
        public string HeaderWaterSupplyWaterSupply { get { return Resource.WaterSupplyWaterSupply; } }
        public string HeaderHousingPolicy { get { return Resource.HousingPolicy; } }
        public string HeaderStateHousingPolicyHousingConstruction { get { return Resource.StateHousingPolicyHousingConstruction; } }
        public string HeaderProvidingHousingToCitizensWhoAreEntitledToReceiveIt { get { return Resource.ProvidingHousingToCitizensWhoAreEntitledToReceiveIt; } }
        public string HeaderIndividualHousingConstructionHousingLoansMortgage { get { return Resource.IndividualHousingConstructionHousingLoansMortgage; } }
        public string HeaderTransferHousesHostelsInCommunalOwnershipExceptMilitary { get { return Resource.TransferHousesHostelsInCommunalOwnershipExceptMilitary; } }
        public string HeaderViolationOfHousingLegislationConstructionAndReconstructionOfHousing { get { return Resource.ViolationOfHousingLegislationConstructionAndReconstructionOfHousing; } }
        public string HeaderPrivatizationBuySellRentShareAccommodation { get { return Resource.PrivatizationBuySellRentShareAccommodation; } }
        public string HeaderOtherQuestionsOfHousingPolicy { get { return Resource.OtherQuestionsOfHousingPolicy; } }
        public string HeaderProposalsForChangesInLegislationHousing { get { return Resource.ProposalsForChangesInLegislationHousing; } }
        /// <summary>
        /// Here the property name ends in NaturalResource, but the Resource member it reads ends in
        /// NaturalResources. A text search for one spelling will not find the other. The same
        /// singular-versus-plural difference recurs in several Header properties of this group.
        /// </summary>
        public string HeaderEcologyAndNaturalResource { get { return Resource.EcologyAndNaturalResources; } }
        public string HeaderEliminationOfRadiationContaminationImplementationOfWorkPlanOnChNPPOperating { get { return Resource.EliminationOfRadiationContaminationImplementationOfWorkPlanOnChNPPOperating; } }
        public string HeaderLiquidationOfConsequencesOfNaturalDisastersEnvironmentalDisastersAnimalHealth { get { return Resource.LiquidationOfConsequencesOfNaturalDisastersEnvironmentalDisastersAnimalHealth; } }
        /// <summary>
        /// The property ends in NaturalResource while the Resource member ends in NaturalResources;
        /// the getter still returns that Resource string.
        /// </summary>
        public string HeaderProtectionOfAirQualityForestsAndWaterBodiesRiparianAreasNaturalResource { get { return Resource.ProtectionOfAirQualityForestsAndWaterBodiesRiparianAreasNaturalResources; } }
        public string HeaderUnsustainableLandUseReclamation { get { return Resource.UnsustainableLandUseReclamation; } }
        public string HeaderPreservationOfParksGardensGreenery { get { return Resource.PreservationOfParksGardensGreenery; } }
        public string HeaderPollutionEnterprisesTheDisposalProcessOfWasteIndustrialSafetyRecyclingAndDisposalOfExplosiveAndToxicSubstancesWaste { get { return Resource.PollutionEnterprisesTheDisposalProcessOfWasteIndustrialSafetyRecyclingAndDisposalOfExplosiveAndToxicSubstancesWaste; } }
        /// <summary>
        /// The property says NaturalResourceMinerals, but the getter reads
        /// Resource.TheUseOfNaturalResourcesMinerals with the plural form.
        /// </summary>
        public string HeaderTheUseOfNaturalResourceMinerals { get { return Resource.TheUseOfNaturalResourcesMinerals; } }
        /// <summary>
        /// This is another property whose name is singular where its Resource member is plural;
        /// search for the Resource name when tracing where the text comes from.
        /// </summary>
        public string HeaderOtherQuestionsOfEnvironmentAndNaturalResource { get { return Resource.OtherQuestionsOfEnvironmentAndNaturalResources; } }
        /// <summary>
        /// This is the last of the group whose Header name and Resource member differ only by the
        /// trailing s. The following properties go back to matching names exactly.
        /// </summary>
        public string HeaderProposalsForChangesInLegislationEnvironmentAndNaturalResource { get { return Resource.ProposalsForChangesInLegislationEnvironmentAndNaturalResources; } }
        public string HeaderEnforcementOfLawAndLawEnforcementTheRightsAndFreedoms { get { return Resource.EnforcementOfLawAndLawEnforcementTheRightsAndFreedoms; } }
        public string HeaderActivitiesOfJusticeNotaryAndCivilRegistration { get { return Resource.ActivitiesOfJusticeNotaryAndCivilRegistration; } }
        public string HeaderComplaintsOfPoliceOfficersAndTheGAO { get { return Resource.ComplaintsOfPoliceOfficersAndTheGAO; } }
        public string HeaderComplaintsOfIllegalMethodsOfInvestigationTheInvestigationOfTheDelays { get { return Resource.ComplaintsOfIllegalMethodsOfInvestigationTheInvestigationOfTheDelays; } }
        public string HeaderComplaintsAboutTheActionsOfTheProsecution { get { return Resource.ComplaintsAboutTheActionsOfTheProsecution; } }
        public string HeaderComplaintsOfJudicialDecisionsAndJudgments { get { return Resource.ComplaintsOfJudicialDecisionsAndJudgments; } }
        public string HeaderComplaintsAboutDelaysInCourts { get { return Resource.ComplaintsAboutDelaysInCourts; } }
        public string HeaderComplaintsAboutTheConductOfJudges { get { return Resource.ComplaintsAboutTheConductOfJudges; } }
        public string HeaderAppointmentOfJudges { get { return Resource.AppointmentOfJudges; } }
        public string HeaderActivityOfExecutiveServiceEnforcement { get { return Resource.ActivityOfExecutiveServiceEnforcement; } }
        public string HeaderComplaintsOfUnlawfulDetention { get { return Resource.ComplaintsOfUnlawfulDetention; } }
        public string HeaderViolationAppealsHumanRightsInInternationalOrganizations { get { return Resource.ViolationAppealsHumanRightsInInternationalOrganizations; } }
        public string HeaderCitizenshipPardon { get { return Resource.CitizenshipPardon; } }
        public string HeaderConsumerProtection { get { return Resource.ConsumerProtection; } }
        public string HeaderOtherMattersOfLawEnforcementAndLawEnforcementTheRightsAndFreedoms { get { return Resource.OtherMattersOfLawEnforcementAndLawEnforcementTheRightsAndFreedoms; } }
        public string HeaderProposalsForChangesInLawEnforcementOfLawAndLawEnforcementTheRightsAndFreedoms { get { return Resource.ProposalsForChangesInLawEnforcementOfLawAndLawEnforcementTheRightsAndFreedoms; } }
        public string HeaderFamiliesChildrenYouthGenderPhysicalCultureAndPports { get { return Resource.FamiliesChildrenYouthGenderPhysicalCultureAndPports; } }
        public string HeaderProposalsForChangesInLegislationFamilyChildrenYouthTenderEqualityPhysicalCultureAndSport { get { return Resource.ProposalsForChangesInLegislationFamilyChildrenYouthTenderEqualityPhysicalCultureAndSport; } }
        public string HeaderAdoptionOfChildrenGuardianshipAndTrusteeshipOverThemPlacementInFosterHomesAndFosterFamilies { get { return Resource.AdoptionOfChildrenGuardianshipAndTrusteeshipOverThemPlacementInFosterHomesAndFosterFamilies; } }
        public string HeaderEducationOfYouthLeisureSchoolEducation { get { return Resource.EducationOfYouthLeisureSchoolEducation; } }
        public string HeaderPhysicalCultureAndSportsTheNetworkOfSportsFacilitiesPlaygroundsPhysicalEducationInSecondaryAndHigherEducation { get { return Resource.PhysicalCultureAndSportsTheNetworkOfSportsFacilitiesPlaygroundsPhysicalEducationInSecondaryAndHigherEducation; } }
        public string HeaderRelationshipsInTheFamilyTenderEquality { get { return Resource.RelationshipsInTheFamilyTenderEquality; } }
        public string HeaderOtherQuestionsOfFamilyChildrenYouthGenderEqualityPhysicalCultureAndSports { get { return Resource.OtherQuestionsOfFamilyChildrenYouthGenderEqualityPhysicalCultureAndSports; } }
        public string HeaderCultureAndHeritageTourism { get { return Resource.CultureAndHeritageTourism; } }
        public string HeaderCultureAndArtFolkCrafts { get { return Resource.CultureAndArtFolkCrafts; } }
        public string HeaderFinancingOfCultureHistoricalMonumentsPatronageSponsorship { get { return Resource.FinancingOfCultureHistoricalMonumentsPatronageSponsorship; } }
        public string HeaderCulturalActivities { get { return Resource.CulturalActivities; } }
        public string HeaderProtectionOfCulturalHeritageResponsibleForTheDestructionOfCulturalMonuments { get { return Resource.ProtectionOfCulturalHeritageResponsibleForTheDestructionOfCulturalMonuments; } }
        public string HeaderTourismDevelopmentTourismOperatorsWork { get { return Resource.TourismDevelopmentTourismOperatorsWork; } }
        public string HeaderOtherQuestionsOfCultureAndCulturalHeritageTourism { get { return Resource.OtherQuestionsOfCultureAndCulturalHeritageTourism; } }
        public string HeaderProposalsForChangesInLegislationCultureAndCulturalHeritageTourism { get { return Resource.ProposalsForChangesInLegislationCultureAndCulturalHeritageTourism; } }
        public string HeaderEducationScienceScienceTechnologyInnovationAndIntellectualProperty { get { return Resource.EducationScienceScienceTechnologyInnovationAndIntellectualProperty; } }
        public string HeaderConcessionalLoansForHigherEducationEnrollmentTransferToTheBudgetFreeEducationFoundation { get { return Resource.ConcessionalLoansForHigherEducationEnrollmentTransferToTheBudgetFreeEducationFoundation; } }
        public string HeaderWorkingChildrenPreschoolSecondarySpecialAndHigherEducationalInstitutionsEducationalProgramsTesting { get { return Resource.WorkingChildrenPreschoolSecondarySpecialAndHigherEducationalInstitutionsEducationalProgramsTesting; } }
        public string HeaderScientificResearchInventionsDevelopmentAndImplementationActivitiesHAHUkraineWakoAwardingOfDegreesAndAcademicRanks { get { return Resource.ScientificResearchInventionsDevelopmentAndImplementationActivitiesHAHUkraineWakoAwardingOfDegreesAndAcademicRanks; } }
        public string HeaderProtectionOfIntellectualPropertyCopyrightRegistration { get { return Resource.ProtectionOfIntellectualPropertyCopyrightRegistration; } }
        public string HeaderInnovativeActivitiesFinancingAndImplementationOfNewTechnologies { get { return Resource.InnovativeActivitiesFinancingAndImplementationOfNewTechnologies; } }
        public string HeaderOtherQuestionsOfEducationScientificTechnicalInnovationAndIntellectualProperty { get { return Resource.OtherQuestionsOfEducationScientificTechnicalInnovationAndIntellectualProperty; } }
        public string HeaderProposalsForChangesInLegislationEducationScienceScientificTechnicalInnovationalActivityAndIntellectualProperty { get { return Resource.ProposalsForChangesInLegislationEducationScienceScientificTechnicalInnovationalActivityAndIntellectualProperty; } }
        public string HeaderInformationPolicyOfTheMedia { get { return Resource.InformationPolicyOfTheMedia; } }
        public string HeaderMediaAdvertising { get { return Resource.MediaAdvertising; } }
        public string HeaderSubjectsAndQualityOfTelevisionAndRadioBroadcastsPublications { get { return Resource.SubjectsAndQualityOfTelevisionAndRadioBroadcastsPublications; } }
        public string HeaderNationalInformationPolicyReformOfTheMediaPublicTelevision { get { return Resource.NationalInformationPolicyReformOfTheMediaPublicTelevision; } }
        public string HeaderActivitiesOfLocalAndRegionalCableTelevisionOperators { get { return Resource.ActivitiesOfLocalAndRegionalCableTelevisionOperators; } }
        public string HeaderDevelopmentAndImplementationOfModernInformationTechnologyAccessToInformationDisseminationOnTheInternet { get { return Resource.DevelopmentAndImplementationOfModernInformationTechnologyAccessToInformationDisseminationOnTheInternet; } }
        /// <summary>
        /// The name is kept as written in both the property and the Resource member, so the
        /// property must be referred to by this exact spelling.
        /// </summary>
        public string HeaderKnigovidavnitstvo { get { return Resource.Knigovidavnitstvo; } }
        public string HeaderOtherQuestionsOfInformationPolicyMediaActivities { get { return Resource.OtherQuestionsOfInformationPolicyMediaActivities; } }
        public string HeaderProposalsForChangesInLegislationInformationPolicyTheMedia { get { return Resource.ProposalsForChangesInLegislationInformationPolicyTheMedia; } }
        public string HeaderTheActivityOfPublicAssociationsReligionAndInterfaithRelations { get { return Resource.TheActivityOfPublicAssociationsReligionAndInterfaithRelations; } }
        public string HeaderPoliticalParties { get { return Resource.PoliticalParties; } }
        public string HeaderTheActivityOfPublicAssociationsHumanRightsOrganizationsEtc { get { return Resource.TheActivityOfPublicAssociationsHumanRightsOrganizationsEtc; } }
        public string HeaderActivitiesOfTradeUnions { get { return Resource.ActivitiesOfTradeUnions; } }
        public string HeaderActivitiesOfCharities { get { return Resource.ActivitiesOfCharities; } }
        public string HeaderInterfaithRelations { get { return Resource.InterfaithRelations; } }
        public string HeaderConstructionOwnershipAndReturnOfCultBuildings { get { return Resource.ConstructionOwnershipAndReturnOfCultBuildings; } }
        public string HeaderRelationsBetweenChurchAndStateTheRightsOfBelievers { get { return Resource.RelationsBetweenChurchAndStateTheRightsOfBelievers; } }
        public string HeaderOtherQuestionsActivitiesOfPublicAssociationsReligionAndInterfaithRelations { get { return Resource.OtherQuestionsActivitiesOfPublicAssociationsReligionAndInterfaithRelations; } }
        public string HeaderProposalsForChangesInLegislationTheActivityOfPublicAssociationsReligionAndInterfaithRelations { get { return Resource.ProposalsForChangesInLegislationTheActivityOfPublicAssociationsReligionAndInterfaithRelations; } }
        public string HeaderActivityParliamentaryAndCabinetPU { get { return Resource.ActivityParliamentaryAndCabinetPU; } }
        public string HeaderTheActivityOfTheVerkhovnaRadaOfUkraineTheVerkhovnaRadaOfUkraineOnHumanRights { get { return Resource.TheActivityOfTheVerkhovnaRadaOfUkraineTheVerkhovnaRadaOfUkraineOnHumanRights; } }
        public string HeaderComplaintsAboutTheActionsOfDeputiesOfUkraine { get { return Resource.ComplaintsAboutTheActionsOfDeputiesOfUkraine; } }
        public string HeaderApprovalOfTheDeputiesOfUkraine { get { return Resource.ApprovalOfTheDeputiesOfUkraine; } }
        public string HeaderReviewsOfSocialAndPoliticalEventsAtHomeAndAbroad { get { return Resource.ReviewsOfSocialAndPoliticalEventsAtHomeAndAbroad; } }
        public string HeaderActivitiesOfThePresidentOfUkraine { get { return Resource.ActivitiesOfThePresidentOfUkraine; } }
        public string HeaderActivityOfTheCabinetOfMinistersOfUkraineAndItsMembers { get { return Resource.ActivityOfTheCabinetOfMinistersOfUkraineAndItsMembers; } }
        public string HeaderAwardConfermentOfHonoraryDegreesAndOther { get { return Resource.AwardConfermentOfHonoraryDegreesAndOther; } }
        public string HeaderOtherQuestionsActivitiesOfTheVerkhovnaRadaOfUkrainePresidentOfUkraineAndTheCabinetOfMinistersOfUkraine { get { return Resource.OtherQuestionsActivitiesOfTheVerkhovnaRadaOfUkrainePresidentOfUkraineAndTheCabinetOfMinistersOfUkraine; } }
        public string HeaderProposalsForChangesInLegislationTheActivityOfTheVerkhovnaRadaOfUkrainePresidentOfUkraineAndTheCabinetOfMinistersOfUkraine { get { return Resource.ProposalsForChangesInLegislationTheActivityOfTheVerkhovnaRadaOfUkrainePresidentOfUkraineAndTheCabinetOfMinistersOfUkraine; } }
        public string HeaderOfCentralExecutiveBodies { get { return Resource.OfCentralExecutiveBodies; } }
        public string HeaderTheWorkOfMinistriesAndOtherCentralExecutiveBodies { get { return Resource.TheWorkOfMinistriesAndOtherCentralExecutiveBodies; } }
        public string HeaderActsAndOmissionsOfOfficialsOfCentralExecutiveBodiesReviewTheirDecisionsOr { get { return Resource.ActsAndOmissionsOfOfficialsOfCentralExecutiveBodiesReviewTheirDecisionsOr; } }
        public string HeaderOtherQuestionsForTheCentralAuthorities { get { return Resource.OtherQuestionsForTheCentralAuthorities; } }
        public string HeaderProposalsForChangesInLegislationActivitiesOfTheCentralExecutive { get { return Resource.ProposalsForChangesInLegislationActivitiesOfTheCentralExecutive; } }
        public string HeaderOfLocalAuthorities { get { return Resource.OfLocalAuthorities; } }
        public string HeaderActivitiesOfLocalAdministrations { get { return Resource.ActivitiesOfLocalAdministrations; } }
        public string HeaderActsAndOmissionsOfOfficialsOfLocalAuthoritiesReviewTheirDecisionsOr { get { return Resource.ActsAndOmissionsOfOfficialsOfLocalAuthoritiesReviewTheirDecisionsOr; } }
        public string HeaderOtherQuestionsOfLocalAuthorities { get { return Resource.OtherQuestionsOfLocalAuthorities; } }
        public string HeaderProposalsForChangesInLegislationActivitiesOfLocalAuthorities { get { return Resource.ProposalsForChangesInLegislationActivitiesOfLocalAuthorities; } }
        public string HeaderLocalGovernment { get { return Resource.LocalGovernment; } }
        public string HeaderAVillageTownCityCityDistrictCouncilsAndTheirExecutiveBodies { get { return Resource.AVillageTownCityCityDistrictCouncilsAndTheirExecutiveBodies; } }
        public string HeaderActivitiesOfRegionalKyivAndSevastopolCityCouncils { get { return Resource.ActivitiesOfRegionalKyivAndSevastopolCityCouncils; } }
        public string HeaderUnlawfulActionsAndDecisionsOfOfficialsOfLocalGovernments { get { return Resource.UnlawfulActionsAndDecisionsOfOfficialsOfLocalGovernments; } }
        public string HeaderEstablishmentOfLocalTaxesAndFees { get { return Resource.EstablishmentOfLocalTaxesAndFees; } }
        public string HeaderHoldingOfLocalReferendums { get { return Resource.HoldingOfLocalReferendums; } }
        public string HeaderReformOfLocalGovernment { get { return Resource.ReformOfLocalGovernment; } }
        public string HeaderOtherQuestionsOfLocalGovernment { get { return Resource.OtherQuestionsOfLocalGovernment; } }
        public string HeaderProposalsForChangesInLegislationTheLocalGovernment { get { return Resource.ProposalsForChangesInLegislationTheLocalGovernment; } }
        public string HeaderNationalDefenseSovereigntyIntergovernmentalAndInternationalRelations { get { return Resource.NationalDefenseSovereigntyIntergovernmentalAndInternationalRelations; } }
        public string HeaderTheArmedForcesOfReformTheTransitionToProfessionalArmy { get { return Resource.TheArmedForcesOfReformTheTransitionToProfessionalArmy; } }
        public string HeaderActivitiesOfTheStateBorderService { get { return Resource.ActivitiesOfTheStateBorderService; } }
        public string HeaderTheFunctioningOfLanguagesLanguagePolicyProtectionOfTheStateLanguage { get { return Resource.TheFunctioningOfLanguagesLanguagePolicyProtectionOfTheStateLanguage; } }
        public string HeaderRelationshipsBetweenUkraine { get { return Resource.RelationshipsBetweenUkraine; } }
        public string HeaderTheQuestionOfNationalMinorities { get { return Resource.TheQuestionOfNationalMinorities; } }
        public string HeaderNATOMembershipCOTEUAndOtherForeignPolicyPriorities { get { return Resource.NATOMembershipCOTEUAndOtherForeignPolicyPriorities; } }
        public string HeaderOtherQuestionsOfNationalDefenseSovereigntyIntergovernmentalAndInternationalRelations { get { return Resource.OtherQuestionsOfNationalDefenseSovereigntyIntergovernmentalAndInternationalRelations; } }
        public string HeaderProposalsForChangesInLegislationDefensiveSovereigntyIntergovernmentalAndInternationalRelations { get { return Resource.ProposalsForChangesInLegislationDefensiveSovereigntyIntergovernmentalAndInternationalRelations; } }
        public string HeaderStateBuildingTheAdministrativeTerritorialStructure { get { return Resource.StateBuildingTheAdministrativeTerritorialStructure; } }
        public string HeaderTheConstitutionOfUkraineLawsOfUkraineActsOfThePresidentOfUkraineAndCabinetOfMinistersOfUkraine { get { return Resource.TheConstitutionOfUkraineLawsOfUkraineActsOfThePresidentOfUkraineAndCabinetOfMinistersOfUkraine; } }
        public string HeaderReferendums { get { return Resource.Referendums; } }
        public string HeaderConstitutionalReform { get { return Resource.ConstitutionalReform; } }
        public string HeaderAdministrativeReform { get { return Resource.AdministrativeReform; } }
        public string HeaderElectionsOfDeputiesOfUkraine { get { return Resource.ElectionsOfDeputiesOfUkraine; } }
        public string HeaderPresidentialElectionsInUkraine { get { return Resource.PresidentialElectionsInUkraine; } }
        public string HeaderElectionOfLocalGovernmentVillageTownship { get { return Resource.ElectionOfLocalGovernmentVillageTownship; } }
        public string HeaderAdministrativeDivision { get { return Resource.AdministrativeDivision; } }
        public string HeaderQuestionSuffrageActivitiesOfElectionCommissions { get { return Resource.QuestionSuffrageActivitiesOfElectionCommissions; } }
        public string HeaderProposalsForChangesInLegislationStateBuildingTheAdministrativeTerritorialDivision { get { return Resource.ProposalsForChangesInLegislationStateBuildingTheAdministrativeTerritorialDivision; } }
        public string HeaderCorruption { get { return Resource.Corruption; } }
        public string HeaderCorruptionInTheExecutiveBranch { get { return Resource.CorruptionInTheExecutiveBranch; } }
        public string HeaderCorruptionInLocalGovernment { get { return Resource.CorruptionInLocalGovernment; } }
        public string HeaderCorruptionInLawEnforcement { get { return Resource.CorruptionInLawEnforcement; } }
        /// <summary>
        /// HeaderOther and the three OtherQuestions properties after it are ordinary getters like
        /// the rest, each reading one Resource member per call.
        /// </summary>
        public string HeaderOther { get { return Resource.Other; } }
        public string HeaderOtherQuestionsGetPhotosAutographs { get { return Resource.OtherQuestionsGetPhotosAutographs; } }
        public string HeaderOtherQuestionsReceivingGifts { get { return Resource.OtherQuestionsReceivingGifts; } }
        public string HeaderOtherQuestionsCongratulationsOnTheOccasion { get { return Resource.OtherQuestionsCongratulationsOnTheOccasion; } }
        /// <summary>
        /// These six Field properties, Field_61, Field_62, Field_151, Field_152, Field_181 and
        /// Field_182, are declared after all the Header properties, apart from their numeric
        /// neighbours. They behave like every other Field: read-write, unvalidated and null until
        /// set.
        /// </summary>
        public string Field_61 { get; set; }
        public string Field_62 { get; set; }
        public string Field_151 { get; set; }
        public string Field_152 { get; set; }
        /// <summary>
        /// Field_181 and Field_182 complete the 180s; Field_180 itself is in the opening group and
        /// Field_183 onward is in the running list.
        /// </summary>
        public string Field_181 { get; set; }
        public string Field_182 { get; set; }
    }

}
