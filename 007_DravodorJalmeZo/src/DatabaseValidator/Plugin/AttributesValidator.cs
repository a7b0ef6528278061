/*
 * Checks the attribute category tree held under the categories storage object, and can relink
 * attributes whose recorded parent differs from the category that holds them. Validate first
 * checks each category's base, parent and unique name, then each category's attributes for parent,
 * base, id and unique name, and finally looks for attributes that share a property id but differ
 * in type. Attributes with a mismatching parent are stored in _CategoriesToAttributesMap, which
 * makes CanRepair true. Repair uses the session and map left by the last Validate and empties the
 * map when done, so Validate must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Manager = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using ObjSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using AclSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin {
    internal class AttributesValidator : IValidator {
        /// <summary>
        /// Only Repair assigns this; Validate leaves whatever the previous run stored.
        /// </summary>
        private string[] _Warnings = null;
        private string[] _Errors = null;
        private bool _Result = false;
        /// <summary>
        /// Kept from Validate so that Repair can work on the same session.
        /// </summary>
        private IJalmeZoSession _Session = null;
        public string Name {
            get { return Resources.ATTRSNAME; }
        }

        public string Description {
            get { return Resources.ATTRSDESC; }
        }

        public Image Icon {
            get { return Resources.attrs2; }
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
        /// One attribute's names for the duplicate-id message, plus the tag built from its id and
        /// type so that entries can be compared.
        /// </summary>
        private struct AttrDesc {
            public string DisplayName;
            public string CategoryDisplayName;
            public DS.TPropertyTag Tag;

            public AttrDesc(string attrS, string catS, DS.TPropertyTag t) {
                DisplayName = attrS;
                CategoryDisplayName = catS;
                Tag = t;
            }
        }

        /// <summary>
        /// Falls back to the OID's string form when the display name could not be read (its type is
        /// ptError) or is empty, so every message names the object somehow.
        /// </summary>
        private string _GetObjectDisplayName(DS.OID objId, DS.ObjectProperty propDN) {
            if(propDN.PropertyTag.Type == DS.ptError.ConstVal || string.IsNullOrEmpty(propDN.Value.GetstrVal())) return Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(objId);
            return propDN.Value.GetstrVal();
        }

        public void Validate(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session) {
            _Session = session;
            // The map is cleared before any check runs, so CanRepair reflects only this run.
            _CategoriesToAttributesMap.Clear();
            List<string> err = null;
            err = new List<string>();
            // Each category is a child of the categories storage object under CategoriesContainer;
            // the empty restriction does not filter them.
            DS.OID[] catOids = session.ObjectDataManager.GetChildren(
                new DS.OID[] { Manager.Objects.CategoriesStorageOID},
                new DS.TPropertyTag[] { Manager.PropertyTags.CategoriesContainer },
                new DS.TableRestriction(), true, true
                );
            for(int i = 0; i < catOids.Length; i++) {
                // Any category whose OID base is not 4 is reported, but it still goes through
                // every later check.
                if(catOids[i]._base != 4)
                    err.Add(string.Format(Resources.ATTRSCATINVBASE, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(catOids[i])));
            }
            // The code relies on the rows of catProps matching catOids by index; columns 0, 1 and
            // 2 are parent, display name and unique name, in the order of this tag array.
            DS.ObjectProperty[][] catProps =
                session.ObjectDataManager.GetProperties(catOids,
                    new DS.TPropertyTag[] { AclSchema.PropertyTags.ParentObjectOID, ObjSchema.PropertyTags.DisplayName, Manager.PropertyTags.UniqueName});
            // Only categories with a usable unique name get a display name here, and exactly those
            // are added to catUqNames, so the lookup in the duplicate loop always finds a key.
            Dictionary<DS.OID, string> displayNames = new Dictionary<DS.OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            Dictionary<string, List<DS.OID>> catUqNames = new Dictionary<string,List<DS.OID>>();
            for(int i = 0; i < catProps.Length; i++) {
                // A category whose parent is not the storage object is reported but still gets its
                // unique name checked.
                if(!Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(catProps[i][0].Value.GetoidVal(), Manager.Objects.CategoriesStorageOID))
                    err.Add(string.Format(Resources.ATTRSCATHASINVPARENT, catProps[i][0].Value.GetoidVal()));
                DS.OID curOid = catOids[i];
                string curDN = _GetObjectDisplayName(curOid, catProps[i][1]);
                // A unique name that is missing (ptError) or empty is reported, and the category
                // is left out of the duplicate check.
                if(catProps[i][2].PropertyTag.Type == DS.ptError.ConstVal) { err.Add(string.Format(Resources.ATTRSUNIQNAMEISEMPTY, curDN)); continue; }
                string curUN = catProps[i][2].Value.GetwstrVal();
                
                if(string.IsNullOrEmpty(curUN)) { err.Add(string.Format(Resources.ATTRSUNIQNAMEISEMPTY, curDN)); continue; }
                displayNames[curOid] = curDN;
                List<DS.OID> tmpL = null;
                // The list is created when the name is first seen, so each key collects every
                // category that uses that name.
                if(!catUqNames.TryGetValue(curUN, out tmpL)) tmpL = catUqNames[curUN] = new List<DS.OID>();
                tmpL.Add(catOids[i]);
            }
            // Each unique name held by more than one category yields one error that lists their
            // display names, one per line.
            foreach(var kvp in catUqNames) {
                if(kvp.Value.Count != 1) {
                    string tmpS = string.Empty;
                    for(int i = 0; i < kvp.Value.Count; i++) {
                        tmpS = tmpS + displayNames[kvp.Value[i]] + Environment.NewLine;
                    }
                    err.Add(string.Format(Resources.ATTRSCATEGORIESHAVEEQUALUNIQUENAMES, tmpS));
                }
            }
            // Groups attributes by the value read from PropertyId, across all categories, so that
            // clashes between categories are found too.
            Dictionary<short, List<AttrDesc>> propIdsTable = new Dictionary<short, List<AttrDesc>>();
            for(int i = 0; i < catOids.Length; i++) {
                // A separate GetChildren call is made for each category, so the number of server
                // round trips grows with the category count.
                DS.OID[] cAttrOids = session.ObjectDataManager.GetChildren(
                    new DS.OID[] { catOids[i] },
                    new DS.TPropertyTag[] { Manager.PropertyTags.AttributesContainer },
                    new DS.TableRestriction(), true, true
                    );
                // Columns 0 to 4 are parent, display name, unique name, PropertyId and
                // PropertyType, in the order of this tag array.
                DS.ObjectProperty[][] attrProps = session.ObjectDataManager.GetProperties(cAttrOids,
                    new DS.TPropertyTag[] { AclSchema.PropertyTags.ParentObjectOID, ObjSchema.PropertyTags.DisplayName, Manager.PropertyTags.UniqueName, Manager.PropertyTags.PropertyId, Manager.PropertyTags.PropertyType});
                for(int j = 0; j < attrProps.Length; j++) {
                    DS.OID curAttrOid = cAttrOids[j];
                    // An attribute whose parent is not the category that lists it is reported and
                    // queued under that category for Repair.
                    if(!Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(attrProps[j][0].Value.GetoidVal(), catOids[i])) {
                        err.Add(string.Format(Resources.ATTRSATTRHASINVPARENT, _GetObjectDisplayName(curAttrOid, attrProps[j][1]),
                            _GetObjectDisplayName(catOids[i], catProps[i][1])));
                        List<DS.OID> tmpL2 = null;
                        if(!_CategoriesToAttributesMap.TryGetValue(catOids[i], out tmpL2)) tmpL2 = _CategoriesToAttributesMap[catOids[i]] = new List<DS.OID>();
                        tmpL2.Add(curAttrOid);
                        _LastLinkErrorMessageIndex++;
                    }
                    if(curAttrOid._base != 4)
                        err.Add(string.Format(Resources.ATTRSATTRHASINVBASE, _GetObjectDisplayName(curAttrOid, attrProps[j][1]),
                            _GetObjectDisplayName(catOids[i], catProps[i][1])));
                    // An attribute is invalid when its PropertyId is missing or zero, or its
                    // UniqueName is missing or empty; it is still grouped below if it has a type.
                    if(attrProps[j][3].PropertyTag.Type == DS.ptError.ConstVal || attrProps[j][2].PropertyTag.Type == DS.ptError.ConstVal || attrProps[j][3].Value.GetiVal() == 0 ||
                        string.IsNullOrEmpty(attrProps[j][2].Value.GetwstrVal()))
                        err.Add(string.Format(Resources.ATTRSCATHASINVATTR, _GetObjectDisplayName(catOids[i], catProps[i][1]), _GetObjectDisplayName(curAttrOid, attrProps[j][1])));
                    // PropertyId goes into tag and PropertyType into id, and both default to 0
                    // when the property could not be read.
                    short tag = 0;
                    if(attrProps[j][3].PropertyTag.Type != DS.ptError.ConstVal) tag = attrProps[j][3].Value.GetiVal();
                    short id = 0;
                    if(attrProps[j][4].PropertyTag.Type != DS.ptError.ConstVal) id = attrProps[j][4].Value.GetiVal();
                    // Attributes with no type (0 or unreadable) are left out of the duplicate-id
                    // check.
                    if(id == 0) continue;
                    List<AttrDesc> tmpL3 = null;
                    if(!propIdsTable.TryGetValue(tag, out tmpL3))
                        propIdsTable[tag] = tmpL3 = new List<AttrDesc>();
                    tmpL3.Add(new AttrDesc(_GetObjectDisplayName(curAttrOid, attrProps[j][1]), _GetObjectDisplayName(catOids[i], catProps[i][1]), new DS.TPropertyTag(id, tag)));
                }                
            }
            // A group is reported only if some entry's tag differs from the first one. For
            // example, three attributes with PropertyId 5 and types 3, 3, 8 give one error listing
            // all three, while types 3, 3, 3 give no error.
            foreach(var kvp in propIdsTable) {
                if(kvp.Value.Count <= 1) continue;
                string tmpS = string.Empty;
                DS.TPropertyTag curTag = kvp.Value[0].Tag;
                for(int i = 0; i < kvp.Value.Count; i++) {
                    if(!Converters.PropertyTag.Equals(curTag, kvp.Value[i].Tag)) {
                        for(int j = 0; j < kvp.Value.Count; j++) {
                            // Each entry is written as category\attribute - tag followed by a
                            // comma, with a newline between entries but none after the last.
                            tmpS += kvp.Value[j].CategoryDisplayName + @"\" + kvp.Value[j].DisplayName + " - " + Converters.PropertyTag.ToString(kvp.Value[j].Tag) + ",";
                            if(j != kvp.Value.Count - 1) tmpS += "\n";
                        }
                        err.Add(string.Format(Resources.ATTRSATTRSHAVESAMEID,tmpS));
                        break;
                    }
                }
            }
            _Errors = err.ToArray();
            // Result is true only when no error was collected; parent mismatches count as errors
            // even though they can be repaired.
            _Result = err.Count <= 0;
        }

        /// <summary>
        /// True only when the last Validate queued attributes with a mismatching parent; the map
        /// below pairs each category OID with those attribute OIDs.
        /// </summary>
        public bool CanRepair {
            get { return _CategoriesToAttributesMap.Count > 0; }
        }

        //Table<AttributeCategory, List<Attribute>>
        private Dictionary<DS.OID, List<DS.OID>> _CategoriesToAttributesMap = new Dictionary<DS.OID, List<DS.OID>>();
        private int _LastLinkErrorMessageIndex;
        /// <summary>
        /// Runs inside a progress form; a category whose copy or removal throws is recorded as an
        /// error and does not stop the others.
        /// </summary>
        public void Repair() {
            List<string> errors = new List<string>();
            List<string> warnings = new List<string>();

            var progressExecutor = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ProgressExecutor();
            progressExecutor.ManualProgress = true;
            progressExecutor.Progress = 0;
            progressExecutor.Text = Resources.ATTRSREPAIRING;
            progressExecutor.ProgressString = Resources.ATTRSREPAIRING;
            // Counts repaired categories; the bar shows their share, so it ends at 100.
            int progress = 0;
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(progressExecutor.ProgressForm.Form);
            progressExecutor.ExecuteWithProgressForm(null, delegate {
                foreach(var kvp in _CategoriesToAttributesMap) {
                    try {
                        // The queued attributes are copied into the category's AttributesContainer
                        // and then removed from it; if the copy throws, the removal for that
                        // category is skipped.
                        _Session.ObjectDataManager.CopyObjects(
                            new DS.OID[][] { kvp.Value.ToArray() },
                            new DS.OID[] { kvp.Key },
                            new DS.TPropertyTag[] { Manager.PropertyTags.AttributesContainer },
                            new DS.TPropertyTag[0]
                        );
                        _Session.ObjectDataManager.RemoveChildren(
                            new DS.OID[] { kvp.Key },
                            new DS.TPropertyTag[][] { new DS.TPropertyTag[] { Manager.PropertyTags.AttributesContainer } },
                            new DS.OID[][][] { new DS.OID[][] { kvp.Value.ToArray() } }
                        );
                        // Only categories that succeed advance the bar; with 4 categories it reads
                        // 25, 50, 75, 100. The map is never empty here, so the division is safe.
                        progress++;
                        progressExecutor.Progress = progress * 100 / _CategoriesToAttributesMap.Count;
                    } catch(Exception ex) {
                        errors.Add(string.Format(Resources.ATTRSREPCANNOTREPAIRCATEGORY, Converters.OID.ToString(kvp.Key)));
                    }
                }
            });
            // Clearing the map makes CanRepair false until the next Validate.
            _CategoriesToAttributesMap.Clear();
            warnings.Add(Resources.ATTRSWARNING1);
            _Errors = errors.ToArray();
            _Warnings = warnings.ToArray();
            // A warning is always added above, so Result is always false after Repair even when
            // every category succeeded.
            _Result = errors.Count == 0 && warnings.Count == 0;
        }
    }
}
