/*
 * Validator that looks for user accounts whose logins name the same person in both the DOMAIN\name
 * and name@domain forms. Validate finds the employee category and queries the children of the
 * actors dictionary's Users attribute, restricted to that category. ParseUsers then parses each
 * Login twice, once per separator, into dictionaries keyed by (name, domain). A key found in both
 * dictionaries is reported as an error naming both accounts; logins with more than one separator
 * become warnings. Result, Errors and Warnings are read after Validate returns. This validator
 * returns no settings or result page.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin {
  class UsersValidator : IValidator {
    List<DS.OID> _OIDs2Repair = new List<DS.OID>();

    #region IValidator Members

    public string Name
    {
      get { return Resources.USERS_NAME; }
    }

    public string Description
    {
      get { return Resources.USERS_DESC; }
    }

    public System.Drawing.Image Icon
    {
        get { return Resources.users; }
    }

    public Dravodor.FUIS.Wizard.Page SettingsPage
    {
      get { return null; }
    }

    public Dravodor.FUIS.Wizard.Page ResultPage
    {
      get { return null; }
    }

    string[] _Warnings;
    public string[] Warnings
    {
      get { return _Warnings; }
    }

    string[] _Errors;
    public string[] Errors
    {
      get { return _Errors; }
    }

    bool _Result;
    public bool Result
    {
      get { return _Result; }
    }

    public void Validate(IJalmeZoSession session)
    {
      // Result starts true and is cleared by any failure below. Errors and Warnings are assigned
      // only on the paths that set them.
      _Result = true;
      ICategoryDescriptionHolder[] categories =
          session.CategoriesManager.FindCategories(new string[]{"JalmeZo.Business logic.Employee"});
      // Zero or several matching categories, or a null entry, end the run with a single error.
      if (categories.Length != 1 || categories[0] == null)
      {
          _Errors = new string[] { Resources.USERS_ERROR1 };
          _Result = false;

          return;
      }
      // The restriction keeps only objects whose category OID equals the employee category id.
      DS.TableRestriction restriction =
        new TableRestrictionHelper(DS.resProperty.ConstVal,
          new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, categories[0].Id, DS.relopEQ.ConstVal)
          ).GetTableRestriction();
      IObjectPropertyHolder usersProp = session.OpenObject(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID)["Users"];
      if (!usersProp.Exists)
      {
          _Result = false;
          return;
      }
      using (IObjectContainer container = usersProp.OpenChildrenObjectsContainer())
      {

        container.Restriction = restriction;
        IObjectHolder[] users = container.QueryObjects(0, false);
        System.Collections.Generic.Dictionary<ParsedUser, IObjectHolder> userNames = new Dictionary<ParsedUser,IObjectHolder>(new ParsedUserEqualityComparer());
        System.Collections.Generic.Dictionary<ParsedUser, IObjectHolder> userNamesWithSlash = new Dictionary<ParsedUser,IObjectHolder>(new ParsedUserEqualityComparer());
        System.Collections.Generic.List<string> errorList=new List<string>();
        System.Collections.Generic.List<string> warningList = new List<string>();
        // Backslash logins split as DOMAIN\name, so order=true swaps the parts; at-sign logins
        // split as name@domain and keep their order. Both dictionaries therefore use (name,
        // domain) keys: CORP\ivan and ivan@CORP both give (ivan, CORP).
        ParseUsers(users, '\\', true, userNamesWithSlash, warningList, Resources.USERS_WARNING1);
        ParseUsers(users, '@', false, userNames, warningList, Resources.USERS_WARNING2);
        foreach (System.Collections.Generic.KeyValuePair<ParsedUser, IObjectHolder> t in userNamesWithSlash)
        {
            // Keys compare with case-sensitive string equality, so CORP\ivan and ivan@corp do not
            // match. One error is added for each backslash login whose key also appears among the
            // at-sign logins.
            if (userNames.ContainsKey(t.Key))
            {
                _Result = false;
                errorList.Add(string.Format(Resources.USERS_ERROR2, t.Value.DisplayName, userNames[t.Key].DisplayName));
            }
        }
        _Errors = errorList.ToArray();
        _Warnings = warningList.ToArray();
      }
    }

    /// <summary>
    /// Only logins containing the separator are considered. A login with exactly two parts becomes
    /// a key mapped to its user; when two logins give the same key, the later one in the array
    /// replaces the earlier. Three or more parts, as in a\b\c, add a warning built from the full
    /// login and produce no key. The dictionary parameter receives either form, whatever its name.
    /// </summary>
    private static void ParseUsers(IObjectHolder[] users, char c, bool order, System.Collections.Generic.Dictionary<ParsedUser, IObjectHolder> userNamesWithSlash, System.Collections.Generic.List<string> msgList,string message)
    {
        
        for (int i = 0; i < users.Length; i++)
        {
            string login = users[i]["Login"].StringValue;
            if (login.IndexOf(c) != -1)
            {
                string[] logins = login.Split(c);
                if (logins != null && logins.Length >= 2)
                {
                    if (logins.Length > 2)
                    {
                        msgList.Add(string.Format(message, login));
                    }
                    else if (order)
                    {
                        userNamesWithSlash[new ParsedUser(logins[1],logins[0])] = users[i];
                    }
                    else
                    {
                        userNamesWithSlash[new ParsedUser(logins[0],logins[1])] = users[i];
                    }
                }
            }
        }
        
    }

    public bool CanRepair
    {
      get { return _OIDs2Repair.Count > 0; }
    }

    public void Repair()
    {
    }

    #endregion

  }
  /// <summary>
  /// Key holding the two halves of a login as split by ParseUsers.
  /// </summary>
  class ParsedUser
  {
      public string Name;
      public string Domain;
      public ParsedUser(string name,string domain)
      {
          Name = name;
          Domain = domain;
      }
  }
  class ParsedUserEqualityComparer : System.Collections.Generic.IEqualityComparer<ParsedUser>
  {

      #region IEqualityComparer<ParsedUser> Members

      /// <summary>
      /// Both parts must match under case-sensitive ordinal equality.
      /// </summary>
      public bool Equals(ParsedUser x, ParsedUser y)
      {
          return x.Name == y.Name && x.Domain == y.Domain;
      }

      public int GetHashCode(ParsedUser obj)
      {
          // Summing the two hash codes gives (a, b) and (b, a) the same hash, and the int addition
          // wraps on overflow in the default unchecked context. Keys that are equal under Equals
          // always give equal sums.
          return obj.Domain.GetHashCode() + obj.Name.GetHashCode();
      }

      #endregion
  }
}
