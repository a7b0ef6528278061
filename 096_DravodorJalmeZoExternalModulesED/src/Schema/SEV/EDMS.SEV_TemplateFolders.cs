using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV
{
    /// <summary>
    /// Folders for NPA projects. Each folder is given both by unique name and by OID, and the two
    /// must stay in step.
    /// </summary>
    public static class TemplateFolders
    {
        /// <summary>
        /// 
        /// Name: NPA projects
        /// </summary>
        public const string FOLDER_ID_NPA_PROJECTS_UNIQUE_NAME = "SEV.NPA projects";
        /// <summary>
        /// 
        /// Name: NPA projects finished
        /// </summary>
        public const string FOLDER_ID_NPA_PROJECTS_FINISHED_UNIQUE_NAME = "SEV.NPA projects finished";


        /// <summary>
        /// 
        /// Name: NPA projects
        /// </summary>
        public static readonly DS.OID FOLDER_ID_NPA_PROJECTS = OID.FromString("000000009FEFB0352C2C41A79BD8B1BCA36A017B");

        /// <summary>
        /// 
        /// Name: NPA projects finished
        /// </summary>
        public static readonly DS.OID FOLDER_ID_NPA_PROJECTS_FINISHED = OID.FromString("00000000874D08FA209B4B02BA24498423DCE067");

        /// <summary>
        /// 
        /// Name: NPA projects in the user template
        /// </summary>
        public static readonly DS.OID FOLDER_ID_NPA_PROJECTS_IN_USER_TEMPLATE = OID.FromString("0000000042DAEB20A9FF4DC286B63DB4C6AC4D4A");
    }
}
