/*
 * Checks the attributes of document type categories for links to the employee or department
 * categories, and can point those attributes at the matching view categories instead. Validate
 * finds five categories by name, lists every category whose own category is the document type, and
 * goes through each one's close attributes. Attribute OIDs it flags go into two lists, and the two
 * view categories are kept for Repair, so Repair needs a prior Validate on the same session. A
 * self-contained view with more than five attributes only gives a warning and is not repaired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ObjectModel.Data;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using ManagerS = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using ManagerC = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using ObjSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
namespace Dravodor.JalmeZo.DatabaseValidator.Plugin {
    internal class FieldsLinksValidator : IValidator {
        private string[] _Warnings = null;
        private string[] _Errors = null;
        private bool _Result = false;
        private IJalmeZoSession _Session = null;

        public string Name {
            get { return Resources.FIELDS_LINKS_NAME; }
        }

        public string Description {
            get { return Resources.FIELDS_LINKS_DESC; }
        }

        public Image Icon {
            get { return Resources.doctype; }
        }

        public Dravodor.FUIS.Wizard.Page SettingsPage {
            get { return null; }
        }

        public Dravodor.FUIS.Wizard.Page ResultPage {
            get { return null; }
        }

        public string[] Warnings {
            get { return _Warnings; }
        }

        public string[] Errors {
            get { return _Errors; }
        }

        public bool Result {
            get { return _Result; }
        }
        /// <summary>
        /// The employee and department view categories found by the last Validate; Repair writes
        /// their ids onto the flagged attributes.
        /// </summary>
        ICategoryDescriptionHolder _RepairEmplViewCategory;
        ICategoryDescriptionHolder _RepairDepViewCategory;
        public void Validate(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session) {
            _Session = session;
            // Both repair lists are emptied, so CanRepair reflects only this run.
            _OIDs2Repair1.Clear();
            _OIDs2Repair2.Clear();
            DS.OID categoriesStorageOids = Converters.OID.FromString("0000000400000000000000000000000000000000");
            
            // The code relies on the result following the order of the names: 0 employee, 1
            // document type, 2 employee view, 3 department, 4 department view.
            ICategoryDescriptionHolder[] cats = session.CategoriesManager.FindCategories(new string[] {
                @"JalmeZo.Business logic.Employee",
                @"JalmeZo.Business logic.Document type",
                @"JalmeZo.Business logic.EDMS.Employee.View",
                @"JalmeZo.Business logic.Department",
                @"JalmeZo.Business logic.EDMS.Department.View"
                });
            var employeeCategory = cats[0]; var departmentCategory = cats[3]; var documentTypeCategory = cats[1];
            _RepairEmplViewCategory = cats[2];
            _RepairDepViewCategory = cats[4];
            // The restriction keeps only children whose ObjectCategoryOID equals the document type
            // category's id.
            DS.TableRestriction restr = new Converters.Restrictions.TableRestrictionHelper(DS.resProperty.ConstVal,
                new Converters.Restrictions.IRestrictionHelper[] {
                    new Converters.Restrictions.PropertyRestrictionHelper(ObjSchema.PropertyTags.ObjectCategoryOID, documentTypeCategory.Id, DS.relopEQ.ConstVal)
                }).GetTableRestriction();
            DS.OID[] docTypeCategoriesOids = session.ObjectDataManager.GetChildren(new DS.OID[] { categoriesStorageOids }, new DS.TPropertyTag[] { ManagerS.PropertyTags.CategoriesContainer }, restr, true, true);
            cats = session.CategoriesManager.GetCategories(docTypeCategoriesOids);
            // Result starts true, and any error or warning below sets it false.
            _Result = true;
            List<string> errors = new List<string>();
            List<string> warnings = new List<string>();
            for(int i = 0; i < cats.Length; i++) {
                IAttributeDescriptionHolder[] descr = null;
                try {
                    // Reading CloseAttributes can throw; such a category is reported and skipped.
                    descr = cats[i].CloseAttributes;
                } catch(Exception ex) { 
                    _Result = false;
                    errors.Add(string.Format(Resources.FIELDS_LINKS_ERROR2,cats[i].DisplayName));
                    continue;
                }
                for(int j = 0; j < descr.Length; j++) {
                    // A null attribute entry is reported with an empty attribute name.
                    if(descr[j] == null) { _Result = false; errors.Add(string.Format(Resources.ATTRSCATHASINVATTR, cats[i].DisplayName, string.Empty)); continue; }
                    // An attribute viewed through the employee category that also has a contained
                    // category is an error and is queued in the first repair list.
                    if(Converters.OID.Equals(descr[j].AttributeDescription.ViewCategoryOID, employeeCategory.Id)
                        && !Converters.OID.IsEmptyOrUnspecified(descr[j].AttributeDescription.ContainedCategoryOID)) {
                        _Result = false;
                        errors.Add(string.Format(Resources.FIELDS_LINKS_ERROR, cats[i].DisplayName, descr[j].DisplayName, Resources.FIELDS_LINK_EMPLOYEE));
                        _OIDs2Repair1.Add(descr[j].AttributeDescription.AttributeOID);
                    }
                    if(Converters.OID.Equals(descr[j].AttributeDescription.ViewCategoryOID, departmentCategory.Id)
                        && !Converters.OID.IsEmptyOrUnspecified(descr[j].AttributeDescription.ContainedCategoryOID)) {
                        _Result = false;
                        errors.Add(string.Format(Resources.FIELDS_LINKS_ERROR, cats[i].DisplayName, descr[j].DisplayName, Resources.FIELDS_LINK_DEPARTMENT));
                        _OIDs2Repair2.Add(descr[j].AttributeDescription.AttributeOID);
                    }
                    // Only a warning: the attribute's view and contained categories are the same
                    // non-empty category, and that category has more than five close attributes.
                    // This costs one extra GetCategories call for each matching attribute.
                    if(Converters.OID.Equals(descr[j].AttributeDescription.ViewCategoryOID, descr[j].AttributeDescription.ContainedCategoryOID)
                        && !Converters.OID.IsEmptyOrUnspecified(descr[j].AttributeDescription.ContainedCategoryOID)
                        && session.CategoriesManager.GetCategories(new DS.OID[] {descr[j].AttributeDescription.ViewCategoryOID })[0].CloseAttributes.Length > 5) {
                        _Result = false;
                        warnings.Add(string.Format(Resources.FILEDS_LINKS_WARNING, cats[i].DisplayName, descr[j].DisplayName));
                    }
                }
            }
            if(!_Result) {
                // Errors and Warnings are assigned only when something was found.
                _Errors = errors.ToArray();
                _Warnings = warnings.ToArray();
            }
        }

        List<DS.OID> _OIDs2Repair1 = new List<DS.OID>();
        List<DS.OID> _OIDs2Repair2 = new List<DS.OID>();
        
        public bool CanRepair {
            // True when at least one attribute was queued by the employee or department check.
            get { return _OIDs2Repair1.Count > 0 || _OIDs2Repair2.Count > 0; }
        }

        public void Repair() {
            _Errors = null;
            _Result = true;
            // The tag is built from a fixed number, and every flagged attribute receives one
            // property with this tag holding a view category id.
            DS.TPropertyTag tag = Converters.PropertyTag.FromUInt32(0x000F0F00);
            List<DS.ObjectProperty[]> props = new List<DS.ObjectProperty[]>();
            // The props are added in list order, first-list entries first, with the employee view
            // id, and then the second list with the department view id.
            for(int i = 0; i < _OIDs2Repair1.Count; i++) props.Add(new DS.ObjectProperty[] { Converters.Properties.ObjectPropertyBuilder.Create(_RepairEmplViewCategory.Id, tag) });
            for(int i = 0; i < _OIDs2Repair2.Count; i++) props.Add(new DS.ObjectProperty[] { Converters.Properties.ObjectPropertyBuilder.Create(_RepairDepViewCategory.Id, tag) });
            // Appending the second list after the first makes the OID array line up with props by
            // index. For example, 2 employee and 1 department OIDs give props E, E, D for OIDs e1,
            // e2, d1.
            _OIDs2Repair1.AddRange(_OIDs2Repair2);
            // Repair sets Result true and clears Errors before this call, so a failure here comes
            // out as an exception rather than as a message.
            _Session.ObjectDataManager.SetProperties(_OIDs2Repair1.ToArray(), props.ToArray());
        }
    }
}
