/*
 * Checks file relations, pickup codes and upload codes through AllPathBLL and RelevanceBLL against
 * the test database. Each test makes its own user name with NewUser and inserts AllPath rows
 * directly, so its filters never match other tests' rows. The generated codes are never predicted:
 * each is read back from the row after being set and then used for the lookups. The last test
 * checks that empty or null filters change no row and that unknown codes find nothing.
 */
using System.Data;
using BLL;
using Webdisk.Model;
using Xunit;
using static Webdisk.Tests.TestDb;

namespace Webdisk.Tests
{
    /// <summary>
    /// 关联文件、取件码、上传码
    /// </summary>
    public class CodesAndRelevanceTests
    {
        private readonly AllPathBLL bll = new AllPathBLL();

        [Fact]
        public void RelatedFilesAreListedBothWaysAndRemoved()
        {
            RelevanceBLL relevance = new RelevanceBLL();
            string user = NewUser();
            int doc = File(user, "/", "a.doc"), pic = File(user, "/", "b.png"), text = File(user, "/", "c.txt");
            // Keeps the new relation id so the Update below and the final DeleteRelevance can
            // target that row.
            int toText = relevance.Add(new RelevanceModel { FileID = doc, RelevanceID = text, Tag = "t" });
            relevance.Add(new RelevanceModel { FileID = doc, RelevanceID = pic });
            Assert.True(relevance.Update(new RelevanceModel { ID = toText, FileID = doc, RelevanceID = text, Tag = "notes" }));
            // GetRelevancePic returns the related picture as user plus path, "<user>/b.png",
            // picking it over the related c.txt.
            Assert.Equal(user + "/b.png", relevance.GetRelevancePic(doc.ToString()));
            Assert.Equal("notes", bll.GetDataSetRelevanceFile(doc.ToString()).Tables[0].Rows[0]["tag"]);
            // Reverse lookup: asking from the picture finds the document whose relation points at
            // it.
            Assert.Equal(doc, bll.GetDataSetBeRelevanceFile(pic.ToString()).Tables[0].Rows[0]["id"]);
            int total;
            // A page size of 1 returns one row while total still counts both relations of the
            // document.
            Assert.Single(bll.GetDataSetRelevanceFilePage(1, 1, doc.ToString(), "r.id", out total).Tables[0].Rows);
            Assert.Equal(2, total);
            bll.GetDataSetRelevanceFilePageing("r.fileid=" + doc, 1, 10, "r.id", out total);
            Assert.Equal(2, total);
            bll.GetBeRelevanceFilePageing("r.relevanceid=" + pic, 1, 10, "r.id", out total);
            Assert.Equal(1, total);
            // Removes the picture relation by its two file ids, then the text relation by its own
            // id, so none are left.
            Assert.Equal(1, relevance.DeleteRelevance(pic.ToString(), doc.ToString()));
            Assert.Equal(1, bll.DeleteRelevance(toText.ToString()));
            Assert.Empty(bll.GetDataSetRelevanceFile(doc.ToString()).Tables[0].Rows);
        }

        [Fact]
        public void PickupCodeFindsTheFile()
        {
            string user = NewUser();
            int file = Add("AllPath", new { username = user, postion = "/", filename = "a.txt", note = "hello" });
            // UpdatePickCode takes a where clause and returns the number of rows it changed.
            Assert.Equal(1, bll.UpdatePickCode("id=" + file));
            string code = bll.GetPickFileFromID(file.ToString()).Tables[0].Rows[0]["pickcode"].ToString();
            Assert.True(bll.ExistsFileByPickCode(code));
            Assert.Equal(file, bll.GetPickFile(code).Tables[0].Rows[0]["id"]);
            Assert.Equal("hello", bll.GetFileNoteInfo(user, "/", "a.txt", "file"));
        }

        [Fact]
        public void UploadCodeIsGivenFoundAndCancelled()
        {
            string user = NewUser();
            string dir = bll.AddDir(user, "/", "inbox", "", false);
            Assert.Equal(1, bll.UpdateCode("id=" + dir));
            string code = bll.GetUploadCodeFileFromID(dir).Tables[0].Rows[0]["uploadcode"].ToString();
            Assert.Equal("inbox", bll.ExistUploadCode(code).Rows[0]["dirname"]);
            int total;
            // The page lists the folder that holds the code; total 1 shows exactly that one row
            // matched.
            bll.GetUploadCodes(1, 10, dir, "username='" + user + "'", "id", out total);
            Assert.Equal(1, total);
            // After cancelling, the same code finds no folder.
            Assert.Equal(1, bll.CancelUploadCode("id=" + dir));
            Assert.Empty(bll.ExistUploadCode(code).Rows);
        }

        [Fact]
        public void EmptyFiltersChangeNoCodeAndUnknownCodesFindNothing()
        {
            string user = NewUser();
            int file = File(user, "/", "a.txt");
            // Gives the file an upload code first, so the empty CancelUploadCode below has a value
            // it must leave in place, checked by the uploadcode query after it.
            bll.UpdateCode("id=" + file);
            // An empty or null filter must change zero rows rather than every row.
            Assert.Equal(0, bll.UpdatePickCode(""));
            Assert.Equal(0, bll.UpdateCode(null));
            Assert.Equal(0, bll.CancelUploadCode(""));
            Assert.NotNull(Value("select uploadcode from AllPath where id=@id", file));
            Assert.False(bll.ExistsFileByPickCode("no such code"));
            Assert.Empty(bll.GetPickFile("no such code").Tables[0].Rows);
            Assert.Empty(bll.ExistUploadCode("no such code").Rows);
        }
    }
}
