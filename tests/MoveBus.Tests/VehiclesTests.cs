using System.Linq;
using Xunit;
using static MoveBus.Tests.Service;

namespace MoveBus.Tests
{
    public class VehiclesTests
    {
        public VehiclesTests() { Db.Reset(); }

        [Fact]
        public void GetTeamNoInfo_answers_the_teams_of_one_company_or_all()
        {
            var teams = List("GetTeamNoInfo", ("Companyid", 1)).Select(t => (string)t["TeamNo"]).OrderBy(t => t);
            Assert.Equal(new[] { "T1", "T2" }, teams);
            Assert.Equal(3, List("GetTeamNoInfo", ("Companyid", 0)).Count);
        }
    }
}
