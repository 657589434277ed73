/*
 * Property names match the keys that RecordsTests read back from the alarm lists (Cph,
 * DisposeAlarmName, alarmcl, alarmclmsg, alarmclstatus). Every value-typed field is nullable, so a
 * column that comes back NULL, such as DisposeAlarmTime on an alarm not yet disposed, is held
 * without inventing a default.
 */
using System;

namespace MoveBus.Model
{
    /// <summary>
    /// 报警记录
    /// </summary>
    public class KD_GetAlarmRecordInfo
    {
        public int? companyid { get; set; }
        public string khqc { get; set; }
        public string TeamNo { get; set; }
        public string OwnNo { get; set; }
        public string Cph { get; set; }
        public string platecolor { get; set; }
        public int? VehId { get; set; }
        public DateTime? Time { get; set; }
        public string Note { get; set; }
        public int? Velocity { get; set; }
        public decimal? Longitude { get; set; }
        public decimal? Latitude { get; set; }
        public string DisposeAlarmName { get; set; }
        public DateTime? DisposeAlarmTime { get; set; }
        public string alarmhdtype { get; set; }
        public string alarmhdremark { get; set; }
        public string alarmcl { get; set; }
        public string alarmclmsg { get; set; }
        public string alarmclstatus { get; set; }
        public string userid { get; set; }
    }
}
