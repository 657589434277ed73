/*
 * Holds one position row for a vehicle: company, team, plate and vehicle identity, then time,
 * decimal longitude and latitude, speed and angle. Locate is a nullable bool, so a NULL column
 * stays distinct from false.
 */
using System;

namespace MoveBus.Model
{
    /// <summary>
    /// 历史轨迹记录
    /// </summary>
    public class KD_GetDynDataRecordInfo
    {
        public int? companyid { get; set; }
        public string khqc { get; set; }
        public string TeamNo { get; set; }
        public string OwnNo { get; set; }
        public string Cph { get; set; }
        public string platecolor { get; set; }
        public int? VehId { get; set; }
        public DateTime? Time { get; set; }
        public decimal? Longitude { get; set; }
        public decimal? Latitude { get; set; }
        public int? Velocity { get; set; }
        public int? Angle { get; set; }
        public bool? Locate { get; set; }
        public string userid { get; set; }
    }
}
