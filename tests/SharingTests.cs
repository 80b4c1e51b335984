/*
 * Checks sharing and the resource library through AllPathBLL and KindBLL. Share and ClearShare
 * take a path list and a Hashtable mapping a share column to a comma-separated name list, and with
 * true reach the rows inside a folder; cancel and mark calls then clear or flag share columns by
 * path or id. Published files are read through getShareFile, which filters by kind and its
 * sub-kinds and formats kind, menu and size. Rows are inserted directly with kind, menu and role
 * rows, and checked column by column with Value.
 */
using System.Collections;
using System.Data;
using System.Linq;
using BLL;
using Webdisk.DBUtility;
using Xunit;
using static Webdisk.Tests.TestDb;

namespace Webdisk.Tests
{
    /// <summary>
    /// 共享、资源库、资源类型、下载次数
    /// </summary>
    public class SharingTests
    {
        private readonly AllPathBLL bll = new AllPathBLL();

        [Fact]
        public void ShareWritesTargetsAndClearShareTakesOneOut()
        {
            string owner = NewUser(), friend = NewUser();
            Add("Reg", new { uusername = owner });
            Add("Reg", new { uusername = friend, dept = "7" });
            bll.AddDir(owner, "/", "docs", "", false);
            int file = File(owner, "/docs/", "a.txt");
            // With true the folder's share list also reaches a.txt inside it, which then gives the
            // friend role "2".
            Assert.True(bll.Share(owner, new[] { "/docs" }, new Hashtable { { "share2user", friend + ",other" } }, true));
            int total;
            Assert.Equal("docs", bll.GetUserPathByUser(1, 10, out total, friend, "").Rows[0]["dirname"]);
            Assert.Equal("2", bll.GetAllPathDataTable(friend, 1, 10, "id=" + file, "id", out total).Rows[0]["role"]);
            Assert.True(bll.ClearShare(owner, new[] { "/docs" }, new Hashtable { { "share2user", friend } }, true));
            // Taking the friend out of ",<friend>,other," leaves ",other,", still wrapped in
            // commas.
            Assert.Equal(",other,", Value("select share2user from AllPath where id=@id", file));
            Assert.Empty(bll.GetUserPathByUser(1, 10, out total, friend, "").Rows);
        }

        [Fact]
        public void CancellingAndMarkingShares()
        {
            string owner = NewUser();
            int docs = int.Parse(bll.AddDir(owner, "/", "docs", "", false));
            int inDocs = File(owner, "/docs/", "a.txt");
            int loose = File(owner, "/", "b.txt");
            Hashtable targets = new Hashtable { { "share1user", "f" } };
            const string shared = "select share1user from AllPath where id=@id";
            bll.Share(owner, new[] { "/docs", "/b.txt" }, targets, true);
            // Cancelling by path clears share1user on the file inside the folder and sets the
            // folder's share to 0.
            Assert.True(bll.CancelFileOrDir("/docs", owner, true));
            Assert.Null(Value(shared, inDocs));
            Assert.Equal(0, Value("select share from AllPath where id=@id", docs));
            Assert.Equal(1, bll.CancelShareFile(loose.ToString()));
            Assert.Null(Value(shared, loose));
            bll.Share(owner, new[] { "/docs" }, targets, true);
            // CancelShareDirection works by folder id and with true clears the contents again.
            bll.CancelShareDirection(docs.ToString(), true);
            Assert.Null(Value(shared, inDocs));
            // Marks take a comma-separated id list; sharemark reads back as the string "1", then
            // "0".
            Assert.True(bll.MarkShare(inDocs + "," + loose));
            Assert.Equal("1", Value("select sharemark from AllPath where id=@id", loose));
            Assert.True(bll.CancelMarkShare(loose.ToString()));
            Assert.Equal("0", Value("select sharemark from AllPath where id=@id", loose));
        }

        [Fact]
        public void PublishedFilesShowInTheLibraryFormatted()
        {
            string user = NewUser();
            int root = Add("kind", new { name = "Maths" });
            int sub = Add("kind", new { name = "Algebra", parentid = root, root });
            int menu = Add("ZyMenu", new { name = "Lessons" });
            // jcvar and zykind hold the sub-kind and menu ids as strings; filesize is 2048 bytes.
            int file = Add("AllPath", new { username = user, postion = "/", filename = "x.doc", note = "n", filesize = 2048L, kind = sub, jcvar = sub.ToString(), zykind = menu.ToString() });
            string mine = "username='" + user + "'";
            Assert.Equal(1, bll.UpateAllPathShare(file.ToString()));
            // Publishing and marking put the file into the library listing below.
            Assert.True(bll.MarkZY(file.ToString()));
            int total;
            // Filtering by the root kind finds a file of its sub-kind.
            DataRow row = bll.getShareFile(1, 10, "AllPath.*", root.ToString(), " and " + mine, "", "AllPath.id", out total).Rows[0];
            // Formatted row: jcvar becomes the kind name, zykind the menu name, and 2048 / 1024 =
            // 2 gives "2 KB".
            Assert.Equal(new object[] { "Algebra", "Lessons", "2 KB" }, new[] { row["jcvar"], row["zykind"], row["filesize"] });
            Assert.Contains("fileid=" + file, row["filename"].ToString());
            Assert.Equal(1, bll.UpdateRecommendZY("id=" + file, "1"));
            Assert.Single(bll.getZYFile(1, 10, "*", "recommend='1' and " + mine, "id", out total).Rows);
            Assert.Single(bll.GetShareFileDataTable(user, 1, 10, mine, "id", out total).Rows);
            Assert.Single(bll.GetAllPathDataSet2(mine).Tables[0].Rows);
            // This listing returns filesize raw, 2048, not formatted.
            Assert.Equal(2048L, bll.GetAllpathPageingSpace(mine, 1, 10, "username", out total).Rows[0]["filesize"]);
            Assert.Contains(bll.GetShareAllPathDataSet().Tables[0].Select(), r => (int)r["id"] == file);
            Assert.Equal(1, bll.CancelShareResource(file.ToString()));
            bll.getShareFile(1, 10, "AllPath.*", "", " and " + mine, "", "AllPath.id", out total);
            // After CancelShareResource the file is gone from the library even with no kind
            // filter.
            Assert.Equal(0, total);
        }

        [Fact]
        public void LibraryShowsUnmarkedFilesOfReviewersOnly()
        {
            string reviewer = NewUser(), user = NewUser();
            int role = Add("role", new { name = "reviewer", audit = "1" });
            Add("Reg", new { uusername = reviewer, role });
            Add("Reg", new { uusername = user });
            foreach (string name in new[] { reviewer, user })
                Add("AllPath", new { username = name, postion = "/", filename = "x.doc", share = 1 });
            int unmarked = Add("AllPath", new { username = reviewer, postion = "/", filename = "y.doc", share = 1 });
            // Forces mark to null on y.doc through a bound parameter built by P.
            DbHelper.ExecuteSql("update AllPath set mark=null where id=@id", DbHelper.P("id", unmarked));
            int total;
            DataTable dt = bll.getShareFile(1, 10, "AllPath.*", "", " and username in ('" + reviewer + "','" + user + "')", "", "AllPath.id", out total);
            // Both of the reviewer's files are listed, the one with a null mark included, while
            // the other user's file, whose Reg row has no role, is left out.
            Assert.Equal(new object[] { reviewer, reviewer }, dt.Rows.Cast<DataRow>().Select(r => r["username"]));
        }

        [Fact]
        public void KindFilterTakesTheKindAndItsSubKinds()
        {
            string user = NewUser();
            int root = Add("kind", new { name = "A" });
            int sub = Add("kind", new { name = "A1", parentid = root, root });
            int other = Add("kind", new { name = "B" });
            foreach (int kind in new[] { root, sub, other })
                Add("AllPath", new { username = user, postion = "/", filename = kind + ".doc", kind, share = 1, mark = "1" });
            int total;
            bll.getShareFile(1, 10, "AllPath.*", root.ToString(), " and username='" + user + "'", "", "AllPath.id", out total);
            // The root kind takes itself and its sub-kind: 2 of the 3 files.
            Assert.Equal(2, total);
            bll.getShareFile(1, 10, "AllPath.*", "x", " and username='" + user + "'", "", "AllPath.id", out total);
            // A kind filter of "x" applies no kind restriction, so all 3 files count.
            Assert.Equal(3, total);
        }

        [Fact]
        public void DownloadsAreCountedEachCall()
        {
            string user = NewUser();
            int file = File(user, "/docs/", "a.txt");
            bll.updateDownloadCount(file.ToString());
            bll.updateDownloadCountByPath(user + "/docs/a.txt");
            // Each call adds 1, by id and by "<user>/docs/a.txt", giving 2.
            Assert.Equal(2, Value("select downloadcount from AllPath where id=@id", file));
        }

        [Fact]
        public void KindsAreListedByParentAndRoot()
        {
            KindBLL kinds = new KindBLL();
            int root = Add("kind", new { name = "Science" });
            int physics = Add("kind", new { name = "Physics", parentid = root, root, level = "2", sort = 2 });
            Add("kind", new { name = "Chemistry", parentid = root, root, level = "2", sort = 1 });
            int menu = Add("ZyMenu", new { name = "Books" });
            string parent = root.ToString();
            // Sub-kinds come in sort order, so Chemistry with sort 1 precedes Physics with sort 2.
            Assert.Equal("Chemistry", kinds.GetSubKindDataSet(parent, "").Tables[0].Rows[0]["name"]);
            Assert.Single(kinds.GetSubKindDataSet(parent, "1").Tables[0].Rows);
            Assert.Equal(2, kinds.GetKindDataSet("parentid=" + root).Tables[0].Rows.Count);
            Assert.Equal(2, kinds.GetRootKindDataSet("2", parent).Tables[0].Rows.Count);
            Assert.Equal(2, kinds.GetSubKindByRootDataSet("root=" + root).Tables[0].Rows.Count);
            // GetKindzy and GetZYMenu turn an id into its name.
            Assert.Equal("Physics", kinds.GetKindzy(physics.ToString()));
            Assert.Equal("Books", kinds.GetZYMenu(menu.ToString()));
        }
    }
}
