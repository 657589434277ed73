/*
 * Checks the company statistics methods against one shared seed: Db.Reset plus vehicle 4 and the
 * positions, alarms and messages the constructor adds. Each test reads figures through Figures and
 * pairs a paged list call with an unpaged Count over the same window. UserID 5 narrows answers to
 * company 1, the only company allotted to user 5, while UserID 0 answers every company.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;
using static MoveBus.Tests.Service;

namespace MoveBus.Tests
{
    /// <summary>Window November 2026. Company 1: vehicles 1, 2 (online; 1 located and moving, 2 standing) and 4 (no position),
    /// alarms 3 in the window (1 disposed) and 1 before it, 1 message. Company 2: vehicle 3 (position before the window),
    /// 1 disposed alarm, 1 message in the window and 1 before it.</summary>
    public class StatisticsTests
    {
        public StatisticsTests()
        {
            Db.Reset();
            // Vehicle 4 joins company 1 and team T1 with no position row. Vehicle 3's only
            // position, vehicle 2's second alarm and vehicle 3's second message all lie before the
            // window.
            Db.Exec(@"INSERT INTO vehicle (VehId, Cph, client, TeamNo) VALUES (4, '粤A004', 1, 'T1');
                INSERT INTO tpvehdata (VehId, Time, Locate, Velocity) VALUES
                  (1, '2026-11-10', true, 40), (2, '2026-11-15', false, 0), (3, '2026-10-01', true, 0);
                INSERT INTO AlarmReportTable (VehId, Time, Note, DisposeAlarmTime) VALUES
                  (1, '2026-11-02', '超速', '2026-11-02 01:00'), (1, '2026-11-03', '超速', NULL), (2, '2026-11-04', '疲劳', NULL),
                  (2, '2026-10-20', '超速', NULL), (3, '2026-11-05', '超速', '2026-11-05 01:00');
                INSERT INTO msgnote (VehId, Time, note) VALUES (1, '2026-11-06', 'a'), (3, '2026-11-07', 'b'), (3, '2026-10-01', 'c');");
        }

        static (string, object)[] Window(int user, bool paged = false)
        {
            // Unpaged by default, because the Count calls take the same fields without pageIndex
            // and pageSize.
            var ask = new (string, object)[] { ("UserID", user), ("StarTime", "2026-11-01"), ("EndTime", "2026-12-01") };
            return paged ? ask.Concat(new (string, object)[] { ("pageIndex", 1), ("pageSize", 10) }).ToArray() : ask;
        }

        /// <summary>
        /// Casts each named field to int in the order given, so each expected array follows the
        /// order of the names.
        /// </summary>
        static int[] Figures(JsonNode row, params string[] names) => names.Select(n => (int)row[n]).ToArray();

        [Fact]
        public void GetTonJiInfo_computes_each_companys_figures_in_the_window()
        {
            var all = List("GetTonJiInfo", Window(0, true));
            var names = new[] { "VCount", "Alarm", "AlarmResult", "SMS", "OnLineV", "LocateV", "StopV", "NoData" };
            // For company 1: three vehicles, and three alarms in the window, one of them disposed.
            // One message. Vehicles 1 and 2 online, vehicle 1 located, vehicle 2 stopped, and
            // vehicle 4 without data.
            Assert.Equal(new[] { 3, 3, 1, 1, 2, 1, 1, 1 }, Figures(all[0], names));
            // Company 2's vehicle 3 has one disposed alarm and one message in the window. Its
            // position lies before the window, so all four position figures are 0.
            Assert.Equal(new[] { 1, 1, 1, 1, 0, 0, 0, 0 }, Figures(all[1], names));
            var mine = List("GetTonJiInfo", Window(5, true)).Single();
            Assert.Equal(1, (int)mine["companyid"]);
            // userid comes back as a string, while companyid is a number.
            Assert.Equal("5", (string)mine["userid"]);
            Assert.Equal(1, Count("GetTonJiInfoCount", Window(5)));
        }

        [Fact]
        public void GetTonJiInfo_without_a_window_takes_the_last_ten_years()
        {
            var all = List("GetTonJiInfo", ("UserID", 0), ("pageIndex", 1), ("pageSize", 10), ("StarTime", ""), ("EndTime", ""));
            // Without a window, company 1's earlier alarm counts too (3 + 1 = 4), and vehicle 3's
            // older position now makes company 2 show one online vehicle.
            Assert.Equal(new[] { 4, 2 }, Figures(all[0], "Alarm", "OnLineV"));
            Assert.Equal(new[] { 1, 1 }, Figures(all[1], "Alarm", "OnLineV"));
        }

        [Fact]
        public void GetTonJiAlarmInfo_answers_the_users_companies_or_all_for_the_admin()
        {
            var mine = List("GetTonJiAlarmInfo", Window(5, true)).Single();
            Assert.Equal(new[] { 3, 1 }, Figures(mine, "Alarm", "AlarmResult"));
            // User 0 lists both companies, company 1 first.
            Assert.Equal(new[] { 1, 2 }, List("GetTonJiAlarmInfo", Window(0, true)).Select(r => (int)r["companyid"]));
            Assert.Equal(1, Count("GetTonJiAlarmInfoCount", Window(5)));
            Assert.Equal(2, Count("GetTonJiAlarmInfoCount", Window(0)));
        }

        [Fact]
        public void GetTonJiTeamNoInfo_counts_vehicles_per_company_and_team()
        {
            var teams = List("GetTonJiTeamNoInfo", ("UserID", 0), ("pageIndex", 1), ("pageSize", 10));
            // Sorted because the row order is not checked. Vehicles 1 and 4 give company 1's team
            // T1 a count of 2.
            Assert.Equal(new[] { "1 T1 2", "1 T2 1", "2 T9 1" }, teams.Select(t => $"{t["companyid"]} {t["teamno"]} {t["Num"]}").OrderBy(t => t));
            // User 5 sees company 1's two teams, and this call takes no window.
            Assert.Equal(2, Count("GetTonJiTeamNoInfoCount", ("UserID", 5)));
        }

        [Fact]
        public void GetTonJiAlarmTypeInfo_counts_alarms_per_company_and_type()
        {
            var types = List("GetTonJiAlarmTypeInfo", Window(5, true));
            // Vehicle 1's two alarms share one note and vehicle 2's alarm in the window has the
            // other. Vehicle 2's earlier alarm is outside the window.
            Assert.Equal(new[] { "疲劳 1", "超速 2" }, types.Select(t => $"{t["note"]} {t["Num"]}").OrderBy(t => t));
            // Groups are per company and note: company 1's two notes plus company 2's one make 3.
            Assert.Equal(3, Count("GetTonJiAlarmTypeInfoCount", Window(0)));
        }

        [Fact]
        public void GetTonJiDetailAlarmInfo_lists_the_alarms_for_the_user_or_the_admin()
        {
            var mine = List("GetTonJiDetailAlarmInfo", Window(5, true));
            // Vehicle 1's two alarms come before vehicle 2's one.
            Assert.Equal(new[] { "粤A001", "粤A001", "粤A002" }, mine.Select(a => (string)a["Cph"]));
            // Only vehicle 1's first alarm was disposed.
            Assert.Single(mine, a => a["DisposeAlarmTime"] != null);
            Assert.Equal(3, Count("GetTonJiDetailAlarmInfoCount", Window(5)));
            // The admin count adds company 2's alarm to user 5's three, and it still leaves out
            // the alarm before the window.
            Assert.Equal(4, Count("GetTonJiDetailAlarmInfoCount", Window(0)));
        }

        [Fact]
        public void GetTonJiDetailInfo_marks_the_vehicles_with_a_position_in_the_window()
        {
            var rows = List("GetTonJiDetailInfo", Window(5, true));
            // Vehicles 1 and 2 have a position in the window. Vehicle 4 has none, so its
            // ExistsData is 0.
            Assert.Equal(new[] { "1:1", "2:1", "4:0" }, rows.Select(r => $"{r["VehId"]}:{r["ExistsData"]}"));
            // Counts every vehicle, including vehicle 3, whose only position predates the window.
            Assert.Equal(4, Count("GetTonJiDetailInfoCount", Window(0)));
        }
    }
}
