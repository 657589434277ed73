/*
 * Holds the order fields that AddRepairInfo parses from JSON. In RepairTests, a body without Id
 * inserts a new order, while the same body with an Id of 1 updates that order instead.
 */
using System;

namespace MoveBus.Model
{
    /// <summary>
    /// 报修单数据（AddRepairInfo 的 repInfoJsonStr）
    /// </summary>
    public class KD_JsonRepair
    {
        /// <summary>
        /// Nullable so that an absent Id can be told apart from a real one. faultType and
        /// repairSiteType are plain ints and stay 0 when the JSON omits them.
        /// </summary>
        public int? Id { get; set; }
        public int faultType { get; set; }
        public int repairSiteType { get; set; }
        public string repairSite { get; set; }
        public string repairPerson { get; set; }
        public string carPlateNumber { get; set; }
        public string lineName { get; set; }
        public string carType { get; set; }
        public string linkPerson { get; set; }
        public string telephone { get; set; }
        public string coordinator { get; set; }
        public string coordinateTel { get; set; }
        public string urgentExtent { get; set; }
        public string bespeakTime { get; set; }
        public string repairUnit { get; set; }
        public string repairType { get; set; }
        public string hitchType { get; set; }
        public string faultDescription { get; set; }
        public string zxmark { get; set; }
        public string repInfoType { get; set; }
    }
}
