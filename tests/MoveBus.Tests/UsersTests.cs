/*
 * Checks the user-side web methods: password encryption, login, password change, the JSONP login,
 * permissions and the two user logs. Each test starts from Db.Reset, which seeds user 5 with a
 * login name and password, and adds its own rows. Most calls go through Service.Call, List or
 * Count. The JSONP methods are read with plain GET requests because their answer comes back raw
 * rather than inside XML.
 */
using System.Linq;
using Xunit;
using static MoveBus.Tests.Service;

namespace MoveBus.Tests
{
    public class UsersTests
    {
        public UsersTests() { Db.Reset(); }

        [Fact]
        public void EncryptPw_hides_the_password_and_nobody_may_undo_it_by_UnEncryptPw()
        {
            var secret = Call("EncryptPw", ("PwdStr", "abc123"));
            Assert.NotEqual("abc123", secret);
            // Decrypting is expected to be refused with an error status. Post is used here because
            // Call would fail the test on that status.
            Assert.False(Post("UnEncryptPw", ("PwdStr", secret)).IsSuccessStatusCode);
        }

        [Fact]
        public void ValidateUser_answers_the_user_for_the_right_password_only()
        {
            var users = List("validateUser", ("UserName", "zhang"), ("UserPwd", "pw5"));
            Assert.Equal(5, (int)users.Single()["userID"]);
            Assert.Equal("zhang", (string)users.Single()["Name"]);
            // A wrong password gives empty text rather than an empty JSON array, so it is read
            // with Call.
            Assert.Equal("", Call("validateUser", ("UserName", "zhang"), ("UserPwd", "wrong")));
        }

        [Fact]
        public void UpdageUserInfos_changes_the_password_only_after_the_right_old_one()
        {
            // The wrong old password gives -1 and must leave the password unchanged, which the
            // next call relies on.
            Assert.Equal(-1, Count("UpdageUserInfos", ("UserID", 5), ("OldPwd", "wrong"), ("NewPwd", "x")));
            Assert.Equal(1, Count("UpdageUserInfos", ("UserID", 5), ("OldPwd", "pw5"), ("NewPwd", "new5")));
            // Logging in with the new password shows that the change was stored.
            Assert.Single(List("validateUser", ("UserName", "zhang"), ("UserPwd", "new5")));
        }

        [Fact]
        public void UserPwdToLogin_answers_jsonp_with_the_user_id_or_an_empty_list_and_refuses_a_bad_callback()
        {
            // Reads the raw body of a GET, because the JSONP answer is not wrapped in XML.
            string Login(string pwd) => Http.GetStringAsync("WebService.asmx/UserPwdToLogin?userID=zhang&pwd=" + pwd + "&callback=cb").Result;
            // The user id comes back as a string inside the callback wrapper.
            Assert.Equal("cb([{\"UserID\":\"5\"}])", Login("pw5"));
            Assert.Equal("cb([])", Login("wrong"));
            // A callback that is more than a plain name must get an error status.
            Assert.False(Http.GetAsync("WebService.asmx/UserPwdToLogin?userID=zhang&pwd=pw5&callback=alert(1);cb").Result.IsSuccessStatusCode);
        }

        [Fact]
        public void GetPression_answers_that_users_permissions()
        {
            // The values are given by position, user first. User 6's row must not appear in user
            // 5's answer.
            Db.Exec("INSERT INTO UserPression VALUES (5, 'map'), (5, 'alarm'), (6, 'report')");
            // The rows were inserted as map then alarm, but the answer has alarm first.
            Assert.Equal(new[] { "alarm", "map" }, List("GetPression", ("userid", 5)).Select(p => (string)p["value"]));
        }

        [Fact]
        public void GetUserLog_pages_the_users_rows_of_the_window_newest_first()
        {
            Db.Exec(@"INSERT INTO UserLog (userID, loginName, time, description) VALUES
                (5, 'zhang', '2026-03-01 08:00', 'a'), (5, 'zhang', '2026-03-02 08:00', 'b'), (5, 'zhang', '2026-03-03 08:00', 'c'),
                (5, 'zhang', '2026-04-01 08:00', 'later'), (6, 'li', '2026-03-02 09:00', 'other')");
            var window = new (string, object)[] { ("UserID", 5), ("BeginTime", "2026-03-01"), ("EndTime", "2026-03-31") };
            var page = List("GetUserLog", window.Concat(new (string, object)[] { ("pageIndex", 1), ("pageSize", 2) }).ToArray());
            // Page 1 with size 2 holds the two newest rows of the window. The row past EndTime and
            // user 6's row are left out.
            Assert.Equal(new[] { "c", "b" }, page.Select(l => (string)l["description"]));
            var next = List("GetUserLog", window.Concat(new (string, object)[] { ("pageIndex", 2), ("pageSize", 2) }).ToArray());
            // Page 2 holds the third and last row, so pageIndex counts from 1.
            Assert.Equal("a", (string)next.Single()["description"]);
            // The count takes the window without paging and gives three rows.
            Assert.Equal(3, Count("GetUserLogCount", window));
        }

        [Fact]
        public void InsertHisLog_stores_the_row_under_the_next_id()
        {
            // An existing row with id 7 means the inserted row must take id 8.
            Db.Exec("INSERT INTO HisQueryLog (id, cph, username, time, type, userid) VALUES (7, '粤A001', 'zhang', '2026-01-01', 1, 5)");
            // The call answers 1 for the one stored row.
            Assert.Equal(1, Count("InsertHisLog", ("UserID", 5), ("UserName", "zhang"), ("Type", 2),
                ("BeginTime", "2026-05-01 08:00:00"), ("EndTime", "2026-05-01 09:00:00"), ("Cph", "粤A002")));
            // BeginTime lands in the starttime column and reads back as the text that was sent.
            Assert.Equal("粤A002|2|5|2026-05-01 08:00:00", Db.Scalar("SELECT cph || '|' || type || '|' || userid || '|' || starttime FROM HisQueryLog WHERE id = 8"));
        }

        [Fact]
        public void GetHisQueryLogRecordInfo_filters_by_user_type_and_window_and_counts()
        {
            Db.Exec(@"INSERT INTO HisQueryLog (id, cph, username, time, type, userid) VALUES
                (1, '粤A001', 'zhang', '2026-06-01 08:00', 1, 5), (2, '粤A002', 'zhang', '2026-06-02 08:00', 2, 5),
                (3, '粤A001', 'zhang', '2026-07-01 08:00', 1, 5), (4, '粤B003', 'li', '2026-06-03 08:00', 1, 6)");
            (string, object)[] Ask(int user, int type) => new (string, object)[] { ("UserID", user), ("BeginTime", "2026-06-01"), ("EndTime", "2026-07-01"), ("Type", type) };
            // Type 0 and user 0 each drop their filter. Row 3 lies eight hours past EndTime, so it
            // is left out.
            var mine = List("GetHisQueryLogRecordInfo", Ask(5, 0).Concat(new (string, object)[] { ("pageIndex", 1), ("pageSize", 10) }).ToArray());
            // User 5's two rows in the window come newest first: vehicle 2's, then vehicle 1's.
            Assert.Equal(new[] { "粤A002", "粤A001" }, mine.Select(r => (string)r["cph"]));
            var typeOne = List("GetHisQueryLogRecordInfo", Ask(0, 1).Concat(new (string, object)[] { ("pageIndex", 1), ("pageSize", 10) }).ToArray());
            // Type 1 across all users: user 6's row is newer than user 5's row 1, and the names
            // come back under Name.
            Assert.Equal(new[] { "li", "zhang" }, typeOne.Select(r => (string)r["Name"]));
            // Counts are compared as the text that Call returns.
            Assert.Equal("2", Call("GetHisQueryLogRecordInfoCount", Ask(5, 0)));
            Assert.Equal("2", Call("GetHisQueryLogRecordInfoCount", Ask(0, 1)));
        }
    }
}
