/*
 * Carries one integer user ID, which is zero if never set.
 */
using System.Web;

namespace MoveBus.Model
{
    public class LoginToUserPwd
    {
        public int UserID { get; set; }
    }
}
