using System;
using System.Collections.Generic;
using DS;
using PM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.Logging {
  /// <summary>
  /// ArgumentLogger for logging ServerInterface methods arguments.
  /// </summary>
  public class ArgumentLogger {
    #region Static Members

    /// <summary>
    /// String constant for <see langword="null"/> arguments.
    /// </summary>
    public const string NULL_ARG = "null";

    /// <summary>
    /// String constant for array arguments of zero lenth.
    /// </summary>
    public const string ZERO_LENGTH_ARRAY = "(0 length)";

    /// <summary>
    /// Gets the argument name + ': ' for logging.
    /// </summary>
    /// <param name="argName">Name of the argument.</param>
    /// <returns>Multiple line text of arguments log.</returns>
    public static string GetArgNameLine(string argName) {
      return string.Format("{0}: ", argName);
    }

    /// <summary>
    /// Gets the argument name + ': ' for logging.
    /// </summary>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="info">Information on the argument.</param>
    /// <returns>Multiple line text of arguments log.</returns>
    public static string GetArgNameLine(string argName, string info) {
      return string.Format("{0}: {1}", argName, info);
    }

    /// <summary>
    /// Gets the argument name + ': ' for logging.
    /// </summary>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="length">Array length.</param>
    /// <returns>Multiple line text of arguments log.</returns>
    public static string GetArgNameLine(string argName, int length) {
      return string.Format("{0}: {1}", argName, length);
    }
    #endregion Static Members

    #region Log Methods

    #region For main data types

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="oids"> Object OID list.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(DS.OID[] oids, string argName, List<string> destLog) {
      // A null array is logged as "name: null" with no trailing separator line, unlike the empty
      // case of the other array overloads.
      if (oids == null) {
        destLog.Add(GetArgNameLine(argName, NULL_ARG));
        return;
      }

      // An empty array logs "name: 0" and, unlike the other array overloads, adds no blank
      // separator line after it.
      if (oids.Length == 0) {
        destLog.Add(GetArgNameLine(argName, 0));
        return;
      }

      // Each OID goes on its own line after the count header, and a blank line then closes the
      // block; the other array overloads join items with ';' on one line instead.
      destLog.Add(GetArgNameLine(argName, oids.Length));
      foreach (DS.OID oid in oids) {
        destLog.Add(oid.ToStringRepresentation());
      }

      // Separator
      destLog.Add(string.Empty);
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="val">Int value.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(int val, string argName, List<string> destLog) {
      // GetArgNameLine already ends in ": ", so the extra leading space in the format gives two
      // spaces before the value, e.g. "count:  5".
      destLog.Add(GetArgNameLine(argName) + string.Format(" {0}", val));
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="val">Bool value.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(bool val, string argName, List<string> destLog) {
      destLog.Add(GetArgNameLine(argName) + string.Format(" {0}", val));
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="objectOID">Object OID argument value.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(DS.OID objectOID, string argName, List<string> destLog) {
      // objectOID is not checked for null here, so a null value throws instead of being logged as
      // NULL_ARG.
      destLog.Add(GetArgNameLine(argName) + " " + objectOID.ToStringRepresentation());
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="modification">Inheritance modification flags.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(PM.AccessControl.InheritanceModificationFlags modification, string argName, List<string> destLog) {
      destLog.Add(GetArgNameLine(argName) + string.Format(" {0}", modification));
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="text">Text Message.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(string text, string argName, List<string> destLog) {
      // A null text is appended as nothing, so the line reads "name:  " rather than "name: null".
      destLog.Add(ArgumentLogger.GetArgNameLine(argName) + " " + text);
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="userPropertyTag">User Property Tag.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(PM.UserPropertyTag userPropertyTag, string argName, List<string> destLog) {
      // Only the tag of the user property is logged, never its value.
      destLog.Add(ArgumentLogger.GetArgNameLine(argName) + " " + userPropertyTag.Tag.ToStringRepresentation());
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="propertyTag">DS.TPropertyTag.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(DS.TPropertyTag propertyTag, string argName, List<string> destLog) {
      destLog.Add(GetArgNameLine(argName) + " " + propertyTag.ToStringRepresentation());
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="binaryStreamAccessMode">BinaryStreamAccessMode.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(PM.BinaryStreamAccessMode binaryStreamAccessMode, string argName, List<string> destLog) {
      destLog.Add(GetArgNameLine(argName) + string.Format(" {0}", binaryStreamAccessMode));
    }

    #endregion For main data types

    #region For potentially long types

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="userPropertyTags">Property Tags.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(PM.UserPropertyTag[][] userPropertyTags, string argName, List<string> destLog) {
      // Jagged arrays log a header with the outer count, then one line per inner array: NULL_ARG
      // for a null entry, ZERO_LENGTH_ARRAY plus a blank line for an empty one, or its tags joined
      // with ';'.
      if (userPropertyTags == null) {
        destLog.Add(GetArgNameLine(argName, NULL_ARG));
        return;
      }

      // The blank line after "name: 0" keeps an empty argument visually separated from the next
      // argument in the log.
      if (userPropertyTags.Length == 0) {
        destLog.Add(GetArgNameLine(argName, 0));
        destLog.Add(string.Empty);
        return;
      }

      destLog.Add(GetArgNameLine(argName, userPropertyTags.Length));
      for (int propertyTagsIndex = 0; propertyTagsIndex < userPropertyTags.Length; ++propertyTagsIndex) {
        PM.UserPropertyTag[] tags = userPropertyTags[propertyTagsIndex];
        if (tags == null) {
          destLog.Add(NULL_ARG);
        } else {
          if (tags.Length == 0) {
            destLog.Add(ZERO_LENGTH_ARRAY);
            destLog.Add(string.Empty);
            continue;
          }
          System.Text.StringBuilder currTagListSB = new System.Text.StringBuilder();
          for (int tagIndex = 0; tagIndex < tags.Length; ++tagIndex) {
            // The separator goes before every item but the first, so three tags give "a;b;c" with
            // no trailing ';'.
            if (currTagListSB.Length > 0) {
              currTagListSB.Append(";");
            }

            // Each element is read without a null check, so a null element inside a non-empty row
            // throws.
            currTagListSB.Append(tags[tagIndex].Tag.ToStringRepresentation());
          }

          destLog.Add(currTagListSB.ToString());
        }
      }
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="properties">DS.ObjectProperty[].</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(DS.ObjectProperty[] properties, string argName, List<string> destLog) {
      if (properties == null) {
        destLog.Add(GetArgNameLine(argName, NULL_ARG));
        return;
      }
      if (properties.Length == 0) {
        destLog.Add(GetArgNameLine(argName, 0));
        destLog.Add(string.Empty);
        return;
      }

      destLog.Add(GetArgNameLine(argName, properties.Length));
      // Only property tags are logged, not property values, which keeps lines short for large
      // property sets.
      System.Text.StringBuilder tagsListSB = new System.Text.StringBuilder();
      for (int i = 0; i < properties.Length; ++i) {
        if (tagsListSB.Length > 0) {
          tagsListSB.Append(";");
        }

        tagsListSB.Append(properties[i].PropertyTag.ToStringRepresentation());
      }

      destLog.Add(tagsListSB.ToString());
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="propertiesTagsToExclude">PM.UserPropertyTag.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(PM.UserPropertyTag[] propertiesTagsToExclude, string argName, List<string> destLog) {
      if (propertiesTagsToExclude == null) {
        destLog.Add(GetArgNameLine(argName, NULL_ARG));
        return;
      }

      if (propertiesTagsToExclude.Length == 0) {
        destLog.Add(GetArgNameLine(argName, 0));
        destLog.Add(string.Empty);
        return;
      }

      destLog.Add(GetArgNameLine(argName, propertiesTagsToExclude.Length));
      System.Text.StringBuilder tagsListSB = new System.Text.StringBuilder();
      for (int i = 0; i < propertiesTagsToExclude.Length; ++i) {
        if (tagsListSB.Length > 0) {
          tagsListSB.Append(";");
        }
        tagsListSB.Append(propertiesTagsToExclude[i].Tag.ToStringRepresentation());
      }
      destLog.Add(tagsListSB.ToString());
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="restr">Table restriction object.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(DS.TableRestriction restr, string argName, List<string> destLog) {
      Dravodor.JalmeZo.ApplicationServer.Logging.RestrictLogger.Log(restr, argName, destLog);
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="sortOrdSet">Sort order set.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(DS.SortOrderSet sortOrdSet, string argName, List<string> destLog) {
      // Only the argument name is written; the sort order contents are never logged.
      destLog.Add(GetArgNameLine(argName));
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="boolArr">Bool array.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(bool[] boolArr, string argName, List<string> destLog) {
      if (boolArr == null) {
        destLog.Add(GetArgNameLine(argName, NULL_ARG));
        return;
      }
      if (boolArr.Length == 0) {
        destLog.Add(GetArgNameLine(argName, 0));
        destLog.Add(string.Empty);
        return;
      }

      destLog.Add(GetArgNameLine(argName, boolArr.Length));
      System.Text.StringBuilder tagsListSB = new System.Text.StringBuilder();
      foreach (bool b in boolArr) {
        if (tagsListSB.Length > 0) {
          tagsListSB.Append(";");
        }
        tagsListSB.Append(b.ToString());
      }
      destLog.Add(tagsListSB.ToString());
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="tags">DS.TPropertyTag[].</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(DS.TPropertyTag[] tags, string argName, List<string> destLog) {
      if (tags == null) {
        destLog.Add(GetArgNameLine(argName, NULL_ARG));
        return;
      }

      if (tags.Length == 0) {
        destLog.Add(GetArgNameLine(argName, 0));
        destLog.Add(string.Empty);
        return;
      }

      destLog.Add(GetArgNameLine(argName, tags.Length));

      // Tag list
      System.Text.StringBuilder tagsListSB = new System.Text.StringBuilder();
      for (int tagIndex = 0; tagIndex < tags.Length; ++tagIndex) {
        if (tagsListSB.Length > 0) {
          tagsListSB.Append(";");
        }

        tagsListSB.Append(tags[tagIndex].ToStringRepresentation());
      }
      destLog.Add(tagsListSB.ToString());
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="properties">DS.ObjectProperty[][].</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(DS.ObjectProperty[][] properties, string argName, List<string> destLog) {
      if (properties == null) {
        destLog.Add(GetArgNameLine(argName, NULL_ARG));
        return;
      }

      if (properties.Length == 0) {
        destLog.Add(GetArgNameLine(argName, 0));
        destLog.Add(string.Empty);
        return;
      }

      destLog.Add(GetArgNameLine(argName, properties.Length));
      for (int propertyPackageIndex = 0; propertyPackageIndex < properties.Length; ++propertyPackageIndex) {
        DS.ObjectProperty[] propsPackage = properties[propertyPackageIndex];
        if (propsPackage == null) {
          destLog.Add(NULL_ARG);
        } else {
          if (propsPackage.Length == 0) {
            destLog.Add(ZERO_LENGTH_ARRAY);
            destLog.Add(string.Empty);
            continue;
          }

          System.Text.StringBuilder currPropsTagListSB = new System.Text.StringBuilder();
          for (int propIndex = 0; propIndex < propsPackage.Length; ++propIndex) {
            if (currPropsTagListSB.Length > 0) {
              currPropsTagListSB.Append(";");
            }

            currPropsTagListSB.Append(propsPackage[propIndex].PropertyTag.ToStringRepresentation());
          }

          destLog.Add(currPropsTagListSB.ToString());
        }
      }
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="userProperties">UserProperties matrix.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(PM.UserProperty[][] userProperties, string argName, List<string> destLog) {
      if (userProperties == null) {
        destLog.Add(GetArgNameLine(argName, NULL_ARG));
        return;
      }

      if (userProperties.Length == 0) {
        destLog.Add(GetArgNameLine(argName, 0));
        destLog.Add(string.Empty);
        return;
      }

      destLog.Add(GetArgNameLine(argName, userProperties.Length));
      for (int propertyPackageIndex = 0; propertyPackageIndex < userProperties.Length; ++propertyPackageIndex) {
        PM.UserProperty[] propsPackage = userProperties[propertyPackageIndex];
        if (propsPackage == null) {
          destLog.Add(NULL_ARG);
        } else {
          if (propsPackage.Length == 0) {
            destLog.Add(ZERO_LENGTH_ARRAY);
            destLog.Add(string.Empty);
            continue;
          }

          System.Text.StringBuilder currPropsTagListSB = new System.Text.StringBuilder();
          for (int propIndex = 0; propIndex < propsPackage.Length; ++propIndex) {
            if (currPropsTagListSB.Length > 0) {
              currPropsTagListSB.Append(";");
            }

            currPropsTagListSB.Append(propsPackage[propIndex].UserTag.Tag.ToStringRepresentation());
          }

          destLog.Add(currPropsTagListSB.ToString());
        }
      }
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="oids">OIDs.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(DS.OID[][] oids, string argName, List<string> destLog) {
      if (oids == null) {
        destLog.Add(GetArgNameLine(argName, NULL_ARG));
        return;
      }

      if (oids.Length == 0) {
        destLog.Add(GetArgNameLine(argName, 0));
        destLog.Add(string.Empty);
        return;
      }

      destLog.Add(GetArgNameLine(argName, oids.Length));
      for (int packageIndex = 0; packageIndex < oids.Length; ++packageIndex) {
        DS.OID[] oidsPackage = oids[packageIndex];
        if (oidsPackage == null) {
          destLog.Add(NULL_ARG);
        } else {
          if (oidsPackage.Length == 0) {
            destLog.Add(ZERO_LENGTH_ARRAY);
            destLog.Add(string.Empty);
            continue;
          }

          System.Text.StringBuilder oidsStr = new System.Text.StringBuilder();
          for (int oidsIndex = 0; oidsIndex < oidsPackage.Length; ++oidsIndex) {
            if (oidsStr.Length > 0) {
              oidsStr.Append(";");
            }

            oidsStr.Append(oidsPackage[oidsIndex].ToStringRepresentation());
          }

          destLog.Add(oidsStr.ToString());
        }
      }
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="containerPropertyTags">Container property tags.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(DS.TPropertyTag[][] containerPropertyTags, string argName, List<string> destLog) {
      if (containerPropertyTags == null) {
        destLog.Add(GetArgNameLine(argName, NULL_ARG));
        return;
      }

      if (containerPropertyTags.Length == 0) {
        destLog.Add(GetArgNameLine(argName, 0));
        destLog.Add(string.Empty);
        return;
      }

      destLog.Add(GetArgNameLine(argName, containerPropertyTags.Length));
      for (int tagsPackageIndex = 0; tagsPackageIndex < containerPropertyTags.Length; ++tagsPackageIndex) {
        DS.TPropertyTag[] tagsPackage = containerPropertyTags[tagsPackageIndex];
        if (tagsPackage == null) {
          destLog.Add(NULL_ARG);
        } else {
          if (tagsPackage.Length == 0) {
            destLog.Add(ZERO_LENGTH_ARRAY);
            destLog.Add(string.Empty);
            continue;
          }
          System.Text.StringBuilder tagsStr = new System.Text.StringBuilder();
          for (int tagsIndex = 0; tagsIndex < tagsPackage.Length; ++tagsIndex) {
            if (tagsStr.Length > 0) {
              tagsStr.Append(";");
            }

            tagsStr.Append(tagsPackage[tagsIndex].ToStringRepresentation());
          }

          destLog.Add(tagsStr.ToString());
        }
      }
    }

    /// <summary>
    /// Logs argument with a name 'argName'.
    /// </summary>
    /// <param name="objectOIDsToAdd">Object OID lists to add.</param>
    /// <param name="argName">Name of the argument.</param>
    /// <param name="destLog">Destination multiple line log.</param>
    public static void Log(DS.OID[][][] objectOIDsToAdd, string argName, List<string> destLog) {
      // Unlike the other overloads, the null case of this three-level array also adds a blank
      // separator line.
      if (objectOIDsToAdd == null) {
        destLog.Add(GetArgNameLine(argName, NULL_ARG));
        destLog.Add(string.Empty);
        return;
      }

      if (objectOIDsToAdd.Length == 0) {
        destLog.Add(GetArgNameLine(argName, 0));
        destLog.Add(string.Empty);
        return;
      }

      destLog.Add(GetArgNameLine(argName, objectOIDsToAdd.Length));
      for (int objectIndex = 0; objectIndex < objectOIDsToAdd.Length; ++objectIndex) {
        DS.OID[][] oidsPackage = objectOIDsToAdd[objectIndex];
        // Each outer entry gets its own "[index]" line, e.g. "[0]", so the following lines can be
        // matched to their object.
        destLog.Add(string.Format("[{0}]", objectIndex));
        if (oidsPackage == null) {
          destLog.Add(NULL_ARG);
        } else {
          if (oidsPackage.Length == 0) {
            destLog.Add(ZERO_LENGTH_ARRAY);
            // An empty entry logs ZERO_LENGTH_ARRAY with no blank line, so the next "[index]"
            // header follows directly.
            continue;
          }

          // Each list of this entry is logged on its own line, and NULL_ARG and ZERO_LENGTH_ARRAY
          // markers also get lines of their own.
          for (int linkListIndex = 0; linkListIndex < oidsPackage.Length; ++linkListIndex) {
            DS.OID[] oidsList = oidsPackage[linkListIndex];
            if (oidsList == null) {
              destLog.Add(NULL_ARG);
              continue;
            }

            if (oidsList.Length == 0) {
              destLog.Add(ZERO_LENGTH_ARRAY);
              continue;
            }

            System.Text.StringBuilder oidsStr = new System.Text.StringBuilder();
            for (int oidsIndex = 0; oidsIndex < oidsList.Length; ++oidsIndex) {
              if (oidsStr.Length > 0) {
                oidsStr.Append(";");
              }

              oidsStr.Append(oidsList[oidsIndex].ToStringRepresentation());
            }

            // A line is added once per non-empty list, holding only the OIDs of that list.
            destLog.Add(oidsStr.ToString());
          }

        }
      }
    }
    #endregion For potentially long types
    #endregion Log Methods
  }
}
