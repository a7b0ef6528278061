/*
 * Holds fixed identifiers for the schema subsystem: category OIDs, object OIDs and property tags.
 * Each is parsed from its string or built once, when its static class is first used.
 */
using System;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema
{
    #region PrimitiveObjectSchemas


    public static class Categories
    {
        /// <summary>
        /// Categories and Objects both have members named SchemaDictionary and SchemaGroup but hold
        /// different OIDs, so the class name is needed to pick the right one.
        /// </summary>
        public static readonly DS.OID SchemaDictionary = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B4BBAEC597C84ADD879DF221735FBF17");
        public static readonly DS.OID SchemaGroup = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000493F65DEDD40E4C9CA3462C304BB8B2ED");
        public static readonly DS.OID CategorySchema = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000046D4968669CC8491DB82A0415EA86F6C2");
        public static readonly DS.OID ObjectSchema = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004583637E170DF4CB285D1610E9253E3DD");
    }

    public static class Objects
    {
        public static readonly DS.OID SchemaDictionary = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000F54063F0D5B145ECA68C79A068891CF9");
        public static readonly DS.OID SchemaGroup = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000E01BDF22D94A49FEBCD4152D1A664A2F");
    }


    /// <summary>
    /// SchemaGroupHierarchyTag and SchemaHierarchyTag below have the same Id and Type, so they hold
    /// equal tag values.
    /// </summary>
    public static class PropertyTags
    {
        // Schema Group
        public static readonly DS.TPropertyTag SchemaGroupHierarchyTag = new DS.TPropertyTag() { Id = unchecked((int)0xffffaf00), Type = 0x1F00 };

        // Schema Object
        public static readonly DS.TPropertyTag SchemaHierarchyTag = new DS.TPropertyTag() { Id = unchecked((int)0xffffaf00), Type = 0x1F00 };
        /// <summary>
        /// Version and Localization share type 0x001E; only their Id differs.
        /// </summary>
        public static readonly DS.TPropertyTag Version = new DS.TPropertyTag() { Id = unchecked((int)0xffffaf02), Type = 0x001E };
        public static readonly DS.TPropertyTag SchemaXml = new DS.TPropertyTag() { Id = unchecked((int)0xffffaf03), Type = 0x0102 };
        public static readonly DS.TPropertyTag Localization = new DS.TPropertyTag() { Id = unchecked((int)0xffffaf04), Type = 0x001E };

        //Schema Category
        public static readonly DS.TPropertyTag DenyRemove = new DS.TPropertyTag() { Id = unchecked((int)0xffff82b1), Type = 0x000B };

    }

    #endregion
}
