using System;
using System.Runtime.InteropServices;

namespace Dravodor.GalviNor.Provider.FPKProcessor.PInvoke
{
  /// <summary>
  /// Static P/Invoke surface over fservdll.dll. Every import uses Cdecl, and strings are marshalled
  /// as ANSI by default. Most functions take an int handle returned by fpk_alloc or fdb_alloc as
  /// their first argument.
  /// </summary>
  public static class FServDll
  {
    /// <summary>
    /// Each member is a single distinct bit, so plugin kinds can be OR-ed together and tested with
    /// HasFlag or a mask. The low byte is not used by any of these values.
    /// </summary>
    [Flags]
    public enum PLUGIN_TYPES:uint {
      /// <summary>
      /// Bit 8 (0x100).
      /// </summary>
      PLUGIN_TYPE_COMPRESS      = 0x00000100,
      /// <summary>
      /// Bit 9 (0x200). It can be combined with the compress bit to give 0x300.
      /// </summary>
      PLUGIN_TYPE_ENCRYPT       = 0x00000200,
      /// <summary>
      /// Bit 10 (0x400).
      /// </summary>
      PLUGIN_TYPE_SIGN          = 0x00000400,
      /// <summary>
      /// Bit 11 (0x800). A plugin with only this bit set is typed as not altering the package data.
      /// </summary>
      PLUGIN_TYPE_NOT_CHANGE_DATA = 0x00000800
    }

    /// <summary>
    /// Callback handed to fpk_load_ex_plg_support. The caller must keep the delegate instance
    /// referenced for as long as native code may invoke it. Otherwise the garbage collector can
    /// reclaim it and the native side would call through a dangling pointer.
    /// </summary>
    public delegate int cb_on_open_usage(uint ulPlgIndex, IntPtr lpOnOpenPluginData);

    /// <summary>
    /// Named flag value for the unpack calls.
    /// </summary>
    public const int FPK_UNPACK_SHORT_NAME = 1;
    /// <summary>
    /// Bit 16 (0x10000), so it can be OR-ed with other ulFlags bits passed to MoveFilesEx or
    /// CopyFilesEx without overlapping the low word.
    /// </summary>
    public const int MOVEFILE_FORCE_CALK_DIR = 0x10000;


    /// <summary>
    /// Mode value passed to fdb_open_base and fdb_open_base_ex.
    /// </summary>
    public const int MODEREAD = 0;
    /// <summary>
    /// Mode value for opening the file database with write access.
    /// </summary>
    public const int MODEREADWRITE = 1;

    /// <summary>
    /// Declared as uint because the high bit is set. Read as an int, 0x80F10001 would be negative,
    /// so compare against return values in the same signedness.
    /// </summary>
    public const uint E_FSERV_PLG_LOAD = 0x80F10001;
    /// <summary>
    /// Shares the 0x80F1 prefix with E_FSERV_PLG_LOAD and differs only in the low word (2 instead
    /// of 1).
    /// </summary>
    public const uint E_FSERV_PLG_INVALID_INDEX = 0x80F10002;
    /// <summary>
    /// Pool for letter positions in GetRandomUniqueName: 26 lowercase letters, indexed 0..25.
    /// </summary>
    private static char[] _Alpha = "abcdefghijklmnopqrstuvwxyz".ToCharArray();
    /// <summary>
    /// Pool for digit positions in GetRandomUniqueName: ten characters, indexed 0..9.
    /// </summary>
    private static char[] _Numbers = "1234657890".ToCharArray();

    /// <summary>
    /// Key names used as string keys or parameter names by callers of these bindings.
    /// </summary>
    public const string PROFILE_NAME = "PROF_NAME";
    public const string KEY_TAG = "KEY_TAG";
    public const string RECIP_ADDRESS = "RECIP_ADDRESS";

    /// <summary>
    /// Converts a native char* returned by the imports below into a managed string.
    /// </summary>
    public static string StringFromIntPtr(IntPtr value)
    {
      // A null pointer yields an empty string rather than null, so callers cannot tell a null
      // result from an empty one.
      if ( value==IntPtr.Zero ) return string.Empty;
      // Reads bytes up to the terminating zero using the system ANSI code page and copies them
      // into a new managed string. The native buffer is not released here.
      return Marshal.PtrToStringAnsi(value);
    }

    /// <summary>
    /// Builds a 12-character name shaped as 8 characters, a dot, and 3 characters, for example
    /// "a7k2m9xq.4bz". Names are not checked against existing files, so uniqueness is only
    /// probabilistic.
    /// </summary>
    public static string GetRandomUniqueName()
    {
      // Built by repeated concatenation. For 12 characters the cost is negligible.
      string str = string.Empty;
      // Seeded from a new Guid, so calls within the same tick draw independent sequences.
      System.Random r = new Random(Guid.NewGuid().GetHashCode());
      // Twelve positions in total, with index 8 reserved for the dot.
      for ( int i = 0; i < 12; i++ )
      {
        // Position 8 becomes the separator. It consumes one of the twelve slots, leaving 11 random
        // characters.
        if ( i == 8 )
        {
          // The dot takes the ninth slot, so the part after it is positions 9, 10 and 11.
          str += ".";
          // Skips the random draw, so no random numbers are consumed for the dot position.
          continue;
        }
        // Coin flip per position: 0 picks a letter, 1 picks a digit. The upper bound of Next is
        // exclusive, so only 0 or 1 is returned. Each letter therefore appears with probability
        // 1/52 per position and each digit with 1/20.
        if ( r.Next(0, 2) == 0 )
        {
          // Upper bound 26 is exclusive, so j stays within 0..25 and inside _Alpha.
          int j = r.Next(0, 26);
          // Appends one lowercase letter.
          str += _Alpha[j].ToString();
          // Ends this position; the loop index alone controls the length.
          continue;
        }
        else
        {
          // Upper bound 10 is exclusive, so j stays within 0..9 and inside _Numbers.
          int j = r.Next(0, 10);
          // Appends one digit character.
          str += _Numbers[j].ToString();
          // Ends this position.
          continue;
        }
      }
      // Always 12 characters long with '.' at index 8.
      return str;
    }

    #region IP
    /* int u_makechain(char *dir);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int u_makechain(string dir);
    #endregion IP

    #region API
    /* Использование FServDLL as DLL */
    /* int fpk_alloc(void);    */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_alloc();


    /* int fpk_free(int i);    */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_free(int i);

    /* int fpk_duplicate(int sourcehandle, char *fpknew); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_duplicate(int sourcehandle, string fpknew);

    /* int fpk_copy(int dest, int source); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_copy(int dest, int source);

    /* int fpk_open(int i);    */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_open(int i);

    /* int fpk_close(int i);   */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_close(int i);

    /* int fpk_clear(int i);   */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_clear(int i);

    /* int fpk_get_sign(int i);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_get_sign(int i);

    /* int fpk_setname(int i, const char *fpkname); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_setname(int i, string fpkname);

    /* int fpk_check(int i);   */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_check(int i);

    /* int fpk_load(int i);    */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_load(int i);

    /* int fpk_load_ex(int i, const char *fpkname); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_load_ex(int i, string fpkname);

    /// <summary>
    /// Extended load. The int parameters are passed as 0/1 switches. hWnd is marshalled as a 32-bit
    /// unsigned value, and profile_name is passed as an ANSI string.
    /// </summary>
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_load_ex2(int i,  string fpkname, int isUseLongFileNames, int isAnalyzePlugin, int ifPlgNotFoundSkipPluginsSupport, int CloseFPK, int Can_show_dlg, string profile_name, uint hWnd);

    /// <summary>
    /// Load with a plugin-open callback. Native code calls OnOpenPlugin with a plugin index and
    /// passes lpOnOpenPluginData back unchanged. The delegate must stay referenced until the native
    /// side no longer calls it.
    /// </summary>
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_load_ex_plg_support(int i, string fpkname, int isUseLongFileNames, cb_on_open_usage OnOpenPlugin, IntPtr lpOnOpenPluginData);

    /* int  fpk_add(int i, const char *key, const char *value);			*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_add(int i, string key, string value);

    /* int fpk_add_file_buf (int i, char * name, size_t body_size, char * body); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_add_file_buf(int i, string name, UInt32 body_size, byte[] body);

    /* int  fpk_add_file(int i, const char *file_path, const char *name); - Добавляет в пак файл по пути file_path (носитель) */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_add_file(int i, string file_path, string name);

    /* int  fpk_changekey(int i, const char *key, const char *keynew);	*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_changekey(int i, string key, string keynew);

    /* int  fpk_changevalue(int i, const char *key, const char *value);	*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_changevalue(int i, string key ,string value );

    /* int  fpk_do_report(int i, int rcode, int ercode, char *from);		*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_do_report(int i, int rcode,int ercode,string from );


    /* int  fpk_do_rreport(int i, int rcode, char *from); -- rcode есть код ошибки, приведённый к коду возврата обработки перед архивацией (например e_BROKPKG переводится в резул
    ьтат r_CHAIN_SEND_SN- отправка сообщения об ошибке и далее повторный пакетный процесс) */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_do_rreport(int i, int rcode,string from);

    /* int  fpk_do_rreport_ex(int i, int rcode, char *from, const char *repDescr); -- как fpk_do_rreport, но дополнительно включает в репорт строку repDescr */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_do_rreport_ex(int i, int rcode,string from, string repDescr);


    /* int  fpk_detachunits(int i, char *key);					*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_detachunits(int i, string key);

    /* char *fpk_lastname(int i);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static IntPtr fpk_lastname(int i);

    /* char *u_genIN(int i, const char *_pn);	*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static IntPtr u_genIN(int i, string _pn);

    /* char *u_uniqname(int i, const char *fmask);			*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static IntPtr u_uniqname(int i, string fmask);

    /* char *env_findfirst(int i, char *key);			*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static IntPtr env_findfirst(int i, string key);
    /* char *env_findnext(int i);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static IntPtr env_findnext(int i);

    /* int  env_findfirst_ind(int i, char *key);  */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int env_findfirst_ind(int i, string key);

    /* int  env_findnext_ind(int i); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int env_findnext_ind(int i);

    /* int fpk_find_changekey(int i, char *keynew); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_find_changekey(int i, string keynew);


    /* int fpk_find_changevalue(int i, char *value); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_find_changevalue(int i, string value);

    /* int env_getcount(int i);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int env_getcount(int i);

    /* char *env_at_key(int i, int ind);  */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static IntPtr env_at_key(int i, int ind);

    /* char *env_at_value(int i, int ind);			*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static IntPtr env_at_value(int i, int ind);

    /* int flist_getcount(int i);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int flist_getcount(int i);

    /*	char *flist_at_fname(int i, int ind);	*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static IntPtr flist_at_fname(int i, int ind);

    /*	char *flist_at_fnamel(int i, int ind);					*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static IntPtr flist_at_fnamel(int i, int ind);

    /*long flist_at_flen(int i, int ind);		*/
    public static long flist_at_flen(int i, int ind)
    {
      return flist_at_flen_native(i, ind);
    }
    [DllImport("fservdll.dll", EntryPoint="flist_at_flen", CallingConvention=CallingConvention.Cdecl)]
    private extern static int flist_at_flen_native(int i, int ind);

    /*  long flist_at_flen_ex(int i, int ind, int code);		*/
    public static long flist_at_flen_ex(int i, int ind, int code)
    {
      return flist_at_flen_ex_native(i, ind, code);
    }
    [DllImport("fservdll.dll", EntryPoint="flist_at_flen_ex", CallingConvention=CallingConvention.Cdecl)]
    private extern static int flist_at_flen_ex_native(int i, int ind, int code);

    /*  unsigned flist_at_ftime(int i, int ind);				*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static UInt16 flist_at_ftime(int i, int ind);

    /*  unsigned flist_at_fdate(int i, int ind);				*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static UInt16 flist_at_fdate(int i, int ind);

    /*  long flist_at_foffs(int i, int ind);					*/
    public static long flist_at_foffs(int i, int ind)
    {
      return flist_at_foffs_native(i, ind);
    }
    [DllImport("fservdll.dll", EntryPoint="flist_at_foffs", CallingConvention=CallingConvention.Cdecl)]
    private extern static int flist_at_foffs_native(int i, int ind);

    /*  int fpk_packmode(int i);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_packmode(int i);

    /*  int fpk_pack(int i);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_pack(int i);

    /*  int fpk_unpack(int i);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_unpack(int i);

    /*  int fpk_unpackl(int i);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_unpackl(int i);

    /*  int fpk_unpackfile(int i, int offs);		*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_unpackfile(int i, int offs);

    /*  int fpk_unpackfilel(int i, int offs);		*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_unpackfilel(int i, int offs);

    /*  int fpk_unpack_byname(int i, const char *fname, const char *dir);          */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_unpack_byname(int i, string p_fname, string p_dir);

    /*  int fpk_unpack_bynamel(int i, const char *fname, const char *dir);         */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_unpack_bynamel(int i, string p_fname, string p_dir);

    /*	char * fpk_unpackfile_ex(int i, INT index, unsigned int flag);		*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static IntPtr fpk_unpackfile_ex(int i, int index, uint flag);

    /*  int fpk_repack(int i);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_repack(int i);

    /*	int fpk_envfromfile(int i, char * fenv);		*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_envfromfile(int i, string fenv);

    /* int fpk_setfpkdir(int i, const char *dir);	*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_setfpkdir(int i, string dir);

    /*  int fpk_setfildir(int i, const char *dir);  */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_setfildir(int i, string dir);

    /*  int fpk_settmpdir(int i, const char *dir);  */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_settmpdir(int i, string dir);

    /*  int fpk_setbaddir(int i, const char *dir);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_setbaddir(int i, string dir);

    /*  int fpk_service(int i, int mode);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_service(int i, int mode);

    /*	int fpk_pack_ex(char * env, char * outdir);		*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_pack_ex(string env, string outdir);

    /* int fpk_max_files_in_fpk(int i, ULONG ulMaxFiles); - устанавливает максимальное кол-во файлов, которые сможет захватить FPK
     * Если имеющихся идентификаторов файлов не хватает, то их не хватает до этого кол-ва (т.е. выбирается наибольшее)*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_max_files_in_fpk(int i, UInt32 ulMaxFiles);

    /* int fpk_use_full_file_path(int i, ULONG ulUseFullPath); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_use_full_file_path(int i, UInt32 ulUseFullPath);


    /*	char * fpk_lasterror(int i);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static IntPtr fpk_lasterror(int i);

    /*  int CreateXPacker(void);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int CreateXPacker();

    /*  int XPack(const char *Mask, const char *InDir);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int XPack(string Mask, string InDir);

    /*  int Pack(const char *Mask, const char *InDir, const char *Adr);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int Pack(string Mask, string InDir, string Adr);

    /*  int LoadXPackerDat(char *FName); 	*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int LoadXPackerDat(string FName);

    /*  int SetXPackLogDir(char *LogDir);	*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetXPackLogDir(string LogDir);

    /*  int SetSelfAdr(char *adr);  */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetSelfAdr(string adr);

    /*	int SetSelfAdrDN(char *dn);         */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetSelfAdrDN(string dn);

    /*  int XPackAdd(const char *key,const char *value);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int XPackAdd(string key, string value);

    /*	int SetXPackRepType(int RT);        */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetXPackRepType(int RT);

    /* int SetXPackInPrefix(const char *v);  */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetXPackInPrefix(string v);

    /*  int SetXUnPackNum(int UN);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetXUnPackNum(int UN);

    /*  int SetFPKPriorityLevel(int PL);    */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetFPKPriorityLevel(int PL);

    /*	int SetXUnPackRewriteMode(int RM);  */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetXUnPackRewriteMode(int RM);

    /*  int SetXUnPackMode(int Mode);              */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetXUnPackMode(int Mode);

    /*  int SetXPackLogLevel(int RL);       */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetXPackLogLevel(int RL);

    /*	int SetXPackerMsk(char * Msk);		*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetXPackerMsk(string Msk);

    /*	int SetXPackerQUEUEDir(char * DIR);	*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetXPackerQUEUEDir(string DIR);

    /*	int SetXPackerOutTmpDir(char * DIR);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetXPackerOutTmpDir(string DIR);

    /*	int SetXPackerDeliver_UnDeliverDir(char * DeliverDir, char * UnDeliverDir); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetXPackerDeliver_UnDeliverDir(string DeliverDir,string UnDeliverDir);

    /*	int SetXPackMaxFSize(int FS);       */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetXPackMaxFSize(int FS);

    /*  int SetXPackMaxFNum(int FN);        */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetXPackMaxFNum(int FN);

    /*  int SetXPackerBadDir(char * DIR); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetXPackerBadDir(string DIR);

    /*	int SetXPackerReportAddr( char * pcszAddr);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int SetXPackerReportAddr(string pcszAddr);


    /*  int UnPack(char *InDir,char *OutDir);*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int UnPack(string InDir,string OutDir);

    /*  int UnPackCondition(char *InDir,char *OutDir, char *Condition);                               *//* Проверка входного(й) пакета(ов). Если пакет(ы) открылся(лись), то функция распаковывает пакеты в выходную директорию, а исходные файлы с OutDir помещает во вновь созданнеую директорию InDir/packows_dif_дата-время_миллисекунды/received. Для каждого файла указанного пакету создаётся символическая ссылка.                                           */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int UnPackCondition(string InDir,string OutDir, string Condition);

    /*  int UnPackFPK(int i, char *OutDir);		*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int UnPackFPK(int i,string OutDir);

    /*	int XPackerSetFlag(int _params);		*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int XPackerSetFlag(int _params);

    /*	int XPackerDelFlag(int _params);		*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int XPackerDelFlag(int _params);

    /*	int XPackerUsePlugin(const char *str_plugin_name); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int XPackerUsePlugin(string str_plugin_name);

    /*	int XPackerUsePluginEx(const char *str_plugin_name, DWORD Flags, const char *ProfileName); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int XPackerUsePluginEx(string str_plugin_name, UInt32 Flags, string ProfileName);

    /*	int XPackerUnUsePlugin(int iPlgIndx);	*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int XPackerUnUsePlugin(int iPlgIndx);

    /*	int XPackerAddPluginParam(int iPlgIndx, const char *pcszParamName, LPBYTE lpParam, DWORD ulParamLen); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int XPackerAddPluginParam(int iPlgIndx, string pcszParamName,byte[] lpParam, UInt32 ulParamLen);

    /*  int XPackerAddPluginParamT(int iPlgIndx, const char *pcszParamName, const char *pcszParam); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int XPackerAddPluginParamT(int iPlgIndx, string pcszParamName, string pcszParam);
    #region Далее идёт функционал, отвечающий за распаковку

    /*	int XPackerUnPackUsePlugin(const char *str_plugin_name);	*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int XPackerUnPackUsePlugin(string str_plugin_name);


    /*	int XPackerUnPackUsePluginEx(const char *str_plugin_name, DWORD Flags, const char *ProfileName); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int XPackerUnPackUsePluginEx(string str_plugin_name, UInt32 Flags, string ProfileName);

    /*	int XPackerUnPackUnUsePlugin(int iPlgIndx); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int XPackerUnPackUnUsePlugin(int iPlgIndx);

    /*	int XPackerUnPackAddPluginParam(int iPlgIndx, const char *pcszParamName, LPBYTE lpParam, DWORD ulParamLen); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int XPackerUnPackAddPluginParam(int iPlgIndx, string pcszParamName, byte[] lpParam, UInt32 ulParamLen);

    /*  int XPackerUnPackAddPluginParamT(int iPlgIndx, const char *pcszParamName, const char *pcszParam); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int XPackerUnPackAddPluginParamT(int iPlgIndx, string pcszParamName, string pcszParam);

    #endregion

    /*  int XPackerCheckBox(char *account, char *password,char *InDir, char *OutDir, char *ServerName, DWORD IsLocalEcho);		*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int XPackerCheckBox(string account, string password,string InDir,string OutDir, string ServerName,UInt32 IsLocalEcho);


    /*  int InitMasks (const char *pcszMaskFile); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int InitMasks(string pcszMaskFile);

    /* int MaskPack( const char * pcszOutDir, const char *pcszAddrSuf); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int MaskPack(string pcszOutDir,string pcszAddrSuf);

    /* int Init_CheckUserBox(char *account,char *password,char *InDir,
                                          char *OutDir,
                                          char *ServerName,
                                          char *Port,
                                          char *LogDir,
                                          DWORD IsLocalEcho);			*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int Init_CheckUserBox(string account, string password,string InDir,string OutDir,string ServerName,string Port,string LogDir, UInt32 IsLocalEcho);

    /* int CheckUserBox(int Flag); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int CheckUserBox(int Flag);


    /* int DeInit_CheckUserBox(); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int DeInit_CheckUserBox();

    /* int CheckUserBox_SetParameter(const char * pcszParameter); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int CheckUserBox_SetParameter(string pcszParameter);

    /* int XCheckBreakSignal(int * iCtrlType); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int XCheckBreakSignal(out int iCtrlType);

    /*	int CopyFiles(char *SourceMask, char *DestDir);		*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int CopyFiles(string SourceMask, string DestDir);

    /* int CopyFilesEx(char *SourceMask, char *DestDir, ULONG ulFlags); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int CopyFilesEx(string SourceMask, string DestDir, UInt32 ulFlags);

    /*	int MoveFiles(char *SourceMask, char *DestDir);		*/
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int MoveFiles(string SourceMask, string DestDir);

    /* int MoveFilesEx(char *SourceMask, char *DestDir, ULONG ulFlags);  */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int MoveFilesEx(string SourceMask, string DestDir, UInt32 ulFlags);

    /*  int Cond( char *value, char *Condition ); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int Cond(string value,string Condition);

    /* int Condi( char *value, char *Condition ); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int Condi(string value,string Condition);


    /* int CheckCondition(	int i , char *keyField , char *Condition 	); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int CheckCondition(int i, string keyField, string Condition);

    /*    int CheckConditioni(int i , char *keyField , char *Condition 	); */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int CheckConditioni(int i, string keyField, string Condition);


    /* Аналогично fpk_alloc */
    /* Функции по работе с FileDataBase */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_alloc();

    /// <summary>
    /// Releases a handle obtained from fdb_alloc. After this call the handle value must not be
    /// passed to any fdb_* function.
    /// </summary>
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_free(int i);

    //DWORD fdb_open_base(const char *DBName, WORD Mode);
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_open_base(int i, string DBName, int Mode);

    //DWORD fdb_open_base_ex(const char *DBName, WORD Mode, const char * Passw);
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_open_base_ex(int i, string DBName, int Mode, string Passw);

    //DWORD fdb_open_rec(const BYTE *ID);
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_open_rec(int i, Byte[] ID);

    //DWORD fdb_open_rec_ex(const BYTE *ID, const char * Passw);
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_open_rec_ex(int i, Byte[] ID, string Passw);

    //DWORD fdb_get_val(const char *key, DWORD keylen, char **Val, DWORD *ValLen, char *TypeVal);
    public static int fdb_get_val(int i, string key, UInt32 keylen, out string Val, out UInt32 ValLen,
    out char TypeVal)
    {
      IntPtr pVal;
      int res = fdb_get_val_native(i, key, keylen, out pVal, out ValLen, out TypeVal);
      Val = Marshal.PtrToStringAnsi(pVal);
      return res;
    }
    [DllImport("fservdll.dll", EntryPoint="fdb_get_val", CallingConvention=CallingConvention.Cdecl)]
    private extern static int fdb_get_val_native(int i, string key, UInt32 keylen, out IntPtr Val, out UInt32 ValLen,
    out char TypeVal);

    //DWORD fdb_get_val_count();
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_get_val_count(int i);

    //DWORD fdb_get_val_at_ind(DWORD j, char **key, DWORD *keylen, char **Val, DWORD *ValLen, char *TypeVal);
    public static int fdb_get_val_at_ind(int i, int j, out string key, out UInt32 keylen, out string Val, out
      UInt32 ValLen, out char TypeVal)
    {
      IntPtr pKey;
      IntPtr pVal;
      int res = fdb_get_val_at_ind_native(i, j, out pKey, out keylen, out pVal, out ValLen, out TypeVal);
      key = Marshal.PtrToStringAnsi(pKey);
      Val = Marshal.PtrToStringAnsi(pVal);
      return res;
    }
    [DllImport("fservdll.dll", EntryPoint="fdb_get_val_at_ind", CallingConvention=CallingConvention.Cdecl)]
    private extern static int fdb_get_val_at_ind_native(int i, int j, out IntPtr key, out UInt32 keylen, out IntPtr Val, out
      UInt32 ValLen, out char TypeVal);

    //DWORD fdb_find_first();
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_find_first(int i);

    //DWORD fdb_find_next();
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_find_next(int i);

    //DWORD fdb_add_search_criteria(char *key, DWORD keylen,char * val, DWORD vallen, char TypeVal, DWORD Flags);
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_add_search_criteria(int i, string key, UInt32 keylen, string val, UInt32 vallen, char TypeVal,
      UInt32 Flags);

    //DWORD fdb_clear_search_criteria();
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_clear_search_criteria(int i);

    //DWORD fdb_close();
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_close(int i);

    //DWORD fdb_new_rec(BYTE *ID);
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_new_rec(int i, Byte[] ID);

    //DWORD fdb_add_key_val(char *key, DWORD keylen,char * val, DWORD vallen,char TypeVal);
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_add_key_val(int i, string key, UInt32 keylen,string val,UInt32 vallen, char TypeVal);

    //DWORD fdb_delete_key(const char *key, DWORD keylen);
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_delete_key(int i, string key, UInt32 keylen);

    //DWORD fdb_commit();
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_commit(int i);

    //DWORD fdb_set_rec_id(BYTE *ID);
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fdb_set_rec_id(int i, Byte[] ID);

    //DWORD fdb_get_rec_id(char **pID);
    public static int fdb_get_rec_id(int i, out string pID)
    {
      IntPtr p;
      int res = fdb_get_rec_id_native(i, out p);
      pID = Marshal.PtrToStringAnsi(p);
      return res;
    }
    [DllImport("fservdll.dll", EntryPoint="fdb_get_rec_id", CallingConvention=CallingConvention.Cdecl)]
    private extern static int fdb_get_rec_id_native(int i, out IntPtr pID);

    #region Plugins

    /*
     * 1. Проверка является ли библиотека плагином
     */
    /* UInt32 u_register_plugin(const char *str_dll_path) */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static UInt32 u_register_plugin(string str_dll_path);

    /*	char * u_get_plugin_description(const char *str_plugin_name) */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static IntPtr u_get_plugin_description(string str_plugin_name);

    /*	char * u_get_plugin_purpose(const char *str_plugin_name) */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static IntPtr u_get_plugin_purpose(string str_plugin_name);

    /* После того, как плагин зарегистрирован необходимо вызвать fpk_use_plugin
    * плагин может быть одно- и многовызывным (шифрация/расшифровка данных может быть разделена по времени)
    */
    /* int fpk_use_plugin(HANDLE i, const char *str_plugin_name, UInt32 flag, const char *profile_name, UInt32 hWnd, PFPKERRORINFO pErrorInfo) */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_use_plugin(int i, string str_plugin_name, UInt32 flag, string profile_name,
      UInt32 hWnd, IntPtr pErrorInfo);

    /*
    * После регистрации плагина необходимо установить его параметры плагина
    */
    /* int fpk_set_plugin_parameter(HANDLE i, unsigned int idx, const char *str_parameter_name, void * p_data, ULONG sz) */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_set_plugin_parameter(int i, UInt32 idx, string str_parameter_name, IntPtr p_data, UInt32 sz);

    /* int fpk_get_plugin_parameter_ex(HANDLE i, unsigned int idx, const char *str_parameter_name, void * p_data, ULONG *sz) */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_get_plugin_parameter(int i, UInt32 idx, string str_parameter_name, IntPtr p_data, UInt32 sz);
    /// <summary>
    /// Same inputs as fpk_get_plugin_parameter, but sz is an out parameter written by the native
    /// side, so the size is reported back to the caller instead of only being supplied.
    /// </summary>
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static int fpk_get_plugin_parameter_ex(int i, UInt32 idx, string str_parameter_name, IntPtr p_data, out UInt32 sz);

    /* получение имени плагина, где i - хендл FPK, idx - идентификатор плагина. В случае ошибки верент NULL */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static IntPtr fpk_get_plugin_name(int i, UInt32 idx, out UInt32 lpFlag);

    /* char * fpk_destroy_plugins (void) */
    [DllImport("fservdll.dll", CallingConvention=CallingConvention.Cdecl)]
    public extern static IntPtr fpk_destroy_plugins();
    #endregion
    #endregion API
  }
}
