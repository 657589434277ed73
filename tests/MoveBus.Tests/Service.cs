/*
 * Gives the tests their two ways into the system. Service posts form fields to the running
 * service's web methods and unwraps the text of the XML answer, and Db runs raw SQL on the
 * database behind that service. List and Count both go through Call, which goes through Post, so a
 * failed HTTP status fails the test with the method name and the body. Every shown test class runs
 * Db.Reset before each test on one shared database, which is why test parallelization is turned
 * off for the assembly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Xml.Linq;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MoveBus.Tests
{
    /// <summary>The running service, called over HTTP as the apps call it.</summary>
    public static class Service
    {
        /// <summary>
        /// One shared client serves every call, and relative method paths are resolved against its
        /// base address.
        /// </summary>
        public static readonly HttpClient Http = new HttpClient { BaseAddress = new System.Uri("http://127.0.0.1:8080/") };

        /// <summary>POST form fields to a web method; the raw answer.</summary>
        public static HttpResponseMessage Post(string method, params (string Name, object Value)[] fields)
        {
            // A null field value is sent as an empty string and any other value by ToString, so
            // ints go as their decimal text.
            var form = new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Name, f.Value?.ToString() ?? "")));
            // Blocks on the task with Result, so each call finishes before the next test step
            // runs.
            return Http.PostAsync("WebService.asmx/" + method, form).Result;
        }

        /// <summary>The text inside the answer's &lt;string&gt; (or &lt;int&gt;) element.</summary>
        public static string Call(string method, params (string, object)[] fields)
        {
            var response = Post(method, fields);
            var body = response.Content.ReadAsStringAsync().Result;
            // Checking the status before parsing puts the service's error body in the failure
            // message instead of an XML parse error.
            Assert.True(response.IsSuccessStatusCode, method + ": " + body);
            // Root.Value joins all the text under the root element, so an empty answer yields an
            // empty string rather than null.
            return XDocument.Parse(body).Root.Value;
        }

        public static JsonArray List(string method, params (string, object)[] fields)
        {
            // Expects the text to be a JSON array; an answer that is a JSON object throws here.
            return JsonNode.Parse(Call(method, fields)).AsArray();
        }

        public static int Count(string method, params (string, object)[] fields)
        {
            // int.Parse throws on empty or non-numeric text, which fails the test.
            return int.Parse(Call(method, fields));
        }
    }

    /// <summary>The database behind the service: emptied and seeded by each test.</summary>
    public static class Db
    {
        const string ConnectionString = "Host=127.0.0.1;Port=5432;Database=gps5backnew;Username=movebus;Password=movebus";

        public static void Exec(string sql) => Scalar(sql);

        public static object Scalar(string sql)
        {
            // Opens a new connection for each statement, and using closes it when Scalar returns.
            using var conn = new NpgsqlConnection(ConnectionString);
            conn.Open();
            // The search path puts dbo first, so the unqualified table names in the seeds and
            // tests resolve to the dbo tables that Reset empties.
            using var cmd = new NpgsqlCommand("SET search_path = dbo, public; " + sql, conn);
            return cmd.ExecuteScalar();
        }

        /// <summary>Every table emptied, then two companies, user 5 (company 1 allotted) and three vehicles.</summary>
        public static void Reset()
        {
            // Truncates each dbo table, restarting identities and cascading to referencing tables.
            // The seed then puts vehicles 1 and 2 in company 1 under teams T1 and T2, and vehicle
            // 3 in company 2 under team T9.
            Exec(@"DO $$ DECLARE t text; BEGIN
                     FOR t IN SELECT tablename FROM pg_tables WHERE schemaname = 'dbo' LOOP
                       EXECUTE 'TRUNCATE dbo.' || quote_ident(t) || ' RESTART IDENTITY CASCADE'; END LOOP; END $$;
                   INSERT INTO Client (id, khqc, CompanyLong) VALUES (1, '一公司', 'C1'), (2, '二公司', 'C2');
                   INSERT INTO UserInfo (userID, loginName, loginPassword, identityID) VALUES (5, 'zhang', 'pw5', 0);
                   INSERT INTO UserClientAllot (userid, companyid) VALUES (5, 1);
                   INSERT INTO vehicle (VehId, Cph, client, TeamNo, owner, IpAddress) VALUES
                     (1, '粤A001', 1, 'T1', '王一', '10.0.0.1'), (2, '粤A002', 1, 'T2', '王二', '10.0.0.2'),
                     (3, '粤B003', 2, 'T9', '王三', '10.0.0.3');");
        }
    }
}
