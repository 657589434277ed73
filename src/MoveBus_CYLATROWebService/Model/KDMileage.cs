/*
 * Plain data carrier pairing a float mileage total with user and vehicle identifiers; it holds no
 * logic.
 */
using System.Web;

/// <summary>
///类名：KDMileage
///功能：里程信息数据传输结构
/// </summary>
namespace MoveBus.Model
{
    public class KDMileage
    {
        /// <summary>
        /// As a float, the total keeps only about seven significant digits.
        /// </summary>
        public float mileageCount { get; set; }

        public int UserId { get; set; }

        public string loginName { get; set; }

        public int vehid { get; set; }

        public string cph { get; set; }
    }
}
