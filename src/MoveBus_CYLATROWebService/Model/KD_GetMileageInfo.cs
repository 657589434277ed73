/*
 * Holds one mileage value per vehicle and time together with its company and team. mileage is a
 * nullable decimal, so both fractions and NULL load.
 */
using System;

namespace MoveBus.Model
{
    /// <summary>
    /// 里程记录
    /// </summary>
    public class KD_GetMileageInfo
    {
        public DateTime? time { get; set; }
        public int? companyid { get; set; }
        public string khqc { get; set; }
        public string TeamNo { get; set; }
        public int? VehId { get; set; }
        public string Cph { get; set; }
        public decimal? mileage { get; set; }
    }
}
