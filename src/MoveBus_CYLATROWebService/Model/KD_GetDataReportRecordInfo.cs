/*
 * Holds one row of daily counts keyed by Emp_Id, Name, Type and Date, with integer counts and
 * three decimal ratios. Every field is nullable, and nothing here derives the ratios from the
 * counts, so a missing value stays null rather than zero.
 */
using System;

namespace MoveBus.Model
{
    /// <summary>
    /// 日报统计
    /// </summary>
    public class KD_GetDataReportRecordInfo
    {
        public int? Emp_Id { get; set; }
        public string Name { get; set; }
        public int? Type { get; set; }
        public DateTime? Date { get; set; }
        public int? VehCount { get; set; }
        public int? TYVehCount { get; set; }
        public int? YYVehCount { get; set; }
        public int? OnLineVehCount { get; set; }
        public int? NotOnLineVehCount { get; set; }
        public int? LocateVehCount { get; set; }
        public int? AlarmCount { get; set; }
        public int? CheckAlarmCount { get; set; }
        public decimal? OnlineLv { get; set; }
        public decimal? LocateLv { get; set; }
        public decimal? CheckAlarmLv { get; set; }
    }
}
