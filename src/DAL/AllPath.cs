/*
 * Builds SQL text for AllPath file and folder rows and passes it, with Npgsql parameters where
 * used, to DbHelper for reads, paging or updates. A folder is a row with a null filename, located
 * by postion plus dirname; a file is located by postion plus filename. Contents below a folder are
 * found by matching postion against the folder path followed by '/%'. Sharing lives in sixteen
 * share columns holding comma-bracketed id lists, plus the Share and root flags; ChangeShare reads
 * the matching rows first and then updates each one. Pick and upload codes are random six-digit
 * strings, redrawn until unused. Many methods splice a caller's condition string straight into the
 * SQL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Npgsql;
using Webdisk.DBUtility;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类AllPath：文件和文件夹（Postion 为所在文件夹，如 "/" 或 "/a/b/"）
    /// </summary>
    public class AllPath
    {
        /// <summary>
        /// 带角色列的字段（角色由 UpdateFileRole 按共享列算出）
        /// </summary>
        private const string RoleFields = "AllPath.*, '' as role";

        /// <summary>
        /// 四级共享的机构/部门/工作组/用户列
        /// </summary>
        private static readonly string[] ShareColumns = (from level in "1234"
            from target in new[] { "company", "dept", "workgroup", "user" }
            select "share" + level + target).ToArray();

        /// <summary>
        /// 取消共享时清空的列
        /// </summary>
        private static readonly string ClearShareSql = "Share=0, root=null, " + string.Join(", ", ShareColumns.Select(c => c + "=null"));

        /// <summary>
        /// 关联文件：Relevance r 的 FileID 关联到 AllPath a
        /// </summary>
        private const string RelevanceTable = "Relevance r join AllPath a on a.id=r.relevanceid";

        /// <summary>
        /// 被关联文件：AllPath a 关联到 Relevance r 的 RelevanceID
        /// </summary>
        private const string BeRelevanceTable = "Relevance r join AllPath a on a.id=r.fileid";

        /// <summary>
        /// 关联查询字段（rid 为关联记录id）
        /// </summary>
        private const string RelevanceFields = "a.*, r.id as rid, r.tag";

        #region 我的网盘

        /// <summary>
        /// 根据条件获取AllPathDataSet
        /// </summary>
        public DataSet GetAllPathDataSet(string strWhere)
        {
            return DbHelper.Query("select * from AllPath" + DbHelper.Where(strWhere));
        }

        /// <summary>
        /// 根据条件获取带角色列的DataTable
        /// </summary>
        public DataTable GetAllPathDataTable(string strWhere)
        {
            // Returns the same rows as GetAllPathDataSet, but ordered by id and with the empty
            // role column added.
            return DbHelper.GetTable("select " + RoleFields + " from AllPath" + DbHelper.Where(strWhere) + " order by id");
        }

        /// <summary>
        /// 根据条件获取带角色列的DataTable
        /// </summary>
        public DataTable GetAllpathDataTable(string strWhere)
        {
            // Differs from GetAllPathDataTable only in the case of one letter, and delegates to
            // it.
            return GetAllPathDataTable(strWhere);
        }

        /// <summary>
        /// 分页获取AllPath
        /// </summary>
        public DataTable GetAllpathPageing(string strWhere, int PageIndex, int PageSize, string PageSort, out int RecordCount)
        {
            // Passes '*' as the field list, so these rows lack the role column that the paged
            // GetAllPathDataTable adds.
            return GetAllpathPageing("*", strWhere, PageIndex, PageSize, PageSort, out RecordCount);
        }

        /// <summary>
        /// 分页获取AllPath(指定字段)
        /// </summary>
        public DataTable GetAllpathPageing(string strFld, string strWhere, int PageIndex, int PageSize, string PageSort, out int RecordCount)
        {
            // DbHelper.GetPage takes the sort before the page index and size, which is the reverse
            // of this method's parameter order.
            return DbHelper.GetPage(strFld, "AllPath", strWhere, PageSort, PageIndex, PageSize, out RecordCount);
        }

        /// <summary>
        /// 分页获取带角色列的AllPath
        /// </summary>
        public DataTable GetAllPathDataTable(int page, int pageSize, string strWhere, string sort, out int totalCount)
        {
            return DbHelper.GetPage(RoleFields, "AllPath", strWhere, sort, page, pageSize, out totalCount);
        }

        /// <summary>
        /// 分页获取任意表的指定字段
        /// </summary>
        public DataTable GetAllPathDataSet(int page, int rows, string field, string table, string strWhere, string sort, out int recordCount)
        {
            // field and table go straight into the SQL text, so any column list, table or join
            // text is accepted here.
            return DbHelper.GetPage(field, table, strWhere, sort, page, rows, out recordCount);
        }

        /// <summary>
        /// 分页获取任意表的指定字段，未给排序时按主键排序
        /// </summary>
        public DataTable GetAllPathDataTablePage(int page, int pageSize, string fields, string key, string table, string strWhere,
            string sort, out int recordCount)
        {
            // A null or empty sort falls back to the key column; for example, sort '' with key
            // 'id' pages ordered by id.
            return DbHelper.GetPage(fields, table, strWhere, string.IsNullOrEmpty(sort) ? key : sort, page, pageSize, out recordCount);
        }

        /// <summary>
        /// 分页获取日志表
        /// </summary>
        public DataTable GetAdminLogDataTable(int page, int pageSize, string strWhere, string sort, out int totalCount)
        {
            // Reads the Admin_Log table rather than AllPath; the example program uses this to page
            // through a user's log.
            return DbHelper.GetPage("*", "Admin_Log", strWhere, sort, page, pageSize, out totalCount);
        }

        /// <summary>
        /// 用户自己的文件目录(TeamPath)，没有设置时无行
        /// </summary>
        public DataTable GetUserTempPath(string userName)
        {
            // The Reg column is uusername. A TeamPath that is null also fails the <>'' test in
            // SQL, so a null TeamPath yields no row just as an empty one does.
            return DbHelper.GetTable("select TeamPath from Reg where uusername=@user and TeamPath<>''", DbHelper.P("user", userName));
        }

        /// <summary>
        /// 配置中的用户目录(userpath)
        /// </summary>
        public DataTable GetConfigUserPath()
        {
            return DbHelper.GetTable("select userpath from config");
        }

        /// <summary>
        /// 获取用户的Reg行（机构、部门）
        /// </summary>
        public DataTable GetRegDataTable(string userName)
        {
            return DbHelper.GetTable("select * from Reg where uusername=@user", DbHelper.P("user", userName));
        }

        /// <summary>
        /// 获取新建的文件夹
        /// </summary>
        public DataTable GetNewFolderDataTable(string userName, string postion, string dirName)
        {
            // Requiring a null filename excludes a file that shares the folder's name; for
            // example, a folder docs at the root is found with postion '/' and dirName 'docs'.
            return DbHelper.GetTable("select " + RoleFields + " from AllPath where username=@user and postion=@postion and dirname=@dir and filename is null",
                DbHelper.P("user", userName), DbHelper.P("postion", postion), DbHelper.P("dir", dirName));
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public int DeleteAllPath(string strWhere)
        {
            // The text always contains 'where', so an empty strWhere produces invalid SQL rather
            // than a statement without a filter.
            return DbHelper.ExecuteSql("delete from AllPath where " + strWhere);
        }

        /// <summary>
        /// 删除数据，isRecycle 时放入回收站(isdel=1)
        /// </summary>
        public int DeleteAllPaht(string strWhere, bool isRecycle)
        {
            // When isRecycle is false, rows are removed for good through DeleteAllPath; when it is
            // true, they only get isdel=1, so they stay in the table and GetTrash lists them.
            if (!isRecycle)
                return DeleteAllPath(strWhere);
            return DbHelper.ExecuteSql("update AllPath set isdel=1 where " + strWhere);
        }

        /// <summary>
        /// 用户回收站
        /// </summary>
        public DataSet GetTrash(string userName)
        {
            // Lists only the given user's rows with isdel=1, returning four columns ordered by id.
            return DbHelper.Query("select id, Postion, DirName, FileName from AllPath where username=@user and isdel=1 order by id",
                DbHelper.P("user", userName));
        }

        /// <summary>
        /// 更新文件：strSet 为 set 部分，strAndWhere 以 and 开头
        /// </summary>
        public int UpdateFile(string strSet, string strAndWhere)
        {
            // The 'where 1=1' prefix lets strAndWhere be empty, which updates every row, or start
            // with 'and'; for example, ' and id=5' gives 'where 1=1  and id=5'.
            return DbHelper.ExecuteSql("update AllPath set " + strSet + " where 1=1 " + strAndWhere);
        }

        /// <summary>
        /// 获取所在文件夹的行
        /// </summary>
        public DataTable GetParentInfo(string id)
        {
            // A parent is a folder row of the same user whose postion, dirname and '/' join to the
            // child's postion; for example, child postion '/a/b/' matches a parent with postion
            // '/a/' and dirname 'b'. The id is compared as text.
            return DbHelper.GetTable("select p.* from AllPath c join AllPath p on p.username=c.username and p.filename is null " +
                "and p.postion||coalesce(p.dirname||'/','')=c.postion where c.id::text=@id", DbHelper.P("id", id));
        }

        /// <summary>
        /// 用户的文件数和文件大小
        /// </summary>
        public DataTable GetUserDir(string userName)
        {
            // Counts only file rows, those with a non-null filename, and has no isdel filter, so
            // binned files are included. coalesce gives a size of 0 instead of null when the user
            // has no files.
            return DbHelper.GetTable("select count(*) as filecount, coalesce(sum(filesize),0)::bigint as filesize from AllPath " +
                "where username=@user and filename is not null", DbHelper.P("user", userName));
        }

        /// <summary>
        /// 用户空间信息
        /// </summary>
        public DataTable GetUserSpaceInfo(string strWhere)
        {
            return DbHelper.GetTable("select uusername, space, usespace from Reg" + DbHelper.Where(strWhere) + " order by id");
        }

        /// <summary>
        /// 网站帐号(config.gguser)的Reg行
        /// </summary>
        public DataTable GetGGSpaceUserName()
        {
            // The subquery must yield a single row; if config holds more than one row, PostgreSQL
            // raises an error.
            return DbHelper.GetTable("select * from Reg where uusername=(select gguser from config)");
        }

        /// <summary>
        /// 网站帐号(config.gguser)
        /// </summary>
        public string GetGGuser()
        {
            // Convert.ToString turns a null or DBNull result into an empty string.
            return Convert.ToString(DbHelper.GetSingle("select gguser from config"));
        }

        #endregion

        #region 共享和资源库

        /// <summary>
        /// 发布到资源库(Share=1)
        /// </summary>
        public int UpateAllPathShare(string ids)
        {
            // ids goes through DbHelper.Ids and is matched with any(@ids); MarkShare builds this
            // kind of string by joining ids with commas.
            return DbHelper.ExecuteSql("update AllPath set Share=1 where id=any(@ids)", DbHelper.P("ids", DbHelper.Ids(ids)));
        }

        /// <summary>
        /// 共享资源列表
        /// </summary>
        public DataSet GetShareAllPathDataSet()
        {
            return DbHelper.Query("select * from AllPath where Share=1 order by id");
        }

        /// <summary>
        /// 按条件获取共享资源
        /// </summary>
        public DataSet GetAllPathDataSet2(string strWhere)
        {
            // strWhere is wrapped in parentheses so that an 'or' inside it cannot get around the
            // Share=1 filter.
            return DbHelper.Query("select * from AllPath where Share=1 and (" + strWhere + ") order by id");
        }

        /// <summary>
        /// 分页获取各用户共享文件的个数和大小
        /// </summary>
        public DataTable GetAllpathPageingSpace(string strWhere, int PageIndex, int PageSize, string PageSort, out int RecordCount)
        {
            // Grouping happens inside the derived table t, so paging and sorting apply to the
            // per-user totals; the condition passed to GetPage is null because the filter is
            // already inside t.
            return DbHelper.GetPage("*", "(select username, count(*) as filecount, coalesce(sum(filesize),0)::bigint as filesize from AllPath " +
                "where Share=1 and filename is not null and (" + strWhere + ") group by username) t", null, PageSort, PageIndex, PageSize, out RecordCount);
        }

        /// <summary>
        /// 分页获取共享资源
        /// </summary>
        public DataTable GetShareFileDataTable(int page, int pageSize, string strWhere, string sort, out int totalCount)
        {
            // Parentheses keep the caller's condition from overriding Share=1, the same as in
            // GetAllPathDataSet2.
            return DbHelper.GetPage("*", "AllPath", "Share=1 and (" + strWhere + ")", sort, page, pageSize, out totalCount);
        }

        /// <summary>
        /// 下载次数加一
        /// </summary>
        public void updateDownloadCount(string fileId)
        {
            // coalesce makes a null count become 1 instead of staying null; fileId must equal the
            // id's text form exactly.
            DbHelper.ExecuteSql("update AllPath set downloadcount=coalesce(downloadcount,0)+1 where id::text=@id", DbHelper.P("id", fileId));
        }

        /// <summary>
        /// 按路径(用户名+Postion+FileName)下载次数加一
        /// </summary>
        public void updateDownloadCountByPath(string filePath)
        {
            // filePath must be the username, postion and filename joined together; for example,
            // 'alice' + '/docs/' + 'a.txt' gives 'alice/docs/a.txt'. Folder rows have a null
            // filename, so they never match.
            DbHelper.ExecuteSql("update AllPath set downloadcount=coalesce(downloadcount,0)+1 where username||postion||filename=@path",
                DbHelper.P("path", filePath));
        }

        /// <summary>
        /// 取消一个文件或文件夹的共享，overshare 时连同文件夹的内容
        /// </summary>
        public bool cancelFileOrDir(string fileName, string dirName, string userName, bool overshare)
        {
            // dirName is the postion holding the item, and fileName is matched against filename or
            // dirname. With overshare, dirName '/a/' and fileName 'b' also clear every row whose
            // postion is like '/a/b/%'. Returns true when any row changed.
            return DbHelper.ExecuteSql("update AllPath set " + ClearShareSql + " where username=@user and ((postion=@postion and " +
                "(filename=@name or dirname=@name))" + (overshare ? " or postion like @sub" : "") + ")",
                DbHelper.P("user", userName), DbHelper.P("postion", dirName), DbHelper.P("name", fileName),
                DbHelper.P("sub", dirName + fileName + "/%")) > 0;
        }

        /// <summary>
        /// 取消文件的共享
        /// </summary>
        public int CancelShareFile(string ids)
        {
            return DbHelper.ExecuteSql("update AllPath set " + ClearShareSql + " where id=any(@ids)", DbHelper.P("ids", DbHelper.Ids(ids)));
        }

        /// <summary>
        /// 取消文件夹的共享，overShare 时连同文件夹的内容
        /// </summary>
        public int CancelShareDirection(string userfile, bool overShare)
        {
            // With overShare, the row d with this id supplies the prefix: d.postion, d.dirname and
            // '/'. For a file, dirname is null, so the prefix is null and only the row itself is
            // cleared.
            return DbHelper.ExecuteSql("update AllPath set " + ClearShareSql + " where id::text=@id" + (overShare
                ? " or exists(select 1 from AllPath d where d.id::text=@id and d.username=AllPath.username and AllPath.postion like d.postion||d.dirname||'/%')"
                : ""), DbHelper.P("id", userfile));
        }

        /// <summary>
        /// 共享给机构、部门、工作组或用户：targets 的键为共享列(如 share2user)，值为逗号分隔的编号
        /// </summary>
        public bool Share(string username, string[] split, Hashtable targets, bool overshare)
        {
            return ChangeShare(username, split, targets, overshare, true);
        }

        /// <summary>
        /// 从共享列中去掉 targets 中的编号
        /// </summary>
        public bool ClearShare(string username, string[] split, Hashtable targets, bool overshare)
        {
            return ChangeShare(username, split, targets, overshare, false);
        }

        /// <summary>
        /// 按路径(Postion+名称)修改共享列，值保存为 ",a,b," 形式；共享的文件夹本身标记 Share=1、root='1'
        /// </summary>
        private bool ChangeShare(string username, string[] paths, Hashtable targets, bool overshare, bool add)
        {
            // count sums the rows changed across all paths, so the result is true when at least
            // one update changed a row.
            int count = 0;
            foreach (string path in paths)
            {
                // path is the postion plus the item's name, for example '/a/b'; coalesce picks
                // dirname for folders and filename for files. TrimEnd keeps '/a/b/' from becoming
                // '/a/b//%' in the overshare pattern.
                DataTable dt = DbHelper.GetTable("select * from AllPath where username=@user and (postion||coalesce(dirname,filename)=@path" +
                    (overshare ? " or postion like @sub" : "") + ")",
                    DbHelper.P("user", username), DbHelper.P("path", path), DbHelper.P("sub", path.TrimEnd('/') + "/%"));
                foreach (DataRow row in dt.Rows)
                {
                    List<NpgsqlParameter> parms = new List<NpgsqlParameter>() { DbHelper.P("id", row["id"]) };
                    List<string> sets = new List<string>();
                    foreach (string column in ShareColumns)
                    {
                        // Only columns present as keys in targets are touched, because the
                        // Hashtable indexer gives null for a missing key; the other share columns
                        // keep their stored values.
                        if (targets[column] == null)
                            continue;
                        // A stored ',3,7,' splits into ['3','7'], with the empty entries dropped;
                        // a null column gives an empty string and so an empty list.
                        List<string> ids = row[column].ToString().Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
                        foreach (string id in targets[column].ToString().Split(',', StringSplitOptions.RemoveEmptyEntries))
                        {
                            // Removing before adding keeps each id only once: adding 7 to
                            // ['3','7'] removes it and appends it again, giving ['3','7']. When
                            // add is false, the id is only removed.
                            ids.Remove(id);
                            if (add)
                                ids.Add(id);
                        }
                        sets.Add(column + "=@" + column);
                        // An emptied list is written as null rather than ',,'; for example,
                        // removing 3 from ',3,' stores null, while ['3','7'] is stored as ',3,7,'.
                        parms.Add(DbHelper.P(column, ids.Count == 0 ? null : "," + string.Join(",", ids) + ","));
                    }
                    // Only the folder row whose postion plus dirname equals path exactly, not its
                    // contents, gets Share=1 and root='1', and only when adding; clearing leaves
                    // these two columns alone.
                    if (add && row["filename"] is DBNull && row["postion"].ToString() + row["dirname"] == path)
                        sets.Add("Share=1, root='1'");
                    // A row that matched no target column and is not the shared folder is skipped,
                    // so an update with an empty set list is never sent.
                    if (sets.Count > 0)
                        count += DbHelper.ExecuteSql("update AllPath set " + string.Join(", ", sets) + " where id=@id", parms.ToArray());
                }
            }
            return count > 0;
        }

        /// <summary>
        /// 把这些文件的某一标记列设为某值
        /// </summary>
        private static bool SetMark(string column, string value, string ids)
        {
            // column is placed into the SQL text as a name; the callers below pass sharemark or
            // mark. Returns true when at least one row changed.
            return DbHelper.ExecuteSql("update AllPath set " + column + "=@value where id=any(@ids)",
                DbHelper.P("value", value), DbHelper.P("ids", DbHelper.Ids(ids))) > 0;
        }

        /// <summary>
        /// 标记为好友分享
        /// </summary>
        public bool MarkShare(string[] fileIds)
        {
            return SetMark("sharemark", "1", string.Join(",", fileIds));
        }

        /// <summary>
        /// 取消好友分享标记
        /// </summary>
        public bool CancelMarkShare(string[] fileIds)
        {
            return SetMark("sharemark", "0", string.Join(",", fileIds));
        }

        /// <summary>
        /// 资源推荐(mark=1)
        /// </summary>
        public bool MarkZY(string fileIds)
        {
            return SetMark("mark", "1", fileIds);
        }

        /// <summary>
        /// 取消资源推荐
        /// </summary>
        public bool CancelMarkZY(string fileIds)
        {
            return SetMark("mark", "0", fileIds);
        }

        /// <summary>
        /// 推荐资源
        /// </summary>
        public int UpdateRecommendZY(string strWhere, string isRecommend)
        {
            // strWhere is required, and the recommend value is stored exactly as the string given.
            return DbHelper.ExecuteSql("update AllPath set recommend=@recommend where " + strWhere, DbHelper.P("recommend", isRecommend));
        }

        /// <summary>
        /// 取消资源共享(Share=0)
        /// </summary>
        public int CancelShareResource(string ids)
        {
            // Unlike CancelShareFile, this resets only Share, so root and the sixteen share
            // columns keep their values.
            return DbHelper.ExecuteSql("update AllPath set Share=0 where id=any(@ids)", DbHelper.P("ids", DbHelper.Ids(ids)));
        }

        /// <summary>
        /// 分页获取别人共享给用户的文件夹(AllPath a, Reg r)
        /// </summary>
        public DataTable GetShareAllPathByUser(int page, int pageSize, string strWhere, out int recordCount)
        {
            // The two tables are listed without a join condition, so strWhere must relate a to r;
            // rows are ordered by a.id.
            return DbHelper.GetPage("a.*", "AllPath a, Reg r", strWhere, "a.id", page, pageSize, out recordCount);
        }

        #endregion

        #region 文件关联

        /// <summary>
        /// 关联文件列表
        /// </summary>
        public DataSet GetDataSetRelevanceFile(string ID)
        {
            // Filters on r.fileid: the file with this ID is the source, and the rows returned are
            // its targets, ordered by relevance record id.
            return DbHelper.Query("select " + RelevanceFields + " from " + RelevanceTable + " where r.fileid::text=@id order by r.id", DbHelper.P("id", ID));
        }

        /// <summary>
        /// 某页关联文件
        /// </summary>
        public DataSet GetDataSetRelevanceFilePage(int page, int rows, string ID, string sort, out int totalCounts)
        {
            // The @id in the condition text is bound through the parameter handed to GetPage, and
            // the page is returned through its table's DataSet.
            return DbHelper.GetPage(RelevanceFields, RelevanceTable, "r.fileid::text=@id", sort, page, rows, out totalCounts, DbHelper.P("id", ID)).DataSet;
        }

        /// <summary>
        /// 被关联文件列表(关联到这个文件的文件)
        /// </summary>
        public DataSet GetDataSetBeRelevanceFile(string ID)
        {
            // Filters on r.relevanceid, so the rows returned are the files whose links point at
            // this ID.
            return DbHelper.Query("select " + RelevanceFields + " from " + BeRelevanceTable + " where r.relevanceid::text=@id order by r.id", DbHelper.P("id", ID));
        }

        /// <summary>
        /// 按关联记录id取消关联
        /// </summary>
        public int DeleteRelevance(string ids)
        {
            // Removes only Relevance link records chosen by rid; the AllPath rows on both ends
            // stay.
            return DbHelper.ExecuteSql("delete from Relevance where id=any(@ids)", DbHelper.P("ids", DbHelper.Ids(ids)));
        }

        /// <summary>
        /// 分页获取关联文件(Relevance r, AllPath a)
        /// </summary>
        public DataTable GetDataSetRelevanceFilePageing(string strWhere, int PageIndex, int PageSize, string PageSort, out int RecordCount)
        {
            return DbHelper.GetPage(RelevanceFields, RelevanceTable, strWhere, PageSort, PageIndex, PageSize, out RecordCount);
        }

        /// <summary>
        /// 分页获取被关联文件(Relevance r, AllPath a)
        /// </summary>
        public DataTable GetBeRelevanceFilePageing(string strWhere, int PageIndex, int PageSize, string PageSort, out int RecordCount)
        {
            return DbHelper.GetPage(RelevanceFields, BeRelevanceTable, strWhere, PageSort, PageIndex, PageSize, out RecordCount);
        }

        #endregion

        #region 取件码和上传码

        /// <summary>
        /// 生成一个未被占用的六位码
        /// </summary>
        private static string NewCode(Func<string, bool> taken)
        {
            string code;
            do
            {
                // Next's upper bound is exclusive, so codes run from 100000 to 999999 and always
                // have six digits; the loop redraws until taken returns false.
                code = Random.Shared.Next(100000, 1000000).ToString();
            }
            while (taken(code));
            return code;
        }

        /// <summary>
        /// 按取件码查询文件
        /// </summary>
        public DataSet GetPickFile(string pickCode)
        {
            return DbHelper.Query("select * from AllPath where pickcode=@code order by id", DbHelper.P("code", pickCode));
        }

        /// <summary>
        /// 按文件Id查询文件
        /// </summary>
        public DataSet GetPickFileFromID(string fileId)
        {
            return DbHelper.Query("select * from AllPath where id::text=@id", DbHelper.P("id", fileId));
        }

        /// <summary>
        /// 文件(type 为 dir 时是文件夹)的备注
        /// </summary>
        public string GetFileNoteInfo(string username, string dir, string name, string type)
        {
            // A type of 'dir' selects the dirname column, and any other value selects filename; a
            // missing row or a null note gives an empty string.
            return Convert.ToString(DbHelper.GetSingle("select note from AllPath where username=@user and postion=@postion and " +
                (type == "dir" ? "dirname" : "filename") + "=@name",
                DbHelper.P("user", username), DbHelper.P("postion", dir), DbHelper.P("name", name)));
        }

        /// <summary>
        /// 取件码是否已被占用
        /// </summary>
        public bool ExistsFileByPickCode(string pickCode)
        {
            return Convert.ToInt32(DbHelper.GetSingle("select count(*) from AllPath where pickcode=@code", DbHelper.P("code", pickCode))) > 0;
        }

        /// <summary>
        /// 给条件下的文件一个新的取件码
        /// </summary>
        public int UpdatePickCode(string strWhere)
        {
            // One code is drawn per call, with ExistsFileByPickCode as the check for a code in
            // use, and every row matching strWhere receives that same code.
            return DbHelper.ExecuteSql("update AllPath set pickcode=@code where " + strWhere, DbHelper.P("code", NewCode(ExistsFileByPickCode)));
        }

        /// <summary>
        /// 持有该上传码的文件夹
        /// </summary>
        public DataTable ExistUploadCode(string code)
        {
            return DbHelper.GetTable("select * from AllPath where uploadcode=@code", DbHelper.P("code", code));
        }

        /// <summary>
        /// 分页获取有上传码的文件夹，fileIds 不为空时只取这些
        /// </summary>
        public DataTable GetUploadCodes(int page, int pageSize, string fileIds, string strWhere, string orderBy, out int totalCount)
        {
            // Each optional part is added only when given; for example, fileIds '3,5' with a
            // condition gives 'uploadcode is not null and id=any(@ids) and (...)'. The ids
            // parameter is passed even when the text does not use it.
            string where = "uploadcode is not null" + (string.IsNullOrEmpty(fileIds) ? "" : " and id=any(@ids)")
                + (string.IsNullOrEmpty(strWhere) ? "" : " and (" + strWhere + ")");
            return DbHelper.GetPage("*", "AllPath", where, orderBy, page, pageSize, out totalCount, DbHelper.P("ids", DbHelper.Ids(fileIds)));
        }

        /// <summary>
        /// 给条件下的文件夹一个新的上传码
        /// </summary>
        public int UpdateCode(string strWhere)
        {
            return DbHelper.ExecuteSql("update AllPath set uploadcode=@code where " + strWhere,
                DbHelper.P("code", NewCode(code => ExistUploadCode(code).Rows.Count > 0)));
        }

        /// <summary>
        /// 取消上传码
        /// </summary>
        public int CancelUploadCode(string strWhere)
        {
            return DbHelper.ExecuteSql("update AllPath set uploadcode=null where " + strWhere);
        }

        /// <summary>
        /// 按ID查询上传码的文件夹
        /// </summary>
        public DataSet GetUploadCodeFileFromID(string id)
        {
            // Runs the same query as GetPickFileFromID, and the row returned is not checked for an
            // upload code.
            return GetPickFileFromID(id);
        }

        #endregion
    }
}
