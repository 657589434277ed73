/*
 * Checks the vehicle-side web methods: team lists, vehicle pages, latest positions, the JSONP
 * position lookup, drivers, the track and terminal settings. Each test starts from Db.Reset's
 * three vehicles, two of them in company 1, and seeds the position, track or settings rows it
 * needs. UserID 5 narrows answers to company 1, while user 0 or companyid 0 takes every company.
 */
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
            // Sorted because the order of the answer is not checked.
            var teams = List("GetTeamNoInfo", ("Companyid", 1)).Select(t => (string)t["TeamNo"]).OrderBy(t => t);
            Assert.Equal(new[] { "T1", "T2" }, teams);
            // Company 0 lists the teams of every company: T1, T2 and T9.
            Assert.Equal(3, List("GetTeamNoInfo", ("Companyid", 0)).Count);
        }

        /// <summary>
        /// One position per vehicle: vehicle 1 moving, vehicle 2 at velocity 0, and vehicle 3 in
        /// company 2.
        /// </summary>
        const string Positions = @"INSERT INTO tpvehdata (VehId, Time, Longitude, Latitude, Velocity) VALUES
            (1, '2026-12-01 10:00', 113.1, 23.1, 40), (2, '2026-12-01 11:00', 113.2, 23.2, 0), (3, '2026-12-01 12:00', 113.3, 23.3, 5)";

        [Fact]
        public void GetvehicleInfo_pages_the_vehicles_of_the_users_companies()
        {
            // Page 2 of size 1 holds company 1's second vehicle, vehicle 2.
            Assert.Equal(new[] { "粤A002" }, List("GetvehicleInfo", ("UserID", 5), ("pageIndex", 2), ("pageSize", 1)).Select(v => (string)v["Cph"]));
            Assert.Equal(2, Count("GetvehicleInfoCount", ("UserID", 5)));
            Assert.Equal(3, Count("GetvehicleInfoCount", ("UserID", 0)));
        }

        [Fact]
        public void GetTpVeDate_answers_the_latest_positions_narrowed_by_plate()
        {
            Db.Exec(Positions);
            // The plate narrows user 5's positions to vehicle 2.
            var one = List("GetTpVeDate", ("UserID", 5), ("pageIndex", 1), ("pageSize", 10), ("cph", "粤A002")).Single();
            Assert.Equal(113.2m, (decimal)one["Longitude"]);
            // An empty plate keeps both company 1 vehicles.
            Assert.Equal(2, Count("GetTpVeDateCount", ("UserID", 5), ("cph", "")));
        }

        [Fact]
        public void GetVehicleTpVehDataToUserIDCph_answers_jsonp_for_the_users_plate_only()
        {
            Db.Exec(Positions);
            // The plate is escaped because it holds non-ASCII characters, and the answer is read
            // raw as JSONP.
            string Ask(string cph) => Http.GetStringAsync("WebService.asmx/GetVehicleTpVehDataToUserIDCph?userID=5&cph=" + System.Uri.EscapeDataString(cph) + "&callback=cb").Result;
            var answer = Ask("粤A001");
            // Values come back as strings, with the longitude written to six decimals.
            Assert.StartsWith("cb([{\"VehId\":\"1\",", answer);
            Assert.Contains("\"Longitude\":\"113.100000\"", answer);
            // Vehicle 3 belongs to company 2, which is not allotted to user 5, so the list is
            // empty.
            Assert.Equal("cb([])", Ask("粤B003"));
        }

        [Fact]
        public void GetAnyCarTpVeDate_answers_the_positions_of_the_listed_vehicles()
        {
            Db.Exec(Positions);
            // The cph field carries comma-separated vehicle ids. The answer is an object whose
            // Table array holds the rows rather than a bare array, so List cannot read it.
            var rows = System.Text.Json.Nodes.JsonNode.Parse(Call("GetAnyCarTpVeDate", ("cph", "1,3")))["Table"].AsArray();
            // Sorted because the row order is not checked.
            Assert.Equal(new[] { 1, 3 }, rows.Select(r => (int)r["VehId"]).OrderBy(i => i));
        }

        [Fact]
        public void GetCarCountToUserID_and_GetDriverToCph_read_the_users_vehicles()
        {
            // User 5's company 1 has two vehicles, and the count comes back as text.
            Assert.Equal("2", Call("GetCarCountToUserID", ("userid", 5)));
            var driver = List("GetDriverToCph", ("userID", 5), ("cph", "粤A002")).Single();
            Assert.Equal("王二", (string)driver["owner"]);
            // A plate outside user 5's companies gives an empty list.
            Assert.Empty(List("GetDriverToCph", ("userID", 5), ("cph", "粤B003")));
        }

        [Fact]
        public void GetDynDataRecordInfo_pages_the_track_of_the_window_by_company_team_and_plate()
        {
            // Vehicle 1's last row lies past EndTime and is left out of every count below.
            Db.Exec(@"INSERT INTO dyndata (VehId, Time, Velocity) VALUES (1, '2026-12-01 08:00', 10), (1, '2026-12-01 09:00', 20),
                (2, '2026-12-01 08:30', 30), (3, '2026-12-01 08:00', 1), (1, '2026-12-02 08:00', 50)");
            (string, object)[] Ask(int company, string team, string cph, params (string, object)[] more) => new (string, object)[] {
                ("UserID", 0), ("companyid", company), ("BeginTime", "2026-12-01"), ("EndTime", "2026-12-02"), ("TeamNo", team), ("Cph", cph) }.Concat(more).ToArray();
            // isDesc 0 pages in ascending time. Page 1 of size 2 holds company 1's two earliest
            // rows, velocity 10 then 30, and the velocity 20 row falls to page 2.
            var page = List("GetDynDataRecordInfo", Ask(1, "", "", ("pageIndex", 1), ("pageSize", 2), ("isDesc", 0)));
            Assert.Equal(new[] { 10, 30 }, page.Select(p => (int)p["Velocity"]));
            // Company 1 gives vehicle 1's two rows in the window plus vehicle 2's one.
            Assert.Equal(3, Count("GetDynDataRecordInfoCount", Ask(1, "", "")));
            // Team T1 without a company keeps vehicle 1's two rows.
            Assert.Equal(2, Count("GetDynDataRecordInfoCount", Ask(0, "T1", "")));
            // Vehicle 3's plate keeps its one row.
            Assert.Equal(1, Count("GetDynDataRecordInfoCount", Ask(0, "", "粤B003")));
        }

        [Fact]
        public void GetTpVehSet_filters_the_users_terminal_settings()
        {
            Db.Exec(@"INSERT INTO TpVehSet (IpAddress, VehId, pl1, xs1, Default_InterVal) VALUES
                ('10.0.0.1', 1, 5, 1, 30), ('10.0.0.2', 2, 6, 0, 30), ('10.0.0.3', 3, 5, 1, 60)");
            (string, object)[] Ask(int user, int pl, int fd, int hc) => new (string, object)[] {
                ("userid", user), ("companyid", 0), ("TeamNo", ""), ("Cph", ""), ("pl", pl), ("fd", fd), ("hc", hc) };
            // A value of -1 for pl, fd and hc leaves those filters off, so user 5 sees the
            // terminals of vehicles 1 and 2.
            var mine = List("GetTpVehSet", Ask(5, -1, -1, -1).Concat(new (string, object)[] { ("pageIndex", 1), ("pageSize", 10) }).ToArray());
            Assert.Equal(new[] { "10.0.0.1", "10.0.0.2" }, mine.Select(s => (string)s["IpAddress"]));
            // pl 5 across all users matches the pl1 5 terminals of vehicles 1 and 3.
            Assert.Equal(2, Count("GetTpVehSetCount", Ask(0, 5, -1, -1)));
            // Adding fd 1 and hc 60 leaves vehicle 3's terminal, the only pl1 5 terminal whose
            // Default_InterVal is 60.
            Assert.Equal(1, Count("GetTpVehSetCount", Ask(0, 5, 1, 60)));
        }

        [Fact]
        public void GetTpVehSetByIpAddress_answers_that_terminals_settings_or_nothing()
        {
            Db.Exec("INSERT INTO TpVehSet (IpAddress, VehId, pl1) VALUES ('10.0.0.2', 2, 6)");
            // A known terminal answers its settings row.
            Assert.Equal(6, (int)List("GetTpVehSetByIpAddress", ("IpAddress", "10.0.0.2")).Single()["pl1"]);
            // An unknown terminal answers empty text rather than an empty array, so it is read
            // with Call.
            Assert.Equal("", Call("GetTpVehSetByIpAddress", ("IpAddress", "10.9.9.9")));
        }
    }
}
