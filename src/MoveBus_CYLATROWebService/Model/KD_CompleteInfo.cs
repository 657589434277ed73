/*
 * Uses only settable properties, so a JSON deserializer can fill it by name. id and the times stay
 * text, so the empty startTime and endTime sent in RepairTests load as empty strings.
 */
using System;

namespace MoveBus.Model
{
    /// <summary>
    /// 完成维修明细（SetRepairCompleted 的 strJson）
    /// </summary>
    public class KD_CompleteInfo
    {
        public string id { get; set; }
        public string userName { get; set; }
        public int sim { get; set; }
        public string oldSimNum { get; set; }
        public string newSimNum { get; set; }
        public string repairNo { get; set; }
        public string startTime { get; set; }
        public string endTime { get; set; }
        public string repairDesc { get; set; }
        public string repairRemark { get; set; }
    }
}
