/*
 * Finds physical persons who have no gender set, derives each gender from the person's middle
 * name, saves it, and writes a report of the persons it could not resolve. Perform drives the run.
 * It collects persons from three dictionary folders through GetPersons, using the cached
 * restriction, merges them into one set without duplicates, and hands that set to ApplyGenders.
 * ApplyGenders reads the middle names in bulk and classifies each with GetGender. It queues the
 * unresolved persons in _PersonList and saves the resolved genders in batches of up to 100, each
 * batch in its own transaction. The totals go back onto the wizard for FinishPage, and the report
 * goes to the file chosen on SelectFile.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

using Dravodor.FUIS;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;


using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;



namespace Dravodor.JalmeZo.GenderApplyer.Plugin.Wizard.Pages
{
    public class ProgressPage : ActionsPage, IAction
    {
        /// <summary>
        /// The result of GetGender. Undefined covers a middle name that is missing, 4 characters or
        /// shorter, or has an unknown ending; such persons are listed in the report instead of
        /// being saved.
        /// </summary>
        public enum Gender
        {
            Male,
            Female,
            Undefined
        }

      #region Instances

        private IContainer components;

        private GenderApplyerWizard _Wizard;

        private IJalmeZoSession _JalmeZoSession;
        private ISession _Session;

        /// <summary>
        /// Holds the persons whose gender could not be derived. ApplyGenders fills it and Perform
        /// writes it to the report file. It is cleared at the start of each Perform.
        /// </summary>
        private PersonDescList _PersonList;

        /// <summary>
        /// The progress sink handed to Perform and kept here so ApplyGenders can update the
        /// description and percentage through it.
        /// </summary>
        private INotificatable _ActionProgressNotificatable;

        /// <summary>
        /// The percentage added after each save batch, computed in ApplyGenders from the number of
        /// batches.
        /// </summary>
        private int progressStep;
        /// <summary>
        /// The query restriction, built once by GetRestriction on first use and then reused for
        /// every folder scan.
        /// </summary>
        private DS.TableRestriction? _Restriction;

      #endregion

      #region Instance members

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            //
            // ProgressPage
            //
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Name = "ProgressPage";
            base.ResumeLayout(false);
        }
      #endregion

      #region Properties
        /// <summary>
        /// The three dictionary folders that Perform scans, in the same order in which their
        /// display names are fetched.
        /// </summary>
        private DS.OID _PhysicalPersonDictionaryOID = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.Objects.PhysicalPersonDictionaryOID;
        private DS.OID _PhysicalPersonDictionaryOutOID = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.Objects.PhysicalPersonDictionaryOutOID;
        private DS.OID _PhysicalPersonDictionaryFromAnotherCityOID = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.Objects.PhysicalPersonDictionaryFromAnotherCityOID;
      #endregion

#region Constructor / Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ProgressPage(IJalmeZoSession jalmeZoSession)
        {
            //
            // Required for Designer support
            //
            InitializeComponent();

            // methods
            _JalmeZoSession = jalmeZoSession;
            // All reads, writes and transactions below go through this session's managers.
            _Session = _JalmeZoSession.Session;
            _PersonList = new PersonDescList();
        }

      #endregion

      #region IAction implementation

        #region Properties

        public string Description
        {
            get
            {
                return Resource.Action;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// This hook, and the commit and rollback hooks further down, do nothing; ApplyGenders
        /// opens and commits a transaction for each save batch itself.
        /// </summary>
        public void BeginTransaction()
        {
        }

        /// <summary>
        /// Pads with spaces or cuts so every report row lines up. With width 38, a 3-character name
        /// becomes 38 characters and a 50-character name keeps only its first 38.
        /// </summary>
        private void BringStringToWidth(ref string str, int width) 
        {
            int strLength = str.Length;

            if (strLength == width)
                return;

            if (strLength < width)
            {
                str = str.PadRight(width,' ');
                return;
            }

            str = str.Remove(width);
        }

        private DS.TableRestriction GetRestriction()
        {
            if (_Restriction.HasValue)
            {
                return _Restriction.Value;
            }

            #region PhysicalPersonDictionary restriction

            // Matches objects whose category equals the physical person category AND that have no
            // Gender property, so persons who already have a gender are never picked up.
            _Restriction = new TableRestrictionHelper(
                DS.resAND.ConstVal,
                new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                    Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PhysicalPerson.Category.OID,
                    DS.relopEQ.ConstVal),
                new TableRestrictionHelper(
                    DS.resNOT.ConstVal,
                    new ExistRestrictionHelper(Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags.Gender))
            ).GetTableRestriction();

            #endregion

            return _Restriction.Value;
        }

        /// <summary>
        /// Counts the same children that GetPersons fetches, under the same restriction.
        /// </summary>
        private int GetPersonsCount(DS.OID folderOID)
        {
            return _Session.ObjectDataManager.GetChildrenCount(
                folderOID,
                DictionaryProperties.DictionaryRecordsTag,
                GetRestriction());
        }

        public void Perform(INotificatable actionProgressNotificatable)
        {
            _ActionProgressNotificatable = actionProgressNotificatable;
            _ActionProgressNotificatable.Progress = 1;

            // Cleared so that a repeat run started from FinishPage reports only this run's
            // unresolved persons.
            _PersonList.Clear();

            _Wizard = base.Master as GenderApplyerWizard;

            IObjectDataManager objectDataManagerLocal = _Session.ObjectDataManager;

            // A single call returns the names of all three folders; aNames[i] matches the i-th OID
            // here and is shown while that folder is scanned.
            string[] aNames =
                objectDataManagerLocal.GetObjectDisplayNames(
                    new DS.OID[] {
                        _PhysicalPersonDictionaryOID,
                        _PhysicalPersonDictionaryOutOID,
                        _PhysicalPersonDictionaryFromAnotherCityOID});

            _ActionProgressNotificatable.Description = Resource.ScaningFolderText + aNames[0];

            // Keyed by person OID, so a person found in more than one folder ends up as one key
            // and is processed and counted once.
            Dictionary<DS.OID,int> allPersonsOIDSet = new Dictionary<DS.OID,int>();

            DS.OID[][] folderOIDs = new DS.OID[3][];

            folderOIDs[0] = GetPersons(_PhysicalPersonDictionaryOID);
            for (int i = 0; i < folderOIDs[0].Length; i++)
            {
                allPersonsOIDSet[folderOIDs[0][i]] = 0;
            }

            _ActionProgressNotificatable.Description = Resource.ScaningFolderText + aNames[1];
            _ActionProgressNotificatable.Progress += 4.0;
            folderOIDs[1] = GetPersons(_PhysicalPersonDictionaryOutOID);
            for (int i = 0; i < folderOIDs[1].Length; i++)
            {
                allPersonsOIDSet[folderOIDs[1][i]] = 0;
            }

            _ActionProgressNotificatable.Description = Resource.ScaningFolderText + aNames[2];
            folderOIDs[2] = GetPersons(_PhysicalPersonDictionaryFromAnotherCityOID);
            for (int i = 0; i < folderOIDs[2].Length; i++)
            {
                allPersonsOIDSet[folderOIDs[2][i]] = 0;
            }

            var allOIDArr = allPersonsOIDSet.Keys;
            DS.OID[] personOIDs = new DS.OID[allOIDArr.Count];

            allOIDArr.CopyTo(personOIDs, 0);

            _ActionProgressNotificatable.Progress += 4.0;

            int allCount = 0;
            int notResolvedCount = 0;

            // notResolvedCount is filled by reference. The return value is the number of distinct
            // persons passed in, resolved or not.
            allCount = ApplyGenders(personOIDs, ref notResolvedCount);

            // Stored before the report is written, so FinishPage still gets the counts when no
            // report file is written.
            _Wizard.TotalScanedPersonsCount = allCount;
            _Wizard.NotResolvedPersonsCount = notResolvedCount;            

            #region write report file

            // With no file name there is no report; the counts stored above are kept.
            if (String.IsNullOrEmpty(_Wizard.FileName))
                return;

            string fileText = "" 
                + "\t\t" + Resource.FileTitleText + "\r\n\r\n"
                + "\t\t" + Resource.FileFullNameHeaderText 
                + "\t\t\t\t" + Resource.FileOIDHeaderText + "\r\n";

            // Each row is the name padded or cut to 38 characters, then a space, then the OID
            // string.
            for (int i = 0; i < _PersonList.Count; i++ )
            {
                string fullName = _PersonList[i].FullName;
                BringStringToWidth(ref fullName, 38);
                fileText += fullName + ' ';
                fileText += _PersonList[i].OID + "\r\n";
            }

            // An empty list still produces a file, with a line under the header saying the list is
            // empty.
            if (_PersonList.Count < 1)
                fileText += Resource.FileListEmptyText;

            // WriteAllText replaces any existing file with the same name.
            File.WriteAllText(_Wizard.FileName, fileText);
            #endregion
        }

        /// <summary>
        /// Looks only at the last two characters of the value, lowercased, and only when the value
        /// is longer than 4 characters. Three literal endings map to Male and one to Female. A null
        /// or empty value, or one of 4 characters or fewer, returns Undefined even if its ending
        /// matches.
        /// </summary>
        protected Gender GetGender(string strPatronymic)
        {
            Gender gender = Gender.Undefined;
            if (!String.IsNullOrEmpty(strPatronymic) && strPatronymic.Length > 4)
            {
                string patr = strPatronymic.Substring(strPatronymic.Length - 2);
                patr = patr.ToLower();

                if (patr == "ич" || patr == "іч" || patr == "iч")
                    gender = Gender.Male;
                else if(patr == "на")
                    gender = Gender.Female;
            }
            return gender;
        }

        /// <summary>
        /// Returns arrOIDs.Length and adds each person it cannot resolve to notResolvedCount and
        /// _PersonList. It reads the data in two bulk calls, then saves in batches.
        /// </summary>
        public int ApplyGenders(DS.OID[] arrOIDs, ref int notResolvedCount)
        {
            int nPersCount = 0;

            _ActionProgressNotificatable.Description = Resource.DataLoadingText;

            IObjectDataManager od = _Session.ObjectDataManager;

            // One row per person, in arrOIDs order. The loops below read [i][0] as that person's
            // MiddleName property, in step with arrOIDs.
            DS.ObjectProperty[][] personMiddleNameProps = od.GetProperties(
                arrOIDs,
                new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags.MiddleName });

            // Each gender value is built once, and the same instance is queued for every person of
            // that gender.
            DS.ObjectProperty genderMaleProp =
                ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Gender.Male.OID, Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags.Gender);

            DS.ObjectProperty genderFemaleProp =
                ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Gender.Female.OID, Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags.Gender);

            // These two lists run in parallel: entry k of personPropValues is saved on the person
            // at entry k of personOID.
            List<DS.ObjectProperty> personPropValues = new List<DS.ObjectProperty>();

            List<DS.OID> personOID = new List<DS.OID>();

            bool valueResolved = false;

            // Unspecified fills the slot for a person without the tag, so the fetched display
            // names stay aligned with arrOIDs.
            DS.OID[] personMiddleNameOIDs = new DS.OID[arrOIDs.Length];
            for(int i = 0; i < personMiddleNameOIDs.Length; i++)
            {
                // The middle name is stored as a reference. Its display name, fetched next in one
                // call, is the patronymic text. A person without one keeps no reference (reported below).
                personMiddleNameOIDs[i] = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(personMiddleNameProps[i][0].PropertyTag,
                    Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags.MiddleName)
                    ? personMiddleNameProps[i][0].Value.GetoidVal() : Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            }
            // The display names come back aligned with personMiddleNameOIDs, so middleNames[i]
            // belongs to arrOIDs[i].
            string[] middleNames = _Session.ObjectDataManager.GetObjectDisplayNames(
                personMiddleNameOIDs);

            for (int i = 0; i < personMiddleNameProps.Length; i++)
            {
                valueResolved = false;

                // The same tag test as above: a person whose first property is not MiddleName goes
                // straight to the unresolved branch.
                if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(personMiddleNameProps[i][0].PropertyTag,
                    Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags.MiddleName))
                {
                    valueResolved = true;


                    DS.OID folderOID = personMiddleNameProps[i][0].Value.GetoidVal();
                    Gender gender = GetGender(middleNames[i]);

                    if (gender == Gender.Male)
                    {
                        personPropValues.Add(genderMaleProp);
                        personOID.Add(arrOIDs[i]);
                    }
                    else if(gender == Gender.Female)
                    {
                        personPropValues.Add(genderFemaleProp);
                        personOID.Add(arrOIDs[i]);
                    }
                    else
                    {
                        // A middle name that GetGender cannot classify is treated the same way as
                        // a missing one.
                        valueResolved = false;
                    }

                }

                if (!valueResolved)
                {
                    PersonDesc persDesc = new PersonDesc();

                    persDesc.Gender = Resource.NotDefinedText;
                    // The display name is fetched for each unresolved person, one call each, for
                    // the report.
                    persDesc.FullName = _Session.ObjectDataManager.GetObjectDisplayName(arrOIDs[i]);
                    persDesc.OID = OID.ToString(arrOIDs[i]);

                    _PersonList.Add(persDesc);
                    notResolvedCount++;
                    continue;

                }
            } // for

            // Progress restarts at 1 for the save phase, which spreads the remaining 99 over the
            // batches.
            _ActionProgressNotificatable.Progress = 1;

            DS.ObjectProperty[] genderPropsArray = personPropValues.ToArray();
            DS.OID[] personOIDArray = personOID.ToArray();

            int nSaveValuesCount = 100;
            int subGroupSize = nSaveValuesCount;
            int curPos = 0;
            int dictElemCount = genderPropsArray.Length;
            // When there is nothing to save, every person is unresolved; progress jumps to 99 and
            // the full person count is still returned.
            if (dictElemCount < 1)
            {
                _ActionProgressNotificatable.Progress = 99;
                return arrOIDs.Length;
            }
            // The batch size is 100, or the whole count if that is smaller. This keeps
            // allSaveCount at least 1, so the division below never divides by zero.
            if (nSaveValuesCount > dictElemCount)
                nSaveValuesCount = dictElemCount;

            int allSaveCount = dictElemCount / nSaveValuesCount;

            // Example with 250 genders: allSaveCount is 250/100 = 2 and progressStep is (100-1)/2
            // = 49, so progress goes 1, 50, 99. The third batch of 50 is held at 99 by the cap
            // below.
            progressStep = (100 - (int)_ActionProgressNotificatable.Progress)/allSaveCount;
            //as out identifiers
            List<DS.ObjectProperty> set_property_value_list = new List<DS.ObjectProperty>(nSaveValuesCount);
            List<DS.OID> set_property_piDocument_list = new List<DS.OID>(nSaveValuesCount);

            

            while (curPos < dictElemCount)
            {
                // Shows the 1-based position of the batch's first person, for example 101 of 250
                // for the second batch.
                _ActionProgressNotificatable.Description = Resource.PhysicalPersonsProccessedText + (curPos + 1) + Resource.FromText + dictElemCount;

                set_property_value_list.Clear();
                set_property_piDocument_list.Clear();

                subGroupSize = nSaveValuesCount;
                // The last batch takes only what is left: at curPos 200 of 250 it holds 50.
                if (subGroupSize > dictElemCount - curPos)
                    subGroupSize = dictElemCount - curPos;

                //we fill in the array the recorded data
                for (int i = curPos; i < curPos + subGroupSize; i++)
                {
                    set_property_value_list.Add(genderPropsArray[i]);
                    set_property_piDocument_list.Add(personOIDArray[i]);
                }

                // SetProperties takes one property array per person, so each queued gender is
                // wrapped in a one-element array.
                DS.ObjectProperty[][] set_property_value = new DS.ObjectProperty[set_property_value_list.Count][];
                for (int i = 0; i < set_property_value_list.Count; i++)
                    set_property_value[i] = new DS.ObjectProperty[] { set_property_value_list[i] };

                // If a save throws, the exception leaves the method, so later batches and the
                // report file are not written.
                curPos += subGroupSize;

                // Each batch commits in its own transaction, so batches committed earlier stay
                // committed when a later batch fails.
                ITransaction trans = _Session.TransactionManager.BeginTransaction();
                try
                {
                    _Session.ObjectDataManager.SetProperties(
                            set_property_piDocument_list.ToArray(),
                            set_property_value);

                    // When there is no transaction, the save still runs, with no commit or
                    // dispose.
                    if (trans != null)
                        trans.Commit();
                }
                finally
                {
                    if (trans != null)
                        trans.Dispose();
                }

                // Progress never passes 99 while saving. With 30 genders the single step is 99,
                // and 1 + 99 is held at 99.
                if (_ActionProgressNotificatable.Progress + progressStep > 99)
                    _ActionProgressNotificatable.Progress = 99;
                else
                    _ActionProgressNotificatable.Progress += progressStep;
            }
                nPersCount = arrOIDs.Length;
        
            return nPersCount;

        }


        /// <summary>
        /// Returns the folder's dictionary records that match GetRestriction, meaning physical
        /// persons without a gender.
        /// </summary>
        public DS.OID[] GetPersons(DS.OID folderOID)
        {

            DS.TableRestriction restriction = GetRestriction();

            IObjectDataManager objectDataManagerLocal = _Session.ObjectDataManager;

            DS.OID[] personOIDs = objectDataManagerLocal.GetChildren(
                new DS.OID[] { folderOID },
                new DS.TPropertyTag[] { DictionaryProperties.DictionaryRecordsTag },
                restriction,
                true,
                true);

            return personOIDs;
        }


        public void CommitTransaction()
        {
        }

        public void RollbackTransaction()
        {
        }
        #endregion

#endregion
    }
}
