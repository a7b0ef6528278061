/*
 * Maps each signer's user OID to the display name of that employee's position, looked up through
 * IObjectDataManager. Signer IDs are collected into a set, their Position properties are fetched
 * in one batch call, and each distinct position's display name is fetched once and reused.
 */
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFWithDigitalSignSheet
{
    public class UserPositions : IUserPositions
    {
        IObjectDataManager _Obj;

        public UserPositions(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }


        /// <summary>
        /// Returns an empty dictionary when no signer has a usable UserID. Employees with no
        /// Position property are left out, so callers must treat a missing key as no position. The
        /// batch result is read by index, parallel to employeesOIDs.
        /// </summary>
        public Dictionary<OID, string> GetUsersPositionNames(DigitSigner[] signers)
        {
            Dictionary<OID, string> positions = new Dictionary<OID, string>(EqualityComparer.Instance);
            Dictionary<OID, string> positionsForPosition = new Dictionary<OID, string>(EqualityComparer.Instance);

            OIDSet employeesOID = new OIDSet();
            foreach ( var _signer in signers )
            {
                if ( !_signer.UserID.IsEmptyOrUnspecified() )
                {
                    employeesOID.Add(_signer.UserID);
                }
            }

            if ( employeesOID.Count == 0 ) { return positions; }

            var employeesOIDs = employeesOID.ToArray();

            var employees = _Obj.GetProperties(employeesOIDs, new[] { Employee.Attributes.Position.Tag });

            for ( int i = 0; i < employeesOIDs.Length; i++ )
            {
                var prop = employees[i];
                if ( prop != null && prop[0].PropertyTag.IsEquals(Employee.Attributes.Position.Tag) )
                {
                    OID _positionOID = prop[0].Value.GetoidVal();

                    // Caches names per position OID, so three signers in the same position cost
                    // one display-name call.
                    if ( !positionsForPosition.TryGetValue(_positionOID, out string dn) )
                    {
                        dn = _Obj.GetObjectDisplayName(_positionOID);

                        positionsForPosition[_positionOID] = dn;
                    }

                    positions[employeesOIDs[i]] = dn;
                }
            }

            return positions;
        }
    }
}
