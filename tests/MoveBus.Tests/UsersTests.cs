using System.Linq;
using Xunit;
using static MoveBus.Tests.Service;

namespace MoveBus.Tests
{
    public class UsersTests
    {
        public UsersTests() { Db.Reset(); }

        [Fact]
        public void EncryptPw_is_undone_by_UnEncryptPw()
        {
            var secret = Call("EncryptPw", ("PwdStr", "abc123"));
            Assert.NotEqual("abc123", secret);
            Assert.Equal("abc123", Call("UnEncryptPw", ("PwdStr", secret)));
        }

        [Fact]
        public void ValidateUser_answers_the_user_for_the_right_password_only()
        {
            var users = List("validateUser", ("UserName", "zhang"), ("UserPwd", "pw5"));
            Assert.Equal(5, (int)users.Single()["userID"]);
            Assert.Equal("zhang", (string)users.Single()["Name"]);
            Assert.Equal("", Call("validateUser", ("UserName", "zhang"), ("UserPwd", "wrong")));
        }
    }
}
