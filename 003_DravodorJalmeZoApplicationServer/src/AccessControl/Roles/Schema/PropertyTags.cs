using PropertyTagHelper = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using DS;
using System;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema
{
    /// <summary>
    /// Property tags for roles and delegation.
    /// </summary>
    public static class PropertyTags
    {
        /// <summary>
        /// Multi-valued list of OIDs, Id 13840, right after the user container Id.
        /// </summary>
        public readonly static TPropertyTag ActingActors;

        /// <summary>
        /// Срок временного исполнения задания, переданного на распределение
        /// </summary>
        public readonly static TPropertyTag DistributionDelegatedForTime;

        /// <summary>
        /// Сотрудник, которому выдано делегирование      
        /// </summary>
        public readonly static TPropertyTag ProvisionDelegationToEmployee;

        /// <summary>
        /// Дата и время начала   
        /// </summary>
        public readonly static TPropertyTag ProvisionDelegationFromDate;

        /// <summary>
        /// Дата и время окончания   
        /// </summary>
        public readonly static TPropertyTag ProvisionDelegationByDate;

        public readonly static TPropertyTag TaskOfProvisionDelegation;

        /// <summary>
        /// Поручение, которым выдано указание на отмену делегирования.
        /// </summary>
        public readonly static TPropertyTag TaskOfCancelingDelegation;

        /// <summary>
        /// Код ошибки
        /// </summary>
        public readonly static TPropertyTag TextError;

        /// <summary>
        /// Подготавливается делегирование.
        /// </summary>
        public readonly static TPropertyTag GrantDelegation;

        /// <summary>
        /// All tags must be set here before first use of the class.
        /// </summary>
        static PropertyTags()
        {
            ActingActors.Id = 13840;
            ActingActors.Type = (short)(DS.ptOID.ConstVal | DS.ptfMultiValue.ConstVal);

            // The low 16 bits give the type: 1F00 here, 0040 for dates, 0102 binary, 000B boolean.
            DistributionDelegatedForTime = PropertyTagHelper.FromUInt32(0xa99f1f00);
            ProvisionDelegationToEmployee = PropertyTagHelper.FromUInt32(0xa9990f00);
            ProvisionDelegationFromDate = PropertyTagHelper.FromUInt32(0xa99a0040);
            ProvisionDelegationByDate = PropertyTagHelper.FromUInt32(0xa99b0040);
            TaskOfProvisionDelegation = PropertyTagHelper.FromUInt32(0xa99c0f00);
            TaskOfCancelingDelegation = PropertyTagHelper.FromUInt32(0xa99d0f00);
            TextError = PropertyTagHelper.FromUInt32(0xa99e0102);
            // Ends in 000B, the boolean type, unlike the other hex tags here.
            GrantDelegation = PropertyTagHelper.FromUInt32(0xa9a0000B);
        }
    }
}
