/*
 * Holds one terminal setting row: IpAddress, VehId and Decph, four pairs of int settings (pl, jx,
 * yx and xs, each numbered 1 and 2), NightLimite_per and Default_InterVal. All ints are nullable,
 * so an unset value reads as null rather than 0.
 */
using System;

namespace MoveBus.Model
{
    /// <summary>
    /// 终端参数设置（表 TpVehSet）
    /// </summary>
    public class TpVehSet
    {
        public string IpAddress { get; set; }
        public int? VehId { get; set; }
        public string Decph { get; set; }
        public int? pl1 { get; set; }
        public int? pl2 { get; set; }
        public int? jx1 { get; set; }
        public int? jx2 { get; set; }
        public int? yx1 { get; set; }
        public int? yx2 { get; set; }
        public int? xs1 { get; set; }
        public int? xs2 { get; set; }
        public int? NightLimite_per { get; set; }
        public int? Default_InterVal { get; set; }
    }
}
