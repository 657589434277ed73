using System;

namespace MoveBus.Model
{
    /// <summary>
    /// 用户信息（视图 KD_UserInfo）
    /// </summary>
    public class KD_UserInfo
    {
        /// <summary>
        /// Names match the columns of the view KD_UserInfo selected by validateUser.
        /// </summary>
        public int userID { get; set; }
        public string Name { get; set; }
        public string PassWord { get; set; }
        public int? identityID { get; set; }
    }
}
