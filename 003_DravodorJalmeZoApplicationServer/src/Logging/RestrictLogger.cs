/*
 * Writes a restriction tree into a list of log lines, mostly one line per node, with each nesting
 * level indented two more spaces. Log handles the top-level argument and then _Process dispatches
 * on RestrictionType. AND, OR and NOT nodes recurse through _ProcessComplex, sub-restrictions
 * recurse on their inner restriction, and leaf kinds are turned into text by the _Get helpers. A
 * leaf wrapped in a user restriction is unwrapped first, and most helpers print the wrapper's user
 * OID after the leaf text.
 */
using System;
using System.Collections.Generic;
using DS;
using PM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.Logging {
  /// <summary>
  /// RestrictLogger for logging ServerInterface methods Restriction arguments.
  /// </summary>
  public class RestrictLogger {
    #region Constants

    /// <summary>
    /// String constants.
    /// </summary>
    public const string PADDING_SPACE = "  ";

    /// <summary>
    /// String constants.
    /// </summary>
    public const string INVALID = "invalid restriction";

    /// <summary>
    /// String constants.
    /// </summary>
    public const string INVALID_SUBRESTR = "invalid sub-restriction";

    /// <summary>
    /// String constants.
    /// </summary>
    public const string FOR_CURRENT_USER = "(for current user)";
    #endregion Constants

    #region Log methods

    /// <summary>
    /// Logs restriction argument.
    /// </summary>
    /// <param name="restr">Restriction.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(DS.TableRestriction restr, string argName, List<string> destLog) {
      // A top-level AND whose Restriction is null is logged on the argument's own line. An AND
      // with a non-null empty array falls through to _Process, which prints "(empty restriction)"
      // on an indented line instead.
      if ((restr.RestrictionType == DS.resAND.ConstVal)
        && (restr.Restriction == null)) {
          destLog.Add(ArgumentLogger.GetArgNameLine(argName, "(empty restriction)"));
          return;
      }

      // In the tree form, the argument name gets a line of its own without the "name: " suffix.
      destLog.Add(argName);
      // _Process adds its own two spaces before writing, so passing PADDING_SPACE here indents
      // top-level nodes by four spaces.
      _Process(restr, destLog, PADDING_SPACE);
    }
    #endregion Log methods

    #region GetString Methods
    /// <summary>
    /// Each call lengthens space by PADDING_SPACE before writing, so depth n is indented by 2·(n+1)
    /// spaces. For example, an AND at four spaces has its children printed at six. A null or empty
    /// Restriction array prints "(empty restriction)" whatever the node's type.
    /// </summary>
    private static void _Process(DS.TableRestriction tbl, List<string> destLog, string space) {
      space += PADDING_SPACE;
      if ((tbl.Restriction == null) || (tbl.Restriction.Length == 0)) {
        destLog.Add(space + "(empty restriction)");
        return;
      }

      // Each case writes the node's kind and returns, and only the AND, OR, NOT and
      // sub-restriction cases recurse.
      switch (tbl.RestrictionType) {
        case DS.resProperty.ConstVal: {
            List<string> tagOidContains = null;
            // The property text is appended right after "resProperty" with no colon. For a
            // multi-valued OID value, the OIDs come back in tagOidContains and are written as
            // extra unindented lines after this one.
            destLog.Add(space + "resProperty" + _GetPropertyRestr(tbl.Restriction, out tagOidContains));
            if (tagOidContains != null) {
              destLog.AddRange(tagOidContains);
            }
            return;
          }
        // AND, OR and NOT share one path, which prints the child count and then each child one
        // level deeper.
        case DS.resAND.ConstVal: {
            _ProcessComplex("resAND", tbl, destLog, space);
            return;
          }
        case DS.resOR.ConstVal: {
            _ProcessComplex("resOR", tbl, destLog, space);
            return;
          }
        case DS.resNOT.ConstVal: {
            _ProcessComplex("resNOT", tbl, destLog, space);
            return;
          }
        case DS.resSubRestriction.ConstVal: {
            DS.TableRestriction resSub;
            destLog.Add(space + "resSubRestriction: " + _GetSubRestr(tbl.Restriction, out resSub));
            // The current space is passed on and _Process deepens it, so the inner restriction
            // sits one level below this line. When _GetSubRestr rejects the input, resSub keeps
            // its default value.
            _Process(resSub, destLog, space);
            return;
          }
        case DS.resExist.ConstVal: {
            destLog.Add(space + "resExist: " + _GetExists(tbl.Restriction));
            return;
          }
        case DS.resCompareProperties.ConstVal: {
            destLog.Add(space + "resCompareProperties: " + _GetComparePropsRestr(tbl.Restriction));
            return;
          }
        case DS.resBitMask.ConstVal: {
            destLog.Add(space + "resBitMask: " + _GetBitmaskRestr(tbl.Restriction));
            return;
          }
        case DS.resContent.ConstVal: {
            destLog.Add(space + "resContent: " + _GetContentRestr(tbl.Restriction));
            return;
          }
        case DS.resSize.ConstVal: {
            destLog.Add(space + "resSize: " + _GetSizeRestr(tbl.Restriction));
            return;
          }
        case DS.resTextQuery.ConstVal: {
            destLog.Add(space + "resTextQuery");
            return;
          }
        case DS.resComment.ConstVal: {
            destLog.Add(space + "resComment: " + _GetComment(tbl.Restriction));
            return;
          }
        case DS.resNULL.ConstVal: {
            destLog.Add(space + "resNULL");
            return;
          }
        default: {
            // Unknown kinds are written with their numeric RestrictionType and no indentation.
            destLog.Add(string.Format("Unsupported restriction type: {0}", tbl.RestrictionType));
            return;
          }
      }
    }

    /// <summary>
    /// Prints "name: [count]" at the current depth, for example "    resOR: [3]", followed by the
    /// lines of the three children.
    /// </summary>
    private static void _ProcessComplex(string resName, DS.TableRestriction tbl, List<string> destLog, string space) {
      object[] restrs = tbl.Restriction;
      if ((restrs == null) || (restrs.Length == 0)) {
        destLog.Add(space + resName + ": empty");
        return;
      }

      destLog.Add(space + string.Format("{0}: [{1}]", resName, restrs.Length));
      // Children arrive as plain objects and are converted first, so the loop only sees
      // TableRestriction values.
      foreach (DS.TableRestriction resOrSub in _ValidateRestrictions(restrs)) {
        _Process(resOrSub, destLog, space);
      }
    }

    /// <summary>
    /// Converts each element with TableRestrictionHelper.ToTableRestriction, keeping the input's
    /// order and length. An element whose conversion throws stays default(DS.TableRestriction)
    /// instead of being dropped, so positions still line up with the input array.
    /// </summary>
    private static DS.TableRestriction[] _ValidateRestrictions(object[] restrs) {
      if ((restrs == null) || (restrs.Length == 0)) {
        return null;
      }

      DS.TableRestriction[] retVal = new DS.TableRestriction[restrs.Length];
      for (int index = 0; index < restrs.Length; ++index) {
        DS.TableRestriction resOrSub = default(DS.TableRestriction);
        try {
          resOrSub = Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper.ToTableRestriction(restrs[index]);
        } catch (Exception) {
        }
        retVal[index] = resOrSub;
      }

      return retVal;
    }

    /// <summary>
    /// A sub-restriction node must hold exactly one element, and that element must be a
    /// DS.SubRestriction. Its property tag becomes the line text, and its inner restriction is
    /// handed back through tbl so the caller can recurse on it.
    /// </summary>
    private static string _GetSubRestr(object[] restrs, out DS.TableRestriction tbl) {
      tbl = default(DS.TableRestriction);
      // INVALID means the array does not hold exactly one non-null element. INVALID_SUBRESTR,
      // returned below, means the single element has the wrong type.
      if ((restrs == null) || (restrs.Length == 0) || (restrs.Length != 1) || restrs[0] == null) {
        return INVALID;
      }

      if (restrs[0] is DS.SubRestriction) {
        DS.SubRestriction res = (DS.SubRestriction)restrs[0];
        tbl = res.Restriction;
        return res.PropertyTagSubObject.ToStringRepresentation();
      }

      return INVALID_SUBRESTR;
    }

    /// <summary>
    /// Maps the relational operator constants to their names. Any other value is printed as its
    /// number, so an unknown value of 42 gives "42".
    /// </summary>
    private static string _GetRelop(int relop) {
      switch (relop) {
        case DS.relopEQ.ConstVal: { return "relopEQ"; }
        case DS.relopGE.ConstVal: { return "relopGE"; }
        case DS.relopGT.ConstVal: { return "relopGT"; }
        case DS.relopLE.ConstVal: { return "relopLE"; }
        case DS.relopLT.ConstVal: { return "relopLT"; }
        case DS.relopNE.ConstVal: { return "relopNE"; }
        case DS.relopRE.ConstVal: { return "relopRE"; }
        default: { return relop.ToString(); }
      }
    }

    /// <summary>
    /// Takes either a bare DS.PropertyRestriction or one wrapped in PM.UserPropertyRestriction,
    /// whose user OID is not printed here. Any other element type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    private static string _GetPropertyRestr(object[] restrs, out List<string> addLog) {
      if ((restrs == null) || (restrs.Length == 0) || (restrs.Length != 1) || restrs[0] == null) {
        addLog = null;
        return INVALID;
      }
      object inRestr = restrs[0];

      DS.PropertyRestriction restr;
      if (inRestr is PM.UserPropertyRestriction) {
        PM.UserPropertyRestriction userRestr = (PM.UserPropertyRestriction)inRestr;
        restr = (DS.PropertyRestriction)userRestr.Restriction;
      } else {
        restr = (DS.PropertyRestriction)inRestr;
      }

      string discriminator = string.Empty;
      // The discriminator is only shown when parameters were set; a plain relational operator has none.
      if (restr.Parameters.IsInitalized) {
        discriminator = string.Format("Parameters.Discriminator: {0}", restr.Parameters.Discriminator);
      }

      string valStr = string.Empty;
      addLog = null;
      // Only the value types listed here are rendered. For any other type, valStr stays empty and
      // the line shows only the tag, the operator and the discriminator.
      switch (restr.PropertyValue.PropertyTag.Type) {
        case DS.ptOID.ConstVal: {
            valStr = restr.PropertyValue.Value.GetoidVal().ToStringRepresentation();
            break;
          }
        case DS.ptBoolean.ConstVal: {
            valStr = restr.PropertyValue.Value.GetbVal().ToString();
            break;
          }
        case DS.ptString8.ConstVal: {
            valStr = restr.PropertyValue.Value.GetstrVal();
            break;
          }
        case DS.ptUnicodeString.ConstVal: {
            valStr = restr.PropertyValue.Value.GetwstrVal();
            break;
          }
        case DS.ptTime.ConstVal: {
            long timestamp = restr.PropertyValue.Value.GettVal();
            // FromFileTime reads the value as a Windows file time and already returns local time,
            // so ToLocalTime leaves it unchanged. The text uses the current culture's default
            // format.
            DateTime value = DateTime.FromFileTime(timestamp).ToLocalTime();
            valStr = value.ToString();
            break;
          }
        case DS.ptmvOID.ConstVal: {
            DS.OID[] vals = restr.PropertyValue.Value.GetMVoidVal();
            // Multi-valued OIDs are kept off the main line, and each OID goes into addLog as its
            // own line. A null or empty array leaves addLog null, so no extra lines are written.
            if ((vals != null) && (vals.Length > 0)) {
              addLog = new List<string>();
              foreach (DS.OID val in vals) {
                addLog.Add(val.ToStringRepresentation());
              }
            }
            break;
          }
      }

      string relopStr = _GetRelop(restr.relop);
      // PADDING_SPACE is placed between the last three parts even when they are empty. For
      // example, a tag T with relopEQ, the string value abc and no parameters gives " T, relop:
      // relopEQ  abc  ", which ends in two spaces.
      return string.Format(" {0}, relop: {1}{4}{2}{4}{3}", restr.PropertyTag.ToStringRepresentation(), relopStr, valStr, discriminator, PADDING_SPACE);
    }

    /// <summary>
    /// Prints the tag followed by a suffix. The suffix is the wrapper's user OID, or "(for current
    /// user)" when IsMUFlagSet is true for the bare tag's type, and otherwise it is empty.
    /// </summary>
    private static string _GetExists(object[] restrs) {
      if ((restrs == null) || (restrs.Length == 0) || (restrs.Length != 1) || restrs[0] == null) {
        return INVALID;
      }
      object inRestr = restrs[0];
      DS.ExistRestriction restr;
      string oidStr = string.Empty;
      if (inRestr is PM.UserPropertyRestriction) {
        PM.UserPropertyRestriction userRestr = (PM.UserPropertyRestriction)inRestr;
        restr = (DS.ExistRestriction)userRestr.Restriction;
        oidStr = userRestr.UserOID.ToStringRepresentation();
      } else {
        restr = (DS.ExistRestriction)inRestr;
        if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMUFlagSet(restr.PropertyTag.Type)) {
          oidStr = FOR_CURRENT_USER;
        }
      }

      return string.Format(" {0} {1}", restr.PropertyTag.ToStringRepresentation(), oidStr);
    }

    /// <summary>
    /// Uses the two-user wrapper PM.UserPropertyRestriction2, so each side gets its own user text.
    /// For a bare restriction, each side is marked separately from its own tag type. relop is
    /// printed as its raw value, not through _GetRelop.
    /// </summary>
    private static string _GetComparePropsRestr(object[] restrs) {
      if ((restrs == null) || (restrs.Length == 0) || (restrs.Length != 1) || restrs[0] == null) {
        return INVALID;
      }

      object inRestr = restrs[0];
      DS.ComparePropertiesRestriction restr;
      string user1Str = string.Empty;
      string user2Str = string.Empty;
      if (inRestr is PM.UserPropertyRestriction2) {
        PM.UserPropertyRestriction2 userRestr = (PM.UserPropertyRestriction2)inRestr;
        restr = (DS.ComparePropertiesRestriction)userRestr.Restriction;
        user1Str = userRestr.UserOID1.ToStringRepresentation();
        user2Str = userRestr.UserOID2.ToStringRepresentation();
      } else {
        restr = (DS.ComparePropertiesRestriction)inRestr;
        if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMUFlagSet(restr.PropertyTag1.Type)) {
          user1Str = FOR_CURRENT_USER;
        }
        if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMUFlagSet(restr.PropertyTag2.Type)) {
          user2Str = FOR_CURRENT_USER;
        }
      }

      return string.Format(" PropertyTag1:{0}, PropertyTag2: {1}, relop: {2} user1:{3}, user2:{4}", restr.PropertyTag1.ToStringRepresentation(), restr.PropertyTag2.ToStringRepresentation(), restr.relop, user1Str, user2Str);
    }

    /// <summary>
    /// The bit-mask text has no leading space and ends with a space before the user suffix, giving
    /// "tag, Mask: m, BitMaskType: b " followed by the OID or marker.
    /// </summary>
    private static string _GetBitmaskRestr(object[] restrs) {
      if ((restrs == null) || (restrs.Length == 0) || (restrs.Length != 1) || restrs[0] == null) {
        return INVALID;
      }

      object inRestr = restrs[0];
      DS.BitMaskRestriction restr;
      string oidStr = string.Empty;
      if (inRestr is PM.UserPropertyRestriction) {
        PM.UserPropertyRestriction userRestr = (PM.UserPropertyRestriction)inRestr;
        restr = (DS.BitMaskRestriction)userRestr.Restriction;
        oidStr = userRestr.UserOID.ToStringRepresentation();
      } else {
        restr = (DS.BitMaskRestriction)inRestr;
        if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMUFlagSet(restr.PropertyTag.Type)) {
          oidStr = FOR_CURRENT_USER;
        }
      }

      return string.Format("{0}, Mask: {1}, BitMaskType: {2} ", restr.PropertyTag.ToStringRepresentation(), restr.Mask, restr.BitMaskType) + oidStr;
    }

    /// <summary>
    /// Uses the same unwrap-and-suffix steps as the exist and bit-mask helpers, and reports only
    /// the tag and FuzzyLevel.
    /// </summary>
    private static string _GetContentRestr(object[] restrs) {
      if ((restrs == null) || (restrs.Length == 0) || (restrs.Length != 1) || restrs[0] == null) {
        return INVALID;
      }

      object inRestr = restrs[0];
      string oidStr = string.Empty;
      DS.ContentRestriction restr;
      if (inRestr is PM.UserPropertyRestriction) {
        PM.UserPropertyRestriction userRestr = (PM.UserPropertyRestriction)inRestr;
        restr = (DS.ContentRestriction)userRestr.Restriction;
        oidStr = userRestr.UserOID.ToStringRepresentation();
      } else {
        restr = (DS.ContentRestriction)inRestr;
        if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMUFlagSet(restr.PropertyTag.Type)) {
          oidStr = FOR_CURRENT_USER;
        }
      }

      return string.Format(" {0}, FuzzyLevel: {1} ",restr.PropertyTag.ToStringRepresentation(), restr.FuzzyLevel) + oidStr;
    }

    private static string _GetSizeRestr(object[] restrs) {
      if ((restrs == null) || (restrs.Length == 0) || (restrs.Length != 1) || restrs[0] == null) {
        return INVALID;
      }

      object inRestr = restrs[0];
      string oidStr = string.Empty;
      DS.SizeRestriction restr;
      if (inRestr is PM.UserPropertyRestriction) {
        PM.UserPropertyRestriction userRestr = (PM.UserPropertyRestriction)inRestr;
        restr = (DS.SizeRestriction)userRestr.Restriction;
        oidStr = userRestr.UserOID.ToStringRepresentation();
      } else {
        restr = (DS.SizeRestriction)inRestr;
        if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMUFlagSet(restr.PropertyTag.Type)) {
          oidStr = FOR_CURRENT_USER;
        }
      }

      // As in the comparison helper, relop appears as its raw value rather than its _GetRelop
      // name.
      return string.Format(" {0}, relop: {1}, size: {2} ",
                           restr.PropertyTag.ToStringRepresentation(),
                           restr.relop, restr.Size) + oidStr;
    }

    /// <summary>
    /// Unlike the other helpers, malformed input here gives an empty string rather than INVALID, so
    /// such a node logs as "resComment: " with nothing after it. Elements after the first are
    /// ignored.
    /// </summary>
    private static string _GetComment(object[] restrs) {
      if (restrs == null || restrs.Length == 0) {
        return string.Empty;
      }

      object restrObj = restrs[0];
      if (restrObj == null || restrObj is DS.CommentRestriction == false) {
        return string.Empty;
      }

      DS.CommentRestriction commentRestr = (DS.CommentRestriction)restrObj;
      if (commentRestr.Properties == null || commentRestr.Properties.Length == 0) {
        return string.Empty;
      }

      // Only the first attached property is examined, and only an 8-bit string value is shown. Any
      // other type logs nothing.
      DS.ObjectProperty prop = commentRestr.Properties[0];
      if (prop.PropertyTag.Type == DS.ptString8.ConstVal) {
        return prop.Value.GetstrVal();
      }

      return string.Empty;

    }
    #endregion GetString Methods
  }
}
