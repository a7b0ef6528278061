// Stand-in for GalviNor's package library fservdll.dll, compiled into part 232 (Dravodor.GalviNor.Provider.FPKProcessor) in
// place of its P/Invoke declarations (232 src/PInvoke/FServDll.cs, which stays in its folder): the members 232 calls, written
// from those calls. A handle table of packages (FpkPackage); fields are added to and read from the envelope in order, ".FL"
// and fpk_add_file_buf add files; pack gives a package without one its identifier (.IN) and writes it as an archive of the
// stand-in's own making, load reads it back and unpack writes its files out; a report turns the loaded envelope into a report
// to the original sender. No plug-in is applied.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Dravodor.GalviNor.Provider.FPKProcessor.PInvoke
{
    public static class FServDll
    {
        private const int _Error = 1;
        private static readonly Dictionary<int, FpkPackage> _Handles = new Dictionary<int, FpkPackage>();
        private static int _NextHandle = 1;

        public static string StringFromIntPtr(IntPtr value)
        {
            return value == IntPtr.Zero ? string.Empty : Marshal.PtrToStringAnsi(value);
        }

        /// <summary>A random 8.3 file name.</summary>
        public static string GetRandomUniqueName()
        {
            return Path.GetRandomFileName();
        }

        public static int fpk_alloc()
        {
            _Handles[_NextHandle] = new FpkPackage();
            return _NextHandle++;
        }

        public static int fpk_free(int i)
        {
            FpkPackage fpk;
            if (!_Handles.TryGetValue(i, out fpk))
                return _Error;
            fpk.Free();
            _Handles.Remove(i);
            return 0;
        }

        public static int fpk_use_plugin(int i, string str_plugin_name, UInt32 flag, string profile_name, UInt32 hWnd, IntPtr pErrorInfo)
        {
            _Handles[i].Plugins.Add(new KeyValuePair<string, uint>(str_plugin_name, flag));
            return 0;
        }

        public static IntPtr fpk_get_plugin_name(int i, UInt32 idx, out UInt32 lpFlag)
        {
            FpkPackage fpk = _Handles[i];
            lpFlag = 0;
            if (idx >= fpk.Plugins.Count)
                return IntPtr.Zero;
            lpFlag = fpk.Plugins[(int)idx].Value;
            return fpk.Native(fpk.Plugins[(int)idx].Key);
        }

        public static IntPtr fpk_destroy_plugins()
        {
            return IntPtr.Zero;
        }

        public static int fpk_setfpkdir(int i, string dir)
        {
            _Handles[i].FpkDir = dir;
            return 0;
        }

        public static int fpk_setfildir(int i, string dir)
        {
            _Handles[i].FilDir = dir;
            return 0;
        }

        public static int fpk_setname(int i, string fpkname)
        {
            _Handles[i].Name = fpkname;
            return 0;
        }

        public static int fpk_load_ex(int i, string fpkname)
        {
            FpkPackage fpk = _Handles[i];
            try
            {
                fpk.Load(fpkname);
                return 0;
            }
            catch (Exception e)
            {
                return fpk.Fail(_Error, e.Message);
            }
        }

        public static int fpk_load_ex2(int i, string fpkname, int isUseLongFileNames, int isAnalyzePlugin, int ifPlgNotFoundSkipPluginsSupport, int CloseFPK, int Can_show_dlg, string profile_name, uint hWnd)
        {
            return fpk_load_ex(i, fpkname);
        }

        public static int fpk_envfromfile(int i, string fenv)
        {
            FpkPackage fpk = _Handles[i];
            if (!File.Exists(fenv))
                return fpk.Fail(_Error, string.Format("'{0}' not found", fenv));
            foreach (string line in File.ReadAllLines(fenv))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                    fpk.Envelope.Add(new KeyValuePair<string, string>(line.Substring(0, equals), line.Substring(equals + 1)));
            }
            return 0;
        }

        /// <summary>Adds a field; ".FL" adds the file at value to the package's files instead.</summary>
        public static int fpk_add(int i, string key, string value)
        {
            FpkPackage fpk = _Handles[i];
            if (key == ".FL")
            {
                if (!File.Exists(value))
                    return fpk.Fail(_Error, string.Format("'{0}' not found", value));
                fpk.Files.Add(new KeyValuePair<string, byte[]>(Path.GetFileName(value), File.ReadAllBytes(value)));
                return 0;
            }
            fpk.Envelope.Add(new KeyValuePair<string, string>(key, value ?? string.Empty));
            return 0;
        }

        public static int fpk_add_file_buf(int i, string name, UInt32 body_size, byte[] body)
        {
            byte[] bytes = new byte[body_size];
            Array.Copy(body, bytes, body_size);
            _Handles[i].Files.Add(new KeyValuePair<string, byte[]>(name, bytes));
            return 0;
        }

        public static int fpk_detachunits(int i, string key)
        {
            _Handles[i].Detach(key);
            return 0;
        }

        public static int flist_getcount(int i)
        {
            return _Handles[i].Files.Count;
        }

        public static IntPtr fpk_unpackfile_ex(int i, int index, uint flag)
        {
            FpkPackage fpk = _Handles[i];
            if (index < 0 || index >= fpk.Files.Count)
                return IntPtr.Zero;
            return fpk.Native(fpk.Unpack(index));
        }

        /// <summary>Writes the package; one without an identifier (.IN) gets a new one, which 232 reads back after packing.</summary>
        public static int fpk_pack(int i)
        {
            FpkPackage fpk = _Handles[i];
            try
            {
                if (string.IsNullOrEmpty(fpk.FindFirst(".IN")))
                {
                    fpk.Detach(".IN");
                    fpk.Envelope.Add(new KeyValuePair<string, string>(".IN", Guid.NewGuid().ToString("N").ToUpperInvariant()));
                }
                string path = fpk.PackagePath;
                fpk.Save(path);
                fpk.LastName = Path.GetFileName(path);
                return 0;
            }
            catch (Exception e)
            {
                return fpk.Fail(_Error, e.Message);
            }
        }

        public static int fpk_repack(int i)
        {
            return fpk_pack(i);
        }

        public static IntPtr fpk_lastname(int i)
        {
            FpkPackage fpk = _Handles[i];
            return fpk.Native(fpk.LastName);
        }

        public static IntPtr fpk_lasterror(int i)
        {
            FpkPackage fpk = _Handles[i];
            return fpk.Native(fpk.LastError);
        }

        public static IntPtr env_findfirst(int i, string key)
        {
            FpkPackage fpk = _Handles[i];
            return fpk.Native(fpk.FindFirst(key));
        }

        public static IntPtr env_findnext(int i)
        {
            FpkPackage fpk = _Handles[i];
            return fpk.Native(fpk.FindNext());
        }

        public static int env_getcount(int i)
        {
            return _Handles[i].Envelope.Count;
        }

        public static IntPtr env_at_key(int i, int ind)
        {
            FpkPackage fpk = _Handles[i];
            return fpk.Native(fpk.Envelope[ind].Key);
        }

        public static IntPtr env_at_value(int i, int ind)
        {
            FpkPackage fpk = _Handles[i];
            return fpk.Native(fpk.Envelope[ind].Value);
        }

        public static int fpk_do_report(int i, int rcode, int ercode, string from)
        {
            _Report(_Handles[i], rcode, from, null);
            _Handles[i].Envelope.Add(new KeyValuePair<string, string>(".ERCODE", ercode.ToString()));
            return 0;
        }

        public static int fpk_do_rreport(int i, int rcode, string from)
        {
            _Report(_Handles[i], rcode, from, null);
            return 0;
        }

        public static int fpk_do_rreport_ex(int i, int rcode, string from, string repDescr)
        {
            _Report(_Handles[i], rcode, from, repDescr);
            return 0;
        }

        /// <summary>Unpacks every package in InDir into a folder of its name under OutDir.</summary>
        public static int UnPack(string InDir, string OutDir)
        {
            foreach (string path in Directory.GetFiles(InDir))
            {
                FpkPackage fpk = new FpkPackage();
                fpk.Load(path);
                fpk.FilDir = Path.Combine(OutDir, Path.GetFileName(path));
                for (int index = 0; index < fpk.Files.Count; index++)
                    fpk.Unpack(index);
            }
            return 0;
        }

        /// <summary>The envelope (the reported message's) becomes a report from 'from' to its sender.</summary>
        private static void _Report(FpkPackage fpk, int rcode, string from, string description)
        {
            string sender = fpk.FindFirst(".DL");
            fpk.Envelope.Clear();
            fpk.Envelope.Add(new KeyValuePair<string, string>(".TYPE", "R"));
            fpk.Envelope.Add(new KeyValuePair<string, string>(".DL", from ?? string.Empty));
            if (sender != null)
                fpk.Envelope.Add(new KeyValuePair<string, string>(".RP", sender));
            fpk.Envelope.Add(new KeyValuePair<string, string>(".RCODE", rcode.ToString()));
            if (!string.IsNullOrEmpty(description))
                fpk.Envelope.Add(new KeyValuePair<string, string>(".TH", description));
        }
    }
}
