/*
 * Business logic over the AllPath records of a web disk: it queries, pages, shares, restores and
 * deletes file and folder rows and turns raw rows into display rows, mostly by delegating to one
 * shared data-access object. Read methods replace an empty filter with one that matches every row.
 * Update and delete methods replace it with one that matches none. Three methods share one
 * pattern: the two TransData overloads and UpdateFileRole copy each source row into a cloned
 * table, then overwrite columns with display values. Those values are kind names, formatted sizes,
 * HTML links, resolved URLs and a computed access role. Trash removal deletes database rows first
 * and then the matching disk entries, ignoring file-system errors.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Webdisk.DBUtility;
using Webdisk.DAL;
using Webdisk.Model;
using System.IO;

namespace BLL
{
    /// <summary>
    /// 业务逻辑类AllPathBLL 的摘要说明
    /// </summary>
    public class AllPathBLL
    {
        /// <summary>
        /// One data-access instance serves every call on this object; most public methods forward
        /// to it, some after adjusting the filter.
        /// </summary>
        Webdisk.DAL.AllPath dal = new Webdisk.DAL.AllPath() ;

        /// <summary>
        /// Default columns whose stored ids the first TransData overload replaces with kind names
        /// through showkind. That overload copies the list before removing km and nj, so this field
        /// stays unchanged across calls.
        /// </summary>
        private List<string> paras = new List<string>() { "jcvar", "km", "nj" };

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles single quotes so the value can sit inside a '...' SQL literal; for example
            // O'Neil becomes O''Neil. A null input is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

        #region 日志Allpath

        /// <summary>
        /// 根据条件获取AllPathDataSet
        /// </summary>
        public DataSet GetAllPathDataSet(string strWhere)
        {
            // An empty or null filter becomes " 1=1 " so the query returns every row instead of
            // building a WHERE clause with nothing in it. The other read methods below follow the
            // same rule.
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=1 ";
            return dal.GetAllPathDataSet(strWhere);
        }

        /// <summary>
        /// 根据条件获取AllPathDataSet(共享中的指定资源库查看相应资源数)
        /// </summary>
        public DataSet GetAllPathDataSet2(string strWhere)
        {
            // Same match-all default as above; only the data-access query differs.
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=1 ";
            return dal.GetAllPathDataSet2(strWhere);
        }

        /// <summary>
        /// 根据条件获取DataTable
        /// </summary>
        public DataTable GetAllpathPageing(string strWhere,int PageIndex,int PageSize,string PageSort,out int RecordCount)
        {
            // The paging overloads take PageIndex, PageSize and PageSort and hand them through
            // unchanged; RecordCount is filled by the data layer with the total match count, not
            // the page size.
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=1 ";
            return dal.GetAllpathPageing(strWhere,PageIndex,PageSize,PageSort,out RecordCount);
        }

        /// <summary>
        /// 根据条件获取DataTable，计算共享文件大小
        /// </summary>
        public DataTable GetAllpathPageingSpace(string strWhere, int PageIndex, int PageSize, string PageSort, out int RecordCount)
        {
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=1 ";
            return dal.GetAllpathPageingSpace(strWhere, PageIndex, PageSize, PageSort, out RecordCount);
        }

        /// <summary>
        /// 根据条件获取DataTable(指定字段)
        /// </summary>
        public DataTable GetAllpathPageing(string strFld, string strWhere, int PageIndex, int PageSize, string PageSort, out int RecordCount)
        {
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=1 ";
            return dal.GetAllpathPageing(strFld, strWhere, PageIndex, PageSize, PageSort,out RecordCount);
        }

        /// <summary>
        ///增加共享资源 更新数据
        /// </summary>
        public int UpateAllPathShare(string ids)
        {
            // The ids string goes to the data layer as given, with no parsing or validation here.
            return dal.UpateAllPathShare(ids);
        }

        /// <summary>
        /// 获取共享资源列表
        /// </summary>
        public DataSet GetShareAllPathDataSet()
        {
            return dal.GetShareAllPathDataSet();
        }

        /// <summary>
        /// 更新文件下载次数
        /// </summary>
        public void updateDownloadCount(string fileId)
        {
            dal.updateDownloadCount(fileId);
        }

        /// <summary>
        /// 根据文件路径更新文件下载次数
        /// </summary>
        public void updateDownloadCountByPath(string filePath)
        {
            dal.updateDownloadCountByPath(filePath);
        }


        #endregion

        #region 文件关联查询

        /// <summary>
        /// 获取关联文件列表
        /// </summary>
        public DataSet GetDataSetRelevanceFile(string ID)
        {
            return dal.GetDataSetRelevanceFile(ID);
        }

        /// <summary>
        /// 获取某页关联文件
        /// </summary>
        public DataSet GetDataSetRelevanceFilePage(int page, int rows, string ID, string sort, out int totalCounts)
        {
            return dal.GetDataSetRelevanceFilePage(page, rows, ID, sort, out totalCounts);
        }

        /// <summary>
        /// 获取被关联文件列表
        /// </summary>
        public DataSet GetDataSetBeRelevanceFile(string ID)
        {
            return dal.GetDataSetBeRelevanceFile(ID);
        }

        /// <summary>
        /// 取消关联
        /// </summary>
        public int DeleteRelevance(string ids)
        {
            return dal.DeleteRelevance(ids);
        }

        /// <summary>
        /// 共享资源
        /// </summary>
        /// <param name="page"></param>
        /// <param name="rows"></param>
        /// <param name="field"></param>
        /// <param name="kind"></param>
        /// <param name="strWhere2"></param>
        /// <param name="strCmd"></param>
        /// <param name="sort"></param>
        /// <param name="recordCount"></param>
        /// <returns></returns>
        public DataTable getShareFile(int page, int rows, string field, string kind, string strWhere2, string strCmd,
            string sort, out int recordCount)
        {
            // Steps: build the share filter, add the optional kind filter, fetch one page from
            // AllPath joined to kind, then convert codes to display text.
            DataTable dt;

            //重新修改了资源的共享规则，如果是机构管理员，只能看到没有设置权限的
            string strAccountType = string.Empty;
            // Every row must be shared and name a file, which leaves out folder rows. strWhere2 is
            // appended as is, so it must start with its own " and ".
            string strSqlWhere = " AllPath.Share=1 and AllPath.FileName is not null " + strWhere2;
            RegDAL regDal = new RegDAL();
            // The returned string is pasted into an IN (...) list, so it must already be a valid
            // comma-separated list of role values.
            strAccountType = regDal.GetNotShareSHRole();//取到有管理权的学校身份
            // With roles present, a row passes when its owner holds one of those roles and its
            // mark is 0, empty or null, or when its mark is 1. With no roles, only mark '1' rows
            // pass.
            if (strAccountType.Length > 0)
            {
                strSqlWhere += " and ((exists(select r.uusername from Reg r where role in(" + strAccountType + ") and " +
                    "r.uusername=username) and (mark='0' or mark='' or mark is null)) or mark=1)";
            }
            else
            {
                strSqlWhere += " and mark='1'";
            }

            // An empty kind adds no kind filter.
            if (string.IsNullOrEmpty(kind))
            { 
                ;
            }
            else
            {
                long kindId;
                // Only a numeric kind filters. The id matches the kind itself and every kind whose
                // root is that id; for example kind "5" keeps rows with kind 5 and rows of kinds
                // rooted at 5. A non-numeric value is ignored, so no kind filter is added.
                if (long.TryParse(kind, out kindId))
                {
                    strSqlWhere += string.Format(" and AllPath.kind in (select kind.id from kind where kind.id={0} or kind.root={0}) ", kindId);
                }
            }

            // The left join keeps AllPath rows even when their kind id has no kind row.
            dt = dal.GetAllPathDataSet(page, rows, field, "allpath left join kind on AllPath.kind=kind.id ",
                strSqlWhere, sort, out recordCount);

            // showFilename is true, so file names come back as HTML links and the kind columns as
            // text.
            dt = TransData(paras, dt, true);

            return dt;
        }

        /// <summary>
        /// 资源列表
        /// </summary>
        /// <param name="page"></param>
        /// <param name="rows"></param>
        /// <param name="field"></param>
        /// <param name="where"></param>
        /// <param name="recordCount"></param>
        public DataTable getZYFile(int page, int rows, string field, string where,
            string sort, out int recordCount)
        {
            // Same paging call as getShareFile, but on the bare allpath table with the caller's
            // filter used unchanged.
            DataTable dt = dal.GetAllPathDataSet(page, rows, field, "allpath",
                where, sort, out recordCount);
            dt = TransData(paras, dt, true);

            return dt;
        }

        /// <summary>
        /// 格式化内容
        /// </summary>
        /// <param name="dataSource"></param>
        public DataTable TransData(List<string> paras, DataTable dataSource, bool showFilename)
        {
            // Copying the list lets km and nj be removed below without changing the caller's list
            // or the shared field.
            paras = new List<string>(paras);
            // Clone copies the schema with no rows. Column types can therefore still change here;
            // they could not once rows are present.
            DataTable dt = dataSource.Clone();
            // The source must contain a jcvar column. It and the columns below are switched to
            // object so text values such as kind names and "1.5 KB" can replace numeric ids and
            // sizes.
            dt.Columns["jcvar"].DataType = typeof(object);
            if (dt.Columns.Contains("filesize"))
                dt.Columns["filesize"].DataType = typeof(object);
            if (dt.Columns.Contains("zykind"))
                dt.Columns["zykind"].DataType = typeof(object);
            if (dt.Columns.Contains("zyType"))
                dt.Columns["zyType"].DataType = typeof(object);
            // km and nj are converted only as a pair. If either is missing, both are dropped from
            // the conversion list.
            if (dt.Columns.Contains("km") && dt.Columns.Contains("nj"))
            {
                dt.Columns["km"].DataType = typeof(object);
                dt.Columns["nj"].DataType = typeof(object);
            }
            else
            {
                // Removing them keeps the loop below from looking them up; a missing column would
                // be skipped there anyway by its Contains check.
                paras.Remove("km");
                paras.Remove("nj");
            }

            // Each source row is added in order, so row i of the result always matches row i of
            // the source and the two can be indexed together.
            for (int i = 0; i < dataSource.Rows.Count; i++)
            {

                //添加行
                dt.Rows.Add(dataSource.Rows[i].ItemArray);

                // The link is built only when filename, id and note columns all exist and the name
                // is not empty; otherwise the raw name stays.
                if (showFilename && dt.Columns.Contains("filename") && dt.Columns.Contains("id") && dt.Columns.Contains("note") && !string.IsNullOrEmpty(dataSource.Rows[i]["filename"].ToString()))
                {
                    dt.Rows[i]["filename"] = ShowFileName(dataSource.Rows[i]["filename"].ToString(), dataSource.Rows[i]["id"].ToString(), dataSource.Rows[i]["note"].ToString());
                }
                // Empty values are left as they are. Non-empty ones are replaced by the kind text
                // that showkind looks up, one KindBLL query per value.
                foreach (string para in paras)
                {
                    if (dt.Columns.Contains(para) && !string.IsNullOrEmpty(dataSource.Rows[i][para].ToString()))
                    {
                        dt.Rows[i][para] = showkind(dataSource.Rows[i][para].ToString());
                    }
                }
                // zykind is read from the copied row and replaced by the menu text from
                // KindBLL.GetZYMenu.
                if (dt.Columns.Contains("zykind") && !string.IsNullOrEmpty(dataSource.Rows[i]["zykind"].ToString()))
                    dt.Rows[i]["zykind"] = showZYMenu(dt.Rows[i]["zykind"].ToString());

                if (dt.Columns.Contains("zytype") && !string.IsNullOrEmpty(dataSource.Rows[i]["zytype"].ToString()))
                    dt.Rows[i]["zytype"] = showkind(dt.Rows[i]["zytype"].ToString());

                // A non-empty filesize must parse as a long, or long.Parse throws and the whole
                // conversion stops.
                if (dt.Columns.Contains("filesize") && !string.IsNullOrEmpty(dt.Rows[i]["filesize"].ToString()))
                    dt.Rows[i]["filesize"] = ShowSize(long.Parse(dt.Rows[i]["filesize"].ToString()));
            }
            return dt;
        }

        public string ShowFileName(string fileName, string fileId, string note)
        {
            // Trimming the name also trims the link text. For a name with no dot, LastIndexOf
            // returns -1, so the extension is the whole lower-cased name.
            fileName = fileName.Trim();
            string afterLink = "";
            string linkAttributes = "";
            string link = fileName;
            //取出文件扩展名
            string fileExt = fileName.ToLower().Substring(fileName.LastIndexOf(".") + 1,
               fileName.Length - (fileName.LastIndexOf(".") + 1));
            // The result is an anchor to ResourceDetail.aspx carrying the file id, with the
            // trimmed name as its text; linkAttributes is empty, so the tag has no extra
            // attributes.
            link = string.Format(@"<a{1} href='ResourceDetail.aspx?fileid={2}' class='files'>{4}</a>", fileName, linkAttributes, fileId, fileExt, link);
            if(note.Length>12)
            note = note.Replace(note.Substring(4, note.Length - 8), "……");
            // afterLink stays empty, so only the anchor is returned.
            return link + afterLink;
        }

        /// <summary>
        /// 将ID值换成String类型的值
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string showkind(string id)
        {
            // Creates a new KindBLL on each call; TransData calls this once per non-empty cell, so
            // large tables mean many lookups.
            KindBLL bll = new KindBLL();
            return bll.GetKindzy(id);

        }

        /// <summary>
        /// 获取资料库目录
        /// </summary>
        public string showZYMenu(string zyId)
        {
            // Same per-call KindBLL lookup as showkind, using the menu query.
            KindBLL bll = new KindBLL();
            return bll.GetZYMenu(zyId);
        }

        /// <summary>
        /// 获取关联资源[分页]
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <param name="PageSort"></param>
        /// <param name="RecordCount"></param>
        /// <returns></returns>
        public DataTable GetDataSetRelevanceFilePageing(string strWhere, int PageIndex, int PageSize, string PageSort, out int RecordCount)
        {
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=1 ";
            return dal.GetDataSetRelevanceFilePageing(strWhere, PageIndex, PageSize, PageSort, out RecordCount);
        }

        /// <summary>
        /// 获取被关联资源[分页]
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <param name="PageSort"></param>
        /// <param name="RecordCount"></param>
        /// <returns></returns>
        public DataTable GetBeRelevanceFilePageing(string strWhere, int PageIndex, int PageSize, string PageSort, out int RecordCount)
        {
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=1 ";
            return dal.GetBeRelevanceFilePageing(strWhere, PageIndex, PageSize, PageSort, out RecordCount);
        }
            

        #endregion

        #region 取件Pickup

        /// <summary>
        /// 按取件码查询资源信息
        /// </summary>
        /// <param name="pickCode"></param>
        /// <returns></returns>
        public DataSet GetPickFile(string pickCode)
        {
            return dal.GetPickFile(pickCode);
        }

        /// <summary>
        /// 按文件Id查询资源信息
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public DataSet GetPickFileFromID(string fileId)
        {
            return dal.GetPickFileFromID(fileId);
        }

        /// <summary>
        /// 获取某文件的备注信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="dir"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetFileNoteInfo(string username,string dir, string name, string type)
        {
            return dal.GetFileNoteInfo(username,dir,name,type);
        }

        /// <summary>
        /// 取件码查重
        /// </summary>
        /// <param name="pickCode"></param>
        /// <returns></returns>
        public bool ExistsFileByPickCode(string pickCode)
        {
            return dal.ExistsFileByPickCode(pickCode);
        }

        /// <summary>
        /// 取件码查重(PICKCODE_SYSTEM)
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public DataTable ExistUploadCode(string code)
        {
            return dal.ExistUploadCode(code);
        }
        #endregion

        #region 微云盘

        /// <summary>
        /// 获取allpath数据集
        /// </summary>
        public DataTable GetAllPathDataTable(string where)
        {
            if (string.IsNullOrEmpty(where))
                where = " 1=1 ";
            // This overload returns raw rows; the two-argument overload below also rewrites url
            // values.
            return dal.GetAllPathDataTable(where);
        }

        /// <summary>
        /// 根据指定条件获取获取allpath数据集
        /// </summary>
        public DataTable GetAllpathDataTable(string strWhere, string userName)
        {
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=1 ";
            // The filter is passed to the data layer as is; only the empty case gets the match-all
            // default.
            DataTable dt = dal.GetAllpathDataTable(strWhere);

            // Rows are copied and each url is rewritten for this user's storage location.
            dt = TransData(dt, userName);
            return dt;
        }

        /// <summary>
        /// 格式化内容
        /// </summary>
        public DataTable TransData(DataTable dataSource, string userName)
        {
            // Clone gives an empty table with the same schema, so row i here matches source row i.
            DataTable dt = dataSource.Clone();
            //遍历行
            for (int i = 0; i < dataSource.Rows.Count; i++)
            {
                //添加行
                dt.Rows.Add(dataSource.Rows[i].ItemArray);

                // Tables without a url column come back as plain copies.
                if (dt.Columns.Contains("url"))
                {
                    dt.Rows[i]["url"] = ShowFileURL(dataSource.Rows[i]["url"].ToString(), userName);
                }
            }
            return dt;
        }

        /// <summary>
        /// url处理
        /// </summary>
        public string ShowFileURL(string url, string userName)
        {
            // Runs a GetUserTempPath query on every call; TransData and UpdateFileRole call it
            // once per row.
            string configUserPath = "";
            string fileUrl = string.Empty;
            //获取用户目录
            DataTable userTemppath = dal.GetUserTempPath(userName);
            //断言：非空
            if ((null != userTemppath) && (userTemppath.Rows.Count > 0))
            {
                // The user's team path is joined to the stored url. For example TeamPath
                // "D:\team\" and url "a\b.txt" give "D:/team/a/b.txt" after the slash replacement.
                fileUrl = userTemppath.Rows[0]["TeamPath"].ToString() + (url);
                fileUrl = fileUrl.Replace("\\", "/");
            }
            else
            {
                //获取配置文件中设置的用户目录
                userTemppath = GetConfigUserPath();
                if (userTemppath == null || userTemppath.Rows.Count == 0)
                    configUserPath = "";
                else
                    configUserPath = userTemppath.Rows[0]["userpath"].ToString();
                // Without a team path, the result is an app-relative path, "~/" + configured user
                // path + url. Backslashes are not converted in this branch, and an empty config
                // gives "~/" + url.
                fileUrl = "~/" + configUserPath + (url);
            }
            return fileUrl;
        }

        /// <summary>
        /// 获取UserPath
        /// </summary>
        public DataTable GetConfigUserPath()
        {
            return dal.GetConfigUserPath();
        }

        /// <summary>
        /// GetUserFilepath
        /// </summary>
        public string GetUserFilepath(string userName)
        {
            string configUserPath = "";
            string fileUrl = string.Empty;
            //获取用户目录
            DataTable userTemppath = dal.GetUserTempPath(userName);
            //断言：非空
            if ((null != userTemppath) && (userTemppath.Rows.Count > 0))
            {
                // Returns only the directory part, with no url appended and no slash conversion,
                // unlike ShowFileURL.
                fileUrl = userTemppath.Rows[0]["TeamPath"].ToString();
            }
            else
            {
                //获取配置文件中设置的用户目录
                userTemppath = GetConfigUserPath();
                if (userTemppath == null || userTemppath.Rows.Count == 0)
                    configUserPath = "";
                else
                    configUserPath = userTemppath.Rows[0]["userpath"].ToString();
                // An empty or missing config gives an empty string.
                fileUrl = configUserPath;
            }
            return fileUrl;
        }

        /// <summary>
        /// 创建新文件夹
        /// </summary>
        public string AddDir(string username, string postion, string dirname, string note,
            bool isrefre)
        {
            FileOpr fileOpr = new FileOpr();
            // A new FileOpr is created per call and its result string is returned unchanged.
            return fileOpr.AddDir(username, postion, dirname, note, isrefre);
        }
        /// <summary>
        /// 获取AllPath数据集
        /// </summary>
        public DataTable GetAllPathDataTable(string userName, int page, int pageSize,
            string strWhere, string sort, out int totalCount)
        {
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=1 ";
            // Loads one page, then UpdateFileRole rewrites url and sets role for this user on
            // every row.
            DataTable dt = dal.GetAllPathDataTable(page, pageSize, strWhere, sort,
                out totalCount);

            //处理role//制作机构管理员文件视图
            dt = UpdateFileRole(userName, dt);
            return dt;
        }

        /// <summary>
        /// 获取某条件下的表记录
        /// [管理后台]
        /// </summary>
        public DataTable GetPageRecord(string strFld, string strWhere, int PageIndex, int PageSize, string PageSort, out int RecordCount)
        {
            // Reads the Admin_Log table keyed on id. PageIndex and PageSize are passed in the
            // order this data method expects, which differs from the parameter order here.
            return dal.GetAllPathDataTablePage(PageIndex, PageSize, strFld, "id", "Admin_Log", strWhere, PageSort, out RecordCount);
        }
        /// <summary>
        /// 创作中心。
        /// 根据SQL语句获取dataTable
        /// </summary>
        public DataTable GetShareFileDataTable(string userName, int page, int pageSize, string strWhere,
            string sort, out int totalCount)
        {
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=1 ";
            // Unlike GetAllPathDataTable, no role or url processing is applied to these rows.
            DataTable dt = dal.GetShareFileDataTable(page, pageSize, strWhere, sort, out totalCount);
            return dt;
        }

        /// <summary>
        /// 更新角色
        /// </summary>
        public DataTable UpdateFileRole(string userName, DataTable dataSource)
        {
            //共享
            string share4company = ",0,";
            // Each token is a comma-wrapped value so that a lookup in a comma-wrapped list matches
            // a whole entry: ",12," is found in ",5,12," but not in ",112,". Defaults stay ",0,"
            // when the user has no reg row.
            string share4dept = ",0,";
            string share4dept2 = ",0,";
            string share4dept3 = ",0,";
            string share4dept4 = ",0,";
            string share4dept5 = ",0,";
            string share4workgroup = ",0,";
            string share4workgroup2 = ",0,";
            string share4workgroup3 = ",0,";
            string share4workgroup4 = ",0,";
            string share4workgroup5 = ",0,";
            // The raw name is kept for the URL lookup, because userName becomes comma-wrapped
            // below when a reg row exists.
            string originalUserName = userName;//原始用户
            //编辑，删除时隐藏
            DataTable dt = dataSource.Clone();
            // Only the first reg row is used for company and dept1–dept5. The workgroup tokens are
            // not reassigned anywhere in this method and keep ",0,".
            DataTable dtReg = GetRegDataTable(userName);
            if ((null != dtReg) && (dtReg.Rows.Count > 0))
            {
                // Wrapping the name lets share*user columns be searched for a whole entry, for
                // example ",bob," in ",amy,bob,".
                userName = "," + userName + ",";
                share4company = "," + dtReg.Rows[0]["company"].ToString() + ",";
                share4dept = "," + dtReg.Rows[0]["dept"].ToString() + ",";
                share4dept2 = "," + dtReg.Rows[0]["dept2"].ToString() + ",";
                share4dept3 = "," + dtReg.Rows[0]["dept3"].ToString() + ",";
                share4dept4 = "," + dtReg.Rows[0]["dept4"].ToString() + ",";
                share4dept5 = "," + dtReg.Rows[0]["dept5"].ToString() + ",";
            }
            //遍历行
            for (int i = 0; i < dataSource.Rows.Count; i++)
            {
                //添加行
                dt.Rows.Add(dataSource.Rows[i].ItemArray);

                // The url is rewritten with the raw user name, the same way TransData does it.
                if (dt.Columns.Contains("url"))
                {
                    dt.Rows[i]["url"] = ShowFileURL(dataSource.Rows[i]["url"].ToString(), originalUserName);
                }

                // dr refers to the row already in dt, so setting role changes the returned table.
                // The table must have the share1–share4 company, dept, workgroup and user columns
                // plus role.
                DataRow dr = dt.Rows[i];
                // Levels are tested from 4 down to 1 and the first level with any hit wins. A hit
                // is the company token in the shareNcompany list, any of the five dept tokens in
                // shareNdept, any workgroup token in shareNworkgroup, or the user token in
                // shareNuser. Example: dept "12", share4dept ",3,", share3dept ",5,12," gives role
                // "3".
                if (!((dr["share4company"].ToString().IndexOf(share4company) == -1)
                    && (dr["share4dept"].ToString().IndexOf(share4dept) == -1)
                    && (dr["share4dept"].ToString().IndexOf(share4dept2) == -1)
                    && (dr["share4dept"].ToString().IndexOf(share4dept3) == -1)
                    && (dr["share4dept"].ToString().IndexOf(share4dept4) == -1)
                    && (dr["share4dept"].ToString().IndexOf(share4dept5) == -1)
                    && (dr["share4workgroup"].ToString().IndexOf(share4workgroup) == -1)
                    && (dr["share4workgroup"].ToString().IndexOf(share4workgroup2) == -1)
                    && (dr["share4workgroup"].ToString().IndexOf(share4workgroup3) == -1)
                    && (dr["share4workgroup"].ToString().IndexOf(share4workgroup4) == -1)
                    && (dr["share4workgroup"].ToString().IndexOf(share4workgroup5) == -1)
                    && (dr["share4user"].ToString().IndexOf(userName) == -1)))
                {
                    // The highest level matched, so lower levels are not checked.
                    dr["role"] = "4";
                }
                else if (!((dr["share3company"].ToString().IndexOf(share4company) == -1)
                    && (dr["share3dept"].ToString().IndexOf(share4dept) == -1)
                    && (dr["share3dept"].ToString().IndexOf(share4dept2) == -1)
                    && (dr["share3dept"].ToString().IndexOf(share4dept3) == -1)
                    && (dr["share3dept"].ToString().IndexOf(share4dept4) == -1)
                    && (dr["share3dept"].ToString().IndexOf(share4dept5) == -1)
                    && (dr["share3workgroup"].ToString().IndexOf(share4workgroup) == -1)
                    && (dr["share3workgroup"].ToString().IndexOf(share4workgroup2) == -1)
                    && (dr["share3workgroup"].ToString().IndexOf(share4workgroup3) == -1)
                    && (dr["share3workgroup"].ToString().IndexOf(share4workgroup4) == -1)
                    && (dr["share3workgroup"].ToString().IndexOf(share4workgroup5) == -1)
                    && (dr["share3user"].ToString().IndexOf(userName) == -1)))
                {
                    // No level-4 entry matched, but a level-3 list contains one of the tokens.
                    dr["role"] = "3";
                }
                else if (!((dr["share2company"].ToString().IndexOf(share4company) == -1)
                    && (dr["share2dept"].ToString().IndexOf(share4dept) == -1)
                    && (dr["share2dept"].ToString().IndexOf(share4dept2) == -1)
                    && (dr["share2dept"].ToString().IndexOf(share4dept3) == -1)
                    && (dr["share2dept"].ToString().IndexOf(share4dept4) == -1)
                    && (dr["share2dept"].ToString().IndexOf(share4dept5) == -1)
                    && (dr["share2workgroup"].ToString().IndexOf(share4workgroup) == -1)
                    && (dr["share2workgroup"].ToString().IndexOf(share4workgroup2) == -1)
                    && (dr["share2workgroup"].ToString().IndexOf(share4workgroup3) == -1)
                    && (dr["share2workgroup"].ToString().IndexOf(share4workgroup4) == -1)
                    && (dr["share2workgroup"].ToString().IndexOf(share4workgroup5) == -1)
                    && (dr["share2user"].ToString().IndexOf(userName) == -1)))
                {
                    // Matched at level 2 after levels 4 and 3 had no hit.
                    dr["role"] = "2";
                }
                else if (!((dr["share1company"].ToString().IndexOf(share4company) == -1)
                    && (dr["share1dept"].ToString().IndexOf(share4dept) == -1)
                    && (dr["share1dept"].ToString().IndexOf(share4dept2) == -1)
                    && (dr["share1dept"].ToString().IndexOf(share4dept3) == -1)
                    && (dr["share1dept"].ToString().IndexOf(share4dept4) == -1)
                    && (dr["share1dept"].ToString().IndexOf(share4dept5) == -1)
                    && (dr["share1workgroup"].ToString().IndexOf(share4workgroup) == -1)
                    && (dr["share1workgroup"].ToString().IndexOf(share4workgroup2) == -1)
                    && (dr["share1workgroup"].ToString().IndexOf(share4workgroup3) == -1)
                    && (dr["share1workgroup"].ToString().IndexOf(share4workgroup4) == -1)
                    && (dr["share1workgroup"].ToString().IndexOf(share4workgroup5) == -1)
                    && (dr["share1user"].ToString().IndexOf(userName) == -1)))
                {
                    // Lowest matching level.
                    dr["role"] = "1";
                }
                else
                {
                    // A row with no hit at any level also gets "4", the same value as a level-4
                    // match.
                    dr["role"] = "4";
                }
            }
            return dt;
        }

        /// <summary>
        /// 获取REG数据集
        /// </summary>
        public DataTable GetRegDataTable(string userName)
        {
            return dal.GetRegDataTable(userName);
        }

        /// <summary>
        /// 获取新文件夹
        /// </summary>
        public DataTable GetNewFolderDataTable(string userName, string postion, string dirName)
        {
            DataTable dt = dal.GetNewFolderDataTable(userName,postion,dirName);
            //处理role//制作机构管理员文件视图
            dt = UpdateFileRole(userName, dt);
            return dt;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public int DeleteAllPath(string strWhere)
        {
            // Unlike the read methods, an empty condition becomes " 1=2 ", which matches nothing,
            // so an empty filter can never delete every row.
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=2 ";
            return dal.DeleteAllPath(strWhere);
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public int DeleteAllPaht(string strWhere, bool isRecycle)
        {
            // Same match-nothing default; isRecycle is passed to the data layer unchanged.
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=2 ";
            return dal.DeleteAllPaht(strWhere, isRecycle);
        }

        /// <summary>
        /// 删除路径
        /// </summary>
        public void DeleteFolder(string dir)
        {
            // A missing directory is a no-op.
            if (Directory.Exists(dir)) //如果存在这个文件夹删除之   
            {
                // Entries are handled one by one: files are deleted directly, and anything else is
                // treated as a folder and recursed into.
                foreach (string d in Directory.GetFileSystemEntries(dir))
                {
                    if (System.IO.File.Exists(d))
                        System.IO.File.Delete(d); //直接删除其中的文件                          
                    else
                        DeleteFolder(d); //递归删除子文件夹   
                }
                // Deletes the now-empty folder. The recursive flag would also remove anything
                // added between the loop and this call.
                Directory.Delete(dir, true); //删除已空文件夹                   
            }

        }

        #endregion

        #region 个人空间Space

        /// <summary>
        /// 获取用户回收站信息
        /// </summary>
        public bool GetUserTrash(string name)
        {
            User userDal = new User();
            // A new User data object is created per call; the same applies to the space methods
            // below.
            return userDal.GetUserTrash(name);
        }

        /// <summary>
        /// 获取用户已使用空间
        /// </summary>
        public long GetUserUseSpace(string username)
        {
            User userDal = new User();
            // Returns the used-space figure straight from the User data layer.
            return userDal.GetUserUseSpace(username);
        }

        /// <summary>
        /// 更新已使用空间
        /// </summary>
        public void UpdateSize(reg model)
        {
            User userDal = new User();
            userDal.UpdateSize(model);
        }

        /// <summary>
        ///检查免费空间查重
        /// </summary>
        /// <returns></returns>
        public DataTable GetGGSpaceUserName()
        {
            return dal.GetGGSpaceUserName();
        }

        /// <summary>
        /// 用户网络文件大小
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public DataTable GetUserDir(string userName)
        {
            return dal.GetUserDir(userName);
        }

        /// <summary>
        /// 格式化文件大小
        /// </summary>
        public string ShowSize(long FileSize)
        {
            // A size of exactly 1111111111 gives an empty string; every other value is formatted.
            if (FileSize != 1111111111)
            {
                // Tests run from largest unit down with strict greater-than, so exactly 1024 bytes
                // shows as "1024 Byte" and 1048576 shows as "1024 KB".
                if (FileSize > 1024L * 1024 * 1024)
                {
                    return Math.Round(FileSize / (1.0 * 1024 * 1024 * 1024), 2) + " GB";
                }
                if (FileSize > 1024 * 1024)
                {
                    return Math.Round(FileSize / (1.0 * 1024 * 1024), 2) + " MB";
                }
                // Example: 1536 is over 1024, so 1536 / 1024 = 1.5 and the result is "1.5 KB";
                // values are rounded to two decimals.
                if (FileSize > 1024)
                {
                    return Math.Round(FileSize / (1.0 * 1024), 2) + " KB";
                }
                // Zero and negative sizes also land here, for example "0 Byte".
                return FileSize + " Byte";
            }
            return "";
        }

        /// <summary>
        /// 判断图片类型
        /// </summary>
        /// <param name="fileExt"></param>
        /// <returns></returns>
        public bool isPicExt(string fileExt)
        {
            string pictype = Config.Picfiletype;
            bool ispic = false;
            // A plain substring test against the configured string, so any text contained anywhere
            // in that string returns true.
            if (pictype.Contains(fileExt))
                ispic = true;
            return ispic;
        }

        /// <summary>
        /// 显示用户空间信息
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataTable GetUserSpaceInfo(string strWhere)
        {
            return dal.GetUserSpaceInfo(strWhere);
        }

        /// <summary>
        /// 用户根目录权限
        /// </summary>
        public string GetRootRole(string userName)
        {
            //权限
            string strWhere = string.Format(" UserName='{0}' and Postion='/' and DirName is null and FileName is null", SqlText(userName));
            // Looks for the user's root record: position "/", with no folder name and no file
            // name.
            DataTable dt = dal.GetAllpathDataTable(strWhere);
            //处理role//制作机构管理员文件视图
            if (null != dt && dt.Rows.Count > 0)
            {
                // The root row is run through UpdateFileRole and its computed role is returned.
                dt = UpdateFileRole(userName, dt);
                return dt.Rows[0]["role"].ToString();
            }
            else
                return "4";
        }
        #endregion

        #region 管理后台AdminLog

        /// <summary>
        /// 获取日志表
        /// </summary>
        public DataTable GetAdminLogDataTable(int page, int pageSize, string strWhere,
            string sort, out int totalCount)
        {
            return dal.GetAdminLogDataTable(page, pageSize, strWhere, sort, out totalCount);
        }

        /// <summary>
        /// 资源管理
        /// </summary>
        public DataTable GetAllPathByWhereDataTable(string userName, int page, int pageSize,
            string strWhere, string sort, out int totalCount)
        {
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=1 ";
            // The userName parameter is not used here, and the rows skip role and url processing.
            DataTable dt = dal.GetAllPathDataTable(page, pageSize, strWhere,
                sort, out totalCount);
            return dt;
        }
        #endregion

        #region 我要上传UploadCode

        /// <summary>
        /// 更新取件码
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public int UpdatePickCode(string strWhere)
        {
            // The "1=2" default keeps an empty condition from updating every pick code.
            if (string.IsNullOrEmpty(strWhere))
                strWhere = "1=2";
            return dal.UpdatePickCode(strWhere);
        }
        #endregion

        #region 资源上傳UploadCode

        /// <summary>
        /// 获取上传码列表
        /// </summary>
        /// <param name="page">页标</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="fileIds">资源Id</param>
        /// <param name="totalCount">总数</param>
        /// <returns>列表</returns>
        public DataTable GetUploadCodes(int page, int pageSize, string fileIds, string strWhere, string orderBy, out int totalCount)
        {
            return dal.GetUploadCodes(page, pageSize, fileIds, strWhere, orderBy, out totalCount);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public int UpdateCode(string strWhere)
        {
            // Same match-nothing default for upload-code updates.
            if (string.IsNullOrEmpty(strWhere))
                strWhere = "1=2";
            return dal.UpdateCode(strWhere);
        }

        #endregion

        /// <summary>
        /// 获取父id
        /// </summary>
        public DataTable GetParentInfo(string id)
        {
            return dal.GetParentInfo(id);
        }

        /// <summary>
        /// 还原回收站中的文件
        /// </summary>
        public void RestoreDel(string strFilId)
        {
            if (!string.IsNullOrEmpty(strFilId))
            {
                List<string> ids = new List<string>();
                // Accepts a comma list whose items may be quoted. Only parts that parse as long
                // are kept; for example "'3', 7,x" yields 3 and 7.
                foreach (string part in strFilId.Split(','))
                {
                    long fileId;
                    // The value is trimmed of spaces and then of single quotes before parsing, and
                    // is written back as the parsed number.
                    if (long.TryParse(part.Trim().Trim('\''), out fileId))
                        ids.Add(fileId.ToString());
                }
                // Builds " and id in ('3','7')" from the parsed ids; when none parse, no update
                // runs.
                if (ids.Count > 0)
                    dal.UpdateFile("isdel=0", string.Format(" and id in ('{0}')", string.Join("','", ids.ToArray())));
            }
        }

        /// <summary>
        /// 获取短信息分页列表
        /// </summary>
        public DataTable GetSmsPage(int page, int pageSize, string fieds, string tableName, string strWhere,
            string sortFld, out int recordCount)
        {
            // Queries the message table keyed on id. The tableName argument does not affect which
            // table is read.
            return dal.GetAllPathDataTablePage(page, pageSize, fieds, "id", "message", strWhere, sortFld, out recordCount);
        }

        /// <summary>
        /// 我的分享、我的空间
        /// </summary>
        public DataTable GetUserShare(int page, int pageSize, string fieds,
            string tableName, string strWhere, string sortFld, out int recordCount)
        {
            return dal.GetAllPathDataSet(page, pageSize,
                fieds, tableName, strWhere, sortFld, out recordCount);
        }

        /// <summary>
        /// 删除回收站
        /// </summary>
        /// <param name="username">用户登录名</param>
        /// <param name="pids">回收站id</param>
        public void DelTrach(string username, string pids)
        {

            // pids must not be null. Each item is handled on its own, so one bad item does not
            // stop the rest.
            string[] pidArray = pids.Split(',');
            foreach (string pid in pidArray)
            {
                long fileId;
                // Non-numeric items are skipped, so only numeric ids reach the query text below.
                if (!long.TryParse(pid, out fileId))
                    continue;
                // Fetches the record for this id; this overload also rewrites url, which the
                // deletion does not use.
                DataTable dt = GetAllpathDataTable("id=" + pid, username);
                //取出相对地址
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Builds the stored relative path from position, folder name and file name,
                    // for example "/docs/" + "" + "a.txt" = "/docs/a.txt".
                    string relativePath = dt.Rows[0]["postion"].ToString() + dt.Rows[0]["dirname"].ToString() + dt.Rows[0]["filename"].ToString();
                    User userDal = new User();
                    // An empty folder name means the record is a file; otherwise it is a folder.
                    if (dt.Rows[0]["dirname"].ToString() == "")
                    {
                        // Deletes every record of this user whose position plus file name equals
                        // the path.
                        userDal.ExeSql(string.Format("delete from AllPath where username='{0}' and Postion+FileName='{1}'"
                            , SqlText(username), SqlText(relativePath)));
                        // File-system errors are ignored, so the record stays deleted even if the
                        // file is missing or locked.
                        try
                        {
                            File.Delete(Other.GetPath(username + Tools.FilterStrFileUnzip(relativePath).Replace("&nbsp;", "")));
                        }
                        catch
                        {

                        }
                    }
                    else
                    {
                        // Deletes the folder record and every record whose position lies under
                        // "path/", which covers the whole subtree.
                        userDal.ExeSql(string.Format("delete from AllPath where username='{0}' and ((Postion+DirName='{1}') or (Postion like '{1}/%'))"
                            , SqlText(username), SqlText(relativePath)));
                        try
                        {
                            // Removes the folder and its contents on disk recursively; failures
                            // are ignored as for files.
                            Directory.Delete(Other.GetPath(username + Tools.FilterStrDirUnzip(relativePath)), true);
                        }
                        catch
                        {

                        }
                    }
                }
            }
        }

        /// <summary>
        /// 开启/关闭回收站
        /// </summary>
        public void EnableTrach(bool Enable, String username)
        {
            User userDal = new User();
            if (Enable == true)
            {
                // usetrash becomes '1' when enabled and an empty string when disabled.
                userDal.ExeSql(string.Format("update reg set usetrash='1' where uusername='{0}'", SqlText(username)));
            }
            else
            {
                userDal.ExeSql(string.Format("update reg set usetrash='' where uusername='{0}'", SqlText(username)));
            }
        }

        /// <summary>
        /// 清空回收站
        /// </summary>
        /// <param name="username">用户登录名</param>
        public void DelAllTrach(string username)
        {
            User userDal = new User();
            // Every trash record of the user is processed; nested items already removed with a
            // parent folder may still appear later in this list.
            DataSet ds = dal.GetTrash(username);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (ds.Tables[0].Rows[i]["DirName"].ToString() != "") //是文件夹的情况
                {
                    // Works only when the resolved disk path begins with the user's root path,
                    // keeping both the row and the disk deletion inside that user's area.
                    if (Other.GetPath(username + ds.Tables[0].Rows[i]["Postion"].ToString() + ds.Tables[0].Rows[i]["DirName"].ToString()).StartsWith(Other.GetUserPath(username)))
                    {
                        // Removes the folder row (same position and folder name) and every row
                        // under position + folder name + "/".
                        userDal.ExeSql("delete from AllPath where username='" + SqlText(username) + "' and ((Postion='" + SqlText(ds.Tables[0].Rows[i]["Postion"].ToString()) + "' and DirName='" + SqlText(ds.Tables[0].Rows[i]["DirName"].ToString()) + "') or (Postion like '" + SqlText(ds.Tables[0].Rows[i]["Postion"].ToString()) + SqlText(ds.Tables[0].Rows[i]["DirName"].ToString()) + "/%'))");
                        try
                        {
                            // Folder removal on disk is recursive; errors are ignored so the loop
                            // continues.
                            Directory.Delete(Other.GetPath(username + ds.Tables[0].Rows[i]["Postion"].ToString() + ds.Tables[0].Rows[i]["DirName"].ToString()), true);
                        }
                        catch
                        {

                        }
                    }
                }
                else
                {
                    // The same inside-the-user's-area test, applied to files.
                    if (Other.GetPath(username + ds.Tables[0].Rows[i]["Postion"].ToString() + ds.Tables[0].Rows[i]["FileName"].ToString()).StartsWith(Other.GetUserPath(username)))
                    {
                        // Files are deleted by record id, not by path.
                        userDal.ExeSql("delete from AllPath where id=" + ds.Tables[0].Rows[i]["id"].ToString());
                        try
                        {
                            File.Delete(Other.GetPath(username + ds.Tables[0].Rows[i]["Postion"].ToString() + ds.Tables[0].Rows[i]["FileName"].ToString()));
                        }
                        catch
                        {
                            
                        }
                    }
                }
            }
        }

        #region cancelShareFile

        /// <summary>
        /// GetDirPath
        /// </summary>
        public bool CancelFileOrDir(string path, string userName, bool overshare)
        {
            bool isSuccess = false;
            // Returns false without touching the database when either value is empty.
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(userName))
                return isSuccess;
            string fileName = "";
            string dirName = "";
            // Splits at the last slash: "/docs/a.txt" gives file "a.txt" and folder "/docs/". A
            // path with no slash gives the whole path as the file name and an empty folder.
            fileName = path.Substring(path.LastIndexOf("/") + 1);
            dirName = path.Substring(0, path.LastIndexOf("/") + 1);

            //取消单个文件的共享
            isSuccess = dal.cancelFileOrDir(fileName, dirName, userName, overshare);

            return isSuccess;
        }

        /// <summary>
        /// 取消共享文件列表
        /// </summary>
        /// <param name="ids"> 文件Id</param>
        public int CancelShareFile(string ids)
        {
            return dal.CancelShareFile(ids);
        }

        /// <summary>
        /// 取消共享文件夹
        /// </summary>
        /// <param name="ids"> 资源Id</param>
        public int CancelShareDirection(string ids, bool overShare)
        {
            //返回值
            int dataCount = 0;
            //取消共享
            foreach (string userfile in ids.Split(','))
            {
                // Each item is passed as given, including empty items from stray commas.
                dal.CancelShareDirection(userfile, overShare);
                // The count goes up for every item, whatever the data layer does. For example
                // "1,2," makes three calls and returns 3.
                dataCount++;
            }
            return dataCount;
        }
        #endregion

        /// <summary>
        /// 共享
        /// </summary>
        /// <param name="username"></param>
        /// <param name="split"></param>
        /// <param name="targets"></param>
        /// <param name="overshare"></param>
        /// <returns></returns>
        public bool Share(string username, string[] split, Hashtable targets, bool overshare)
        {
            return dal.Share(username, split, targets, overshare);
        }

        /// <summary>
        /// 清除共享
        /// </summary>
        /// <param name="username"></param>
        /// <param name="split"></param>
        /// <param name="targets"></param>
        /// <param name="overshare"></param>
        /// <returns></returns>
        public bool ClearShare(string username, string[] split, Hashtable targets, bool overshare)
        {
            return dal.ClearShare(username, split, targets, overshare);
        }
        /// <summary>
        /// 取消关联
        /// </summary>
        public int CancelUploadCode(string strWhere)
        {
            // Empty condition becomes " 1=2 " so nothing is changed.
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=2 ";
            return dal.CancelUploadCode(strWhere);
        }

        /// <summary>
        /// 按ID查询资源记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataSet GetUploadCodeFileFromID(string id)
        {
            return dal.GetUploadCodeFileFromID(id);
        }

        /// <summary>
        /// 通过id得到路径
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public string GetPathByIds(string ids)
        {
            string path = "";
            // ids go into IN (...) unchanged, so they must already be a valid list, for example
            // "3,7".
            DataTable dtPath = dal.GetAllpathDataTable(string.Format(" id in({0})", ids));
            if (dtPath.Rows.Count > 0)
            {
                for (int i = 0; i < dtPath.Rows.Count; i++)
                {
                    // Paths are joined with commas and no trailing comma; for example rows "/a/" +
                    // "b.txt" and "/" + "docs" give "/a/b.txt,/docs".
                    if (i != 0)
                        path += ",";
                    path += dtPath.Rows[i]["postion"].ToString() + dtPath.Rows[i]["dirname"].ToString()
                    + dtPath.Rows[i]["filename"].ToString();
                }
            }
            return path;
        }

        /// <summary>
        /// 通过路径得到id
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string GetFileIdByPath(string path)
        {
            string id = "";
            // Matches user name + position + file name as one string, so the path must begin with
            // the user name, for example "bob" + "/docs/" + "a.txt". Only files match, since
            // folder names are not part of the concatenation.
            DataTable dtPath = dal.GetAllpathDataTable(string.Format(" username+postion+filename='{0}'", SqlText(path)));
            if (dtPath.Rows.Count > 0)
            {
                // The first matching id is returned, or an empty string when nothing matches.
                id = dtPath.Rows[0]["id"].ToString();
            }
            return id;
        }

        /// <summary>
        /// 按用户获取用户/机构目录树
        /// </summary>
        /// <param name="username">用户名</param>
        /// <returns>目录树</returns>
        public DataTable GetUserPathByUser(int page, int pagesize, out int recordCount,
            string username, string where)
        {
            // dept comes from the first reg row; with no row it stays empty, and the dept tests
            // then look for ",,".
            DataTable dt1 = dal.GetRegDataTable(username);
            DataTable dt = null;
            string dept = "";

            //获取机构路径
            if (dt1 != null && dt1.Rows.Count > 0 && dt1.Rows[0]["dept"] != null)
            {
                // Only dept is used; dept2–dept5 do not take part in this filter.
                dept = dt1.Rows[0]["dept"].ToString();
            }
            //获取用户/机构目录树
            where = string.Format(@"(a.share1user like '%,{0},%' or a.share1dept like '%,{1},%' or a.share2user like '%,{0},%' or a.share2dept like '%,{1},%') and a.share=1 and root='1' and (a.isdel=0 or a.isdel is null) and a.username<>'{0}' and a.UserName=r.uusername and ((filename is null and dirname is not null) or (filename is null and dirname is null and postion='/'))" + where, SqlText(username), SqlText(dept));

            // When a GG user name is configured, that account's records are also excluded.
            if (!string.IsNullOrEmpty(dal.GetGGuser()))
                where += string.Format("and a.username<>'{0}'", dal.GetGGuser());//移除网站

            // The filter keeps shared, non-deleted root entries owned by others where the user or
            // their dept appears in the level-1 or level-2 lists. It keeps only folders or an
            // owner's "/" root record, and the caller's where is appended at the end.
            dt = dal.GetShareAllPathByUser(page, pagesize, where, out recordCount);

            return dt;
        }


        /// <summary>
        /// 推荐资源
        /// </summary>
        public int UpdateRecommendZY(string strWhere, string isRecommend)
        {
            // Empty condition becomes " 1=2 " so no rows are marked or unmarked.
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=2 ";
            return dal.UpdateRecommendZY(strWhere, isRecommend);
        }

        /// <summary>
        /// 资源推荐
        /// </summary>
        public bool MarkZY(string fileIds)
        {
            return dal.MarkZY(fileIds);
        }

        /// <summary>
        /// 取消资源推荐
        /// </summary>
        public bool CancelMarkZY(string fileIds)
        {
            return dal.CancelMarkZY(fileIds);
        }

        /// <summary>
        /// 标记为好友分享
        /// </summary>
        /// <returns></returns>
        public bool MarkShare(string fileIds)
        {
            // The id list is split on commas before being passed on; fileIds must not be null.
            return dal.MarkShare(fileIds.Split(','));
        }

        /// <summary>
        /// 取消标记为好友分享
        /// </summary>
        /// <returns></returns>
        public bool CancelMarkShare(string fileIds)
        {
            return dal.CancelMarkShare(fileIds.Split(','));
        }

        /// <summary>
        /// 取消资源共享
        /// </summary>
        /// <param name="ids"> 资源Id</param>
        public int CancelShareResource(string ids)
        {
            return dal.CancelShareResource(ids);
        }
    }
}
