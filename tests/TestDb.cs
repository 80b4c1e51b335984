/*
 * Helpers shared by every test class: fresh user names, direct inserts into test tables, disk
 * paths under WEBDISK_ROOT and single-value queries. Test parallelization is turned off, so
 * classes run one at a time against the shared database, config row and UserFiles folder.
 */
using System;
using System.IO;
using Webdisk.DBUtility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Webdisk.Tests
{
    /// <summary>
    /// 测试数据：每个测试用自己的用户名，行直接写入测试库
    /// </summary>
    public static class TestDb
    {
        /// <summary>
        /// 新的用户名
        /// </summary>
        public static string NewUser()
        {
            // "u" plus 12 hex characters from a new GUID gives a 13-character name, fresh on each
            // call.
            return "u" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        /// <summary>
        /// 插入一行，列名和值取自 values 的属性，返回新id
        /// </summary>
        public static int Add(string table, object values)
        {
            return DbHelper.Insert(table, values);
        }

        /// <summary>
        /// 插入一个文件行
        /// </summary>
        public static int File(string user, string postion, string name, long size = 1)
        {
            // A file row with filesize 1 byte unless given.
            return Add("AllPath", new { username = user, postion, filename = name, filesize = size });
        }

        /// <summary>
        /// 用户文件在磁盘上的位置（WEBDISK_ROOT/UserFiles/用户名/路径）
        /// </summary>
        public static string Disk(string user, string path = "")
        {
            // With an empty path this is the user's own folder; Path.Combine throws if
            // WEBDISK_ROOT is unset.
            return Path.Combine(Environment.GetEnvironmentVariable("WEBDISK_ROOT"), "UserFiles", user, path);
        }

        /// <summary>
        /// 查询一个值
        /// </summary>
        public static object Value(string sql, object id)
        {
            // Binds id as the @id parameter; the tests expect a cleared column to read back as
            // null.
            return DbHelper.GetSingle(sql, DbHelper.P("id", id));
        }
    }
}
