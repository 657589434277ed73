/*
 * Checks the record reports, the mileage listing and the mileage sums against rows seeded straight
 * into the database. Each test starts from Db.Reset's seed and then calls the running service
 * through Service.List and Service.Count. A paged List call and an unpaged Count call share the
 * same filter fields, so each count is checked against the rows the matching list would show.
 */
using System.Linq;
using Xunit;
using static MoveBus.Tests.Service;

namespace MoveBus.Tests
{
    public class ReportsTests
    {
        public ReportsTests() { Db.Reset(); }

        /// <summary>
        /// Builds a report's filter fields. The Count calls pass paged false, so pageIndex 1 and
        /// pageSize 10 go only to the list calls.
        /// </summary>
        static (string, object)[] Ask(int user, string type, bool paged = true)
        {
            var ask = new (string, object)[] { ("UserID", user), ("BeginTime", "2026-11-01"), ("EndTime", "2026-12-01"), ("Type", type) };
            return paged ? ask.Concat(new (string, object)[] { ("pageIndex", 1), ("pageSize", 10) }).ToArray() : ask;
        }

        /// <summary>
        /// User 5 has three rows in the window, with types 1, 3 and 2, and one type 1 row before
        /// it. User 6 has one type 1 row. So the user filter and the window filter each drop a row.
        /// </summary>
        const string Rows = @"(5, 'zhang', 1, '2026-11-02', 10), (5, 'zhang', 3, '2026-11-09', 30), (5, 'zhang', 2, '2026-11-16', 20),
            (6, 'li', 1, '2026-11-02', 10), (5, 'zhang', 1, '2026-10-26', 99)";

        [Theory]
        [InlineData("GetWeekReportRecordInfo", "KD_Get_WeekReportRecordInfo")]
        [InlineData("GetDataReportRecordInfo", "KD_GetDataReportRecordInfo")]
        [InlineData("GetMonthReportRecordInfoRecordInfo", "KD_Get_MonthReportRecordInfo")]
        public void Each_report_lists_the_users_rows_of_its_own_table_by_type_newest_first(string method, string table)
        {
            // The table name comes from the theory data, so the same rows go into each report's
            // own table and the three cases share one body.
            Db.Exec($"INSERT INTO {table} (Emp_Id, Name, Type, Date, VehCount) VALUES {Rows}");
            // Types "1,3" keep user 5's rows with VehCount 10 and 30. The later-dated 30 comes
            // first, and the 99 row falls outside the window.
            Assert.Equal(new[] { 30, 10 }, List(method, Ask(5, "1,3")).Select(r => (int)r["VehCount"]));
            Assert.Equal(2, Count(method + "Count", Ask(5, "1,3", false)));
            // An empty Type drops the type filter, which leaves all three of user 5's rows in the
            // window.
            Assert.Equal(3, Count(method + "Count", Ask(5, "", false)));
            // User 0 drops the user filter, which leaves the type 1 rows of users 5 and 6.
            Assert.Equal(2, Count(method + "Count", Ask(0, "1", false)));
        }

        [Fact]
        public void GetMileageInfo_bak_lists_mileage_rows_by_company_team_plate_and_window()
        {
            Db.Exec(@"INSERT INTO mileage (VehId, time, mileage) VALUES (1, '2026-11-02', 10.5), (1, '2026-11-03', 20), (2, '2026-11-02', 7),
                (3, '2026-11-02', 30), (1, '2026-12-02', 99)");
            (string, object)[] Ask(int company, string team, string cph) => new (string, object)[] {
                ("companyid", company), ("TeamNo", team), ("Cph", cph), ("StarTime", "2026-11-01"), ("EndTime", "2026-12-01") };
            // Company 1 and team T1 leave only vehicle 1: its two rows in the window, newest
            // first. Its 99 row lies past EndTime.
            var rows = List("GetMileageInfo_bak", Ask(1, "T1", "").Concat(new (string, object)[] { ("pageIndex", 1), ("pageSize", 10) }).ToArray());
            Assert.Equal(new[] { 20m, 10.5m }, rows.Select(r => (decimal)r["mileage"]));
            // With no team, company 1 counts vehicle 1's two rows and vehicle 2's one. Company 0
            // with vehicle 3's plate counts vehicle 3's single row.
            Assert.Equal(3, Count("GetMileageInfoCount", Ask(1, "", "")));
            Assert.Equal(1, Count("GetMileageInfoCount", Ask(0, "", "粤B003")));
        }

        [Fact]
        public void The_mileage_sums_add_up_each_vehicles_window()
        {
            Db.Exec(@"INSERT INTO mileage (VehId, time, mileage) VALUES (1, '2026-11-02', 10.5), (1, '2026-11-03', 20), (2, '2026-11-02', 7),
                (3, '2026-11-02', 30), (1, '2026-12-02', 99)");
            var window = new (string, object)[] { ("StarTime", "2026-11-01"), ("EndTime", "2026-12-01") };
            var company = List("GetMileageInfo", window.Append(("companyid", 1)).ToArray());
            // Sums are per vehicle: vehicle 1 gives 10.5 + 20 = 30.5 and vehicle 2 gives 7.
            // Vehicle 3 belongs to company 2.
            Assert.Equal(new[] { "粤A001 30.5", "粤A002 7" }, company.Select(m => $"{m["cph"]} {(float)m["mileageCount"]}"));
            var one = List("GetVehicleMileageInfo", window.Append(("companyid", 0)).Append(("cph", "粤B003")).ToArray()).Single();
            Assert.Equal(30f, (float)one["mileageCount"]);
            // User 5 is allotted company 1 only, so the sums cover vehicles 1 and 2. Each row
            // carries the user's id and login name.
            var mine = List("GetMieageToUserID", ("userID", 5), ("beginTime", "2026-11-01"), ("endTime", "2026-12-01"));
            Assert.Equal(new[] { "5 zhang 1 30.5", "5 zhang 2 7" }, mine.Select(m => $"{m["UserId"]} {m["loginName"]} {m["vehid"]} {(float)m["mileageCount"]}"));
        }
    }
}
