/*
 * Flat record of one log entry with user, host, source, version, time and description fields; it
 * holds no behaviour.
 */
using System;

namespace MoveBus.Model
{
    public class UserLog
    {
        //用户ID
        //登录名
        //主机1
        //主机2
        //来源
        //版本
        //登录时间
        //事件时间戳
        //描述

        public int userID { get; set; }
        public string loginName { get; set; }
        public string host1 { get; set; }
        public string host2 { get; set; }
        public int source { get; set; }
        public string version { get; set; }
        public DateTime time { get; set; }
        /// <summary>
        /// Unlike time, eventts is a string, so no date parsing or validation is applied to it.
        /// </summary>
        public string eventts { get; set; }
        public string description { get; set; }
    }

    
}
