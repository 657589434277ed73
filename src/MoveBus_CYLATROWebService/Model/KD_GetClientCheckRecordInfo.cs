/*
 * Holds one company check row. note is the field RecordsTests read back, and every value-typed
 * field is nullable so that NULL columns still load.
 */
using System;

namespace MoveBus.Model
{
    /// <summary>
    /// 企业巡岗记录
    /// </summary>
    public class KD_GetClientCheckRecordInfo
    {
        public int? companyid { get; set; }
        public string khqc { get; set; }
        public int? CheckType { get; set; }
        public DateTime? Time { get; set; }
        public string CheckName { get; set; }
        public string note { get; set; }
        public string userid { get; set; }
    }
}
