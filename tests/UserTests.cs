/*
 * Integration tests for the business-layer classes: each test writes its own rows through the
 * TestDb helpers (NewUser, Add, File, Value), then reads them back through the BLL methods under
 * test. Queries filter on the user, company, word or file the test just made, so counts and first
 * rows come only from that test's rows. xUnit builds a new class instance for each test, so the
 * two BLL fields are never shared between tests.
 */
using System.Collections;
using System.Data;
using System.Linq;
using BLL;
using Webdisk.Model;
using Xunit;
using static Webdisk.Tests.TestDb;

namespace Webdisk.Tests
{
    /// <summary>
    /// 用户、帐号、机构、日志、短信息、文件操作记录
    /// </summary>
    public class UserTests
    {
        private readonly AllPathBLL bll = new AllPathBLL();
        private readonly UserBLL users = new UserBLL();

        [Fact]
        public void LogLinesAreWrittenAndPaged()
        {
            string user = NewUser();
            Assert.True(users.WriteLog("login", "first", user));
            users.WriteLog("logout", "second", user);
            int total;
            // With page size 1 and "id desc", the page holds only the newer line, "second", while
            // total still counts both rows.
            DataTable dt = bll.GetAdminLogDataTable(1, 1, "username='" + user + "'", "id desc", out total);
            Assert.Equal(2, total);
            Assert.Equal("second", dt.Rows[0]["content"]);
            // Page 2 of size 1 in the same order skips the newest row and leaves the first line
            // written, whose action was "login".
            dt = bll.GetPageRecord("action", "username='" + user + "'", 2, 1, "id desc", out total);
            Assert.Equal("login", dt.Rows[0]["action"]);
        }

        [Fact]
        public void UsersAreLoadedShownAndRanked()
        {
            string user = NewUser();
            // usespace needs a long literal because 99999999999 is beyond int range. listcount is
            // stored as the text "25".
            int id = Add("Reg", new { uusername = user, role = 5, listcount = "25", usespace = 99999999999L });
            reg model = users.loadUser(user);
            Assert.Equal(id, model.ID);
            Assert.Equal(5, users.GetUserInfo(user).role);
            Assert.Equal("25", users.GetUserShow(user)["listcount"]);
            // GetUserListCount returns the stored listcount as an int, while GetUserShow and
            // Getlistcount return the same value as text.
            Assert.Equal(25, users.GetUserListCount(user));
            Assert.Equal("25", new RegBLL().Getlistcount(user));
            Assert.Equal(user, UserBLL.GetUserAccountById(id.ToString()));
            Assert.Equal("5", users.GetUserRole(user));
            int total;
            Assert.Equal(user, users.getUserRank(1, 1, "uusername", "", out total).Tables[0].Rows[0]["uusername"]);
        }

        [Fact]
        public void ReviewersAreTheUsersOfAuditRolesInTheCompany()
        {
            string company = NewUser(), user = NewUser(), reviewer = NewUser();
            // Only the audit flag differs between the two roles: "1" marks the reviewing role and
            // "0" the plain one.
            int audit = Add("role", new { name = "reviewer", audit = "1" });
            int plain = Add("role", new { name = "teacher", audit = "0" });
            Add("Reg", new { uusername = user, company, role = plain });
            Add("Reg", new { uusername = reviewer, company, role = audit });
            RegBLL reg = new RegBLL();
            // Both users share a company, but only the one on the audit role is expected back, and
            // the asking user is not in the result.
            Assert.Equal(reviewer, reg.GetRegDataByUser(user).Rows.Cast<DataRow>().Single()["uusername"]);
            // The result is a comma-separated list of role ids, so it is split before checking
            // which ids appear.
            string[] notReviewing = reg.GetNotZYSHRole().Split(',');
            Assert.Contains(plain.ToString(), notReviewing);
            Assert.DoesNotContain(audit.ToString(), notReviewing);
            int total;
            // Both Reg rows carry this company, so total is 2 whatever their roles.
            reg.GetRegDataTable(1, 10, "company='" + company + "'", "id", out total);
            Assert.Equal(2, total);
        }

        [Fact]
        public void LoginAccountsAreAddedAndUpdated()
        {
            string user = NewUser();
            AdminBLLcs admin = new AdminBLLcs();
            admin.AddAdmin(user, "secret");
            admin.UpdateAdmin(user, "changed");
            // Value binds user to @id and reads the stored password, proving UpdateAdmin replaced
            // "secret".
            Assert.Equal("changed", Value("select password from Admin where username=@id", user));
        }

        [Fact]
        public void OrganisationNamesAndClasses()
        {
            int school = Add("company", new { name = "North School" });
            int other = Add("company", new { name = "South School" });
            int dept = Add("dept", new { name = "Class 1", company = school });
            Add("dept", new { name = "Class 2", company = other });
            int role = Add("role", new { name = "teacher" });
            CompanyBLL names = new CompanyBLL();
            Assert.Equal("North School", names.GetCompanyName(school.ToString()));
            Assert.Equal("Class 1", names.GetDeptName(dept.ToString()));
            Assert.Equal("teacher", names.GetRoleName(role.ToString()));
            // Select() with no filter returns every row, so the check only needs "South School" to
            // be among them.
            Assert.Contains(new SchoolBLL().getAll().Select(), r => r["name"].ToString() == "South School");
            SchoolClassBLL classes = new SchoolClassBLL();
            Assert.Equal("Class 1", classes.getAllClass(school.ToString()).Rows.Cast<DataRow>().Single()["name"]);
            // An empty company id is expected to list classes of all companies, so both classes
            // added here count toward the minimum of 2.
            Assert.True(classes.getAllClass("").Rows.Count >= 2);
            // null must behave exactly like the empty string.
            Assert.Equal(classes.getAllClass("").Rows.Count, classes.getAllClass(null).Rows.Count);
        }

        [Fact]
        public void RiskyWordsAreListed()
        {
            string word = NewUser();
            Add("safe", new { word });
            Assert.Contains(new SafeBLL().getAll().Tables[0].Select(), r => r["word"].ToString() == word);
        }

        [Fact]
        public void MessagesAreSentToEachUserAndPaged()
        {
            string a = NewUser(), b = NewUser();
            // One call with two receivers is expected to write one message row per receiver, each
            // with the same sender and content.
            Assert.True(new MessageBLL().SendSMS(new[] { a, b }, new Hashtable { { "sender", "admin" }, { "content", "hello" } }));
            int total;
            DataTable dt = bll.GetSmsPage(1, 10, "*", "message", "receiver in ('" + a + "','" + b + "')", "id", out total);
            Assert.Equal(2, total);
            // Ordered by id, row 1 is the second receiver, b.
            Assert.Equal(new object[] { b, "admin", "hello" }, new[] { dt.Rows[1]["receiver"], dt.Rows[1]["sender"], dt.Rows[1]["content"] });
        }

        [Fact]
        public void FileOperationsAreRecordedAndListed()
        {
            FileOperationBLL operations = new FileOperationBLL();
            string user = NewUser();
            int file = File(user, "/", "a.txt");
            int id = operations.Add(new FileOperation { FileID = file, UserName = user, Operation = "view" });
            operations.Add(new FileOperation { FileID = file, UserName = user, Operation = "download" });
            // Update finds the record by ID and overwrites its operation, so "view" becomes
            // "open".
            Assert.True(operations.Update(new FileOperation { ID = id, FileID = file, UserName = user, Operation = "open" }));
            Assert.Equal("open", operations.GetAllPathByID(file.ToString()).Rows[0]["operation"]);
            int total;
            // No sort is passed, yet page 1 of size 1 is expected to hold the newer "download"
            // record, while total counts both.
            Assert.Equal("download", operations.GetFileViewDataTable("username='" + user + "'", 1, 1, out total).Rows[0]["operation"]);
            Assert.Equal(2, total);
            Assert.Contains(operations.GetFileViewDataTable().Select(), r => (int)r["id"] == id);
            Assert.True(operations.Delete(id));
            Assert.False(operations.Exists(id));
            // The ids left after the delete are joined with commas, for example "42", and passed
            // as a single string.
            Assert.True(operations.DeleteList(string.Join(",", operations.GetAllPathByID(file.ToString()).Select().Select(r => r["id"]))));
        }

        [Fact]
        public void ListCountDefaultsAndUnknownAccountsComeBackAsGiven()
        {
            string user = NewUser();
            Add("Reg", new { uusername = user });
            // No listcount is set for this user, so the expected count is the default 10.
            Assert.Equal(10, users.GetUserListCount(user));
            // An id with no matching account comes back unchanged, and the next line shows the
            // same for an id that is not a number.
            Assert.Equal("999999999", UserBLL.GetUserAccountById("999999999"));
            Assert.Equal("abc", UserBLL.GetUserAccountById("abc"));
        }
    }
}
