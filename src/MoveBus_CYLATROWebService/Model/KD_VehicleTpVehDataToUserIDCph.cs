/*
 * Flat snapshot of one vehicle's position, status and identifiers, made of plain auto-properties
 * with no validation.
 */
using System;
using System.Web;
namespace MoveBus.Model
{
    /// <summary>
    /// The Serializable attribute lets instances go through runtime serialization, and every
    /// property type here is serializable.
    /// </summary>
    [Serializable]
    public class KD_VehicleTpVehDataToUserIDCph
    {
        public int VehId { get; set; }//ID
        /// <summary>
        /// DateTime properties that are never set hold DateTime.MinValue, not null.
        /// </summary>
        public DateTime Time { get; set; }//GPS时间
        /// <summary>
        /// Coordinates use decimal, so they are kept without binary floating-point rounding.
        /// </summary>
        public decimal Longitude { get; set; }//经度
        public decimal Latitude { get; set; }//纬度
        /// <summary>
        /// Velocity and Angle are ints, so fractional readings must be rounded before assignment.
        /// </summary>
        public int Velocity { get; set; }
        public int Angle { get; set; }
        public DateTime sysTime { get; set; }//系统时间
        public int limited { get; set; }//限制发车标志
        public DateTime lastlocatetime { get; set; }//终端最后在线时间
        public string Deviceid { get; set; }//设备id
        public string IpAddress { get; set; }//ip地址
        public string Cph { get; set; }//车牌
        public string TeamNo { get; set; }//班次
        public string lineid { get; set; }//路线ID
        public string platecolor { get; set; }//车牌颜色
        public string vehtype { get; set; }//车辆类型
        public int clientID { get; set; }//单位id
    }
}
