/*
 * Drives the repair-order web methods against a freshly reset database: adding and updating an
 * order, filtering and paging the order list, reading the step history, numbered stage replies,
 * completion, reopening and confirmation. Tests seed rows directly into repair and mind, call a
 * method, then read columns back with Db.Scalar or Column to check what the method wrote.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;
using static MoveBus.Tests.Service;

namespace MoveBus.Tests
{
    public class RepairTests
    {
        public RepairTests() { Db.Reset(); }

        /// <summary>
        /// Has no Id, so AddRepairInfo inserts it. The empty bespeakTime must still be accepted.
        /// </summary>
        const string NewOrder = @"{""faultType"":2,""repairSiteType"":1,""repairSite"":""总站"",""repairPerson"":""张三"",""carPlateNumber"":""粤A001"",
            ""lineName"":""1路"",""telephone"":""123"",""bespeakTime"":"""",""faultDescription"":""黑屏""}";

        static void TwoOrders()
        {
            // Two orders in State 17, plus one mind step for order 1 (the table that
            // GetProcessInfo reads).
            Db.Exec(@"INSERT INTO repair (repairer, State, lastUpdateTime) VALUES ('张三', 17, '2026-11-01'), ('李四', 17, '2026-11-01');
                      INSERT INTO mind (repair, makeusername, mind, dotime, chaozuo) VALUES (1, '张三', '新增单据', '2026-11-01', '新增');");
        }

        /// <summary>
        /// Reads one column, or any SQL expression over the row, of a repair order as text.
        /// Convert.ToString turns null and DBNull into the empty string.
        /// </summary>
        static string Column(int id, string column) => System.Convert.ToString(Db.Scalar($"SELECT {column} FROM repair WHERE id = {id}"));

        [Fact]
        public void AddRepairInfo_adds_an_order_with_its_first_step_or_updates_a_known_one()
        {
            // The pre-existing order takes id 1, so the inserted order is id 2 and the later
            // update targets the old one.
            Db.Exec("INSERT INTO repair (repairer, State) VALUES ('旧', 1)");
            Assert.True(Count("AddRepairInfo", ("repInfoJsonStr", NewOrder)) > 0);
            // The insert fills type and callstop from faultType and the repair site, sets State 17
            // and copies carPlateNumber into lineid.
            Assert.Equal("车载设备故障|市区:总站|17|粤A001", Db.Scalar("SELECT type || '|' || callstop || '|' || State || '|' || lineid FROM repair WHERE id = 2"));
            // An empty lastUpdateTime returns every step, and the insert wrote exactly one.
            var step = List("GetProcessInfo", ("repairId", 2), ("lastUpdateTime", "")).Single();
            Assert.Equal("新增单据", (string)step["Mind"]);
            // Adding Id 1 and a new description turns the call into an update. repairer and
            // Remarks take the JSON values, State goes from 1 to 17, and the row count stays at 2.
            Assert.True(Count("AddRepairInfo", ("repInfoJsonStr", NewOrder.Replace("{", "{\"Id\":1,").Replace("黑屏", "花屏"))) > 0);
            Assert.Equal("张三|花屏|17", Db.Scalar("SELECT repairer || '|' || Remarks || '|' || State FROM repair WHERE id = 1"));
            Assert.Equal(2L, Db.Scalar("SELECT count(*) FROM repair"));
            // Unparseable JSON yields -1 rather than an exception.
            Assert.Equal(-1, Count("AddRepairInfo", ("repInfoJsonStr", "{not json")));
        }

        [Fact]
        public void GetRepairInfo_and_its_count_pick_the_orders_of_each_filter_type()
        {
            Db.Exec(@"INSERT INTO Employee VALUES ('张三', '一公司'), ('李四', '二公司');
                INSERT INTO repair (id, repairer, State, xiuliren, repairTime, lastUpdateTime) VALUES
                  (1, '张三', 4, '王', '2026-11-02', '2026-11-02'), (2, '张三', 9, '王', '2026-11-05', '2026-11-05'),
                  (3, '李四', 21, '赵', '2026-11-08', '2026-11-08'), (4, '李四', 10, '王', '2026-12-05', '2026-12-05');");
            // Each case pairs a filter type and its arguments with the ids expected from both the
            // list and the count. Type 1 matches repairer (orders 1 and 2); type 2 matches the
            // company joined through Employee (orders 3 and 4). A lastUpdateTime keeps only later
            // updates (order 2 alone), and in type 6 endTime drops order 4, which is dated after
            // it.
            var cases = new (int Type, string Name, string Last, string End, int Confirm, int[] Ids)[] {
                (1, "张三", "", "", 0, new[] { 1, 2 }), (1, "张三", "2026-11-03", "", 0, new[] { 2 }),
                (2, "二公司", "", "", 0, new[] { 3, 4 }), (3, "王", "", "", 0, new[] { 1 }), (4, "王", "", "", 0, new[] { 2, 4 }),
                (5, "张三", "2026-11-01", "2026-11-30", 1, new[] { 2 }), (6, "二公司", "", "2026-11-30", 0, new[] { 3 }),
                (7, "", "2026-11-03", "", 0, new[] { 3 }), (8, "王", "", "2026-11-30", 0, new[] { 2 }) };
            foreach (var c in cases)
            {
                var ask = new (string, object)[] { ("type", c.Type), ("name", c.Name), ("lastUpdateTime", c.Last), ("endTime", c.End), ("isConfirm", c.Confirm) };
                var ids = List("GetRepairInfo", ask.Concat(new (string, object)[] { ("pageIndex", 1), ("pageSize", 10) }).ToArray()).Select(r => (int)r["id"]);
                Assert.Equal(c.Ids, ids);
                Assert.Equal(c.Ids.Length, Count("GetRepairInfoCount", ask));
            }
            // Page 2 of size 1 over orders 1 and 2 gives order 2.
            var second = List("GetRepairInfo", ("type", 1), ("name", "张三"), ("lastUpdateTime", ""), ("endTime", ""), ("isConfirm", 0), ("pageIndex", 2), ("pageSize", 1));
            Assert.Equal(2, (int)second.Single()["id"]);
        }

        [Fact]
        public void GetProcessInfo_answers_the_steps_after_the_last_update()
        {
            TwoOrders();
            // One more step for order 1 and one for order 2, so the results show that
            // GetProcessInfo keeps orders apart.
            Db.Exec("INSERT INTO mind (repair, makeusername, mind, dotime, chaozuo) VALUES (1, '王', '已派单', '2026-11-03', '派单'), (2, '王', 'x', '2026-11-04', 'y')");
            Assert.Equal(2, List("GetProcessInfo", ("repairId", 1), ("lastUpdateTime", "")).Count);
            // With a lastUpdateTime, only steps done after it return: the seeded step is older and
            // the new one is newer.
            Assert.Equal("已派单", (string)List("GetProcessInfo", ("repairId", 1), ("lastUpdateTime", "2026-11-02")).Single()["Mind"]);
        }

        [Fact]
        public void AddStageReplyInfo_numbers_the_replies_of_each_order()
        {
            TwoOrders();
            // repairIds joins order ids with #. The answer holds order 1, now in State 21.
            var first = JsonNode.Parse(Call("AddStageReplyInfo", ("repairIds", "1#2"), ("maintainPerson", "王"), ("stageReplyContent", "已到场")));
            Assert.Equal(1, (int)first["id"]);
            Assert.Equal(21, (int)first["State"]);
            Call("AddStageReplyInfo", ("repairIds", "1#2"), ("maintainPerson", "王"), ("stageReplyContent", "换件中"));
            // Two replies give the numbered text 1、… 2、… with jdHFno at 2, and each reply also
            // adds one mind step.
            Assert.Equal("1、已到场. 2、换件中. ", Column(2, "jdHF"));
            Assert.Equal("2", Column(2, "jdHFno"));
            Assert.Equal(2L, Db.Scalar("SELECT count(*) FROM mind WHERE repair = 2 AND chaozuo = '阶段性回复'"));
            // Empty reply content answers the empty string.
            Assert.Equal("", Call("AddStageReplyInfo", ("repairIds", "1"), ("maintainPerson", "王"), ("stageReplyContent", "")));
        }

        [Fact]
        public void SetRepairCompleted_completes_the_order_with_its_sim_numbers()
        {
            TwoOrders();
            var done = JsonNode.Parse(Call("SetRepairCompleted", ("strJson", @"{""id"":""1"",""userName"":""王"",""sim"":2,""oldSimNum"":""111"",
                ""newSimNum"":""222"",""repairNo"":""N1"",""startTime"":"""",""endTime"":"""",""repairDesc"":""换屏"",""repairRemark"":""已修复""}")));
            Assert.Equal(9, (int)done["State"]);
            // weixiuMS gets the numbered repairDesc, repairResult the repairRemark, YSIM and NSIM
            // the old and new numbers, and overXLR the userName.
            Assert.Equal("1、换屏|已修复|111|222|王", Db.Scalar("SELECT weixiuMS || '|' || repairResult || '|' || YSIM || '|' || NSIM || '|' || overXLR FROM repair WHERE id = 1"));
            // Bad JSON answers the empty string here, unlike the -1 from AddRepairInfo.
            Assert.Equal("", Call("SetRepairCompleted", ("strJson", "{not json")));
        }

        [Fact]
        public void SetRepairIncompleted_reopens_and_SetCompletedRepairs_confirms()
        {
            TwoOrders();
            // Both orders are marked completed with both people filled in, so reopening has values
            // to clear.
            Db.Exec("UPDATE repair SET xiuliren = '王', jiedanren = '王', State = 9");
            Call("SetRepairIncompleted", ("repairIds", "1"), ("repairPerson", "张三"), ("content", "仍黑屏"));
            // Reopening sets State to 1, clears both people, and records a mind step whose text
            // includes the content.
            Assert.Equal("1||", Column(1, "State || '|' || coalesce(xiuliren, '') || '|' || coalesce(jiedanren, '')"));
            Assert.Equal("重新维修(仍黑屏)", Db.Scalar("SELECT mind FROM mind WHERE repair = 1 AND chaozuo = '未修复'"));
            var confirmed = JsonNode.Parse(Call("SetCompletedRepairs", ("repairIds", "2"), ("repairPerson", "李四"), ("content", "满意")));
            Assert.Equal(10, (int)confirmed["State"]);
            // Confirmation sets State 10 and writes chuliYJ as a label, the current time to the
            // second, a comma and the content.
            Assert.Matches(@"^完成时间：\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2},满意$", Column(2, "chuliYJ"));
        }
    }
}
