/*
 * Plain data carrier pairing an owner string with a cph string.
 */
using System.Web;

namespace MoveBus.Model
{
    /// <summary>
    /// 通过车牌号查询用户姓名
    /// </summary>
    public class KD_GetDriver
    {
        public string owner { get; set; }
        public string cph { get; set; }
    }
}
