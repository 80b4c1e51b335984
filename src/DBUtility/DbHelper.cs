/*
 * Runs every query against PostgreSQL through Npgsql, opening a new connection per call from the
 * WEBDISK_DB environment variable. Run is the single execution path: Query, ExecuteSql and
 * GetSingle wrap it, GetTable and GetPage build on those, and the generic row helpers build on
 * GetSingle and ExecuteSql. Entity rows are mapped by reflection, with property names used as both
 * column and parameter names and ID kept as the key. Id lists arrive as comma-separated text and
 * are parsed into an int array bound to any(@ids).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Npgsql;

namespace Webdisk.DBUtility
{
    /// <summary>
    /// 数据访问基础类：连接字符串取自环境变量 WEBDISK_DB
    /// </summary>
    public static class DbHelper
    {
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public static string ConnectionString
        {
            // Read on every access, so a change to the variable takes effect on the next call.
            get { return Environment.GetEnvironmentVariable("WEBDISK_DB"); }
        }

        /// <summary>
        /// 生成参数，null 写作 DBNull
        /// </summary>
        public static NpgsqlParameter P(string name, object value)
        {
            // ADO.NET represents SQL NULL as DBNull.Value, so a null value is bound as NULL.
            return new NpgsqlParameter(name, value ?? DBNull.Value);
        }

        /// <summary>
        /// 条件为空时不加 where
        /// </summary>
        public static string Where(string strWhere)
        {
            // "" or null gives "", and "a=1" gives " where a=1"; the caller's text is used as
            // written.
            return string.IsNullOrEmpty(strWhere) ? "" : " where " + strWhere;
        }

        /// <summary>
        /// 把 "1,2,'3'" 形式的编号列表转为整数数组，跳过不是数字的项
        /// </summary>
        public static int[] Ids(string idList)
        {
            List<int> ids = new List<int>();
            // null gives an empty array, and " 1 ,'2',x,,3" gives [1,2,3]. An empty array bound to
            // any(@ids) matches no row.
            foreach (string part in (idList ?? "").Split(','))
            {
                int id;
                if (int.TryParse(part.Trim().Trim('\''), out id))
                    ids.Add(id);
            }
            return ids.ToArray();
        }

        /// <summary>
        /// 打开连接执行命令，执行后参数脱离命令以便再用
        /// </summary>
        private static T Run<T>(string sql, NpgsqlParameter[] parms, Func<NpgsqlCommand, T> action)
        {
            // The connection and command are disposed at the end of each call, so no connection is
            // held between calls.
            using (NpgsqlConnection conn = new NpgsqlConnection(ConnectionString))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(parms);
                try
                {
                    conn.Open();
                    return action(cmd);
                }
                finally
                {
                    // An NpgsqlParameter can belong to only one command's collection at a time.
                    // Clearing it here, even after an exception, lets GetPage bind the same parms
                    // array to both its count query and its page query.
                    cmd.Parameters.Clear();
                }
            }
        }

        /// <summary>
        /// 执行查询，返回DataSet
        /// </summary>
        public static DataSet Query(string sql, params NpgsqlParameter[] parms)
        {
            return Run(sql, parms, cmd =>
            {
                DataSet ds = new DataSet();
                // The adapter fills one table per result set, so a single select yields Tables[0].
                new NpgsqlDataAdapter(cmd).Fill(ds);
                return ds;
            });
        }

        /// <summary>
        /// 执行查询，返回DataTable
        /// </summary>
        public static DataTable GetTable(string sql, params NpgsqlParameter[] parms)
        {
            return Query(sql, parms).Tables[0];
        }

        /// <summary>
        /// 执行SQL语句，返回影响的行数
        /// </summary>
        public static int ExecuteSql(string sql, params NpgsqlParameter[] parms)
        {
            return Run(sql, parms, cmd => cmd.ExecuteNonQuery());
        }

        /// <summary>
        /// 执行查询，返回第一行第一列（无值时为 null）
        /// </summary>
        public static object GetSingle(string sql, params NpgsqlParameter[] parms)
        {
            object obj = Run(sql, parms, cmd => cmd.ExecuteScalar());
            // ExecuteScalar gives null when there is no row and DBNull when the value is NULL.
            // Both come out as null, which Convert.ToString turns into "" and Convert.ToInt32 into
            // 0 for callers.
            return obj is DBNull ? null : obj;
        }

        /// <summary>
        /// 分页查询：页码从1开始，totalCount 为条件下的总行数
        /// </summary>
        public static DataTable GetPage(string fields, string table, string strWhere, string order, int page, int pageSize,
            out int totalCount, params NpgsqlParameter[] parms)
        {
            // strWhere and order are inserted as text, so any parms they reference must be
            // supplied here; they are sent to both queries.
            string from = " from " + table + Where(strWhere);
            totalCount = Convert.ToInt32(GetSingle("select count(*)" + from, parms));
            // Pages start at 1: page 3 with pageSize 20 gives offset 40, returning rows 41 to 60
            // of the ordered set.
            NpgsqlParameter[] pageParms = parms.Concat(new[] { P("pagesize", pageSize), P("pageoffset", (page - 1) * pageSize) }).ToArray();
            return GetTable("select " + fields + from + (string.IsNullOrEmpty(order) ? "" : " order by " + order)
                + " limit @pagesize offset @pageoffset", pageParms);
        }

        /// <summary>
        /// 插入一行，返回新行的id
        /// </summary>
        public static int Insert(string table, IDictionary<string, object> values)
        {
            // Keys become both column names and parameter names: keys a and b give insert into t
            // (a,b) values (@a,@b) returning id, and the returned id is converted to int.
            return Convert.ToInt32(GetSingle(string.Format("insert into {0} ({1}) values (@{2}) returning id", table,
                string.Join(",", values.Keys), string.Join(",@", values.Keys)),
                values.Select(v => P(v.Key, v.Value)).ToArray()));
        }

        /// <summary>
        /// 按实体的属性插入一行（ID和空值除外），返回新行的id
        /// </summary>
        public static int Insert(string table, object model)
        {
            return Insert(table, Values(model));
        }

        /// <summary>
        /// 按实体的ID更新一行（空值不更新）
        /// </summary>
        public static bool Update(string table, object model)
        {
            Dictionary<string, object> values = Values(model);
            // ID is added back after Values removed it, so it is bound for the where clause but
            // kept out of the set list; the model must have a public ID property. Null properties
            // are not written, so Update cannot set a column to NULL.
            values["ID"] = model.GetType().GetProperty("ID").GetValue(model);
            return ExecuteSql(string.Format("update {0} set {1} where id=@ID", table,
                string.Join(",", values.Keys.Where(k => k != "ID").Select(k => k + "=@" + k))),
                values.Select(v => P(v.Key, v.Value)).ToArray()) > 0;
        }

        /// <summary>
        /// 实体中除ID外不为空的属性
        /// </summary>
        private static Dictionary<string, object> Values(object model)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (var property in model.GetType().GetProperties())
            {
                object value = property.GetValue(model);
                // Only the property named exactly ID is skipped. Value-type properties are never
                // null, so an int such as FileID is always written, 0 included.
                if (property.Name != "ID" && value != null)
                    values[property.Name] = value;
            }
            return values;
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(string table, int id)
        {
            // count(*) always returns a row, so the result is true only when the id exists.
            return Convert.ToInt32(GetSingle("select count(*) from " + table + " where id=@id", P("id", id))) > 0;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static bool Delete(string table, int id)
        {
            return ExecuteSql("delete from " + table + " where id=@id", P("id", id)) > 0;
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public static bool DeleteList(string table, string idList)
        {
            // Returns true when at least one listed id was deleted, and false for an empty or
            // unmatched list.
            return ExecuteSql("delete from " + table + " where id=any(@ids)", P("ids", Ids(idList))) > 0;
        }
    }
}
