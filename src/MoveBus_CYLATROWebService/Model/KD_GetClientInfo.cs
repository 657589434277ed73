/*
 * Holds one visible company per user. RecordsTests read khqc, companyid and userid back from
 * GetClientInfo.
 */
using System;

namespace MoveBus.Model
{
    /// <summary>
    /// 客户（企业）信息
    /// </summary>
    public class KD_GetClientInfo
    {
        public int? companyid { get; set; }
        public string khqc { get; set; }
        public string CompanyLong { get; set; }
        public string userid { get; set; }
    }
}
