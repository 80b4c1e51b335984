/*
 * Checks questions, answers and file comments through their BLL classes. Questions and answers are
 * added, updated, audited with comma-separated id lists, listed and deleted; answer counts are
 * recomputed onto the question row. One test changes the shared config row and always sets
 * QuestionNeedToAudit back to '0', which SiteTests.SettingsAreRead expects. Comments are listed
 * with and without a top count and counted, with an empty filter counting none.
 */
using System;
using BLL;
using Webdisk.DBUtility;
using Webdisk.Model;
using Xunit;
using static Webdisk.Tests.TestDb;

namespace Webdisk.Tests
{
    /// <summary>
    /// 问题、答案、评论
    /// </summary>
    public class QuestionTests
    {
        private readonly QuestionBLL questions = new QuestionBLL();
        private readonly AnserBLL answers = new AnserBLL();

        [Fact]
        public void QuestionsAreAddedListedAuditedAndDeleted()
        {
            string user = NewUser();
            // Add returns the new question id, used by every later call.
            int id = questions.Add(new QuestionModel { Title = "t", Content = "c", UserName = user });
            Assert.True(questions.Update(new QuestionModel { ID = id, Title = "title", Content = "c", UserName = user }));
            // Takes the audit flag and an id list, and returns the number of rows changed.
            Assert.Equal(1, questions.UpdateQuestionAudit("Y", id.ToString()));
            int total;
            Assert.Equal("Y", questions.GetQuestionDataTable(1, 10, "username='" + user + "'", "id", out total).Rows[0]["isaudit"]);
            Assert.Equal("title", questions.GetQuestionInfo("id=" + id).Rows[0]["title"]);
            Assert.True(questions.Delete(id));
            Assert.False(questions.Exists(id));
        }

        [Fact]
        public void AnswersAreCountedOnTheirQuestion()
        {
            string user = NewUser();
            string question = questions.Add(new QuestionModel { Title = "t", UserName = user }).ToString();
            int first = answers.Add(new AnserModel { QuestionID = question, Content = "a", UserName = user });
            int second = answers.Add(new AnserModel { QuestionID = question, Content = "b", UserName = user });
            // Recounts the question's answers and stores 2 in answercount.
            answers.UpdateAnswerCount(question);
            Assert.Equal(2, questions.GetQuestionInfo("id=" + question).Rows[0]["answercount"]);
            // Both ids in one comma-separated list mark 2 rows.
            Assert.Equal(2, answers.UpdateAnswerAudit("Y", first + "," + second));
            int total;
            // Ordered by id, Rows[1] is the second answer, showing the audit reached both.
            Assert.Equal("Y", answers.GetAnswerDataTable(1, 10, "questionid='" + question + "'", "id", out total).Rows[1]["isaudit"]);
            Assert.True(answers.Update(new AnserModel { ID = first, QuestionID = question, Content = "new" }));
            Assert.Equal("new", answers.GetAnswerInfor("id=" + first).Rows[0]["content"]);
            Assert.True(answers.DeleteList(first + "," + second));
            Assert.False(answers.Exists(second));
        }

        [Fact]
        public void AuditFollowsTheSettingAndNeedsIds()
        {
            try
            {
                DbHelper.ExecuteSql("update config set QuestionNeedToAudit='1'");
                Assert.True(questions.IsNeedAudit());
                DbHelper.ExecuteSql("update config set QuestionNeedToAudit='0'");
                Assert.False(questions.IsNeedAudit());
            }
            finally
            {
                // Runs even when an assert fails, so the shared setting never stays at '1' for
                // later tests.
                DbHelper.ExecuteSql("update config set QuestionNeedToAudit='0'");
            }
            int id = questions.Add(new QuestionModel { Title = "t", UserName = NewUser() });
            // Empty or null id lists change 0 rows, and the new question keeps its default "N".
            Assert.Equal(0, questions.UpdateQuestionAudit("Y", ""));
            Assert.Equal(0, answers.UpdateAnswerAudit("Y", null));
            Assert.Equal("N", questions.GetQuestionInfo("id=" + id).Rows[0]["isaudit"]);
            // A question id holding a single quote must pass through UpdateAnswerCount without
            // throwing; Record.Exception returns null when no exception is thrown.
            answers.Add(new AnserModel { QuestionID = "O'1", Content = "a" });
            Assert.Null(Record.Exception(() => answers.UpdateAnswerCount("O'1")));
        }

        [Fact]
        public void CommentsAreListedAndCounted()
        {
            FileCommentsBLL comments = new FileCommentsBLL();
            string user = NewUser();
            int file = File(user, "/", "a.txt");
            foreach (string text in new[] { "one", "two", "three" })
                comments.Add(new FileCommentsModel { FileID = file, UserName = user, Content = text });
            string where = "fileid=" + file;
            Assert.Equal(3, comments.GetList(where).Rows.Count);
            // Top 2 ordered "id desc" gives the last added, "three", first and only 2 rows.
            Assert.Equal("three", comments.GetList(2, where, "id desc").Rows[0]["content"]);
            Assert.Equal(2, comments.GetList(2, where, "id desc").Rows.Count);
            Assert.Equal(3L, comments.GetFileCommentsCount(where).Rows[0]["count"]);
            // An empty filter counts 0 comments rather than all of them.
            Assert.Equal(0L, comments.GetFileCommentsCount("").Rows[0]["count"]);
            Assert.Equal("a.txt", comments.GetFileInfo("id=" + file).Rows[0]["filename"]);
            int id = (int)comments.GetList(where).Rows[0]["id"];
            Assert.True(comments.Update(new FileCommentsModel { ID = id, FileID = file, Content = "uno" }));
            Assert.True(comments.Delete(id));
            Assert.False(comments.Exists(id));
            // Deletes the two comments left by joining their ids with commas.
            Assert.True(comments.DeleteList(string.Join(",", Array.ConvertAll(comments.GetList(where).Select(), r => r["id"]))));
        }
    }
}
