/*
 * Groups folder category identifiers. Each outer class nests a Category with a compile-time unique
 * name and an OID parsed from a hex string on first use. The two task folder classes also nest an
 * Attribute that pairs a property tag with its display label. Everything is static, so callers
 * read the values directly, and instances of the nested classes carry no data.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.Schema.Folders;

using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;

public class IncomingToDepartmentFolder
{
    public class Category
    {
        public Category()
        {
        }
        #region UniqueName
        /// <summary>
        /// Being const, this text is copied into every assembly that reads it, so changing it
        /// requires those callers to be recompiled.
        /// </summary>
        public const String UniqueName = "JalmeZo.EDMS.Incoming to department.Folder";
        #endregion

        #region OID
        /// <summary>
        /// Static readonly, so FromString runs once when Category is first initialized; a string it
        /// rejects surfaces as a TypeInitializationException on first access.
        /// </summary>
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004577E44BEDA42409CAF7BC3B1FA5241A5");
        #endregion
    }   // class Category
}   // class IncomingToDepartmentFolder


public static class UserHomeFolder
{
    #region Category
    /// <summary> Category. </summary>
    public class Category
    {
        public Category()
        {
        }
        #region UniqueName
        public const String UniqueName = "JalmeZo.EDMS.User home.Folder";
        #endregion

        #region OID
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004812F380C0F2042A5BB0C384E03C77418");
        #endregion
    }   // class Category
    #endregion

}   // class UserHomeFolder

public class TasksFolder
{
    public class Category
    {
        public Category()
        {
        }
        #region UniqueName
        public const String UniqueName = "JalmeZo.EDMS.Tasks folder";
        #endregion

        #region OID
        /// <summary>
        /// Parsed once at type initialization like the other folder OIDs, and read through
        /// TasksFolder.Category.OID.
        /// </summary>
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C3C0020D75AC442BB843C84153F02CAD");
        #endregion
    }   // class Category

    public class Attribute
    {
        public Attribute()
        {
        }
        /// <summary>
        /// Built from the same tag string as TasksOutgoingFolder.Attribute, so both folder kinds
        /// expose equal tags for this setting.
        /// </summary>
        public static DS.TPropertyTag Move_The_Closed_Tasks_In_The_Folder_Finished =
          Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x8C46000B");

        /// <summary>
        /// Label shown for the tag above; the escaped quotes make the text itself contain Finished
        /// in double quotes.
        /// </summary>
        public static readonly String Move_The_Closed_Tasks_In_The_Folder_Finished_Name =
            "Move the closed tasks in the folder \"Finished\"";
    }   // class Attribute
}   // class TasksFolder


public class TasksOutgoingFolder
{
    public class Category
    {
        public Category()
        {
        }
        #region UniqueName
        public const String UniqueName = "JalmeZo.EDMS.Tasks outgoing folder";
        #endregion

        #region OID
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004975C41C012FE44A097C3D13A15B9979F");
        #endregion

    }   // class Category

    public class Attribute
    {
        public Attribute()
        {
        }
        /// <summary>
        /// Same tag string as TasksFolder.Attribute, so code reading this setting gets one tag
        /// value whichever folder class it goes through.
        /// </summary>
        public static DS.TPropertyTag Move_The_Closed_Tasks_In_The_Folder_Finished =
          Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x8C46000B");

        public static readonly String Move_The_Closed_Tasks_In_The_Folder_Finished_Name =
            "Move the closed tasks in the folder \"Finished\"";
    }   // class Attribute

}   // class TasksOutgoingFolder
