/*
 * Lists the router error codes as an unsigned enum, since most values exceed the int range, and
 * turns a code into display text through the assembly's resources, keyed by the enum member name.
 */
using System;
using System.Text;

namespace Dravodor.GalviNor.Provider
{
    public static class RouterErrors
    {
        public enum Errors : uint
        {
            E_NONE = 0,
            E0x80001000 = 0x80001000,
            E0x80001001 = 0x80001001,
            E0x80001002 = 0x80001002,
            E0x80001003 = 0x80001003,
            E0x80001004 = 0x80001004,
            E0x80005005 = 0x80005005,
            E0x80002006 = 0x80002006,
            E0x80002007 = 0x80002007,
            E0x80004008 = 0x80004008,
            E0x80007009 = 0x80007009,
            E0x8000300a = 0x8000300a,
            E0x8000300b = 0x8000300b,
            E0x8000100c = 0x8000100c,
            E0x8000600d = 0x8000600d,
            E0x8000100e = 0x8000100e,
            E0x8000400f = 0x8000400f,
            E0x80004010 = 0x80004010,
            E0x80008011 = 0x80008011,
            E0x8000a012 = 0x8000a012,
            E0x80008013 = 0x80008013,
            E0x8000b014 = 0x8000b014,
            E0x8000b015 = 0x8000b015,
            E0x8000b016 = 0x8000b016,
            E0x8000b017 = 0x8000b017,
            E0xFFFFFFF9 = 0xfffffff9,
        }

        /// <summary>
        /// For a defined code, the member name such as E0x80001000 is the resource key. For an
        /// undefined numeric value, Enum.GetName returns null, GetString then throws, the catch
        /// swallows it, and ToString yields the number as text.
        /// </summary>
        public static string GetErrorDescription(Errors errID)
        {
            try
            {
                return Resources.ResourceManager.GetString(Enum.GetName(errID.GetType(), errID));
            }
            catch { }

            return errID.ToString();
        }
    }
}
