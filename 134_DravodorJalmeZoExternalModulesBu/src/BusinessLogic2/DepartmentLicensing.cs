/*
 * Restricts and builds the department tree according to the BusinessLogic license value. The
 * constructor parses that value as XML into the license Departments type and keeps the names of
 * its items, each a path of department names joined by "//". With no value or no items, every
 * check passes and Validate does nothing. DepartmentCreationAllowedByLicense decides whether a
 * name under a given parent fits any licensed path. Validate first creates every licensed path
 * under the dictionary folder, then marks each listed department that does not fit the license by
 * prefixing its DisplayName with the license violation marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.BusinessLogic.BusinessLogic2.DepartmentManagement2;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.EntryPoint;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2
{
	class DepartmentLicensing
	{
		private ApplicationServer.ISession _Session;
		/// <summary>
		/// Licensed department paths; null means the license imposes no department restriction.
		/// </summary>
		private string[] _DepartmentNames;
        private Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.License.Departments _DepartmentsCollection;

        public DepartmentLicensing(ISession session)
		{
			this._Session = session;

            // An empty or missing value leaves _DepartmentNames null, which turns off all
            // restrictions.
            string departmentsLicenseValue = session.LicensingManager.GetLicenseUserValue("BusinessLogic");

            if (string.IsNullOrEmpty(departmentsLicenseValue))
                return;

            Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.License.Departments value = null;
            try
            {
                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(departmentsLicenseValue)))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.License.Departments));
                    // DTD processing is prohibited and no resolver is set, so the license XML
                    // cannot pull in external entities or documents.
                    XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                    using (XmlReader reader = XmlReader.Create(stream, readerSettings))
                        value = (Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.License.Departments)xmlSerializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                // Any parse failure is logged and reported as a license violation, so an
                // unreadable license stops construction instead of lifting the restrictions.
                TraceSources.Main.Instance.TraceInformation("DepartmentLicensing internal exception (cause LicenseViolation):" + ex.ToString());
                throw new ApplicationException(Resource.LicenseViolation);
            }

            // A license with no items is treated the same as no license.
            if ( value == null || value.Items == null || value.Items.Length == 0 )
                return;

            this._DepartmentsCollection = value;
            var departmentsList = new List<string>();
            foreach (var department in value.Items)
            {
                departmentsList.Add(department.Name);
            }
            _DepartmentNames = departmentsList.ToArray();
		}

        /// <summary>
        /// Builds the candidate path from the parent's chain string, then "//" and the name. It is
        /// accepted if its name equals a licensed entry, if it lies under a licensed path, or if it
        /// is an ancestor of one ending at a segment boundary. Example: licensed "Sales//East" with
        /// chain "Sales" accepts "East" (path "Sales//East") and rejects "North" (path
        /// "Sales//North").
        /// </summary>
        public bool DepartmentCreationAllowedByLicense(DS.OID parentDepartmentID, string departmentName)
        {
			if ( this._DepartmentNames == null )
				return true;
            DepartmentChain depChain = new DepartmentChain(this._Session);
            string departmentPath = depChain.GetDepartmentsChainString(parentDepartmentID);

            if ( !string.IsNullOrEmpty( departmentPath ) )
            {
                departmentPath += "//";
                departmentPath += departmentName;

                for (int i = 0; i < _DepartmentNames.Length; i++)
                {
                    string current = this._DepartmentNames[ i ];
                    // A bare name match is accepted regardless of where the department sits.
                    if ( current == departmentName )
                        return true;
                    if ( departmentPath.StartsWith( current ) )
                    {
                        // The licensed text is removed from the path, and the rest must be empty
                        // or begin a new segment; licensed "Sales" accepts "Sales//North" (rest
                        // "//North") but not "Salesforce//X" (rest "force//X").
                        string whatAfter = departmentPath.Replace( current, string.Empty );
                        if ( string.IsNullOrWhiteSpace( whatAfter ) || whatAfter.StartsWith( "//" ) )
                            return true;
                    }
                    // Accepts an ancestor of a licensed path: licensed "Sales//East//North"
                    // accepts path "Sales//East" because the rest is "//North".
                    if (current.StartsWith( departmentPath ))
                    {
                        string restPart = current.Replace(departmentPath, string.Empty);
                        if (string.IsNullOrWhiteSpace(restPart) || restPart.StartsWith("//"))
                            return true;
                    }
                }
            }
            else
            {
                // Выкинуть из лицензии имя главного департамента
                for ( int i = 0; i < this._DepartmentNames.Length; i++ )
                {
                    string current = _DepartmentNames[i];
                    // With no parent chain the candidate is top-level, so only the first segment
                    // of each licensed path is compared; "Sales//East" yields "Sales".
                    int niddle = current.IndexOf( "//" );
                    if ( niddle >= 0 )
                        current = current.Substring( 0, niddle );
                    if ( current == departmentName )
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks a licensed path one segment at a time: the first segment is found or created under
        /// parentDepartmentID, and the remainder recurses under it. Example: "Sales//East" finds or
        /// creates Sales under the folder, then East under Sales.
        /// </summary>
        private void _CreateLicenseDepartment(string departmentPath, DS.OID parentDepartmentID, Controller controller)
        {
            int iniddleIndex = departmentPath.IndexOf("//");
            
            if (iniddleIndex >= 0)
            {
                string parentDepartmentName = departmentPath.Substring(0, iniddleIndex);
                // Skips the two separator characters and takes everything after the first "//".
                string childDepartmentName = departmentPath.Substring(iniddleIndex + 2, departmentPath.Length - iniddleIndex - 2);

                DS.OID foundDepartment;
                if (_DepartmentExists(parentDepartmentName, parentDepartmentID, out foundDepartment))
                    parentDepartmentID = foundDepartment;
                else
                    parentDepartmentID = _CreateDepartment(parentDepartmentName, parentDepartmentID, controller);

                _CreateLicenseDepartment(childDepartmentName, parentDepartmentID, controller);
            }
            else
            {
                DS.OID subDepartOID;
                // The last segment is created only when no child with that name exists.
                if (!_DepartmentExists(departmentPath, parentDepartmentID, out subDepartOID))
                    parentDepartmentID = _CreateDepartment(departmentPath, parentDepartmentID, controller);
            }
        }

        /// <summary>
        /// Creates a department with a new OID built from the dictionary folder's _base, through
        /// DepartmentManagement2 with the department category and template. It then lists the
        /// department under AllDepartments and returns its OID.
        /// </summary>
        private OID _CreateDepartment(string departmentName, DS.OID parentDepartmentID, Controller controller)
        {
            IObjectDataManager _objectDataManager = this._Session.ObjectDataManager;
            EntryPointCreator entryPointCreator = new EntryPointCreator(_objectDataManager);
            JalmeZo.BusinessLogic.BusinessLogic2.DepartmentManagement2.DepartmentManagement2 dm2 = 
                new JalmeZo.BusinessLogic.BusinessLogic2.DepartmentManagement2.DepartmentManagement2(this._Session, controller, entryPointCreator);
            OID departmentOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.NewOID(DepartmentDictionary.Folder.OID._base);
            dm2.Create(parentDepartmentID, departmentOID, Department.Category.OID, Schema.Templates.Department,
                 departmentName, new OID[] { });

            _objectDataManager.AddChild(DepartmentDictionary.Folder.OID, DepartmentDictionary.Attributes.AllDepartments.Tag, departmentOID);

            return departmentOID;
        }

        /// <summary>
        /// Looks for a child of parentDepartmentID in the Departments container whose DisplayName
        /// equals departmentName; with several matches, the first one returned is used.
        /// </summary>
        private bool _DepartmentExists(string departmentName, DS.OID parentDepartmentID, out DS.OID foundDepartment)
        {
            foundDepartment = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            PropertyRestrictionHelper propertyRestrictionHelper =
                new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                    departmentName, DS.relopEQ.ConstVal);

            TableRestrictionHelper tableRestriction = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { propertyRestrictionHelper });

            OID[] existedDepart = _Session.ObjectDataManager.GetChildren(new OID[] { parentDepartmentID }, new TPropertyTag[] {Department.Attributes.Departments.Tag}, tableRestriction);
            if (existedDepart != null && existedDepart.Length != 0)
            {
                foundDepartment = existedDepart[0];
                return true;
            }

            return false;
        }

        /// <summary>
        /// Создание всех департаментов, которые указаны в лицензии. 
        /// </summary>
        public void Validate(JalmeZo.BusinessLogic.BusinessLogic2.DepartmentManagement2.Controller controller)
        {
            // Without license restrictions, nothing is created or marked.
            if( this._DepartmentNames == null )
                return;

            // Create license departments.
            for (int i = 0; i < this._DepartmentNames.Length; i++)
            {
                // Разделить название по правилу Название Департамента//Название Подразделения
                _CreateLicenseDepartment(_DepartmentNames[i], DepartmentDictionary.Folder.OID, controller);
            }


            // Only the keys are used; the OID comparer keeps each department once.
            Dictionary<OID, object> departmentToRename = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            OID[] currentAllDepartments = _Session.ObjectDataManager.GetChildren(DepartmentDictionary.Folder.OID, DepartmentDictionary.Attributes.AllDepartments.Tag);
            if (currentAllDepartments != null)
            {
				// Used by index alongside currentAllDepartments.
				string[] departmentNames = _Session.ObjectDataManager.GetObjectDisplayNames(currentAllDepartments);
				for (int i = 0; i < currentAllDepartments.Length; i++)
				{
					OID currentOID = currentAllDepartments[ i ];
					// The parent comes from the access control tree and is checked against the
					// license together with the department's name.
					OID parentOID = _Session.ObjectDataManager.AccessControlManager.GetParent(currentOID);
					if (!DepartmentCreationAllowedByLicense(parentOID, departmentNames[ i ]))
						departmentToRename[ currentOID ] = null;
                }
            }


            if (departmentToRename.Count > 0)
            {
                OID[] pairOIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray(departmentToRename);
                string[] displayNames = _Session.ObjectDataManager.GetObjectDisplayNames(pairOIDs);

                List<OID> toRename = new List<OID>();
                List<ObjectProperty[]> renameProperties = new List<ObjectProperty[]>();
                for (int i = 0; i < pairOIDs.Length; i++)
                {
                    string displayName = displayNames[i];
                    // Names that already carry the marker are skipped, so repeated Validate calls
                    // do not stack the prefix.
                    if (displayName.Contains(Resource.LicenseViolationDepartment))
                        continue;

                    // Example: a department named X becomes the marker text, a dot, then X.
                    string newDisplayName = string.Format("{0}.{1}", Resource.LicenseViolationDepartment, displayName);

                    toRename.Add(pairOIDs[i]);
                    renameProperties.Add(new ObjectProperty[]
                    {
                        ObjectPropertyBuilder.Create(newDisplayName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName)
                    });
                }

                // All renames are written in one SetProperties call, and only when at least one
                // department needs renaming.
                if (toRename.Count > 0)
                    _Session.ObjectDataManager.SetProperties(toRename.ToArray(), renameProperties.ToArray());
            }
        }
	}
}
