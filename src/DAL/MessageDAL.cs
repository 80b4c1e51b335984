/*
 * Writes one message row per receiver, copying a fixed set of columns from a Hashtable. Each row
 * is inserted on its own connection with no transaction, so an exception part way through leaves
 * the rows already written for earlier receivers in place.
 */
using System.Collections;
using System.Collections.Generic;
using Webdisk.DBUtility;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类MessageDAL：短消息
    /// </summary>
    public class MessageDAL
    {
        /// <summary>
        /// 消息表中由 ht 给出的列
        /// </summary>
        private static readonly string[] Fields = { "sender", "content", "date", "memo", "remind", "param" };

        /// <summary>
        /// 给每个接收者写一条消息
        /// </summary>
        public bool SendSMS(string[] split, Hashtable ht)
        {
            foreach (string receiver in split)
            {
                Dictionary<string, object> values = new Dictionary<string, object>() { { "receiver", receiver } };
                foreach (string field in Fields)
                {
                    // Keys absent from ht or holding null are left out of the insert, and the rest
                    // are stored as their ToString text.
                    if (ht[field] != null)
                        values[field] = ht[field].ToString();
                }
                DbHelper.Insert("message", values);
            }
            // Returns true whenever no insert throws, including for an empty split, which writes
            // nothing.
            return true;
        }
    }
}
