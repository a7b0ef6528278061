/*
 * Declares identifiers for document-related categories. Each static class nests a Category with a
 * compile-time name and an OID parsed from a hex string on first use. Every class except
 * PaymentAccount also nests Attributes.PR_DISPLAY_NAME, pairing an attribute name and OID with the
 * shared DisplayName property tag. Three classes are marked Obsolete, so any reference to them
 * draws a compiler warning. All members are static and the classes are static, so they are read
 * directly and never instantiated.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Document;

using System;
using DSP = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;

/// <summary>
/// Declares only a category identity; unlike the other classes in this file it has no Attributes
/// section, so no display-name tag is paired with it.
/// </summary>
public static class PaymentAccount
{
    #region Category
    /// <summary> Category. </summary>
    public static class Category
    {
        /// <summary>
        /// Const, so this string is compiled into each caller; renaming the category needs those
        /// callers rebuilt before they see the new value.
        /// </summary>
        public const String Name = "JalmeZo.EDMS.Document.Payment account";
        /// <summary>
        /// Computed once when Category is first initialized; if FromString rejects the string,
        /// every later access to Category fails with a TypeInitializationException.
        /// </summary>
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.
            FromString("0000000448CDE468404941078A10385936C4594E");
    }   // class Category
    #endregion
}   // class PaymentAccount

/// <summary>
/// Obsolete without a message or error flag, so references still compile but with a warning;
/// deleting the class would break any caller that still uses it.
/// </summary>
[Obsolete]
public static class PointingType
{
    #region Category
    /// <summary> Category. </summary>
    public static class Category
    {
        public const String Name = "JalmeZo.EDMS.Document.Pointing type";
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.
            FromString("0000000416E4C0C7330541DEB95786DEB620BAC6");
    }   // class Category
    #endregion

    #region Attributes
    /// <summary> Attributes </summary>
    public static class Attributes
    {
        #region PR_DISPLAY_NAME
        /// <summary>
        /// Nested under Attributes so callers write PointingType.Attributes.PR_DISPLAY_NAME.Tag;
        /// the Name constant repeats the class name as plain text.
        /// </summary>
        public static class PR_DISPLAY_NAME
        {
            public const String Name = "PR_DISPLAY_NAME";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.
                FromString("000000041456D0BA355B438B8A88E2D7EB3623DD");
            /// <summary>
            /// Points at the shared DisplayName tag, so every PR_DISPLAY_NAME class in this file
            /// yields the same tag and differs from the others only by its OID.
            /// </summary>
            public static readonly DS.TPropertyTag Tag = DSP.DisplayName;
        }   // class PR_DISPLAY_NAME
        #endregion
    }   // class Attributes
    #endregion
}   // class PointingType

/// <summary>
/// Not obsolete, unlike PointingType, but laid out the same way: a category plus one display-name
/// attribute.
/// </summary>
public static class ProtocolType
{
    #region Category
    /// <summary> Category. </summary>
    public static class Category

    {
        public const String Name = "JalmeZo.EDMS.Document.Protocol type";
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.
          FromString("000000043831714551C74DE1B623979406BB3126");
    }   // class Category
    #endregion

    #region Attributes
    /// <summary> Attributes </summary>
    public static class Attributes
    {
        #region PR_DISPLAY_NAME
        /// <summary>
        /// The attribute OID is distinct from the category OID above, so code must pick the one
        /// matching what it looks up.
        /// </summary>
        public static class PR_DISPLAY_NAME
        {
            public const String Name = "PR_DISPLAY_NAME";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.
                FromString("000000044D5049B811CB4EC9AFAC9240A31643EE");
            public static readonly DS.TPropertyTag Tag = DSP.DisplayName;
        }   // class PR_DISPLAY_NAME
        #endregion
    }   // class Attributes
    #endregion
}   // class ProtocolType

/// <summary>
/// Obsolete like PointingType and OrderType, so every use draws a compiler warning while still
/// compiling.
/// </summary>
[Obsolete]
public static class PositionType
{
    #region Category
    /// <summary> Category. </summary>
    public static class Category

    {
        public const String Name = "JalmeZo.EDMS.Document.Position type";
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.
          FromString("000000048833E595F3B2423F8F08E707370505A9");
    }   // class Category
    #endregion

    #region Attributes
    /// <summary> Attributes </summary>
    public static class Attributes
    {
        #region PR_DISPLAY_NAME
        public static class PR_DISPLAY_NAME
        {
            public const String Name = "PR_DISPLAY_NAME";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.
                FromString("00000004AD0029589AC8437FBB33A3886FF971B0");
            /// <summary>
            /// Same shared DisplayName tag as the other attribute classes; only the OID above tells
            /// this attribute apart.
            /// </summary>
            public static readonly DS.TPropertyTag Tag = DSP.DisplayName;
        }   // class PR_DISPLAY_NAME
        #endregion
    }   // class Attributes
    #endregion
}   // class PositionType

/// <summary>
/// Current category, not obsolete, with the same category-plus-display-name layout as ProtocolType.
/// </summary>
public static class NormativeDocumentType
{
    #region Category
    /// <summary> Category. </summary>
    public static class Category

    {
        public const String Name = "JalmeZo.EDMS.Document.Normative document type";
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.
          FromString("000000048535106E9EAC43048814154AFAC6ECE3");
    }   // class Category
    #endregion

    #region Attributes
    /// <summary> Attributes </summary>
    public static class Attributes
    {
        #region PR_DISPLAY_NAME
        public static class PR_DISPLAY_NAME
        {
            public const String Name = "PR_DISPLAY_NAME";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.
                FromString("00000004D9218F9836BC4D8D8A93DAFD57DDDDF1");
            /// <summary>
            /// Read from DisplayName when this nested class initializes, so the tag always equals
            /// the one used by the other types here.
            /// </summary>
            public static readonly DS.TPropertyTag Tag = DSP.DisplayName;
        }   // class PR_DISPLAY_NAME
        #endregion
    }   // class Attributes
    #endregion
}   // class NormativeDocumentType

/// <summary>
/// Obsolete, so new code referencing OrderType gets a warning; its members still resolve normally.
/// </summary>
[Obsolete]
public static class OrderType
{
    #region Category
    /// <summary> Category. </summary>
    public static class Category

    {
        public const String Name = "JalmeZo.EDMS.Document.Order type";
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.
          FromString("00000004D65F2F611F4741EFA2EAC5AB5D3BB398");
    }   // class Category
    #endregion

    #region Attributes
    /// <summary> Attributes </summary>
    public static class Attributes
    {
        #region PR_DISPLAY_NAME
        public static class PR_DISPLAY_NAME
        {
            public const String Name = "PR_DISPLAY_NAME";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.
                FromString("0000000443947731C1D5436E8FF471F081FD6639");
            public static readonly DS.TPropertyTag Tag = DSP.DisplayName;
        }   // class PR_DISPLAY_NAME
        #endregion
    }   // class Attributes
    #endregion
}   // class OrderType

/// <summary>
/// Category and display-name attribute for permission types, following the same layout as
/// WarrantType below.
/// </summary>
public static class PermissionType
{
    #region Category
    /// <summary> Category. </summary>
    public static class Category

    {
        public const String Name = "JalmeZo.EDMS.Document.Permission type";
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.
          FromString("000000041AD4CF54A0A74B7EA87EE0D6DEAF0159");
    }   // class Category
    #endregion

    #region Attributes
    /// <summary> Attributes </summary>
    public static class Attributes
    {
        #region PR_DISPLAY_NAME
        public static class PR_DISPLAY_NAME
        {
            public const String Name = "PR_DISPLAY_NAME";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.
                FromString("000000041AD4CF54A0A74B7EA87EE0D6DEAF0159");
            public static readonly DS.TPropertyTag Tag = DSP.DisplayName;
        }   // class PR_DISPLAY_NAME
        #endregion
    }   // class Attributes
    #endregion
}   // class PermissionType

/// <summary>
/// Last category in this file; like the others, its values are static and resolved on first access
/// to each nested class.
/// </summary>
public static class WarrantType
{
    #region Category
    /// <summary> Category. </summary>
    public static class Category

    {
        public const String Name = "JalmeZo.EDMS.Document.Warrant type";
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.
         FromString("00000004E8D09423436046D69F1EF6543A1E9040");
    }
    #endregion

    #region Attributes
    /// <summary> Attributes </summary>
    public static class Attributes
    {
        #region PR_DISPLAY_NAME
        public static class PR_DISPLAY_NAME
        {
            public const String Name = "PR_DISPLAY_NAME";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.
                FromString("0000000483DF2E57FCED4F6E906B05789B476643");
            /// <summary>
            /// Like every Tag field in this file, this reads the shared DisplayName value when
            /// WarrantType.Attributes.PR_DISPLAY_NAME is first initialized.
            /// </summary>
            public static readonly DS.TPropertyTag Tag = DSP.DisplayName;
        }   // class PR_DISPLAY_NAME
        #endregion
    }   // class Attributes
    #endregion
}   // class WarrantType
