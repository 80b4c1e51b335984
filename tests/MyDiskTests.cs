/*
 * Checks the personal disk through AllPathBLL: folders are made both as rows and as folders under
 * WEBDISK_ROOT/UserFiles/<user>, files are listed with URL, role and paths, and rows are deleted
 * outright or moved to the recycle bin. Bin tests write real files with Disk so they can prove
 * files leave the disk only when the bin is emptied or an item is removed from it. Space is summed
 * from filesize, stored on the Reg row and formatted. The last two tests check roles taken from
 * comma-wrapped share lists, and that emptying the bin removes only the binned folder inside the
 * user's own folder.
 */
using System.Data;
using System.IO;
using System.Linq;
using BLL;
using Webdisk.Model;
using Xunit;
using static Webdisk.Tests.TestDb;

namespace Webdisk.Tests
{
    /// <summary>
    /// 我的网盘：文件夹、列表、删除、回收站、空间
    /// </summary>
    public class MyDiskTests
    {
        private readonly AllPathBLL bll = new AllPathBLL();

        [Fact]
        public void AddDirMakesTheFolderAndItsRow()
        {
            string user = NewUser();
            // The user's own rows come back with role "4".
            bll.AddDir(user, "/", "docs", "my documents", false);
            Assert.True(Directory.Exists(Disk(user, "docs")));
            DataTable dt = bll.GetNewFolderDataTable(user, "/", "docs");
            Assert.Equal("my documents", dt.Rows[0]["note"]);
            Assert.Equal("4", dt.Rows[0]["role"]);
        }

        [Fact]
        public void ListsFilesWithUrlRoleAndPaths()
        {
            string user = NewUser();
            // AddDir returns the new row id as a string, later compared with the parent found for
            // the file.
            string dir = bll.AddDir(user, "/", "docs", "", false);
            int file = File(user, "/docs/", "a.txt");
            string where = "username='" + user + "'";
            // Without a team path the URL is "~/UserFiles/" + user + postion + filename.
            Assert.Equal("~/UserFiles/" + user + "/docs/a.txt", bll.GetAllpathDataTable(where + " and filename='a.txt'", user).Rows[0]["url"]);
            int total;
            // Page 2 with size 1 over the folder and the file returns one row, while total counts
            // both.
            Assert.Single(bll.GetAllpathPageing(where, 2, 1, "id", out total).Rows);
            Assert.Equal(2, total);
            Assert.Equal("4", bll.GetAllPathDataTable(user, 1, 10, where, "id", out total).Rows[1]["role"]);
            // Id and path map both ways: the id gives "/docs/a.txt", and "<user>/docs/a.txt" gives
            // the id back.
            Assert.Equal("/docs/a.txt", bll.GetPathByIds(file.ToString()));
            Assert.Equal(file.ToString(), bll.GetFileIdByPath(user + "/docs/a.txt"));
            Assert.Equal(dir, bll.GetParentInfo(file.ToString()).Rows[0]["id"].ToString());
            Assert.Equal("UserFiles/", bll.GetUserFilepath(user));
            Assert.Equal("4", bll.GetRootRole(user));
        }

        [Fact]
        public void UrlUsesTheUsersTeamPathWhenSet()
        {
            string user = NewUser();
            // A backslash in TeamPath becomes a slash in the URL, and the URL has no "~/" prefix;
            // GetUserFilepath keeps the stored text.
            Add("Reg", new { uusername = user, TeamPath = "Teams\\x/" });
            bll.AddDir(user, "/", "docs", "", false);
            Assert.Equal("Teams/x/" + user + "/docs", bll.GetAllpathDataTable("username='" + user + "'", user).Rows[0]["url"]);
            Assert.Equal("Teams\\x/", bll.GetUserFilepath(user));
        }

        [Fact]
        public void DeletesRowsAndFolders()
        {
            string user = NewUser();
            File(user, "/", "a.txt");
            File(user, "/", "b.txt");
            Assert.Equal(1, bll.DeleteAllPath("username='" + user + "' and filename='a.txt'"));
            // With false, DeleteAllPaht removes the row outright, like DeleteAllPath; each call
            // returns 1 row.
            Assert.Equal(1, bll.DeleteAllPaht("username='" + user + "' and filename='b.txt'", false));
            Assert.Empty(bll.GetAllPathDataTable("username='" + user + "'").Rows);
            bll.AddDir(user, "/", "docs", "", false);
            Directory.CreateDirectory(Disk(user, "docs/sub"));
            System.IO.File.WriteAllText(Disk(user, "docs/sub/x.txt"), "x");
            // DeleteFolder removes the folder even when it holds a subfolder and a file.
            bll.DeleteFolder(Disk(user, "docs"));
            Assert.False(Directory.Exists(Disk(user, "docs")));
        }

        [Fact]
        public void RecycleBinKeepsRestoresAndEmpties()
        {
            string user = NewUser();
            Add("Reg", new { uusername = user });
            // EnableTrach and GetUserTrash work on the user's Reg row, added just above.
            bll.EnableTrach(true, user);
            Assert.True(bll.GetUserTrash(user));
            bll.AddDir(user, "/", "docs", "", false);
            int inDocs = File(user, "/docs/", "a.txt");
            int loose = File(user, "/", "b.txt");
            System.IO.File.WriteAllText(Disk(user, "docs/a.txt"), "a");
            System.IO.File.WriteAllText(Disk(user, "b.txt"), "b");
            string where = "username='" + user + "'";
            // With the bin on, the folder and both files, 3 rows, are only marked isdel=1, and
            // their disk files stay.
            Assert.Equal(3, bll.DeleteAllPaht(where, true));
            Assert.Equal(3, bll.GetAllPathDataTable(where + " and isdel=1").Rows.Count);
            bll.RestoreDel(loose.ToString());
            // DelTrach removes a.txt's row and its disk file; the restored b.txt and the
            // still-binned docs row remain, 2 rows.
            bll.DelTrach(user, inDocs.ToString());
            Assert.False(System.IO.File.Exists(Disk(user, "docs/a.txt")));
            Assert.Equal(2, bll.GetAllPathDataTable(where).Rows.Count);
            // Emptying the bin removes the docs row and folder but leaves the restored b.txt on
            // disk.
            bll.DelAllTrach(user);
            Assert.False(Directory.Exists(Disk(user, "docs")));
            Assert.Equal("b.txt", bll.GetAllPathDataTable(where).Rows[0]["filename"]);
            Assert.True(System.IO.File.Exists(Disk(user, "b.txt")));
            // A folder named with a dot and a file without one, passed as a comma-separated id
            // list, must both be deleted from disk; a dot in the name does not decide which kind
            // an entry is.
            int dotted = Add("AllPath", new { username = user, postion = "/", dirname = "v1.2", isdel = 1 });
            int bare = Add("AllPath", new { username = user, postion = "/", filename = "README", isdel = 1 });
            Directory.CreateDirectory(Disk(user, "v1.2"));
            System.IO.File.WriteAllText(Disk(user, "README"), "r");
            bll.DelTrach(user, dotted + "," + bare);
            Assert.False(Directory.Exists(Disk(user, "v1.2")));
            Assert.False(System.IO.File.Exists(Disk(user, "README")));
            Assert.Single(bll.GetAllPathDataTable(where).Rows);
            bll.EnableTrach(false, user);
            Assert.False(bll.GetUserTrash(user));
        }

        [Fact]
        public void SpaceIsSummedStoredAndShown()
        {
            string user = NewUser();
            Add("Reg", new { uusername = user, space = 1000L });
            File(user, "/", "a.jpg", 1300);
            File(user, "/", "b.txt", 236);
            // 1300 + 236 = 1536 bytes across the user's two files.
            long used = bll.GetUserUseSpace(user);
            Assert.Equal(1536, used);
            reg model = new UserBLL().loadUser(user);
            model.usespace = used;
            bll.UpdateSize(model);
            Assert.Equal(1536L, bll.GetUserSpaceInfo("uusername='" + user + "'").Rows[0]["usespace"]);
            Assert.Equal(2L, bll.GetUserDir(user).Rows[0]["filecount"]);
            // 1536 / 1024 = 1.5, shown as "1.5 KB".
            Assert.Equal("1.5 KB", bll.ShowSize(used));
            Assert.True(bll.isPicExt("png"));
            Assert.False(bll.isPicExt("exe"));
        }

        [Fact]
        public void EmptyFiltersDeleteNothingAndListEverything()
        {
            string user = NewUser();
            File(user, "/", "a.txt");
            // Empty or null filters delete nothing and bin nothing.
            Assert.Equal(0, bll.DeleteAllPath(""));
            Assert.Equal(0, bll.DeleteAllPaht(null, true));
            Assert.Equal(0, bll.GetAllPathDataTable("username='" + user + "' and isdel=1").Rows.Count);
            // An empty filter lists every row, this user's included.
            Assert.Contains(bll.GetAllPathDataSet("").Tables[0].Select(), r => r["username"].ToString() == user);
        }

        [Fact]
        public void RoleIsTheHighestLevelSharedWithTheUser()
        {
            string owner = NewUser(), user = NewUser();
            // The user is in company 3 and dept 7; share columns hold comma-wrapped id lists, so
            // ",7," matches id 7 exactly.
            Add("Reg", new { uusername = user, company = "3", dept = "7" });
            Add("AllPath", new { username = owner, postion = "/", filename = "1.txt", share1dept = ",7," });
            Add("AllPath", new { username = owner, postion = "/", filename = "2.txt", share1dept = ",7,", share2company = ",3," });
            Add("AllPath", new { username = owner, postion = "/", filename = "3.txt", share3user = ",x," + user + "," });
            Add("AllPath", new { username = owner, postion = "/", filename = "4.txt", share4dept = ",5,7," });
            Add("AllPath", new { username = owner, postion = "/", filename = "5.txt", share1dept = ",8,", share1user = ",x," });
            Add("AllPath", new { username = owner, postion = "/", filename = "6.txt", share1dept = ",7,", share4workgroup = ",10," });
            int total;
            // Sorting by filename puts 1.txt to 6.txt in rows 0 to 5.
            DataTable dt = bll.GetAllPathDataTable(user, 1, 10, "username='" + owner + "'", "filename", out total);
            // Expected per file: dept match at level 1 gives "1"; dept 1 plus company 2 gives the
            // higher "2"; user at level 3 gives "3"; ",5,7," at level 4 gives "4"; no match gives
            // "4"; a workgroup the user lacks leaves "1".
            Assert.Equal(new[] { "1", "2", "3", "4", "4", "1" }, new[] { 0, 1, 2, 3, 4, 5 }.Select(i => dt.Rows[i]["role"].ToString()));
        }

        [Fact]
        public void EmptyingTheBinStaysInsideTheUserFolderAndTheBinnedFolder()
        {
            string user = NewUser(), victim = NewUser();
            Directory.CreateDirectory(Disk(victim));
            // The binned row's postion "/../" with the other user's name as dirname points out of
            // this user's folder at that user's folder.
            Add("AllPath", new { username = user, postion = "/../", dirname = victim, isdel = 1 });
            bll.AddDir(user, "/", "docs", "", false);
            bll.AddDir(user, "/", "docs2", "", false);
            File(user, "/docs2/", "keep.txt");
            // "docs2" starts with "docs", so its folder and keep.txt row must survive when the
            // binned docs is cleared.
            bll.DeleteAllPaht("username='" + user + "' and dirname='docs'", true);
            bll.DelAllTrach(user);
            Assert.True(Directory.Exists(Disk(victim)));
            Assert.False(Directory.Exists(Disk(user, "docs")));
            Assert.Single(bll.GetAllPathDataTable("username='" + user + "' and filename='keep.txt'").Rows);
        }
    }
}
