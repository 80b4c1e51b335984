/*
 * Sends a short message by handing the address arrays and the Hashtable of extra fields to a new
 * MessageDAL created for each call, and returns its success flag.
 */
using System.Collections;

using Webdisk.Model;
using Webdisk.DAL;

namespace BLL
{
    /// <summary>
    /// 短消息发送类MessageBLL
    /// ht参数：
    /// receivers接收者    ：
    /// sender发送人       ：
    /// date消息日期       ：
    /// memo短消息备注     ：
    /// remind提醒方式     ：
    /// param额外参数      ：
    /// </summary>
    public class MessageBLL
    {
        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="split">站内信息数组，手机号码数组，发件人邮件地址数组，收件人邮件地址数组</param>
        /// <param name="ht">附加信息，接收者，发送人，内容</param>
        /// <returns></returns>
        public bool SendSMS(string[] split, Hashtable ht)
        {
            MessageDAL msgDal = new MessageDAL();
            // The keys in ht are not checked here, so the caller must fill them in before the
            // call.
            return msgDal.SendSMS(split, ht);
        }
    }
}
