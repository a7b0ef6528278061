/*
 * Sorts property tags into four fixed groups (user, certificate, address and department) and
 * answers whether a given tag belongs to a group. Each group is a dictionary used only for its
 * keys, compared with PropertyTag.EqualityComparer, and built lazily the first time its Is...Tag
 * method is called. The user, certificate and address groups are filled from static arrays through
 * Sets.FillDictionary, while the department group is filled inline. Each group is tested
 * separately, and nothing here stops a tag from belonging to more than one.
 */
using System;
using System.Collections.Generic;

using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema;
using Dravodor.TemplateLibrary;
using Address = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using EmployeeSchema = Dravodor.FAB.NorleDex.Schema.Employee;
using DepartmentSchema = Dravodor.FAB.NorleDex.Schema.Department;
using Schema = Dravodor.FAB.NorleDex.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Attributes;
using JalmeZoFABAttributes = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Attributes;

namespace Dravodor.FAB.NorleDex.ServerAddressBook
{
    /// <summary>
    /// Класс необходим для определения свойств, которые необходимо запросить для корректного формирования FAB-файла
    /// </summary>
    internal class TagsHelper
    {
        /// <summary>
        /// The certificate group holds only this one tag.
        /// </summary>
        private static readonly TPropertyTag _CerificateIDTag = PropertyTag.FromString("0x83D8001E");

        private static readonly TPropertyTag[] _RequestedPropsTagsForCertificate =
        {
            _CerificateIDTag
        };

        /// <summary>
        /// Словарь PropertyTag-ов, по пришедшим свойствам которого можно объединить получение свойств для FAB-файла
        /// </summary>
        private static Dictionary<TPropertyTag, object> _RequestedPropsTagsForCertificateSet;

        /// <summary>
        /// The address group holds the e-mail address and address type tags.
        /// </summary>
        private static readonly TPropertyTag[] _RequestedPropsTagsForAddress =
        {
            Address.PR_EMAIL_ADDRESS, Address.PR_ADDR_TYPE
        };

        /// <summary>
        /// Словарь PropertyTag-ов, по пришедшим свойствам которого можно объединить получение свойств для FAB-файла
        /// </summary>
        private static Dictionary<TPropertyTag, object> _RequestedPropsTagsForAddressSet;

        /// <summary>
        /// Order does not matter, because only membership is tested. The tag values are copied in
        /// when this class initializes, so later reassignment of the Employee schema's static
        /// fields does not reach this array.
        /// </summary>
        private static readonly TPropertyTag[] _RequestedPropsTagsForUsers =
        {
            //Фамилия
            MailUser.Attributes.PR_SURNAME.Tag,
            //Имя
            MailUser.Attributes.PR_GIVEN_NAME.Tag,
            //Отображаемое имя
            Address.PR_DISPLAY_NAME,
            //Комментарий
            MailUser.Attributes.PR_COMMENT.Tag,
            //Тел. раб. мл.
            EmployeeSchema.Attributes.BusinessPhone.Tag,
            //Город
            UserAddress.Attributes.PR_LOCALITY.Tag,
            //Область / Район
            UserAddress.Attributes.PR_STATE_OR_PROVINCE.Tag,
            //Страна
            UserAddress.Attributes.PR_COUNTRY.Tag,
            //Индекс
            UserAddress.Attributes.PR_POSTAL_CODE.Tag,
            //Адрес
            UserAddress.Attributes.PR_POSTAL_ADDRESS.Tag,
            //Организация
            EmployeeSchema.Attributes.Organization.Tag,
            //Отдел
            EmployeeSchema.Attributes.Department.Tag,
            //Должность
            EmployeeSchema.Attributes.Position.Tag,
            //Здание
            EmployeeSchema.Attributes.Office.Tag,
            //Закрепленный набор сертификатов
            Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.CertificatesContainer,

            ObjectWithAddresses.AddressHierarchyTag,
            
            Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema.PropertyTags.ActingActors
        };

        /// <summary>
        /// Словарь PropertyTag-ов, по пришедшим свойствам которого можно объединить получение свойств для FAB-файла
        /// </summary>
        private static Dictionary<TPropertyTag, object> _RequestedPropsTagsForUsersSet;

        /// <summary>
        /// True when tag is in the user group; the first call builds that group.
        /// </summary>
        internal static bool IsUsersTag(TPropertyTag tag)
        {
            return RequestedPropsTagsForUsersSet.ContainsKey(tag);
        }

        private static Dictionary<TPropertyTag, object> RequestedPropsTagsForUsersSet
        {
            get
            {
                // Built on first use and kept for the life of the process; a null field is the
                // only sign that it has not been built yet.
                if (_RequestedPropsTagsForUsersSet == null)
                {
                    _RequestedPropsTagsForUsersSet = new Dictionary<TPropertyTag, object>(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
                    Sets.FillDictionary(_RequestedPropsTagsForUsersSet, _RequestedPropsTagsForUsers);
                }

                return _RequestedPropsTagsForUsersSet;
            }
        }

        private static Dictionary<TPropertyTag, object> RequestedPropsTagsForCertificateSet
        {
            get
            {
                if (_RequestedPropsTagsForCertificateSet == null)
                {
                    _RequestedPropsTagsForCertificateSet = new Dictionary<TPropertyTag, object>(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
                    Sets.FillDictionary(_RequestedPropsTagsForCertificateSet, _RequestedPropsTagsForCertificate);
                }

                return _RequestedPropsTagsForCertificateSet;
            }
        }

        /// <summary>
        /// True only for the single certificate ID tag; the first call builds the set.
        /// </summary>
        internal static bool IsCertificateTag(TPropertyTag tag)
        {
            return RequestedPropsTagsForCertificateSet.ContainsKey(tag);

        }

        private static Dictionary<TPropertyTag, object> RequestedPropsTagsForAddressSet
        {
            get
            {
                if (_RequestedPropsTagsForAddressSet == null)
                {
                    _RequestedPropsTagsForAddressSet = new Dictionary<TPropertyTag, object>(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
                    Sets.FillDictionary(_RequestedPropsTagsForAddressSet, _RequestedPropsTagsForAddress);
                }

                return _RequestedPropsTagsForAddressSet;
            }
        }

        /// <summary>
        /// True for the e-mail address and address type tags; the first call builds the set.
        /// </summary>
        internal static bool IsAddressTag(TPropertyTag tag)
        {
            return RequestedPropsTagsForAddressSet.ContainsKey(tag);
        }

        /// <summary>
        /// Словарь PropertyTag-ов, по пришедшим свойствам которого можно объединить получение свойств для FAB-файла
        /// </summary>
        private static Dictionary<TPropertyTag, object> _RequestedPropsTagsForDepartment;

        /// <summary>
        /// Unlike the other groups, this one is filled inline rather than from an array, each tag
        /// stored with a null value.
        /// </summary>
        private static Dictionary<TPropertyTag, object> RequestedPropsTagsForDepartment
        {
            get
            {
                if (_RequestedPropsTagsForDepartment == null)
                {
                    _RequestedPropsTagsForDepartment = new Dictionary<TPropertyTag, object>(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
                    //Отображаемое имя
                    _RequestedPropsTagsForDepartment[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName] = null;
                    //Отделы
                    _RequestedPropsTagsForDepartment[DepartmentSchema.Attributes.Departments.Tag] = null;
                    //Отдел
                    _RequestedPropsTagsForDepartment[DepartmentSchema.Attributes.Department.Tag] = null;
                    //Организация
                    _RequestedPropsTagsForDepartment[DepartmentSchema.Attributes.Organization.Tag] = null;
                }
                return _RequestedPropsTagsForDepartment;
            }
        }

        /// <summary>
        /// True for the display name tag and the three Department schema tags added above.
        /// </summary>
        internal static bool IsDepartmentTag(TPropertyTag tag)
        {
            return RequestedPropsTagsForDepartment.ContainsKey(tag);
        }
    }
}
