using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module.Tests
{
    // The search behind IUsersAndDepartmentsManager2.SearchUsers, run over the users the module
    // has cached.
    public class UserSearchTests
    {
        static readonly Assembly Module = typeof(ExternalModule).Assembly;
        static readonly Type UserType = Module.GetType("Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Users.UserInfoEx", true);

        static readonly DS.OID Accounting = OIDs.NewOID(), Clerk = OIDs.NewOID(), Managers = OIDs.NewOID();
        readonly Dictionary<DS.OID, object> _Users = new Dictionary<DS.OID, object>(OIDs.EqualityComparer.Instance);

        public UserSearchTests()
        {
            Add("Petrenko Olena", "head of the archive", OIDs.Unspecified, null, OIDs.Unspecified, null, Managers);
            Add("Bondar Ivan", "", Clerk, "Clerk", Accounting, "Accounting");
            Add("Adamenko Taras", "works with CONTRACTS", OIDs.Unspecified, null, OIDs.Unspecified, null);
        }

        void Add(string name, string description, DS.OID position, string positionName, DS.OID department, string departmentName, params DS.OID[] groups)
        {
            DS.OID id = OIDs.NewOID();
            object user = Activator.CreateInstance(UserType, id, department, name, position, description, positionName, departmentName, OIDs.NewOID(), false);
            var groupSet = (IDictionary<DS.OID, object>)Activator.CreateInstance(UserType.GetProperty("Groups").PropertyType);
            foreach (DS.OID group in groups)
                groupSet[group] = null;
            UserType.GetProperty("Groups").SetValue(user, groupSet);
            _Users[id] = user;
        }

        string[] Search(SearchFields fields, string text, DS.OID value, DS.OID group)
        {
            var usersType = typeof(Dictionary<,>).MakeGenericType(typeof(DS.OID), UserType);
            var users = (System.Collections.IDictionary)Activator.CreateInstance(usersType, OIDs.EqualityComparer.Instance);
            foreach (var pair in _Users)
                users[pair.Key] = pair.Value;

            object search = Activator.CreateInstance(Module.GetType("Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Users.SearchUsers", true));
            var found = (Array)search.GetType().GetMethod("Search").Invoke(search, new object[] { users, fields, text, value, group });
            return found.Cast<UserInfo>().Select(u => u.Name).ToArray();
        }

        [Fact]
        public void EverywhereSearchLooksAtNameDescriptionPositionAndDepartment()
        {
            Assert.Equal(new[] { "Adamenko Taras" }, Search(SearchFields.AllFields, "contracts", OIDs.Unspecified, OIDs.Unspecified));
            Assert.Equal(new[] { "Bondar Ivan" }, Search(SearchFields.AllFields, "ACCOUNT", OIDs.Unspecified, OIDs.Unspecified));
            Assert.Equal(new[] { "Adamenko Taras", "Petrenko Olena" }, Search(SearchFields.AllFields, "en", OIDs.Unspecified, OIDs.Unspecified));
        }

        [Fact]
        public void BlankTextListsEveryoneByName()
        {
            Assert.Equal(new[] { "Adamenko Taras", "Bondar Ivan", "Petrenko Olena" }, Search(SearchFields.ByName, "  ", OIDs.Unspecified, OIDs.Unspecified));
        }

        [Fact]
        public void PositionAndDepartmentAreMatchedByTheirObjects()
        {
            Assert.Equal(new[] { "Bondar Ivan" }, Search(SearchFields.ByPosition, null, Clerk, OIDs.Unspecified));
            Assert.Equal(new[] { "Bondar Ivan" }, Search(SearchFields.ByDepartment, null, Accounting, OIDs.Unspecified));
            Assert.Empty(Search(SearchFields.ByDescription, "clerk", OIDs.Unspecified, OIDs.Unspecified));
        }

        [Fact]
        public void AGroupRestrictionKeepsOnlyItsMembers()
        {
            Assert.Equal(new[] { "Petrenko Olena" }, Search(SearchFields.AllFields, "", OIDs.Unspecified, Managers));
        }
    }
}
