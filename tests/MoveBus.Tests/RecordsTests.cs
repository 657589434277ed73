/*
 * Checks the record-query web methods against a database reset before each test: alarms, dispatch
 * messages, photos, company checks, company on/off records and company lists. Each test inserts
 * its own rows, then calls a list method paged by pageIndex and pageSize and its matching Count
 * method with the same user, company, team, plate and date-window filters. The expected plates,
 * teams, IP addresses and company names come from rows present after Db.Reset, since the inserts
 * here give only vehicle or company ids.
 */
using System.Linq;
using Xunit;
using static MoveBus.Tests.Service;

namespace MoveBus.Tests
{
    public class RecordsTests
    {
        /// <summary>
        /// xUnit constructs the class anew for each test, so every test starts from the reset
        /// database.
        /// </summary>
        public RecordsTests() { Db.Reset(); }

        /// <summary>
        /// Company 0 and an empty team and plate add no filter: with user 0, three of the four
        /// Alarms rows are counted, because only the one dated before BeginTime falls outside the
        /// window. UserID 5 limits rows to vehicles 1 and 2.
        /// </summary>
        static (string, object)[] Ask(int user, int company, string team, string cph, params (string, object)[] more) => new (string, object)[] {
            ("UserID", user), ("companyid", company), ("TeamNo", team), ("Cph", cph), ("BeginTime", "2026-11-01"), ("EndTime", "2026-12-01") }.Concat(more).ToArray();

        /// <summary>
        /// First page of up to ten rows, which is enough for every list here.
        /// </summary>
        static readonly (string, object)[] Page = { ("pageIndex", 1), ("pageSize", 10) };

        /// <summary>
        /// Vehicles 1 and 3 each have an undisposed alarm inside the window, and vehicle 2 has a
        /// disposed one. Vehicle 1's second alarm lies before the window.
        /// </summary>
        const string Alarms = @"INSERT INTO AlarmReportTable (VehId, Time, Note, DisposeAlarmTime) VALUES
            (1, '2026-11-02 10:00:00', '超速', NULL), (2, '2026-11-03 10:00:00', '疲劳', '2026-11-03 11:00'),
            (3, '2026-11-04 10:00:00', '超速', NULL), (1, '2026-10-04 10:00:00', '超速', NULL)";

        [Fact]
        public void GetAlarmRecordInfo_lists_the_alarms_of_the_window_by_company_team_and_plate()
        {
            Db.Exec(Alarms);
            Assert.Equal(new[] { "粤A001", "粤A002" }, List("GetAlarmRecordInfo", Ask(5, 0, "", "", Page)).Select(a => (string)a["Cph"]));
            Assert.Equal(3, Count("GetAlarmRecordInfoCount", Ask(0, 0, "", "")));
            Assert.Equal(1, Count("GetAlarmRecordInfoCount", Ask(0, 0, "T2", "")));
            Assert.Equal(1, Count("GetAlarmRecordInfoCount", Ask(0, 2, "", "粤B003")));
        }

        [Fact]
        public void The_undisposed_alarms_lose_one_after_CJAlarmData()
        {
            Db.Exec(Alarms);
            // Only alarms without a DisposeAlarmTime count as undisposed, so vehicle 2 is left
            // out.
            Assert.Equal(new[] { "粤A001", "粤B003" }, List("GetAlarmRecordInfoByIsNotAlarm", Ask(0, 0, "", "", Page)).Select(a => (string)a["Cph"]));
            // CJAlarmData answers 1 when an alarm matches VehId and Time. Afterwards the
            // undisposed count drops from 2 to 1, so the call also marked the alarm disposed.
            Assert.Equal(1, Count("CJAlarmData", ("VehId", 1), ("Time", "2026-11-02 10:00:00"), ("DisposeAlarmName", "李"),
                ("DisposeAlarmTime", "2026-11-02 12:00:00"), ("alarmcl", "短信发送"), ("alarmclmsg", "减速"), ("alarmclstatus", "正常处警")));
            Assert.Equal(1, Count("GetAlarmRecordInfoIsNotAlarmCount", Ask(0, 0, "", "")));
            // Filtering by plate brings back the alarm just handled, now carrying the four values
            // that were sent.
            var done = List("GetAlarmRecordInfo", Ask(5, 0, "", "粤A001", Page)).Single();
            Assert.Equal(new[] { "李", "短信发送", "减速", "正常处警" }, new[] { "DisposeAlarmName", "alarmcl", "alarmclmsg", "alarmclstatus" }.Select(n => (string)done[n]));
        }

        [Fact]
        public void HDAlarmData_checks_the_alarm_at_vehicle_and_time_or_answers_0()
        {
            Db.Exec(Alarms);
            Assert.Equal(1, Count("HDAlarmData", ("VehId", 1), ("Time", "2026-11-02 10:00:00"), ("alarmhdtype", "误报"), ("alarmhdremark", "已核实")));
            // Reads the table directly to confirm that HDAlarmData wrote both values into the
            // matched row.
            Assert.Equal("误报|已核实", Db.Scalar("SELECT alarmhdtype || '|' || alarmhdremark FROM AlarmReportTable WHERE VehId = 1 AND Time = '2026-11-02 10:00'"));
            // No alarm exists at this time, so both HDAlarmData and CJAlarmData answer 0 rather
            // than failing.
            Assert.Equal(0, Count("HDAlarmData", ("VehId", 1), ("Time", "2026-11-09 10:00:00"), ("alarmhdtype", "误报"), ("alarmhdremark", "")));
            Assert.Equal(0, Count("CJAlarmData", ("VehId", 1), ("Time", "2026-11-09 10:00:00"), ("DisposeAlarmName", "李"),
                ("DisposeAlarmTime", "2026-11-02 12:00:00"), ("alarmcl", ""), ("alarmclmsg", ""), ("alarmclstatus", "")));
        }

        [Fact]
        public void The_dispatch_message_methods_list_and_count_the_messages_of_the_window()
        {
            Db.Exec(@"INSERT INTO msgnote (VehId, Time, note, io) VALUES (1, '2026-11-02', 'a', 1), (2, '2026-11-03', 'b', 0),
                (3, '2026-11-04', 'c', 0), (1, '2026-12-04', 'late', 0)");
            // The plural method is asked with user 5 and the singular with company 2. Both leave
            // out the message dated after EndTime.
            Assert.Equal(new[] { "a", "b" }, List("GetMsgnoteRecordInfos", Ask(5, 0, "", "", Page)).Select(m => (string)m["note"]));
            Assert.Equal(new[] { "c" }, List("GetMsgnoteRecordInfo", Ask(0, 2, "", "", Page)).Select(m => (string)m["note"]));
            Assert.Equal(3, Count("GetMsgnoteRecordInfoCount", Ask(0, 0, "", "")));
            Assert.Equal(1, Count("GetMsgnoteRecordInfoCount", Ask(0, 0, "T1", "")));
        }

        [Fact]
        public void GetPhotoTableRecordInfo_lists_the_photos_of_the_window()
        {
            Db.Exec(@"INSERT INTO PhotoTable (VehId, Time, image, ss) VALUES (1, '2026-11-02', '\x0102', 1), (2, '2026-11-03', '\x03', 2),
                (3, '2026-11-04', '\x04', 1)");
            // The image column comes back as Base64 text: the two bytes 0x01 0x02 become AQI=, the
            // usual JSON form of a byte array.
            var photos = List("GetPhotoTableRecordInfo", Ask(5, 0, "", "", Page));
            // v_ipaddress comes from the vehicles, since the insert sets no address.
            Assert.Equal(new[] { "10.0.0.1", "10.0.0.2" }, photos.Select(p => (string)p["v_ipaddress"]));
            Assert.Equal("AQI=", (string)photos[0]["image"]);
            Assert.Equal(1, Count("GetPhotoTableRecordInfoCount", Ask(0, 0, "", "粤B003")));
        }

        [Fact]
        public void GetClientCheckRecordInfo_pages_the_checks_by_type_newest_first()
        {
            // Company 1 has three checks, of types 1, 2 and 1, and company 2 has one of type 1,
            // all inside the window.
            Db.Exec(@"INSERT INTO ClientCheck (companyid, CheckType, Time, note) VALUES (1, 1, '2026-11-02', 'a'), (1, 2, '2026-11-03', 'b'),
                (1, 1, '2026-11-04', 'c'), (2, 1, '2026-11-05', 'd')");
            (string, object)[] Checks(int user, int type, params (string, object)[] more) => new (string, object)[] {
                ("UserID", user), ("companyid", 0), ("BeginTime", "2026-11-01"), ("EndTime", "2026-12-01"), ("Type", type) }.Concat(more).ToArray();
            // Type 0 adds no type filter, and user 5 sees only company 1. Newest first with page
            // size 2 gives c, then b.
            Assert.Equal(new[] { "c", "b" }, List("GetClientCheckRecordInfo", Checks(5, 0, ("pageIndex", 1), ("pageSize", 2))).Select(c => (string)c["note"]));
            // Type 1 leaves c and a for user 5; page 2 of size 1 is the second newest, a.
            Assert.Equal(new[] { "a" }, List("GetClientCheckRecordInfo", Checks(5, 1, ("pageIndex", 2), ("pageSize", 1))).Select(c => (string)c["note"]));
            // User 0 sees both companies, so type 1 counts a, c and d.
            Assert.Equal(3, Count("GetClientCheckRecordInfoCount", Checks(0, 1)));
        }

        [Fact]
        public void GetCompanyOnOffInfoRecordInfo_lists_the_companies_records_of_the_window()
        {
            Db.Exec("INSERT INTO CompanyOnOff (companyid, Time, OnOff) VALUES (1, '2026-11-02', 1), (1, '2026-11-03', 0), (2, '2026-11-04', 1)");
            // companyid is sent as the string "1" here and is accepted like the int used
            // elsewhere.
            var records = List("GetCompanyOnOffInfoRecordInfo", ("UserID", 0), ("companyid", "1"), ("pageIndex", 1), ("pageSize", 10),
                ("BeginTime", "2026-11-01"), ("EndTime", "2026-12-01"));
            // Company 1's two records come back oldest first: 1, then 0.
            Assert.Equal(new[] { 1, 0 }, records.Select(r => (int)r["OnOff"]));
            Assert.Equal(1, Count("GetCompanyOnOffInfoRecordInfoCount", ("UserID", 0), ("companyid", 2), ("BeginTime", "2026-11-01"), ("EndTime", "2026-12-01")));
        }

        [Fact]
        public void GetClientInfo_answers_the_users_companies_or_every_one_for_a_system_user()
        {
            // With identityID 1, user 7 gets every company, each tagged with userid 7 and ordered
            // by descending companyid. User 5 sees only its own company.
            Db.Exec("INSERT INTO UserInfo (userID, loginName, identityID) VALUES (7, 'admin', 1)");
            Assert.Equal(new[] { "一公司" }, List("GetClientInfo", ("UserID", 5), ("pageIndex", 1), ("pageSize", 10)).Select(c => (string)c["khqc"]));
            Assert.Equal(1, Count("GetClientInfoCount", ("UserID", 5)));
            var all = List("GetClientInfo", ("UserID", 7), ("pageIndex", 1), ("pageSize", 10));
            Assert.Equal(new[] { "2:7", "1:7" }, all.Select(c => $"{c["companyid"]}:{c["userid"]}"));
            Assert.Equal(2, Count("GetClientInfoCount", ("UserID", 7)));
        }
    }
}
