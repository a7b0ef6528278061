/*
 * Declares fixed schema identifiers for objects that carry views: a category name with its OID,
 * and name and property tag pairs for the Views and UserViews attributes, read as static lookups.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema
{
    public class ObjectWithViews
    {
        public static class Category
        {
            /// <summary>
            /// As a const, this Name is copied into calling assemblies at compile time, so changing
            /// it needs those callers rebuilt.
            /// </summary>
            public const string Name = "JalmeZo.System.Views.Object with views";
            public static readonly DS.OID OID = Converters.OID.FromString("00000004DD29CC0D07914CC8B2B074CB4DBA7D13");
        }

        public static class Attributes
        {
            public static class Views
            {
                public static readonly string Name = "Views";
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x36101F00");
            }

            public static class UserViews
            {
                public static readonly string Name = "User views";
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x36111F00");
            }
        }
    }
}
