/*
 * Supplies the organization name to print in QR codes for the session's acting user. The
 * OrganizationName getter loads it once through _GetOrgName and caches the result, including null.
 * An exception leaves nothing cached, so the next read retries. The lookup follows the user's
 * Organization link to that organization's QR settings and names.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using Settings = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes.Settings;
using Dravodor.JalmeZo.ObjectModel.Data;
using System;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator
{
    public class OrgName : IOrgName
    {
        #region ** ctor



        public OrgName( IJalmeZoSession session )
        {
            _Session = session ?? throw new ArgumentNullException( nameof( session ) );
        }
        #endregion


        #region ** IOrgName **



        public string OrganizationName
        {
            get
            {
                if ( !_Loaded )
                {
                    var name = _GetOrgName();

                    _OrganizationName = name;

                    _Loaded = true;
                }


                return _OrganizationName;
            }
        }

        #endregion


        #region ** private **

        private IJalmeZoSession _Session;
        private bool _Loaded;
        private string _OrganizationName;

        private string _GetOrgName()
        {
            var userOrgName = _Session.ActAsUserOID;

            var userProps = _Session.GetObjectProperties( userOrgName, _USER_TAGS );
            if ( userProps == null ) throw new ObjectNotExists( "userID: " + userOrgName.ToStringRepresentation() );
            // A user without an Organization link gets no name rather than an error.
            if ( !userProps[ 0 ].Exists ) return null;

            OID organizationID = userProps[ 0 ].Property.GetoidVal();
            var orgProps = _Session.GetObjectProperties( organizationID, _DEPARTMENT_TAGS );
            if ( orgProps == null ) throw new ObjectNotExists( "orgID: " + organizationID.ToStringRepresentation() );
            if ( !orgProps[ 0 ].Exists ) return null;
            // Indexes follow _DEPARTMENT_TAGS: 0 is the include flag, 1 the QR-specific name and 2
            // the display name. A missing or false flag yields null.
            if ( !orgProps[ 0 ].Property.GetbVal() ) return null;

            string name = null;
            if ( orgProps[ 1 ].Exists )
            {
                name = orgProps[ 1 ].Property.GetstrVal();
            }

            // The display name is the fallback. For example, with the flag true, an empty QR name
            // and a display name present, the display name is returned.
            if ( String.IsNullOrEmpty( name ) && orgProps[ 2 ].Exists )
            {
                name = orgProps[ 2 ].Property.GetstrVal();
            }

            return name;
        }
        #endregion



        #region static

        /// <summary>
        /// Order matters, because _GetOrgName reads the results by these positions.
        /// </summary>
        private static readonly TPropertyTag[] _DEPARTMENT_TAGS = new TPropertyTag[] {
                    Settings.Attributes.IncludeOrganizationNameInQRCode.Tag,
                    Settings.Attributes.OrganizationNameForQRCode.Tag,
                    PropertyTags.DisplayName,
                };
        private static readonly TPropertyTag[] _USER_TAGS = new TPropertyTag[] {
                    Employee.Attributes.Organization.Tag
                };
        #endregion
    }
}
