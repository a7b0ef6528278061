using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests
{
    /// <summary>
    /// Codifier entries for citizen request topics. Several of them share OIDs with the entries in
    /// Codifier.
    /// </summary>
    public class CodifierContent
    {
        /// <summary>
        /// 
        /// Name: Agrarian politics and land relations
        /// </summary>
        public static readonly DS.OID AgriculturalPolicyAndLandRelations = OID.FromString("00000000FA5AE533FC5547DBA763664275FBBCE9");

        /// <summary>
        /// 
        /// Name: Home Affairs
        /// </summary>
        public static readonly DS.OID DomesticServices = OID.FromString("000000047F61FC5ABECF45E8BC6A97AC5A08EBC4");

        /// <summary>
        /// 
        /// Name: Issues of return of savings and deposits
        /// </summary>
        public static readonly DS.OID ReturnOfSavingsAndDeposits = OID.FromString("00000000599E614158D648A98184CA1381F9BC03");

        /// <summary>
        /// 
        /// Name: Issues of the armed forces (MAT) National Guard, border troops and customs authorities
        /// </summary>
        public static readonly DS.OID TheArmedForcesMATNationalGuardBorderTroopsAndCustomsAuthorities = OID.FromString("00000004988BBCA6A17D40E8B43DDEEEB2D69C6B");

        /// <summary>
        /// 
        /// Name: Religious issues
        /// </summary>
        public static readonly DS.OID ReligiousQuestions = OID.FromString("00000004D1CBB7F2A26149BDBA172F85E18FCAC0");

        /// <summary>
        /// 
        /// Name: State building, administrative-territorial system
        /// </summary>
        public static readonly DS.OID NationBuildingTheAdministrativeTerritorial = OID.FromString("000000042EF215EE8EBA4C72A93743D77E75D252");

        /// <summary>
        /// 
        /// Name: The activity of the State-building entities and international relations
        /// </summary>
        public static readonly DS.OID StateSovereigntyAndInternationalRelations = OID.FromString("00000004C49CAC8968C6499B8FED81FCC96D780A");

        /// <summary>
        /// 
        /// Name: Activity of the Verkhovna Rada of Ukraine, the President of Ukraine and the Cabinet of Ministers of Ukraine
        /// </summary>
        public static readonly DS.OID ActivityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine = OID.FromString("0000000411155E41CA8540D8B4270F8A466006D4");

        /// <summary>
        /// 
        /// Name: Activity of local authorities and local authorities
        /// </summary>
        public static readonly DS.OID ActivityLocalAuthoritiesAndLocalAuthorities = OID.FromString("00000000625064A544194438985ACAE4A18B734D");

        /// <summary>
        /// 
        /// Name: Activity of civic associations, religious and interdenominational relations
        /// </summary>
        public static readonly DS.OID ActivityCivicAssociationsReligiousAndInterdenominationalRelations = OID.FromString("000000003BFAC1A333684654847765CDC6048183");

        /// <summary>
        /// 
        /// Name: The activities of the central government
        /// </summary>
        public static readonly DS.OID ActivityOfLocalAuthorities = OID.FromString("00000004244920F14F6F4F18AB14E8C6FA8C19CD");

        /// <summary>
        /// 
        /// Name: Activities of the central bodies of executive power
        /// </summary>
        public static readonly DS.OID ActivityOfCentralBodiesOfExecutivePower = OID.FromString("00000004E448FE9E4A7249A8B865E1ECBB676C6F");

        /// <summary>
        /// 
        /// Name: Housing Policy
        /// </summary>
        public static readonly DS.OID HousingPolicy = OID.FromString("00000000AAF68445A2104F5FA91C860722C8507D");

        /// <summary>
        /// 
        /// Name: Information policy, media
        /// </summary>
        public static readonly DS.OID InformationPolicyMedia = OID.FromString("0000000497AAC14BB3FA42C3821F4E2BBD3A1EBA");

        /// <summary>
        /// 
        /// Name: Utility
        /// </summary>
        public static readonly DS.OID PublicUtilities = OID.FromString("00000000EE319741D8444C33A5394B64D04E8733");

        /// <summary>
        /// 
        /// Name: Culture, Heritage, Tourism
        /// </summary>
        public static readonly DS.OID CultureAndHeritageTourism = OID.FromString("00000004403E4EC1873D45D9B74FB3595D9179A3");

        /// <summary>
        /// 
        /// Name: Rewarding, citizenship, pardon
        /// </summary>
        public static readonly DS.OID RewardingCitizenshipPardon = OID.FromString("00000004307C08B8BFA64B6AA90651FC4A4DD4E7");

        /// <summary>
        /// 
        /// Name: Law and policy
        /// </summary>
        public static readonly DS.OID LawEnforcementAndPolicing = OID.FromString("000000004F98F54B77DE499E9CFDDBE821FF7188");

        /// <summary>
        /// 
        /// Name: Defense, sovereignty, intergovernmental and international relations
        /// </summary>
        public static readonly DS.OID DefensiveSovereigntyIntergovernmentalAndInternationalRelations = OID.FromString("000000049766F1627FCF47578B0BB3C537346FE4");

        /// <summary>
        /// 
        /// Name: Education, science
        /// </summary>
        public static readonly DS.OID EducationScience = OID.FromString("00000000F0FD8CDCDEC14734A36180C04A0EF1DF");

        /// <summary>
        /// 
        /// Name: Health care
        /// </summary>
        public static readonly DS.OID HealthProtection = OID.FromString("00000000D531066432FA4E14A19C0085CAA810A1");

        /// <summary>
        /// 
        /// Name: Industrial policy
        /// </summary>
        public static readonly DS.OID IndustrialPolicy = OID.FromString("000000009C2A4374547147A9837A42F2532A9065");

        /// <summary>
        /// 
        /// Name: Other issues
        /// </summary>
        public static readonly DS.OID OtherQuestions = OID.FromString("00000004C707D3C5CC55423C8EC73F3E5C0F7906");

        /// <summary>
        /// 
        /// Name: Economic reform
        /// </summary>
        public static readonly DS.OID EconomicReform = OID.FromString("00000004709520B1E98C4AA996BE88DEA2AD533B");

        /// <summary>
        /// 
        /// Name: Agriculture
        /// </summary>
        public static readonly DS.OID Agriculture = OID.FromString("00000000764E007739984250991740AED33CC259");

        /// <summary>
        /// 
        /// Name: Family, children, youth
        /// </summary>
        public static readonly DS.OID FamiliesChildrenYouth = OID.FromString("0000000483B5F28F4CAA4AA08F7321CB7A32DC02");

        /// <summary>
        /// 
        /// Name: Social protection
        /// </summary>
        public static readonly DS.OID SocialProtection = OID.FromString("000000007A0C9BFA010A4EE29699AC0A4C90D9B3");

        /// <summary>
        /// 
        /// Name: Trade and Catering
        /// </summary>
        public static readonly DS.OID TradeAndCatering = OID.FromString("00000004AE8515B658E9465A80284CFCC3E7C2D4");

        /// <summary>
        /// 
        /// Name: Transport and communications
        /// </summary>
        public static readonly DS.OID TransportAndCommunications = OID.FromString("0000000099804F6E5B0E4FE49979A1DE0C06F1A0");

        /// <summary>
        /// 
        /// Name: Job, salary
        /// </summary>
        public static readonly DS.OID JobAndSalary = OID.FromString("000000009D427E1BD36849CEA6A0F3F73C771DA0");

        /// <summary>
        /// 
        /// Name: Financial, tax and customs policy
        /// </summary>
        public static readonly DS.OID FinancialTaxAndCustomsPolicy = OID.FromString("00000004CC62C74CB2004185B36D7AD8ECF9D6E9");

        /// <summary>
        /// 
        /// Name: Environment and natural resources
        /// </summary>
        public static readonly DS.OID EnvironmentAndNaturalResources = OID.FromString("000000043B480166BFFF4496AD975FCE2ACC7F4F");

        /// <summary>
        /// 
        /// Name: Economic pricing investment
        /// </summary>
        public static readonly DS.OID EconomicPricingInvestment = OID.FromString("00000004377209B6E799449CB94AEA02C0BD6D1B");
    }
}
