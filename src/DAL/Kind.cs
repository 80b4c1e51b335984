/*
 * Reads the kind table, and the ZyMenu table for names, ordering every list by sort then id. Kinds
 * form a tree: a root kind has root 0 and each other kind carries its root kind's id, which
 * GetRootKindDataSet and GetSubKindByRootDataSet filter on. Name lookups compare the id as text
 * and return "" when nothing matches.
 */
using System;
using System.Data;
using Webdisk.DBUtility;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类Kind：资源类型(根类型 root=0，其余 root 为根类型id)
    /// </summary>
    public class Kind
    {
        /// <summary>
        /// 根据查询条件获取资源类型
        /// </summary>
        public DataSet GetKindDataSet(string strWhere)
        {
            return DbHelper.Query("select * from kind" + DbHelper.Where(strWhere) + " order by sort, id");
        }

        /// <summary>
        /// 父类型下的前N个类型(topstr 为空时全部)
        /// </summary>
        public DataSet GetSubKindDataSet(string strWhere, string topstr)
        {
            int top;
            bool hasTop = int.TryParse(topstr, out top);
            // Only a topstr that parses as an integer adds a limit: "5" returns at most five rows,
            // while "" or "all" returns every row whose parentid matches.
            return DbHelper.Query("select * from kind where parentid::text=@parent order by sort, id" + (hasTop ? " limit @top" : ""),
                DbHelper.P("parent", strWhere), DbHelper.P("top", top));
        }

        /// <summary>
        /// 这些根类型下某一级(cmd)的类型
        /// </summary>
        public DataSet GetRootKindDataSet(string cmd, string ID)
        {
            // ID is a comma list of root ids run through DbHelper.Ids, so "1,'2',x" selects roots
            // 1 and 2.
            return DbHelper.Query("select * from kind where root=any(@ids) and level=@level order by sort, id",
                DbHelper.P("ids", DbHelper.Ids(ID)), DbHelper.P("level", cmd));
        }

        /// <summary>
        /// 根类型的子类型
        /// </summary>
        public DataSet GetSubKindByRootDataSet(string strWhere)
        {
            // The caller's condition is wrapped in parentheses so that an or inside it stays under
            // root<>0: "a=1 or b=2" becomes root<>0 and (a=1 or b=2).
            return DbHelper.Query("select * from kind where root<>0" + (string.IsNullOrEmpty(strWhere) ? "" : " and (" + strWhere + ")") + " order by sort, id");
        }

        /// <summary>
        /// 类型名称
        /// </summary>
        public string GetKindzy(string str)
        {
            return Convert.ToString(DbHelper.GetSingle("select name from kind where id::text=@id", DbHelper.P("id", str)));
        }

        /// <summary>
        /// 资源库目录名称
        /// </summary>
        public string getZYMenu(string str)
        {
            return Convert.ToString(DbHelper.GetSingle("select name from ZyMenu where id::text=@id", DbHelper.P("id", str)));
        }
    }
}
