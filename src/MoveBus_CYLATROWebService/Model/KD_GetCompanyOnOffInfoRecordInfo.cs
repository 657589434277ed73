/*
 * Holds one record per company and time. RecordsTests read OnOff back as the integers 1 and 0.
 */
using System;

namespace MoveBus.Model
{
    /// <summary>
    /// 企业上下线记录
    /// </summary>
    public class KD_GetCompanyOnOffInfoRecordInfo
    {
        public int? companyid { get; set; }
        public string khqc { get; set; }
        public DateTime? Time { get; set; }
        public int? OnOff { get; set; }
        public string userid { get; set; }
    }
}
