/*
 * Works out and caches the project state of the document held by the object holder. For a new
 * document, the state follows from its parent folder's unique name, which GetParentFolderUniqName
 * reads. For a saved document, the EDMS module is asked through a short-lived
 * IDocumentProjectManagement2 holder. A value assigned through the setter replaces the cache, so
 * later reads skip both lookups. Dispose releases nothing.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using OID=DS.OID;
using DocumentProjectState = Dravodor.JalmeZo.ExternalModules.EDMS.DocumentProjectState;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;

namespace Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentProject
{
    public class DocumentProjectStateHelper : IDisposable
    {
        /// <summary>
        /// Document whose state is computed; its Session, Id, IsNew and Parent drive every lookup.
        /// </summary>
        private readonly IObjectHolder _DocumentObjectHolder;
        /// <summary>
        /// Compared against the parent folder's unique name, case-sensitively via string equality.
        /// </summary>
        private const string FOLDER_NAME_PROJECTS = "Projects";
        /// <summary>
        /// Null until the first read or an explicit set; once filled it is never recomputed by this
        /// instance.
        /// </summary>
        private DocumentProjectState? __ProjectState;

        public DocumentProjectStateHelper(IObjectHolder objectHolder)
        {
            _DocumentObjectHolder = objectHolder;
        }

        /// <summary>
        /// Get/Set document's project state.
        /// </summary>
        public DocumentProjectState ProjectState
        {
            get
            {
                // The server or folder lookup runs at most once per helper instance unless the
                // setter is used.
                if (__ProjectState == null)
                {
                    if ( _DocumentObjectHolder.IsNew )
                    {
                        // A new document placed directly in the "Projects" folder is a project the
                        // current user is creating; every other new document is not a project.
                        if ( GetParentFolderUniqName() == FOLDER_NAME_PROJECTS )
                            __ProjectState = DocumentProjectState.CreatingProject | DocumentProjectState.ProjectIsCreatedByMe;
                        else
                            __ProjectState = DocumentProjectState.NotInProject;
                    }
                    else
                    {
                        // The holder is disposed right after the single GetState call, so no
                        // module connection outlives this getter.
                        using ( var oHolder =
                            new InterfaceHolder<IDocumentProjectManagement2>( _DocumentObjectHolder.Session,
                                                                              "EDMS",
                                                                              typeof(IDocumentProjectManagement2).
                                                                                ToString() ) )
                        {
                            __ProjectState = oHolder.Interface.GetState( _DocumentObjectHolder.Id );
                        }
                    }
                }
                // Safe to read Value because every branch above assigns the field.
                return __ProjectState.Value;
            }
            set { __ProjectState = value; }
        }

        public string GetParentFolderUniqName()
        {
            IObjectHolder folderOH = _DocumentObjectHolder.Parent;
            // UniqueName is set as the fetched attribute on the parent holder before it is indexed
            // on the next line.
            folderOH.ReSetFetchedAttributes( new DS.TPropertyTag[] { PropertyTags.UniqueName } );
            IObjectPropertyHolder folderUniqNameOPH = folderOH[ PropertyTags.UniqueName ];
            // A missing name yields an empty string, which never equals "Projects", so a new
            // document there gets NotInProject.
            if ( folderUniqNameOPH == null || !folderUniqNameOPH.Exists )
                return String.Empty;
            return folderUniqNameOPH.StringValue;
        }

        public void Dispose()
        {
        }
    }
}
