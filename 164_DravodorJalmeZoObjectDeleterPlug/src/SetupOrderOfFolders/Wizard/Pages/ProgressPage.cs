/*
 * Carries out the wizard's work as its IAction. Perform reads the mode from SelectModePage and
 * writes or deletes folder-order properties through the session of the owning
 * SetupOrderOfFoldersWizard, adding to the progress value as it goes. Setup mode takes its inputs
 * from SetupOrderFoldersPage: it stamps a sort marker on each collected object and an ascending
 * order number on each matching folder, grouped by folder name. Reset mode finds actors under a
 * fixed dictionary object and removes those same properties from the objects their
 * EmployeeFolderTag points to and from the folders those objects list.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard.Blocks;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.SetupOrderOfFolders.Wizard.Pages
{
    /// <summary>
    /// Страница ожидания выполнения действий для мастера.
    /// </summary>
    [ToolboxItem(false), System.ComponentModel.Browsable(false)]
    internal class ProgressPage : ActionsPage, IAction
    {
        private SelectModePage _SelectModePage;
        /// <summary>
        /// Parent object whose children, selected by the UserContainer tag, are the actors handled
        /// in Reset mode.
        /// </summary>
        public readonly OID DictionaryEmployeesOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000BDA8D091A0AD462B8264065C6FFB760A");
        /// <summary>
        /// Read on each actor in Reset mode; where present, its OID value names the object whose
        /// folder list and sort marker are cleared.
        /// </summary>
        public readonly TPropertyTag EmployeeFolderTag = PropertyTag.FromUInt32(1715212032);
        /// <summary>
        /// Written in Setup mode with the integer form of OrderOfFolderInTreeTag as its value, and
        /// deleted in Reset mode.
        /// </summary>
        public readonly TPropertyTag SortTagOfFoldersInTree = PropertyTag.FromUInt32(922681347);
        /// <summary>
        /// Holds each folder's order number in Setup mode, and is deleted from every listed folder
        /// in Reset mode.
        /// </summary>
        public readonly TPropertyTag OrderOfFolderInTreeTag = PropertyTag.FromUInt32(939458563);


        /// <summary>
        /// Looked up once among the previous pages and cached for the page's lifetime.
        /// </summary>
        private SelectModePage SelectModePage
        {
            get
            {
                if (_SelectModePage == null)
                {
                    _SelectModePage = (SelectModePage) GetPreviousPage(typeof (SelectModePage));
                }
                return _SelectModePage;
            }
        }
        private IContainer components;
        public ProgressPage() : base()
        {            
            InitializeComponent();
        }

        #region IAction member
        
        /// <summary>
        /// Описание действия. 
        /// </summary>
        public string Description
        {
            // Chooses the progress text by mode; it stays empty only for a mode outside the two
            // cases.
            get
            {
                string description = string.Empty;
                switch (SelectModePage.SelectedMode)
                {
                    case SelectModePage.Mode.Setup:
                        description = Resources.ProcessSettingOrderFoldersDescription;
                        break;
                    case SelectModePage.Mode.Reset:
                        description = Resources.ProcessResetOrderFoldersDescription;
                        break;
                }
                return description;
            }
        }

        /// <summary>
        /// Начинает транзакцию. 
        /// </summary>
        public void BeginTransaction() { }

        /// <summary>
        /// Выполнение действия.
        /// </summary>
        /// <param name="actionProgressNotificatable">Делегат вызова.</param>
        public void Perform(INotificatable actionProgressNotificatable)
        {
            // The page must belong to SetupOrderOfFoldersWizard, whose Session carries every read
            // and write below.
            SetupOrderOfFoldersWizard wizard = Master as SetupOrderOfFoldersWizard;
            if (wizard == null)
            {
                throw new ApplicationException("wizard = null");
            }
            IJalmeZoSession session = wizard.Session;
            switch (SelectModePage.SelectedMode)
            {
                case SelectModePage.Mode.Setup:
                    var setupPage = (SetupOrderFoldersPage) (GetPreviousPage(typeof (SetupOrderFoldersPage)));

                    // Each value of UserOnEmployeeFolder becomes one target, so a value that
                    // appears under several keys is listed more than once.
                    List<OID> actorsWithPoistion = new List<OID>();
                    foreach(var userOnPositionFolder in setupPage.UserOnEmployeeFolder)
                    {
                        actorsWithPoistion.Add(userOnPositionFolder.Value);
                    }
                    if (actorsWithPoistion.Count > 0)
                    {
                        // One shared property: its value is the integer form of
                        // OrderOfFolderInTreeTag, stored under SortTagOfFoldersInTree.
                        // SetProperties takes one property array per object, so the list holds a
                        // single-element array for each target.
                        var customOrder = ObjectPropertyBuilder.Create(PropertyTag.ToInt32(this.OrderOfFolderInTreeTag),
                                                                   this.SortTagOfFoldersInTree);
                        List<ObjectProperty[]> orders = new List<ObjectProperty[]>();
                        for(int i = 0; i < actorsWithPoistion.Count; ++i)
                        {
                            orders.Add(new []{customOrder});
                        }
                        session.ObjectDataManager.SetProperties(actorsWithPoistion.ToArray(), orders.ToArray());
                    }

                    // Progress is split evenly by integer division, so with three folder names
                    // each step adds 33 and the total reaches 99.
                    int sharePart = 100 / setupPage.FolderNames.Length;
                    int orderNumber = 0;
                    for (int i = 0; i < setupPage.FolderNames.Length; ++i)
                    {
                        string folderName = setupPage.FolderNames[i];
                        actionProgressNotificatable.Progress += sharePart;
                        // Order numbers rise by 10 with the name's position in FolderNames: the
                        // first name gets 10, the second 20 and the third 30.
                        orderNumber += 10;
                        // A set, so a folder reached from more than one entry is written only
                        // once.
                        HashSet<OID> userFolders = new HashSet<OID>();

                        // Each entry maps a key OID to folders by name; entries without a folder
                        // of this name add nothing.
                        foreach (KeyValuePair<OID, Dictionary<string, OID>> kvpUserOnHisFolders in setupPage.UserOnHisFoldersNameAndOID)
                        {
                            OID outFolder;
                            if(kvpUserOnHisFolders.Value.TryGetValue(folderName,out outFolder))
                            {
                                userFolders.Add(outFolder);
                            }
                        }
                        // Names that no entry has are skipped, but they still advance both
                        // progress and the order number, so the numbering keeps each name's
                        // position.
                        if(userFolders.Count > 0)
                        {
                            ObjectProperty order = ObjectPropertyBuilder.Create(orderNumber, this.OrderOfFolderInTreeTag);
                            List<ObjectProperty[]> orders = new List<ObjectProperty[]>();
                            for (int j = 0; j < userFolders.Count; ++j)
                            {
                                orders.Add(new [] {order});
                            }
                            session.ObjectDataManager.SetProperties(userFolders.ToArray(), orders.ToArray());
                        }
                    }
                    break;
                case SelectModePage.Mode.Reset:
                    // Reset ignores earlier page choices and acts on every child of
                    // DictionaryEmployeesOID selected by the UserContainer tag.
                    OID[] actors = session.ObjectDataManager.GetChildren(new []{ this.DictionaryEmployeesOID },
                        new [] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer },
                        default(TableRestriction), true, true);
                    if (actors.Length > 0)
                    {
                        IPropertyValueHolder[][] actorsEmployeeFolder =
                        session.GetObjectsProperties(actors, new[] { this.EmployeeFolderTag });
                        if (actorsEmployeeFolder != null)
                        {
                            List<OID> positionsFolders = new List<OID>();
                            for (int i = 0; i < actors.Length; ++i)
                            {
                                // Results are read by index, so row i belongs to actors[i]; actors
                                // without the property are skipped.
                                if (actorsEmployeeFolder[i][0].Exists)
                                {
                                    positionsFolders.Add(actorsEmployeeFolder[i][0].Property.GetoidVal());
                                }
                            }
                            if (positionsFolders.Count > 0)
                            {
                                // Share per object: four objects give 25 each, but only objects
                                // that have a folder list add their share.
                                int resetSharePart = 100/positionsFolders.Count;
                                IPropertyValueHolder[][] positionFolders =
                                     session.GetObjectsProperties(positionsFolders.ToArray(),
                                                                  new[] {Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.FoldersContainer});
                                if (positionFolders != null)
                                {
                                    for (int i = 0; i < positionsFolders.Count; ++i)
                                    {
                                        if (positionFolders[i][0].Exists)
                                        {
                                            actionProgressNotificatable.Progress += resetSharePart;
                                            // Every folder in the multi-valued list loses its
                                            // order number; the tag arrays run parallel to the
                                            // folder array.
                                            OID[] folders = positionFolders[i][0].Property.GetMVoidVal();

                                            TPropertyTag[][] foldersTags = new TPropertyTag[folders.Length][];
                                            for (int j = 0; j < folders.Length; ++j)
                                            {
                                                foldersTags[j] = new[] {this.OrderOfFolderInTreeTag};
                                            }
                                            session.ObjectDataManager.DeleteProperties(folders, foldersTags);
                                        }
                                    }
                                    // After the folders, the sort marker is removed from every
                                    // collected object, including those that had no folder list.
                                    TPropertyTag[][] positionTags = new TPropertyTag[positionsFolders.Count][];
                                    for (int i = 0; i < positionsFolders.Count; ++i)
                                    {
                                        positionTags[i] = new[] { this.SortTagOfFoldersInTree };    
                                    }
                                    session.ObjectDataManager.DeleteProperties(positionsFolders.ToArray(), positionTags);
                                }
                                
                            }
                        }
                        
                    }
                    
                    break;
            }
        }

        /// <summary>
        /// Завершает транзакцию. 
        /// </summary>
        public void CommitTransaction() { }
        /// <summary>
        /// Отменяет транзакцию.
        /// </summary>
        public void RollbackTransaction() { }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
