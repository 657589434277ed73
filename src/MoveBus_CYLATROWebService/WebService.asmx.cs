/*
 * Exposes an ASMX web service that clients call for vehicle-monitoring statistics, alarm and
 * history records, mileage, login and a repair-order workflow. Most operations create their own
 * DbHelper, run a stored procedure or a composed SQL string, and return JSON text or a plain
 * number. List operations turn the DataTable into typed models by serializing it with
 * Newtonsoft.Json and reading it back, page the rows in memory or in SQL, and serialize the page
 * with fastJSON. Nearly every list operation has a Count companion that repeats the same query so
 * a client can work out page totals, so the two must change together. Repair operations batch an
 * update of the repair rows with one log insert per order into the mind table under a Trans, then
 * re-read the first order through GetRepairInfoByID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Configuration;
using System.Text;
using Newtonsoft.Json;
using System.Collections;
using MoveBus.Model;


namespace MoveBus
{
    /// <summary>
    /// WebService 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://service.example/", Description = "所有参数统一说明：</br>UserID：用户ID，数字，必填</br>pageIndex：当前页码 数字，必填</br>pageSize：每页显示条数，数字，必填</br>companyid：公司ID 数字，必填</br>TeamNo：车队 字符串 选填</br>Cph：车牌 字符串，选填</br>BeginTime：查询开始时间，字符串 选填</br>EndTime：查询结束时间 字符串 选填</br>UserPwd：用户名 字符串 必填</br>UserName：用户密码 字符串 必填</br>Type：类型 数字 必填</br>isDesc：排序 数字 必填，0,顺序,1倒序</br>")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class WebService : System.Web.Services.WebService
    {
       /// <summary>
       /// Returns one page of statistics rows for a user within a time window, ordered by
       /// companyid. The procedure returns every matching row and paging happens afterwards in
       /// memory with LINQ, so each call reads the full result set. GetTonJiInfoCount runs the same
       /// procedure to give the total.
       /// </summary>
       [WebMethod(Description = "统计信息")]
        public string GetTonJiInfo(int UserID, int pageIndex, int pageSize, string StarTime, string EndTime)
       {
           // A page index below 1 is raised to 1, so the skip count pageSize * (pageIndex - 1) is
           // never negative.
           if (pageIndex < 1)
           {
               pageIndex = 1;
           }
           DbHelper oDbHelper = new DbHelper();
           List<KD_GetTonJiInfo> result = new List<KD_GetTonJiInfo>();
           DbCommand commond = null;
           // An empty or null start time becomes the moment ten years before now. It is turned
           // into text with the server culture here and parsed back with Convert.ToDateTime below,
           // so both steps use the same culture.
           if (String.IsNullOrEmpty(StarTime))
           {
               StarTime = DateTime.Now.AddYears(-10).ToString();
           }
           // An empty end time becomes the current moment, so with both times missing the window
           // covers the last ten years up to now.
           if (String.IsNullOrEmpty(EndTime))
           {
               EndTime = DateTime.Now.ToString();
           }
           // The procedure receives the window and the user id. Which rows a user may see is
           // decided inside the procedure, because nothing here filters by user afterwards.
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTonJiInfo");
           // Both times are parsed with the server culture. A string that Convert.ToDateTime
           // cannot read throws FormatException, and the call fails before the procedure runs.
           oDbHelper.AddInParameter(commond, "StarTime", DbType.DateTime, Convert.ToDateTime(StarTime));
           oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);
           // The DataTable is serialized to a JSON array of row objects and read back as
           // KD_GetTonJiInfo, so only columns with a matching property survive. The rows are then
           // sorted by companyid and the page is cut: pageIndex 3 with pageSize 20 skips 40 rows
           // and returns rows 41 to 60, and a pageSize of 0 yields an empty page.
           result = JsonConvert.DeserializeObject<List<KD_GetTonJiInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).OrderBy(o => o.companyid).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();
           // The returned JSON comes from fastJSON. Newtonsoft is used only for the table-to-model
           // conversion above.
           return fastJSON.JSON.Instance.ToJSON(result);
       }


       /// <summary>
       /// Gives the row total matching GetTonJiInfo for the same user and window. The defaults for
       /// empty times must match those in GetTonJiInfo, or the totals and the pages would describe
       /// different windows. Because now is read again on every call, two calls with empty times
       /// cover slightly different windows.
       /// </summary>
       [WebMethod(Description = "统计信息数量")]
       public int GetTonJiInfoCount(int UserID,string StarTime , string EndTime )
       {
           DbHelper oDbHelper = new DbHelper();
          
           DbCommand commond = null;
           if (String.IsNullOrEmpty(StarTime))
           {
               StarTime = DateTime.Now.AddYears(-10).ToString();
           }
           if (String.IsNullOrEmpty(EndTime))
           {
               EndTime = DateTime.Now.ToString();
           }
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTonJiInfo");
           oDbHelper.AddInParameter(commond, "StarTime", DbType.DateTime, Convert.ToDateTime(StarTime));
           oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);
           // The rows are converted to models only so they can be counted, so the count equals the
           // number of rows the procedure returned.
           List<KD_GetTonJiInfo> result =JsonConvert.DeserializeObject <List<KD_GetTonJiInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond)));
           return result.Count;
       }

       /// <summary>
       /// Pages alarm statistics over a time window. A positive UserID runs the per-user procedure
       /// with UserId. Zero or a negative id runs the _Admin procedure, which receives only the
       /// time window.
       /// </summary>
       [WebMethod(Description = "报警统计信息")]
       public string GetTonJiAlarmInfo(int UserID, int pageIndex, int pageSize, string StarTime, string EndTime)
       {
           if (pageIndex < 1)
           {
               pageIndex = 1;
           }
           DbHelper oDbHelper = new DbHelper();
           List<KD_GetTonJiInfo> result = new List<KD_GetTonJiInfo>();
             if (String.IsNullOrEmpty(StarTime))
            {
                StarTime = DateTime.Now.AddYears(-10).ToString();
            }
            if (String.IsNullOrEmpty(EndTime))
            {
                EndTime = DateTime.Now.ToString();
            }
          
            // This branch only decides which procedure runs. Conversion and paging are the same in
            // both arms, so a change to one arm usually belongs in the other as well.
            if (UserID > 0)
           {

               DbCommand commond = null;
              
               commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTonJiAlarmInfo");
               oDbHelper.AddInParameter(commond, "StarTime", DbType.DateTime, Convert.ToDateTime(StarTime));
               oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
               oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);
               // In both arms the rows are sorted by companyid before slicing, so the same page
               // number selects the same positions in either list.
               result = JsonConvert.DeserializeObject<List<KD_GetTonJiInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).OrderBy(o => o.companyid).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();
           }
           else
           {

               DbCommand commond = null;
              
               // The _Admin procedure is given no UserId parameter at all.
               commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTonJiAlarmInfo_Admin");
               oDbHelper.AddInParameter(commond, "StarTime", DbType.DateTime, Convert.ToDateTime(StarTime));
               oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
               result = JsonConvert.DeserializeObject<List<KD_GetTonJiInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).OrderBy(o => o.companyid).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();
           }
           return fastJSON.JSON.Instance.ToJSON(result);
       }


       /// <summary>
       /// Counts the rows GetTonJiAlarmInfo would page over, using the same UserID split between
       /// the per-user and _Admin procedures. It takes no page arguments.
       /// </summary>
       [WebMethod(Description = "报警统计信息数量")]
       public int GetTonJiAlarmInfoCount(int UserID, string StarTime, string EndTime)
       {
           DbHelper oDbHelper = new DbHelper();
           if (String.IsNullOrEmpty(StarTime))
           {
               StarTime = DateTime.Now.AddYears(-10).ToString();
           }
           if (String.IsNullOrEmpty(EndTime))
           {
               EndTime = DateTime.Now.ToString();
           }
           if (UserID > 0)
           {

               DbCommand commond = null;

               commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTonJiAlarmInfo");
               oDbHelper.AddInParameter(commond, "StarTime", DbType.DateTime, Convert.ToDateTime(StarTime));
               oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
               oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);
               // Each branch returns directly. The count is taken on the converted list, so it
               // matches the row count of the same branch in GetTonJiAlarmInfo.
               return JsonConvert.DeserializeObject<List<KD_GetTonJiInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).Count;
           }
           else
           {


               DbCommand commond = null;

               commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTonJiAlarmInfo_Admin");
               oDbHelper.AddInParameter(commond, "StarTime", DbType.DateTime, Convert.ToDateTime(StarTime));
               oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
               return JsonConvert.DeserializeObject<List<KD_GetTonJiInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).Count;
           }
       }

        /// <summary>
        /// Pages per-team statistics for a user and takes no time window. Unlike the time-window
        /// methods, pageIndex is not clamped here, but LINQ's Skip treats a negative count as zero.
        /// So pageIndex 0 with pageSize 10 still returns the first 10 rows.
        /// </summary>
        [WebMethod(Description = "统计信息_车队统计")]
       public string GetTonJiTeamNoInfo(int UserID, int pageIndex, int pageSize )
       {
            // Negative user ids are folded to 0 before binding, so the procedure sees 0 for any
            // non-positive id.
            if (UserID <= 0)
           {
               UserID = 0;
           }
           List<KD_GetTonJiTeamNoInfo> result = new List<KD_GetTonJiTeamNoInfo>();
           DbHelper oDbHelper = new DbHelper();


           DbCommand commond = null;
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTonJiTeamNoInfo");
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);
           // For example, pageIndex 3 with pageSize 10 skips 20 rows and returns rows 21 to 30 in
           // companyid order.
           result = JsonConvert.DeserializeObject<List<KD_GetTonJiTeamNoInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).OrderBy(o => o.companyid).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();


           return fastJSON.JSON.Instance.ToJSON(result);
       }

       /// <summary>
       /// Gives the total row count for GetTonJiTeamNoInfo, using the same procedure and the same
       /// folding of non-positive user ids.
       /// </summary>
       [WebMethod(Description = "统计信息数量_分车队统计")]
       public int GetTonJiTeamNoInfoCount(int UserID)
       {
           if (UserID <= 0)
           {
               UserID = 0;
           }
           DbHelper oDbHelper = new DbHelper();


           DbCommand commond = null;
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTonJiTeamNoInfo");
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);
           return JsonConvert.DeserializeObject<List<KD_GetTonJiTeamNoInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).Count;
       }

       /// <summary>
       /// Pages statistics grouped by alarm-handling type over a time window. It uses the same
       /// empty-time defaults and the same in-memory paging by companyid as GetTonJiInfo.
       /// </summary>
       [WebMethod(Description = "统计信息_分处警类型统计")]
       public string GetTonJiAlarmTypeInfo(int UserID, int pageIndex, int pageSize, string StarTime, string EndTime)
       {
           DbHelper oDbHelper = new DbHelper();
           if (pageIndex < 1)
           {
               pageIndex = 1;
           }
           List<KD_GetTonJiAlarmTypeInfo> result = new List<KD_GetTonJiAlarmTypeInfo>();
           DbCommand commond = null;
           if (String.IsNullOrEmpty(StarTime))
           {
               StarTime = DateTime.Now.AddYears(-10).ToString();
           }
           if (String.IsNullOrEmpty(EndTime))
           {
               EndTime = DateTime.Now.ToString();
           }
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTonJiAlarmTypeInfo");
           oDbHelper.AddInParameter(commond, "StarTime", DbType.DateTime, Convert.ToDateTime(StarTime));
           oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);
           result = JsonConvert.DeserializeObject<List<KD_GetTonJiAlarmTypeInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).OrderBy(o => o.companyid).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();
           return fastJSON.JSON.Instance.ToJSON(result);
       }


       /// <summary>
       /// Gives the total for GetTonJiAlarmTypeInfo, with the same default window.
       /// </summary>
       [WebMethod(Description = "统计信息数量_分处警类型统计")]
       public int GetTonJiAlarmTypeInfoCount(int UserID, string StarTime, string EndTime)
       {
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;
           if (String.IsNullOrEmpty(StarTime))
           {
               StarTime = DateTime.Now.AddYears(-10).ToString();
           }
           if (String.IsNullOrEmpty(EndTime))
           {
               EndTime = DateTime.Now.ToString();
           }
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTonJiAlarmTypeInfo");
           oDbHelper.AddInParameter(commond, "StarTime", DbType.DateTime, Convert.ToDateTime(StarTime));
           oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);
           return JsonConvert.DeserializeObject<List<KD_GetTonJiAlarmTypeInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).Count;
       }
        
        /// <summary>
        /// Pages alarm records filtered by company, team, plate and time range, sending
        /// non-positive company and user ids as 0. The times are not defaulted here: a null string
        /// converts to DateTime.MinValue, and text that does not parse throws FormatException.
        /// </summary>
        [WebMethod(Description = "报警记录查询")]
       public string GetAlarmRecordInfo(int UserID, int companyid,string TeamNo, string Cph, string BeginTime, string EndTime, int pageIndex, int pageSize)
       {
           if (companyid <= 0)
           {
               companyid = 0;
           }
           if (UserID <= 0)
           {
               UserID = 0;
           }
           List<KD_GetAlarmRecordInfo> result = new List<KD_GetAlarmRecordInfo>();
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;
               // TeamNo and Cph are passed to the procedure unchanged, including null, so the
               // procedure decides how a missing filter behaves.
               commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetAlarmRecordInfo");
               oDbHelper.AddInParameter(commond, "CompanyId", DbType.Int32, companyid);
               oDbHelper.AddInParameter(commond, "TeamNo", DbType.String, TeamNo);
               oDbHelper.AddInParameter(commond, "Cph", DbType.String, Cph);
               oDbHelper.AddInParameter(commond, "BeginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
               oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
               oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);


           // All matching records are read and then paged in memory by companyid. For example,
           // pageIndex 2 with pageSize 50 returns records 51 to 100 of the sorted list.
           result = JsonConvert.DeserializeObject<List<KD_GetAlarmRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).OrderBy(o => o.companyid).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();
              
           return fastJSON.JSON.Instance.ToJSON(result);
       }


       /// <summary>
       /// Count companion for GetAlarmRecordInfo, using the same procedure and filters. The two
       /// agree only while their parameter lists stay identical.
       /// </summary>
       [WebMethod(Description = "报警记录查询数据量")]
       public int GetAlarmRecordInfoCount(int UserID, int companyid, string TeamNo, string Cph, string BeginTime, string EndTime)
       {
           if (companyid <= 0)
           {
               companyid = 0;
           }
           if (UserID <= 0)
           {
               UserID = 0;
           }
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;
      
               commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetAlarmRecordInfo");
               oDbHelper.AddInParameter(commond, "CompanyId", DbType.Int32, companyid);
               oDbHelper.AddInParameter(commond, "TeamNo", DbType.String, TeamNo);
               oDbHelper.AddInParameter(commond, "Cph", DbType.String, Cph);
               oDbHelper.AddInParameter(commond, "BeginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
               oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
               oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);

       

           return JsonConvert.DeserializeObject<List<KD_GetAlarmRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).Count;
       }

       /// <summary>
       /// Publishes the EncryptPw operation of Pwd.Pwd as a web method, passing the string straight
       /// through and returning its result.
       /// </summary>
       [WebMethod]
       public string EncryptPw(string PwdStr)
       {
           Pwd.Pwd mm = new Pwd.Pwd();
           return mm.EncryptPw(PwdStr);
       }
       /// <summary>
       /// This method has no WebMethod attribute, so ASMX does not publish it as a service
       /// operation. It can only be called from code that holds an instance of this class.
       /// </summary>
       public string UnEncryptPw(string PwdStr)
       {
           Pwd.Pwd mm = new Pwd.Pwd();
           return mm.UnEncryptPw(PwdStr);
       }
        /// <summary>
        /// Looks up a user by name and password with bound parameters. It returns every matching
        /// row as a JSON list, or an empty string when nothing matches, which the caller is told to
        /// treat as a failed login.
        /// </summary>
        [WebMethod(Description = "返回用户信息,如果无数据则登陆失败")]
       public string validateUser(string UserName, string UserPwd)
       {
           DbHelper oDbHelper = new DbHelper();

           string sql = "select * from KD_UserInfo where Name=@Name and PassWord=@PassWord";
           DbCommand commond = oDbHelper.GetSqlStringCommond(sql);
           // The user name is URL-decoded but the password is bound as received. Appending an
           // empty string turns a null argument into empty text.
           oDbHelper.AddInParameter(commond, "@Name", DbType.String, Server.UrlDecode(UserName) + "");
           oDbHelper.AddInParameter(commond, "@PassWord", DbType.String, UserPwd + "");
           DataTable dt = oDbHelper.ExecuteDataTable(commond);
           // A null table and a table with zero rows both lead to the empty-string result below.
           if (dt != null && dt.Rows.Count > 0)
           {
               List<KD_UserInfo> users = JsonConvert.DeserializeObject<List<KD_UserInfo>>(JsonConvert.SerializeObject(dt));
               return fastJSON.JSON.Instance.ToJSON(users);
           }
           return "";
       }
   
        /// <summary>
        /// Changes a password in two steps. A count query first confirms the old password for the
        /// user, then an update writes the new one. Returns the number of rows updated, or -1 when
        /// the old password does not match.
        /// </summary>
        [WebMethod(Description = "修改用户信息")]
       public int UpdageUserInfos(int UserID, string OldPwd, string NewPwd)
       {
           // The user id is formatted into the SQL text as a quoted literal, while the old
           // password is bound as a parameter.
           string sql = string.Format("select count(*) from UserInfo where userID='{0}' and loginPassword=@OldPwd", UserID);
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = oDbHelper.GetSqlStringCommond(sql);
           oDbHelper.AddInParameter(commond, "@OldPwd", DbType.String, Server.UrlDecode(OldPwd) + "");
           // Any count above zero counts as a match, so several user rows with the same id and
           // password still pass the check.
           if (Convert.ToInt32(oDbHelper.ExecuteScalar(commond)) > 0)
           {
               sql = string.Format("Update UserInfo set loginPassword=@NewPwd where userID='{0}'", UserID);
               commond = oDbHelper.GetSqlStringCommond(sql);
               // The new password is URL-decoded before it is stored, the same treatment the old
               // password gets in the check above.
               oDbHelper.AddInParameter(commond, "@NewPwd", DbType.String, Server.UrlDecode(NewPwd) + "");
               return oDbHelper.ExecuteNonQuery(commond);
           }
           return -1;
       }

        /// <summary>
        /// Writes one playback-query log row and returns the number of rows inserted.
        /// </summary>
        [WebMethod(Description = "记录轨迹回放日志")]
       public int InsertHisLog(int UserID, string UserName,int Type, string BeginTime, string EndTime ,string Cph)
       {
           DbHelper oDbHelper = new DbHelper();
           // The id is computed here rather than generated by the database: it starts at 1 and
           // becomes the current maximum plus one when the scalar query returns a value. A table
           // whose largest id is 41 gets 42.
           int id = 1;
           object obj = oDbHelper.ExecuteScalar(oDbHelper.GetSqlStringCommond("select MAX(id)  from HisQueryLog"));
           if (obj != null)
           {
               id = Convert.ToInt32(obj) + 1;
           }
           StringBuilder sb = new StringBuilder();
           sb.Append(" INSERT INTO [gps5backnew].[dbo].[HisQueryLog]");
           sb.Append(" ([id]");
           sb.Append(" ,[cph]");
           sb.Append("  ,[username]");
           sb.Append("  ,[time]");
           sb.Append("  ,[starttime]");
           sb.Append("  ,[endtime]");
           sb.Append("  ,[type]");
           sb.Append("   ,[userid])");
           sb.Append("  VALUES");
           // The id, the current time, both query times, Type and UserID are written as quoted
           // literals. The dates use DateTime's default ToString, so the database must accept the
           // server culture's date format. Only the plate and the user name are bound as
           // parameters.
           sb.Append(" (" + id + "");
           sb.Append(",@cph");
           sb.Append(",@username");
           sb.Append(",'" + DateTime.Now + "'");
           sb.Append(",'" + Convert.ToDateTime(BeginTime) + "'");
           sb.Append(",'" + Convert.ToDateTime(EndTime) + "'");
           sb.Append(",'" + Type + "'");
           sb.Append(",'" + UserID + "')");
           DbCommand commond = oDbHelper.GetSqlStringCommond(sb.ToString());
           // The plate and the user name are URL-decoded before binding, and null becomes empty
           // text.
           oDbHelper.AddInParameter(commond, "@cph", DbType.String, Server.UrlDecode(Cph) + "");
           oDbHelper.AddInParameter(commond, "@username", DbType.String, Server.UrlDecode(UserName) + "");
           return oDbHelper.ExecuteNonQuery(commond);
           
       }
      /// <summary>
      /// Pages current vehicle positions for a user, optionally narrowed by plate. It uses the _New
      /// procedure and pages in memory by companyid.
      /// </summary>
      [WebMethod(Description = "车辆当前位置")]
       public string GetTpVeDate(int UserID, int pageIndex, int pageSize, string cph)
       {
           if (UserID <= 0)
           {
               UserID = 0;
           }
           List<KD_GetTpVehDataRecordInfo> result = new List<KD_GetTpVehDataRecordInfo>();
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;
         
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTpVehDataRecordInfo_New");
           oDbHelper.AddInParameter(commond, "Cph", DbType.String, cph);
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);


           // pageIndex is not clamped here. A value below 1 makes the skip count negative, which
           // LINQ treats as zero, so the first page is returned.
           result = JsonConvert.DeserializeObject<List<KD_GetTpVehDataRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).OrderBy(o => o.companyid).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();

           return fastJSON.JSON.Instance.ToJSON(result);
       }
        /// <summary>
        /// Formats a table as JSONP text of the form callback([...]), writing every value as a
        /// quoted string. The callback name must match VehicleTpVehDataToUserIDCph.CallbackPattern,
        /// or an HTTP 400 is thrown before any output is built.
        /// </summary>
        public string GetJsonByDataset(DataTable dt, string callback)
       {
           if (!VehicleTpVehDataToUserIDCph.CallbackPattern.IsMatch(callback)) throw new HttpException(400, "Invalid callback name.");
           // An empty table returns callback([]) at once. This also keeps the trailing-comma
           // removal below from cutting off the opening bracket.
           if (dt.Rows.Count == 0) return callback + "([])";
           StringBuilder jsonString = new StringBuilder();
           jsonString.Append(callback + "(");
           jsonString.Append("[");
           for (int i = 0; i < dt.Rows.Count; i++)
           {
               jsonString.Append("{");
               for (int j = 0; j < dt.Columns.Count; j++)
               {
                   // Each cell is written as "column":"value" followed by a comma. Names and
                   // values are not escaped here; double quotes inside values are handled
                   // afterwards by jsonString.
                   jsonString.Append("\"");
                   jsonString.Append(dt.Columns[j].ColumnName);               //head
                   jsonString.Append("\":\"");
                   // Values are rendered with ToString, so numbers and dates appear as text in the
                   // server culture and DBNull becomes an empty string.
                   string strValue = dt.Rows[i][j].ToString();
                   jsonString.Append(strValue);
                   jsonString.Append("\",");
               }
               // Removes the comma after the row's last cell before the closing brace, so a row
               // with columns a and b becomes {"a":"1","b":"2"}.
               jsonString.Remove(jsonString.Length - 1, 1);  //->delete last char
               jsonString.Append("},");
           }
           // Removes the comma after the last row object before the array is closed.
           jsonString.Remove(jsonString.Length - 1, 1);
           jsonString.Append("]");
           jsonString.Append(")");

           // The finished text is passed through jsonString, which rewrites stray double quotes
           // inside values.
           return WebService.jsonString(jsonString.ToString());
       }

       /// <summary>
       /// Walks the JSONP text. For each colon directly followed by a double quote, it scans the
       /// value and replaces every inner double quote with the typographic quote ”, unless that
       /// quote is followed by a comma or a closing brace, which marks the end of the value. For
       /// example, {"k":"ab"c"} becomes {"k":"ab”c"}.
       /// </summary>
       static string jsonString(string s)
       {
           char[] strArrary = s.ToCharArray();
           int length = strArrary.Length;
           for (int i = 0; i < length; i++)
           {
               // Only the pattern :" starts a scan, and that is how GetJsonByDataset opens every
               // value. A value that itself contains :" also starts a scan from inside the value.
               if (strArrary[i] == ':' && strArrary[i + 1] == '\"')
               {
                   for (int j = i + 2; j < length; j++)
                   {
                       if (strArrary[j] == '\"')
                       {
                           // A quote followed by anything other than , or } is treated as part of
                           // the value. An inner quote that happens to stand before a comma or a
                           // brace is taken as the value's end and left as it is.
                           if (strArrary[j + 1] != ',' && strArrary[j + 1] != '}')
                           {
                               strArrary[j] = '”';
                           }
                           else if (strArrary[j + 1] == ',' || strArrary[j + 1] == '}')
                           {
                               break;
                           }
                       }
                   }

               }

           }
           // The character array is changed in place, so the result has exactly the same length as
           // the input.
           return new string(strArrary);
       }
       /// <summary>
       /// Total count for GetTpVeDate, using the same procedure, plate and folded user id.
       /// </summary>
       [WebMethod(Description = "车辆当前位置数据量")]
       public int GetTpVeDateCount(int UserID, string cph)
       {
           if (UserID <= 0)
           {
               UserID = 0;
           }
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTpVehDataRecordInfo_New");
           oDbHelper.AddInParameter(commond, "Cph", DbType.String, cph);
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);
           return JsonConvert.DeserializeObject<List<KD_GetTpVehDataRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).Count;
       }
        
        /// <summary>
        /// Pages the operation log in SQL. Rows are numbered newest first with ROW_NUMBER, and the
        /// outer query keeps the numbers from (pageIndex-1)*pageSize+1 to pageIndex*pageSize. So
        /// pageIndex 2 with pageSize 15 keeps rows 16 to 30.
        /// </summary>
        [WebMethod(Description = "操作记录查询")]
       public string GetHisQueryLogRecordInfo(int UserID, int pageIndex, int pageSize, string BeginTime, string EndTime, int Type)
       {
           DbHelper oDbHelper = new DbHelper();
           // The inner select adds rid, the row number over time descending, which the outer
           // select then uses to cut the page.
           string sel = "select * from ( select t.* , ROW_NUMBER() OVER(Order by t.time DESC ) AS rid  ";
           string filter = string.Empty;
           // A Type of 0 or below means no type filter. A positive value is appended as a quoted
           // literal.
           if (Type>0)
           {
               filter += " and Type='" + Type + "'";
           }
              // The begin and end times are URL-decoded, parsed, and written back as text in the
              // server culture. The begin bound is inclusive and the end bound is exclusive.
              if (!string.IsNullOrEmpty(BeginTime))
              {
                  filter += " and  Time>='" + Convert.ToDateTime(Server.UrlDecode(BeginTime)) + "'";
              }
              if (!string.IsNullOrEmpty(EndTime))
              {
                  filter += " and  Time<'" + Convert.ToDateTime(Server.UrlDecode(EndTime)) + "'";
              }
           // A positive user id reads that user's rows. Otherwise the query reads a distinct
           // projection of six columns from the whole view, so identical log lines from different
           // users collapse into one.
           if (UserID > 0)
           {
               sel += "from KD_Get_HisQueryLogRecordInfo t";
               sel += " where userid='" + UserID + "'" + filter;
           }
           else
           {
               // The 1=1 condition lets every filter piece begin with " and", whichever filters
               // are present.
               sel += string.Format("from (select distinct Name, Type, cph, time, starttime, endtime from KD_Get_HisQueryLogRecordInfo) t where 1=1 {0}", filter);
           }
           // The rid window closes the derived table opened by the first select. The other
           // SQL-paged methods in this class use the same arithmetic.
           sel += string.Format(") b where rid  BETWEEN {0} AND {1}", ((pageIndex - 1) * pageSize + 1), pageSize * pageIndex);
           List<KD_Get_HisQueryLogRecordInfo> result = JsonConvert.DeserializeObject<List<KD_Get_HisQueryLogRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(oDbHelper.GetSqlStringCommond(sel))));
          
           return fastJSON.JSON.Instance.ToJSON(result);
       }

        /// <summary>
        /// Counts the rows GetHisQueryLogRecordInfo pages over, using the same filters and the same
        /// user or distinct branch. The count is returned as text rather than as an int.
        /// </summary>
        [WebMethod(Description = "操作记录查询数据量")]
        public string GetHisQueryLogRecordInfoCount(int UserID, string BeginTime, string EndTime, int Type)
        {
            DbHelper oDbHelper = new DbHelper();
            string sel = "select count(*)  ";
            string filter = string.Empty;
            if (Type > 0)
            {
                filter += " and Type='" + Type + "'";
            }
            if (!string.IsNullOrEmpty(BeginTime))
            {
                filter += " and  Time>='" + Convert.ToDateTime(Server.UrlDecode(BeginTime)) + "'";
            }
            if (!string.IsNullOrEmpty(EndTime))
            {
                filter += " and  Time<'" + Convert.ToDateTime(Server.UrlDecode(EndTime)) + "'";
            }
            if (UserID > 0)
            {
                sel += "from KD_Get_HisQueryLogRecordInfo t";
                sel += " where userid='" + UserID + "'" + filter;
            }
            else
            {
                sel += string.Format("from (select distinct Name, Type, cph, time, starttime, endtime from KD_Get_HisQueryLogRecordInfo) t where 1=1 {0}", filter);
            }
          

            // ExecuteScalar is given the SQL string directly rather than a command, and the scalar
            // is converted to a string to match the return type.
            return Convert.ToString(oDbHelper.ExecuteScalar(sel));
        }

        /// <summary>
        /// Pages weekly report rows in SQL, newest Date first. It reads one employee's rows, or,
        /// when UserID is not positive, a distinct projection of the report columns from the whole
        /// view.
        /// </summary>
        [WebMethod(Description = @"</br> 周报统计</br> 参数:</br> UserID:用户ID</br> pageIndex:第几页</br> pageSize:每页显示行数</br> BeginTime:开始时间</br> EndTime:截止时间</br> Type:1，客运车辆，2，出租车辆，3危险品车辆，0，所有车辆</br>")]

        public string GetWeekReportRecordInfo(int UserID, int pageIndex, int pageSize, string BeginTime, string EndTime, string Type)
        {

            DbHelper oDbHelper = new DbHelper();
            string sel = "select * from ( select t.* , ROW_NUMBER() OVER(Order by t.Date DESC ) AS rid  ";
            string filter = string.Empty;
            if (!string.IsNullOrEmpty(Type))
            {
                // Each comma-separated piece of Type is trimmed of spaces and single quotes and
                // parsed with Convert.ToInt32 before the pieces are joined again, so "1, '3'"
                // gives Type in (1,3). A piece that is not a whole number, including an empty
                // piece left by a trailing comma, throws FormatException.
                filter += " and  Type in (" + string.Join(",", Type.Split(',').Select(t => Convert.ToInt32(t.Trim().Trim('\'')))) + ")";
            }
            if (!string.IsNullOrEmpty(BeginTime))
            {
                filter += " and  Date>='" + Convert.ToDateTime(Server.UrlDecode(BeginTime)) + "'";
            }
            if (!string.IsNullOrEmpty(EndTime))
            {
                filter += "  and Date<'" + Convert.ToDateTime(Server.UrlDecode(EndTime)) + "'";
            }
            if (UserID > 0)
            {
                sel += "from KD_Get_WeekReportRecordInfo t";
                // Rows are tied to a user through the Emp_Id column of the view, not through a
                // userid column.
                sel += " where Emp_Id='" + UserID + "'" + filter;
            }
            else
            {
                sel += string.Format("from (select distinct Name, Type, Date, VehCount, YYVehCount, OnLineVehCount, LocateVehCount, AlarmCount, CheckAlarmCount, OnlineLv, LocateLv, CheckAlarmLv from KD_Get_WeekReportRecordInfo) t where 1=1 {0}", filter);
            }
            // Same ROW_NUMBER window as the other report methods: pageIndex 1 with pageSize 10
            // keeps rid 1 to 10.
            sel += string.Format(") b where rid  BETWEEN {0} AND {1}", ((pageIndex - 1) * pageSize + 1), pageSize * pageIndex);
            List<KD_Get_WeekReportRecordInfo> result = JsonConvert.DeserializeObject<List<KD_Get_WeekReportRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(oDbHelper.GetSqlStringCommond(sel))));
           
            return fastJSON.JSON.Instance.ToJSON(result);

        }

        /// <summary>
        /// Counts weekly report rows with the same filters and branches as GetWeekReportRecordInfo.
        /// It must build the same FROM and WHERE text, or the totals and the pages will disagree.
        /// </summary>
        [WebMethod(Description = @"</br> 周报统计数据量</br>")]
        public int GetWeekReportRecordInfoCount(int UserID,  string BeginTime, string EndTime, string Type)
        {

            DbHelper oDbHelper = new DbHelper();
            string sel = "select count(*)  ";
            string filter = string.Empty;
            if (!string.IsNullOrEmpty(Type))
            {
                filter += " and  Type in (" + string.Join(",", Type.Split(',').Select(t => Convert.ToInt32(t.Trim().Trim('\'')))) + ")";
            }
            if (!string.IsNullOrEmpty(BeginTime))
            {
                filter += " and  Date>='" + Convert.ToDateTime(Server.UrlDecode(BeginTime)) + "'";
            }
            if (!string.IsNullOrEmpty(EndTime))
            {
                filter += "  and Date<'" + Convert.ToDateTime(Server.UrlDecode(EndTime)) + "'";
            }
            if (UserID > 0)
            {
                sel += "from KD_Get_WeekReportRecordInfo t";
                sel += " where Emp_Id='" + UserID + "'" + filter;
            }
            else
            {
                sel += string.Format("from (select distinct Name, Type, Date, VehCount, YYVehCount, OnLineVehCount, LocateVehCount, AlarmCount, CheckAlarmCount, OnlineLv, LocateLv, CheckAlarmLv from KD_Get_WeekReportRecordInfo) t where 1=1 {0}", filter);
            }

            return Convert.ToInt32(oDbHelper.ExecuteScalar(sel));

        }

        /// <summary>
        /// Daily report paging, the same in shape as GetWeekReportRecordInfo but reading
        /// KD_GetDataReportRecordInfo. Its distinct projection also includes TYVehCount and
        /// NotOnLineVehCount.
        /// </summary>
        [WebMethod(Description = @"</br> 日报统计</br> 参数:</br> UserID:用户ID</br> pageIndex:第几页</br> pageSize:每页显示行数</br> BeginTime:开始时间</br> EndTime:截止时间</br> Type:1，客运车辆，2，出租车辆，3危险品车辆，0，所有车辆</br>")]

        public string GetDataReportRecordInfo(int UserID, int pageIndex, int pageSize, string BeginTime, string EndTime, string Type)
        {

            DbHelper oDbHelper = new DbHelper();
           
            string sel = "select * from ( select t.* , ROW_NUMBER() OVER(Order by t.Date DESC ) AS rid  ";
            string filter = string.Empty;
            if (!string.IsNullOrEmpty(Type))
            {
                filter += " and  Type in (" + string.Join(",", Type.Split(',').Select(t => Convert.ToInt32(t.Trim().Trim('\'')))) + ")";
            }
            if (!string.IsNullOrEmpty(BeginTime))
            {
                filter += " and  Date>='" + Convert.ToDateTime(Server.UrlDecode(BeginTime)) + "'";
            }
            if (!string.IsNullOrEmpty(EndTime))
            {
                filter += "  and Date<'" + Convert.ToDateTime(Server.UrlDecode(EndTime)) + "'";
            }
            if (UserID > 0)
            {
                sel += "from KD_GetDataReportRecordInfo t";
                sel += " where Emp_Id='" + UserID + "'" + filter;
            }
            else
            {
                sel += string.Format("from (select distinct Name, Type, Date, VehCount, TYVehCount, YYVehCount, OnLineVehCount, NotOnLineVehCount, LocateVehCount, AlarmCount, CheckAlarmCount, OnlineLv, LocateLv, CheckAlarmLv from KD_GetDataReportRecordInfo) t where 1=1 {0}", filter);
            }
            sel += string.Format(") b where rid  BETWEEN {0} AND {1}", ((pageIndex - 1) * pageSize + 1), pageSize * pageIndex);
            List<KD_GetDataReportRecordInfo> result = JsonConvert.DeserializeObject<List<KD_GetDataReportRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(oDbHelper.GetSqlStringCommond(sel))));
           
            return fastJSON.JSON.Instance.ToJSON(result);

        }

        /// <summary>
        /// Count companion of GetDataReportRecordInfo, with the same Type parsing, time bounds and
        /// branches.
        /// </summary>
        [WebMethod(Description = @"</br> 日报统计数据量</br>")]
        public int GetDataReportRecordInfoCount(int UserID,  string BeginTime, string EndTime, string Type)
        {

            DbHelper oDbHelper = new DbHelper();
            string sel = "select count(*)  ";
            string filter = string.Empty;
            if (!string.IsNullOrEmpty(Type))
            {
                filter += " and  Type in (" + string.Join(",", Type.Split(',').Select(t => Convert.ToInt32(t.Trim().Trim('\'')))) + ")";
            }
            if (!string.IsNullOrEmpty(BeginTime))
            {
                filter += " and  Date>='" + Convert.ToDateTime(Server.UrlDecode(BeginTime)) + "'";
            }
            if (!string.IsNullOrEmpty(EndTime))
            {
                filter += "  and Date<'" + Convert.ToDateTime(Server.UrlDecode(EndTime)) + "'";
            }
            if (UserID > 0)
            {
                sel += "from KD_GetDataReportRecordInfo t";
                sel += " where Emp_Id='" + UserID + "'" + filter;
            }
            else
            {
                sel += string.Format("from (select distinct Name, Type, Date, VehCount, TYVehCount, YYVehCount, OnLineVehCount, NotOnLineVehCount, LocateVehCount, AlarmCount, CheckAlarmCount, OnlineLv, LocateLv, CheckAlarmLv from KD_GetDataReportRecordInfo) t where 1=1 {0}", filter);
            }
            return Convert.ToInt32(oDbHelper.ExecuteScalar(sel));

        }

        /// <summary>
        /// Monthly report paging over KD_Get_MonthReportRecordInfo, with the same filters, ordering
        /// and rid window as the weekly and daily methods.
        /// </summary>
        [WebMethod(Description = @"</br> 月报统计</br> 参数:</br> UserID:用户ID</br> pageIndex:第几页</br> pageSize:每页显示行数</br> BeginTime:开始时间</br> EndTime:截止时间</br> Type:1，客运车辆，2，出租车辆，3危险品车辆，0，所有车辆</br>")]

        public string GetMonthReportRecordInfoRecordInfo(int UserID, int pageIndex, int pageSize, string BeginTime, string EndTime, string Type)
        {

            DbHelper oDbHelper = new DbHelper();
            string sel = "select * from ( select t.* , ROW_NUMBER() OVER(Order by t.Date DESC ) AS rid  ";
            string filter = string.Empty;
            if (!string.IsNullOrEmpty(Type))
            {
                filter += " and  Type in (" + string.Join(",", Type.Split(',').Select(t => Convert.ToInt32(t.Trim().Trim('\'')))) + ")";
            }
            if (!string.IsNullOrEmpty(BeginTime))
            {
                filter += " and  Date>='" + Convert.ToDateTime(Server.UrlDecode(BeginTime)) + "'";
            }
            if (!string.IsNullOrEmpty(EndTime))
            {
                filter += "  and Date<'" + Convert.ToDateTime(Server.UrlDecode(EndTime)) + "'";
            }
            if (UserID > 0)
            {
                sel += "from KD_Get_MonthReportRecordInfo t";
                sel += " where Emp_Id='" + UserID + "'" + filter;
            }
            else
            {
                sel += string.Format("from (select distinct Name, Type, Date, VehCount, YYVehCount, OnLineVehCount, LocateVehCount, AlarmCount, CheckAlarmCount, OnlineLv, LocateLv, CheckAlarmLv from KD_Get_MonthReportRecordInfo) t where 1=1 {0}", filter);
            }
            sel += string.Format(") b where rid  BETWEEN {0} AND {1}", ((pageIndex - 1) * pageSize + 1), pageSize * pageIndex);
            // The rows are read into KD_Get_WeekReportRecordInfo, so the monthly result carries
            // only the columns that model defines.
            List<KD_Get_WeekReportRecordInfo> result = JsonConvert.DeserializeObject<List<KD_Get_WeekReportRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(oDbHelper.GetSqlStringCommond(sel))));
           
            return fastJSON.JSON.Instance.ToJSON(result);

        }

        /// <summary>
        /// Count companion of the monthly report method, with the same filters and branches.
        /// </summary>
        [WebMethod(Description = @"</br> 月报统计数据量</br>")]
        public int GetMonthReportRecordInfoRecordInfoCount(int UserID,  string BeginTime, string EndTime, string Type)
        {

            DbHelper oDbHelper = new DbHelper();
            string sel = "select count(*) ";
            string filter = string.Empty;
            if (!string.IsNullOrEmpty(Type))
            {
                filter += " and  Type in (" + string.Join(",", Type.Split(',').Select(t => Convert.ToInt32(t.Trim().Trim('\'')))) + ")";
            }
            if (!string.IsNullOrEmpty(BeginTime))
            {
                filter += " and  Date>='" + Convert.ToDateTime(Server.UrlDecode(BeginTime)) + "'";
            }
            if (!string.IsNullOrEmpty(EndTime))
            {
                filter += "  and Date<'" + Convert.ToDateTime(Server.UrlDecode(EndTime)) + "'";
            }
            if (UserID > 0)
            {
                sel += "from KD_Get_MonthReportRecordInfo t";
                sel += " where Emp_Id='" + UserID + "'" + filter;
            }
            else
            {
                sel += string.Format("from (select distinct Name, Type, Date, VehCount, YYVehCount, OnLineVehCount, LocateVehCount, AlarmCount, CheckAlarmCount, OnlineLv, LocateLv, CheckAlarmLv from KD_Get_MonthReportRecordInfo) t where 1=1 {0}", filter);
            }
            return Convert.ToInt32(oDbHelper.ExecuteScalar(sel));

        }

        /// <summary>
        /// Pages company patrol records, turning non-positive company, user and type values into 0.
        /// Unlike most list methods here, the page index and size go to the procedure, which does
        /// the paging itself.
        /// </summary>
        [WebMethod(Description = "企业巡岗信息")]
       public string GetClientCheckRecordInfo(int UserID, int companyid, int pageIndex, int pageSize, string BeginTime, string EndTime, int Type)
       {
           if (companyid <= 0)
           {
               companyid = 0;
           }
           if (UserID <= 0)
           {
               UserID = 0;
           }
           if (Type <= 0)
           {
               Type = 0;
           }


           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetClientCheckRecordInfo_New");
           oDbHelper.AddInParameter(commond, "CompanyId", DbType.Int32, companyid);
           oDbHelper.AddInParameter(commond, "CheckType", DbType.Int32, Type);
           oDbHelper.AddInParameter(commond, "BeginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
           oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);
           oDbHelper.AddInParameter(commond, "pageSize", DbType.Int32, pageSize);
           oDbHelper.AddInParameter(commond, "pageIndex", DbType.Int32, pageIndex);



           // No in-memory paging follows, so the returned list is exactly the page the procedure
           // produced, in its order.
           List<KD_GetClientCheckRecordInfo> users = JsonConvert.DeserializeObject<List<KD_GetClientCheckRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond)));
           return fastJSON.JSON.Instance.ToJSON(users);
       }
        /// <summary>
        /// Counts patrol records through a separate _Count procedure. Its scalar is unboxed
        /// straight to Int32, so the procedure must return an int value for the cast to succeed.
        /// </summary>
        [WebMethod(Description = "企业巡岗信息数据量")]
       public int GetClientCheckRecordInfoCount(int UserID, int companyid, string BeginTime, string EndTime, int Type)
       {
           if (companyid <= 0)
           {
               companyid = 0;
           }
           if (UserID <= 0)
           {
               UserID = 0;
           }
           if (Type <= 0)
           {
               Type = 0;
           }

           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetClientCheckRecordInfo_Count");
           oDbHelper.AddInParameter(commond, "CompanyId", DbType.Int32, companyid);
           oDbHelper.AddInParameter(commond, "CheckType", DbType.Int32, Type);
           oDbHelper.AddInParameter(commond, "BeginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
           oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);

           return (Int32)oDbHelper.ExecuteScalar(commond);
       }

        /// <summary>
        /// Pages the companies a user can see, numbered by companyid descending. If the user gets
        /// no rows and their UserInfo identityID is 1, the query is run again over every distinct
        /// company, with the requested user id added as a userID column.
        /// </summary>
        [WebMethod(Description = "获取客户信息")]
       public string GetClientInfo(int UserID,int pageIndex,int pageSize)
       {
           DbHelper oDbHelper = new DbHelper();
           string sql = "select * from ( select t.* , ROW_NUMBER() OVER(Order by t.companyid DESC ) AS rid  ";
           if (UserID > 0)
           {
               sql += "from KD_GetClientInfo t";
               // For a positive id, only that user's rows in the view are numbered. Otherwise a
               // distinct list of companyid, khqc and CompanyLong is numbered.
               sql += " where userid='" + UserID + "'";
           }
           else
           {
               sql += "from (select distinct companyid, khqc, CompanyLong from KD_GetClientInfo) t";
           }
           sql += string.Format(") b where rid  BETWEEN {0} AND {1}", ((pageIndex - 1) * pageSize + 1), pageSize * pageIndex);

           // The identity lookup runs on every call, including non-positive ids. Convert.ToInt32
           // turns a null scalar into 0, so a user id with no UserInfo row never takes the
           // fallback branch.
           string sqlXTYH = "select identityID from UserInfo where userID='" + UserID + "'";
           int userstyle = Convert.ToInt32(oDbHelper.ExecuteScalar(sqlXTYH));
           DataTable result = oDbHelper.ExecuteDataTable(oDbHelper.GetSqlStringCommond(sql));
           // The fallback depends only on the current page being empty. So for an identityID-1
           // user, a page past the end of their own list also switches to the full company list.
           if (result.Rows.Count == 0 && userstyle == 1)
           {
               sql = "select * from ( select t.* , ROW_NUMBER() OVER(Order by t.companyid DESC ) AS rid  ";
               // The fallback query adds a constant userID column holding the requested id, so
               // every returned company carries that user's id.
               sql += "from (select distinct companyid, khqc, CompanyLong,userID='" + UserID + "' from KD_GetClientInfo) t";
               sql += string.Format(") b where rid  BETWEEN {0} AND {1}", ((pageIndex - 1) * pageSize + 1), pageSize * pageIndex);
               result = oDbHelper.ExecuteDataTable(oDbHelper.GetSqlStringCommond(sql));
           }
           List<KD_GetClientInfo> users = JsonConvert.DeserializeObject<List<KD_GetClientInfo>>(JsonConvert.SerializeObject(result));
           return fastJSON.JSON.Instance.ToJSON(users);
       }

       /// <summary>
       /// Counts companies for GetClientInfo. A positive user is counted from UserClientAllot,
       /// others from distinct companyid and khqc pairs. An identityID-1 user with a zero count
       /// falls back to a count of the Client table under its fixed modifyTime and id conditions.
       /// </summary>
       [WebMethod(Description = "获取客户信息数量")]
       public int GetClientInfoCount(int UserID)
       {
           int result = 0;
           DbHelper oDbHelper = new DbHelper();
           string sql = "select count(*) ";
           if (UserID > 0)
           {
               sql += "from UserClientAllot t";
               sql += " where userid='" + UserID + "'";
           }
           else
           {
               sql += "from (select distinct companyid, khqc from KD_GetClientInfo) t";
           }
           result = Convert.ToInt32(oDbHelper.ExecuteScalar(sql));
           string sqlXTYH = "select identityID from UserInfo where userID='" + UserID + "'";
           int userstyle = Convert.ToInt32(oDbHelper.ExecuteScalar(sqlXTYH));
           if (result == 0 && userstyle == 1)//并且是系统用户
           {
               string sqlsetup = "select COUNT(id) from Client where modifyTime>='2000-1-1' and id>0";
               result = Convert.ToInt32(oDbHelper.ExecuteScalar(sqlsetup));
           }

           return result;
       }

    /// <summary>
    /// Pages company online and offline records, paging in memory by companyid. Here companyid is
    /// taken and bound as a string, while the count method takes and binds an int.
    /// </summary>
    [WebMethod(Description = "获取企业上下线信息")]
    public string GetCompanyOnOffInfoRecordInfo(int UserID, string companyid, int pageIndex, int pageSize, string BeginTime, string EndTime)
       {
           if (UserID <= 0)
           {
               UserID = 0;
           }
           List<KD_GetCompanyOnOffInfoRecordInfo> result = new List<KD_GetCompanyOnOffInfoRecordInfo>();
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;
         
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetCompanyOnOffInfoRecordInfo");
           oDbHelper.AddInParameter(commond, "CompanyId", DbType.String, companyid);
           oDbHelper.AddInParameter(commond, "BeginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
           oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);

           // All matching rows are sorted by companyid before the page is cut in memory.
           result = JsonConvert.DeserializeObject<List<KD_GetCompanyOnOffInfoRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).OrderBy(o => o.companyid).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();
          
           return fastJSON.JSON.Instance.ToJSON(result);
       }

       /// <summary>
       /// Count for company online and offline records. Non-positive company and user ids become 0
       /// before binding.
       /// </summary>
       [WebMethod(Description = "获取企业上下线信息数据量")]
       public int GetCompanyOnOffInfoRecordInfoCount(int UserID, int companyid, string BeginTime, string EndTime)
       {
           if (companyid <= 0)
           {
               companyid = 0;
           }
           if (UserID <= 0)
           {
               UserID = 0;
           }
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;
         
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetCompanyOnOffInfoRecordInfo");
           oDbHelper.AddInParameter(commond, "CompanyId", DbType.Int32, companyid);
           oDbHelper.AddInParameter(commond, "BeginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
           oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);

           return JsonConvert.DeserializeObject<List<KD_GetCompanyOnOffInfoRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).Count;
       }

    /// <summary>
    /// Pages historical position records. The procedure receives pageIndex and pageSize and does
    /// the paging, so the result is returned without further slicing.
    /// </summary>
    [WebMethod(Description = "获取历史记录信息")]
       public string GetDynDataRecordInfo(int UserID, int companyid, int pageIndex, int pageSize, string BeginTime, string EndTime, string TeamNo, string Cph, int isDesc)
       {
           if (companyid <= 0)
           {
               companyid = 0;
           }
           if (UserID <= 0)
           {
               UserID = 0;
           }
           List<KD_GetDynDataRecordInfo> result = new List<KD_GetDynDataRecordInfo>();
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;
         
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetDynDataRecordInfo");
           oDbHelper.AddInParameter(commond, "CompanyId", DbType.Int32, companyid);
           oDbHelper.AddInParameter(commond, "TeamNo", DbType.String, TeamNo);
           oDbHelper.AddInParameter(commond, "Cph", DbType.String, Cph);
           oDbHelper.AddInParameter(commond, "BeginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
           oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);

           oDbHelper.AddInParameter(commond, "pageIndex", DbType.Int32, pageIndex);
           oDbHelper.AddInParameter(commond, "pageSize", DbType.Int32, pageSize);

           // The list is returned as the procedure delivered it, in the procedure's own order.
           result = JsonConvert.DeserializeObject<List<KD_GetDynDataRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond)));
          
           return fastJSON.JSON.Instance.ToJSON(result);
       }

       /// <summary>
       /// Counts historical records through a separate Count procedure and unboxes its scalar
       /// directly to Int32.
       /// </summary>
       [WebMethod(Description = "获取历史记录信息数据量")]
       public int GetDynDataRecordInfoCount(int UserID, int companyid, string BeginTime, string EndTime, string TeamNo, string Cph)
       {
           if (companyid <= 0)
           {
               companyid = 0;
           }
           if (UserID <= 0)
           {
               UserID = 0;
           }
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;

           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetDynDataRecordInfoCount");
           oDbHelper.AddInParameter(commond, "CompanyId", DbType.Int32, companyid);
           oDbHelper.AddInParameter(commond, "TeamNo", DbType.String, TeamNo);
           oDbHelper.AddInParameter(commond, "Cph", DbType.String, Cph);
           oDbHelper.AddInParameter(commond, "BeginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
           oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);

           return (Int32)oDbHelper.ExecuteScalar(commond);
       }

       /// <summary>
       /// Pages dispatch message records through the original procedure. Non-positive company ids
       /// are folded to 0, and paging is done in memory by companyid.
       /// </summary>
       [WebMethod(Description = "获取调度短信记录信息")]
       public string GetMsgnoteRecordInfos(int UserID, int companyid, int pageIndex, int pageSize, string BeginTime, string EndTime, string TeamNo, string Cph)
       {
           if (companyid <= 0)
           {
               companyid = 0;
           }
           if (UserID <= 0)
           {
               UserID = 0;
           }
           List<KD_GetMsgnoteRecordInfo> result = new List<KD_GetMsgnoteRecordInfo>();
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;
         
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetMsgnoteRecordInfo");
           oDbHelper.AddInParameter(commond, "CompanyId", DbType.Int32, companyid);
           oDbHelper.AddInParameter(commond, "TeamNo", DbType.String, TeamNo);
           oDbHelper.AddInParameter(commond, "Cph", DbType.String, Cph);
           oDbHelper.AddInParameter(commond, "BeginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
           oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);


           result = JsonConvert.DeserializeObject<List<KD_GetMsgnoteRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).OrderBy(o => o.companyid).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();
           return fastJSON.JSON.Instance.ToJSON(result);
       }

        /// <summary>
        /// Pages dispatch message records through the _New procedure. companyid is passed
        /// unchanged, even when negative, and the parameter name is lower case.
        /// </summary>
        [WebMethod(Description = "获取调度短信记录信息")]
       public string GetMsgnoteRecordInfo(int UserID, int companyid, int pageIndex, int pageSize, string BeginTime, string EndTime, string TeamNo, string Cph)
       {
           if (UserID <= 0)
           {
               UserID = 0;
           }
           List<KD_GetMsgnoteRecordInfo> result = new List<KD_GetMsgnoteRecordInfo>();
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;

           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetMsgnoteRecordInfo_New");
           oDbHelper.AddInParameter(commond, "companyid", DbType.Int32, companyid);
           oDbHelper.AddInParameter(commond, "TeamNo", DbType.String, TeamNo);
           oDbHelper.AddInParameter(commond, "Cph", DbType.String, Cph);
           oDbHelper.AddInParameter(commond, "BeginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
           oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);


           // The procedure returns all matching messages, which are then sorted by companyid and
           // sliced in memory.
           result = JsonConvert.DeserializeObject<List<KD_GetMsgnoteRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).OrderBy(o => o.companyid).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();
           return fastJSON.JSON.Instance.ToJSON(result);
       }

       /// <summary>
       /// Count companion for GetMsgnoteRecordInfo, using the same _New procedure and the same
       /// unchanged companyid.
       /// </summary>
       [WebMethod(Description = "获取调度短信记录信息数据量")]
       public int GetMsgnoteRecordInfoCount(int UserID, int companyid, string BeginTime, string EndTime, string TeamNo, string Cph)
       {
           if (UserID <= 0)
           {
               UserID = 0;
           }
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;

           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetMsgnoteRecordInfo_New");
           oDbHelper.AddInParameter(commond, "companyid", DbType.Int32, companyid);
           oDbHelper.AddInParameter(commond, "TeamNo", DbType.String, TeamNo);
           oDbHelper.AddInParameter(commond, "Cph", DbType.String, Cph);
           oDbHelper.AddInParameter(commond, "BeginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
           oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);

           return JsonConvert.DeserializeObject<List<KD_GetMsgnoteRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).Count;
       }
       
       /// <summary>
       /// Pages photo records filtered by company, team, plate and time. Non-positive ids are
       /// folded to 0, and paging is done in memory by companyid.
       /// </summary>
       [WebMethod(Description = "获取图片记录信息")]
       public string GetPhotoTableRecordInfo(int UserID, int companyid, int pageIndex, int pageSize, string BeginTime, string EndTime, string TeamNo, string Cph)
       {
           if (companyid <= 0)
           {
               companyid = 0;
           }
           if (UserID <= 0)
           {
               UserID = 0;
           }
           List<KD_GetPhotoTableRecordInfo> result = new List<KD_GetPhotoTableRecordInfo>();
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;
      
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetPhotoTableRecordInfo");
           oDbHelper.AddInParameter(commond, "CompanyId", DbType.Int32, companyid);
           oDbHelper.AddInParameter(commond, "TeamNo", DbType.String, TeamNo);
           oDbHelper.AddInParameter(commond, "Cph", DbType.String, Cph);
           oDbHelper.AddInParameter(commond, "BeginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
           oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);



           result = JsonConvert.DeserializeObject<List<KD_GetPhotoTableRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).OrderBy(o => o.companyid).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();
        
           return fastJSON.JSON.Instance.ToJSON(result);
       }

       /// <summary>
       /// Count companion for GetPhotoTableRecordInfo, with the same procedure and filters.
       /// </summary>
       [WebMethod(Description = "获取图片记录信息数据量")]
       public int GetPhotoTableRecordInfoCount(int UserID, int companyid, string BeginTime, string EndTime, string TeamNo, string Cph)
       {
           if (companyid <= 0)
           {
               companyid = 0;
           }
           if (UserID <= 0)
           {
               UserID = 0;
           }
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;
         
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetPhotoTableRecordInfo");
           oDbHelper.AddInParameter(commond, "CompanyId", DbType.Int32, companyid);
           oDbHelper.AddInParameter(commond, "TeamNo", DbType.String, TeamNo);
           oDbHelper.AddInParameter(commond, "Cph", DbType.String, Cph);
           oDbHelper.AddInParameter(commond, "BeginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
           oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);


           return JsonConvert.DeserializeObject<List<KD_GetPhotoTableRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).Count;
       }

        /// <summary>
        /// Pages the vehicle list offered as filter choices. Unlike the other in-memory pages, it
        /// sorts by VehId.
        /// </summary>
        [WebMethod(Description = "获取车辆信息,用于条件筛选")]
       public string GetvehicleInfo(int UserID, int pageIndex, int pageSize)
       {
           if (UserID <= 0)
           {
               UserID = 0;
           }
           List<KD_GetvehicleInfo> result = new List<KD_GetvehicleInfo>();
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;
          
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetvehicleInfo");
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);

           // For example, pageIndex 1 with pageSize 100 returns the first 100 vehicles by
           // ascending VehId.
           result = JsonConvert.DeserializeObject<List<KD_GetvehicleInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).OrderBy(o => o.VehId).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();
           
           return fastJSON.JSON.Instance.ToJSON(result);
       }

       /// <summary>
       /// Total number of vehicles that GetvehicleInfo would page over for the same user.
       /// </summary>
       [WebMethod(Description = "获取车辆信息数量,用于条件筛选")]
       public int GetvehicleInfoCount(int UserID)
       {
           if (UserID <= 0)
           {
               UserID = 0;
           }
           DbHelper oDbHelper = new DbHelper();
           DbCommand commond = null;
       
           commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetvehicleInfo");
           oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);

           return JsonConvert.DeserializeObject<List<KD_GetvehicleInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).Count;
       }
        /// <summary>
        /// Pages alarm-handling detail rows. A positive UserID runs the _New procedure with UserId;
        /// any other value runs the _Admin procedure with only the time window. Empty times default
        /// as in GetTonJiInfo.
        /// </summary>
        [WebMethod(Description = "获取统计信息处警详情")]
        public string GetTonJiDetailAlarmInfo(int UserID, int pageIndex, int pageSize, string StarTime, string EndTime)
        {

            if (pageIndex < 1)
            {
                pageIndex = 1;
            }
            DbHelper oDbHelper = new DbHelper();

             if (String.IsNullOrEmpty(StarTime))
             {
                StarTime = DateTime.Now.AddYears(-10).ToString();
             }
             if (String.IsNullOrEmpty(EndTime))
             {
                  EndTime = DateTime.Now.ToString();
             }
            List<KD_GetTonJiDetailAlarmInfo> result = new List<KD_GetTonJiDetailAlarmInfo>();
            if (UserID > 0)
            {

                DbCommand commond = null;
                commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTonJiDetailAlarmInfo_New");
                oDbHelper.AddInParameter(commond, "StarTime", DbType.DateTime, Convert.ToDateTime(StarTime));
                oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
                oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);
                result = JsonConvert.DeserializeObject<List<KD_GetTonJiDetailAlarmInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).OrderBy(o => o.companyid).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();
            }
            else
            {

                DbCommand commond = null;
                commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTonJiDetailAlarmInfo_Admin");
                oDbHelper.AddInParameter(commond, "StarTime", DbType.DateTime, Convert.ToDateTime(StarTime));
                oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
                result = JsonConvert.DeserializeObject<List<KD_GetTonJiDetailAlarmInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).OrderBy(o => o.companyid).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();
            }
            return fastJSON.JSON.Instance.ToJSON(result);
        }


        /// <summary>
        /// Counts detail rows with the same UserID split and the same time defaults as
        /// GetTonJiDetailAlarmInfo.
        /// </summary>
        [WebMethod(Description = "获取统计信息处警详情数据量")]
        public int GetTonJiDetailAlarmInfoCount(int UserID, string StarTime, string EndTime)
        {
            DbHelper oDbHelper = new DbHelper();

            if (String.IsNullOrEmpty(StarTime))
            {
                StarTime = DateTime.Now.AddYears(-10).ToString();
            }
            if (String.IsNullOrEmpty(EndTime))
            {
                EndTime = DateTime.Now.ToString();
            }
            if (UserID > 0)
            {

                DbCommand commond = null;

                commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTonJiDetailAlarmInfo_New");
                oDbHelper.AddInParameter(commond, "StarTime", DbType.DateTime, Convert.ToDateTime(StarTime));
                oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
                oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);
                return JsonConvert.DeserializeObject<List<KD_GetTonJiDetailAlarmInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).Count;
            }
            else
            {


                DbCommand commond = null;

                commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTonJiDetailAlarmInfo_Admin");
                oDbHelper.AddInParameter(commond, "StarTime", DbType.DateTime, Convert.ToDateTime(StarTime));
                oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
                return JsonConvert.DeserializeObject<List<KD_GetTonJiDetailAlarmInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).Count;
            }
        }
        /// <summary>
        /// Pages statistics detail rows for a user over a time window, with the ten-year default
        /// start and in-memory paging by companyid.
        /// </summary>
        [WebMethod(Description = "获取统计信息详情")]
        public string GetTonJiDetailInfo(int UserID, int pageIndex, int pageSize, string StarTime, string EndTime)
        {
            if (pageIndex < 1)
            {
                pageIndex = 1;
            }
            DbHelper oDbHelper = new DbHelper();
            List<KD_GetTonJiDetailInfo> result = new List<KD_GetTonJiDetailInfo>();
            DbCommand commond =null;
            if (String.IsNullOrEmpty(StarTime))
            {
                StarTime = DateTime.Now.AddYears(-10).ToString();
            }
            if (String.IsNullOrEmpty(EndTime))
            {
                EndTime = DateTime.Now.ToString();
            }
            commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTonJiDetailInfo");
            oDbHelper.AddInParameter(commond, "StarTime", DbType.DateTime, Convert.ToDateTime(StarTime));
            oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
            oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);

            result = JsonConvert.DeserializeObject<List<KD_GetTonJiDetailInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).OrderBy(o => o.companyid).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();
           

            return fastJSON.JSON.Instance.ToJSON(result);
        }


        /// <summary>
        /// Count companion for GetTonJiDetailInfo, with the same procedure and the same window
        /// defaults.
        /// </summary>
        [WebMethod(Description = "获取统计信息详情数据量")]
        public int GetTonJiDetailInfoCount(int UserID, string StarTime, string EndTime)
        {
            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = null;
            if (String.IsNullOrEmpty(StarTime))
            {
                StarTime = DateTime.Now.AddYears(-10).ToString();
            }
            if (String.IsNullOrEmpty(EndTime))
            {
                EndTime = DateTime.Now.ToString();
            }
            commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetTonJiDetailInfo");
            oDbHelper.AddInParameter(commond, "StarTime", DbType.DateTime, Convert.ToDateTime(StarTime));
            oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
            oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);
            return JsonConvert.DeserializeObject<List<KD_GetTonJiDetailInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).Count;
        }

        /// <summary>
        /// Returns team rows for one company, or for all companies when Companyid is 0 or negative.
        /// Being an int, the id is formatted straight into the where clause.
        /// </summary>
        [WebMethod(Description = "获取车队信息")]
        public string GetTeamNoInfo(int Companyid)
        {
            DbHelper oDbHelper = new DbHelper();
            List<KD_GetTeamNoInfo> users = JsonConvert.DeserializeObject<List<KD_GetTeamNoInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(oDbHelper.GetSqlStringCommond(string.Format("select * from KD_GetTeamNoInfo {0}", Companyid > 0 ? " where companyid=" + Companyid : "")))));
            return fastJSON.JSON.Instance.ToJSON(users);
        }

        /// <summary>
        /// Pages mileage rows in SQL, newest time first, adding only the filters whose arguments
        /// are given. Company id and times are written as literals; team and plate are bound as
        /// parameters.
        /// </summary>
        [WebMethod(Description = "获取里程记录信息")]
        public string GetMileageInfo_bak(int companyid, string TeamNo, string Cph, int pageIndex, int pageSize, string StarTime, string EndTime)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select * from (");
            sb.Append("   select t.*, ROW_NUMBER() OVER(Order by t.time DESC ) AS rid ");
            string filter = string.Empty;
            if (companyid > 0)
            {
                filter += "  and companyid='" + companyid + "'";
            }
            if (!string.IsNullOrEmpty(TeamNo))
            {
                // The @TeamNo and @Cph placeholders are added under the same non-empty checks that
                // later bind their values. The checks must change together, or the command will
                // reference a parameter it does not have.
                filter += " and  TeamNo=@TeamNo";
            }
            if (!string.IsNullOrEmpty(Cph))
            {
                filter += "  and Cph=@Cph";
            }
            if (!string.IsNullOrEmpty(StarTime))
            {
                filter += "  and Time>='" + Convert.ToDateTime(Server.UrlDecode(StarTime)) + "'";
            }
            if (!string.IsNullOrEmpty(EndTime))
            {
                filter += "  and Time<'" + Convert.ToDateTime(Server.UrlDecode(EndTime)) + "'";
            }
            sb.AppendFormat("  from KD_GetMileageInfo t where 1=1 {0}", filter);
            // For example, pageIndex 2 with pageSize 20 keeps rid 21 to 40 of the time-descending
            // numbering.
            sb.AppendFormat(") b where rid  BETWEEN {0} AND {1}", ((pageIndex - 1) * pageSize + 1), pageSize * pageIndex);
            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = oDbHelper.GetSqlStringCommond(sb.ToString());
            if (!string.IsNullOrEmpty(TeamNo))
            {
                // Team and plate are URL-decoded before binding, just as the times above are
                // decoded before parsing.
                oDbHelper.AddInParameter(commond, "@TeamNo", DbType.String, Server.UrlDecode(TeamNo));
            }
            if (!string.IsNullOrEmpty(Cph))
            {
                oDbHelper.AddInParameter(commond, "@Cph", DbType.String, Server.UrlDecode(Cph));
            }
            List<KD_GetMileageInfo> result = JsonConvert.DeserializeObject<List<KD_GetMileageInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond)));
            return fastJSON.JSON.Instance.ToJSON(result);
        }

        /// <summary>
        /// Returns mileage totals for one company over a time window from the KD_GetMileageCount
        /// procedure, without paging.
        /// </summary>
        [WebMethod(Description = "获取里程记录信息")]
        public string GetMileageInfo(int companyid, string StarTime, string EndTime)
        {
            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = oDbHelper.GetStoredProcedureCommond("KD_GetMileageCount");
            oDbHelper.AddInParameter(commond, "companyID", DbType.Int32, companyid);
            oDbHelper.AddInParameter(commond, "beginTime", DbType.DateTime, Convert.ToDateTime(StarTime));
            oDbHelper.AddInParameter(commond, "endTime", DbType.DateTime, Convert.ToDateTime(EndTime));
            List<KDMileage> result = JsonConvert.DeserializeObject<List<KDMileage>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond)));
            return fastJSON.JSON.Instance.ToJSON(result);
        }

        /// <summary>
        /// Returns mileage for one plate over a time window. The procedure is given only the plate
        /// and the two times.
        /// </summary>
        [WebMethod(Description = "获取单个车辆里程记录信息")]
        public string GetVehicleMileageInfo(int companyid, string cph, string StarTime, string EndTime)
        {
            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = oDbHelper.GetStoredProcedureCommond("KD_GetVehicleMileageCount");
            oDbHelper.AddInParameter(commond, "cph", DbType.String, cph);
            oDbHelper.AddInParameter(commond, "beginTime", DbType.DateTime, Convert.ToDateTime(StarTime));
            oDbHelper.AddInParameter(commond, "endTime", DbType.DateTime, Convert.ToDateTime(EndTime));
            List<KDMileage> result = JsonConvert.DeserializeObject<List<KDMileage>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond)));
            return fastJSON.JSON.Instance.ToJSON(result);
        }

        /// <summary>
        /// Counts the rows GetMileageInfo_bak pages over, with the same filters. Here the times are
        /// parsed without URL-decoding, so an encoded time string reaches Convert.ToDateTime as it
        /// is.
        /// </summary>
        [WebMethod(Description = "获取里程记录信息数据量")]
        public int GetMileageInfoCount(int companyid, string TeamNo, string Cph, string StarTime, string EndTime)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select count(*)");
            string filter = string.Empty;
            if (!string.IsNullOrEmpty(StarTime))
            {
                // The start bound is inclusive and the end bound exclusive, as in the paged
                // method.
                filter += "  and time>='" + Convert.ToDateTime(StarTime) + "'";
            }
            if (!string.IsNullOrEmpty(EndTime))
            {
                filter += "  and time<'" + Convert.ToDateTime(EndTime) + "'";
            }
            if (companyid > 0)
            {
                filter += "  and companyid='" + companyid + "'";
            }
            if (!string.IsNullOrEmpty(TeamNo))
            {
                filter += " and  TeamNo=@TeamNo";
            }
            if (!string.IsNullOrEmpty(Cph))
            {
                filter += "  and Cph=@Cph";
            }
            sb.AppendFormat("  from KD_GetMileageInfo t where 1=1 {0}", filter);
            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = oDbHelper.GetSqlStringCommond(sb.ToString());
            if (!string.IsNullOrEmpty(TeamNo))
            {
                oDbHelper.AddInParameter(commond, "@TeamNo", DbType.String, Server.UrlDecode(TeamNo));
            }
            if (!string.IsNullOrEmpty(Cph))
            {
                oDbHelper.AddInParameter(commond, "@Cph", DbType.String, Server.UrlDecode(Cph));
            }
            return Convert.ToInt32(oDbHelper.ExecuteScalar(commond));
        }

        /// <summary>
        /// Counts repair orders for one of eight filter types. Types 1 to 4 compare lastUpdateTime.
        /// Types 5 to 8 bound repairTime on both sides and, when isConfirm is positive, also
        /// require State 9, the state SetRepairCompleted writes.
        /// </summary>
        [WebMethod(Description = "获取报修数据总数<br/>type：查询类型<br/>name：报修人<br/>lastUpdateTime：最后更新时间<br/>endTime:结束时间")]
        public int GetRepairInfoCount(int type, string name, string lastUpdateTime, string endTime, int isConfirm)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select count(r.id)");
            string filter = string.Empty;
            switch (type)
            {
                // "By user name" matches the repairer column. "By company name" joins Employee on
                // repairer and matches filiale. The two state types match xiuliren and split rows
                // on whether State is 4 or 21.
                case (int)FilterType.ByUserName:
                    if (!string.IsNullOrEmpty(name)) filter += " and r.repairer=@name";
                    // lastUpdateTime is an exclusive lower bound, so only rows changed strictly
                    // after it are counted.
                    if (!string.IsNullOrEmpty(lastUpdateTime)) filter += " and r.lastUpdateTime>@lastUpdateTime";
                    sb.AppendFormat("  from [dbo].repair r where 1=1 {0}", filter);
                    break;
                case (int)FilterType.ByCompanyName:
                    if (!string.IsNullOrEmpty(name)) filter += " and e.filiale=@name";
                    if (!string.IsNullOrEmpty(lastUpdateTime)) filter += " and r.lastUpdateTime>@lastUpdateTime";
                    // The join matches repairer to Employee.Name. An order whose repairer has no
                    // Employee row is not counted, and one whose name appears in several Employee
                    // rows is counted once per row.
                    sb.AppendFormat(" from [dbo].repair r join [dbo].Employee e on r.repairer=e.Name where 1=1 {0}", filter);
                    break;
                // Pending means State 4 or 21. AddStageReplyInfo sets 21, so an order with a stage
                // reply stays in this group.
                case (int)FilterType.ByPendingState:
                    if (!string.IsNullOrEmpty(name)) filter += " and r.xiuliren=@name";
                    if (!string.IsNullOrEmpty(lastUpdateTime)) filter += " and r.lastUpdateTime>@lastUpdateTime";
                    sb.AppendFormat(" from [dbo].repair r where r.State in (4,21) {0}", filter);
                    break;
                // Completed is every state other than 4 and 21. That includes the 1, 9 and 10
                // written by the other repair operations and the 17 written by AddRepairInfo.
                case (int)FilterType.ByCompletedState:
                    if (!string.IsNullOrEmpty(name)) filter += " and r.xiuliren=@name";
                    if (!string.IsNullOrEmpty(lastUpdateTime)) filter += " and r.lastUpdateTime>@lastUpdateTime";
                    sb.AppendFormat(" from [dbo].repair r where (r.State<>4 and r.State<>21) {0}", filter);
                    break;
                case (int)FilterType.AdvanceByUserName:
                    if (!string.IsNullOrEmpty(name)) filter += " and r.repairer=@name";
                    // The advanced types bound repairTime instead: strictly after the start and up
                    // to and including endTime.
                    if (!string.IsNullOrEmpty(lastUpdateTime)) filter += " and r.repairTime>@lastUpdateTime";
                    if (!string.IsNullOrEmpty(endTime)) filter += " and r.repairTime<=@endTime";
                    // A positive isConfirm adds State=9 on top of the type's own state condition.
                    if (isConfirm > 0) filter += " and r.State=9";
                    sb.AppendFormat("  from [dbo].repair r where 1=1 {0}", filter);
                    break;
                case (int)FilterType.AdvanceByCompanyName:
                    if (!string.IsNullOrEmpty(name)) filter += " and e.filiale=@name";
                    if (!string.IsNullOrEmpty(lastUpdateTime)) filter += " and r.repairTime>@lastUpdateTime";
                    if (!string.IsNullOrEmpty(endTime)) filter += " and r.repairTime<=@endTime";
                    if (isConfirm > 0) filter += " and r.State=9";
                    sb.AppendFormat(" from [dbo].repair r join [dbo].Employee e on r.repairer=e.Name where 1=1 {0}", filter);
                    break;
                case (int)FilterType.AdvanceByPendingState:
                    if (!string.IsNullOrEmpty(name)) filter += " and r.xiuliren=@name";
                    if (!string.IsNullOrEmpty(lastUpdateTime)) filter += " and r.repairTime>@lastUpdateTime";
                    if (!string.IsNullOrEmpty(endTime)) filter += " and r.repairTime<=@endTime";
                    if (isConfirm > 0) filter += " and r.State=9";
                    sb.AppendFormat(" from [dbo].repair r where r.State in (4,21) {0}", filter);
                    break;
                case (int)FilterType.AdvanceByCompletedState:
                    if (!string.IsNullOrEmpty(name)) filter += " and r.xiuliren=@name";
                    if (!string.IsNullOrEmpty(lastUpdateTime)) filter += " and r.repairTime>@lastUpdateTime";
                    if (!string.IsNullOrEmpty(endTime)) filter += " and r.repairTime<=@endTime";
                    if (isConfirm > 0) filter += " and r.State=9";
                    sb.AppendFormat(" from [dbo].repair r where (r.State<>4 and r.State<>21) {0}", filter);
                    break;
            }
            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = oDbHelper.GetSqlStringCommond(sb.ToString());
            // Each parameter is bound whenever its argument is non-empty, matching the checks that
            // added its placeholder. endTime may be bound for types 1 to 4 even though their SQL
            // does not use it. Values are URL-decoded and bound as strings, leaving date
            // conversion to the database.
            if (!string.IsNullOrEmpty(name)) oDbHelper.AddInParameter(commond, "@name", DbType.String, Server.UrlDecode(name));
            if (!string.IsNullOrEmpty(lastUpdateTime)) oDbHelper.AddInParameter(commond, "@lastUpdateTime", DbType.String, Server.UrlDecode(lastUpdateTime));
            if (!string.IsNullOrEmpty(endTime)) oDbHelper.AddInParameter(commond, "@endTime", DbType.String, Server.UrlDecode(endTime));
            return Convert.ToInt32(oDbHelper.ExecuteScalar(commond));
        }

        /// <summary>
        /// Returns one page of repair orders with an explicit column list, numbered by
        /// lastUpdateTime oldest first. It uses the same eight filter types and rules as
        /// GetRepairInfoCount.
        /// </summary>
        [WebMethod(Description = "获取报修列表<br/>type：查询类型<br/>name：报修人<br/>lastUpdateTime:最后更新时间<br/>endTime:结束时间<br/>pageIndex：起始页索引<br/>pageSize：每页大小")]
        public string GetRepairInfo(int type, string name, string lastUpdateTime, string endTime, int isConfirm, int pageIndex, int pageSize)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" select * from ( select");
            sb.Append(" r.id, r.repairer, r.type, r.repairTime, r.lineid, r.ownno, r.State, r.xianxiang, r.Remarks, r.Description,");
            sb.Append(" r.linkman, r.linkpho, r.callstop, r.jiedanren, r.xiuliren, r.zjtime, r.wctime, r.yingpancj, r.SIMcard, r.Cuiban,");
            sb.Append(" r.RWDamage, r.Replacement, r.photoname, r.YSIM, r.NSIM, r.xinxiRemark, r.zhongduanleixing, r.kahao, r.zhongduanhao,");
            sb.Append(" r.zhichuli, r.kaLX, r.xianluMC, r.cheliangLX, r.fzx, r.gs, r.fuheMS, r.guiji, r.yuyueSJ, r.daodaSJ, r.chuliYJ, r.weixiuMS,");
            sb.Append(" r.zhudianMS, r.zdAnZhuangTime, r.wubao, r.weixiuCishu, r.xietiaoren, r.XTRdianhua, r.shibaiMS, r.quxianR, r.quxianDH,");
            sb.Append(" r.dailidian, r.yjWeiXiu, r.guobao, r.ZXmark, r.weixiuID, r.jdHF, r.jdHFno, r.jiaochaWX, r.chedan, r.wanchengSJ,");
            sb.Append(" r.daiqueren, r.zcl, r.paidanSJ, r.zhuanjiaoSJ, r.xlrCompany, r.bxfl, r.yiweixiuuser, r.jryjweixiusj, r.yjwxjg,");
            sb.Append(" r.yjwxbj, r.yjgzxs, r.ghbjqd, r.kgy, r.fcsj, r.fhsj, r.urgency, r.saleCompleteDate, r.photoname2, r.photoname3,");
            sb.Append(" r.repairResult, r.overXLR, r.orderno, r.seNumber, r.repRes, r.lastUpdateTime,");
            // Ascending order means page 1 holds the least recently updated of the matching
            // orders.
            sb.Append(" ROW_NUMBER() OVER(Order by r.lastUpdateTime ASC) AS rid ");
            string filter = string.Empty;
            switch (type)
            {
                case (int)FilterType.ByUserName:
                    if (!string.IsNullOrEmpty(name)) filter += " and r.repairer=@name";
                    if (!string.IsNullOrEmpty(lastUpdateTime)) filter += " and r.lastUpdateTime>@lastUpdateTime";
                    sb.AppendFormat(" from [dbo].repair r where 1=1 {0}", filter);
                    break;
                case (int)FilterType.ByCompanyName:
                    if (!string.IsNullOrEmpty(name)) filter += " and e.filiale=@name";
                    if (!string.IsNullOrEmpty(lastUpdateTime)) filter += " and r.lastUpdateTime>@lastUpdateTime";
                    sb.AppendFormat(" from [dbo].repair r join [dbo].Employee e on r.repairer=e.Name where 1=1 {0}", filter);
                    break;
                case (int)FilterType.ByPendingState:
                    if (!string.IsNullOrEmpty(name)) filter += " and r.xiuliren=@name";
                    if (!string.IsNullOrEmpty(lastUpdateTime)) filter += " and r.lastUpdateTime>@lastUpdateTime";
                    sb.AppendFormat(" from [dbo].repair r where r.State in (4,21) {0}", filter);
                    break;
                case (int)FilterType.ByCompletedState:
                    if (!string.IsNullOrEmpty(name)) filter += " and r.xiuliren=@name";
                    if (!string.IsNullOrEmpty(lastUpdateTime)) filter += " and r.lastUpdateTime>@lastUpdateTime";
                    sb.AppendFormat(" from [dbo].repair r where (r.State<>4 and r.State<>21) {0}", filter);
                    break;
                case (int)FilterType.AdvanceByUserName:
                    if (!string.IsNullOrEmpty(name)) filter += " and r.repairer=@name";
                    if (!string.IsNullOrEmpty(lastUpdateTime)) filter += " and r.repairTime>@lastUpdateTime";
                    if (!string.IsNullOrEmpty(endTime)) filter += " and r.repairTime<=@endTime";
                    if (isConfirm > 0) filter += " and r.State=9";
                    sb.AppendFormat(" from [dbo].repair r where 1=1 {0}", filter);
                    break;
                case (int)FilterType.AdvanceByCompanyName:
                    if (!string.IsNullOrEmpty(name)) filter += " and e.filiale=@name";
                    if (!string.IsNullOrEmpty(lastUpdateTime)) filter += " and r.repairTime>@lastUpdateTime";
                    if (!string.IsNullOrEmpty(endTime)) filter += " and r.repairTime<=@endTime";
                    if (isConfirm > 0) filter += " and r.State=9";
                    sb.AppendFormat(" from [dbo].repair r join [dbo].Employee e on r.repairer=e.Name where 1=1 {0}", filter);
                    break;
                case (int)FilterType.AdvanceByPendingState:
                    if (!string.IsNullOrEmpty(name)) filter += " and r.xiuliren=@name";
                    if (!string.IsNullOrEmpty(lastUpdateTime)) filter += " and r.repairTime>@lastUpdateTime";
                    if (!string.IsNullOrEmpty(endTime)) filter += " and r.repairTime<=@endTime";
                    if (isConfirm > 0) filter += " and r.State=9";
                    sb.AppendFormat(" from [dbo].repair r where r.State in (4,21) {0}", filter);
                    break;
                case (int)FilterType.AdvanceByCompletedState:
                    if (!string.IsNullOrEmpty(name)) filter += " and r.xiuliren=@name";
                    if (!string.IsNullOrEmpty(lastUpdateTime)) filter += " and r.repairTime>@lastUpdateTime";
                    if (!string.IsNullOrEmpty(endTime)) filter += " and r.repairTime<=@endTime";
                    if (isConfirm > 0) filter += " and r.State=9";
                    sb.AppendFormat(" from [dbo].repair r where (r.State<>4 and r.State<>21) {0}", filter);
                    break;
            }
            // pageIndex 1 with pageSize 30 keeps rid 1 to 30. The filter switch must stay
            // identical to the one in GetRepairInfoCount for the totals to match the pages.
            sb.AppendFormat(") b where rid  BETWEEN {0} AND {1}", ((pageIndex - 1) * pageSize + 1), pageSize * pageIndex);
            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = oDbHelper.GetSqlStringCommond(sb.ToString());
            if (!string.IsNullOrEmpty(name)) oDbHelper.AddInParameter(commond, "@name", DbType.String, Server.UrlDecode(name));
            if (!string.IsNullOrEmpty(lastUpdateTime)) oDbHelper.AddInParameter(commond, "@lastUpdateTime", DbType.String, Server.UrlDecode(lastUpdateTime));
            if (!string.IsNullOrEmpty(endTime)) oDbHelper.AddInParameter(commond, "@endTime", DbType.String, Server.UrlDecode(endTime));
            List<KD_Repair> result = JsonConvert.DeserializeObject<List<KD_Repair>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond)));
            return fastJSON.JSON.Instance.ToJSON(result);
        }

        /// <summary>
        /// Returns the process log rows from the mind table for one repair order, or for all orders
        /// when repairId is not positive. When lastUpdateTime is given, only rows with a later
        /// dotime are returned.
        /// </summary>
        [WebMethod(Description = "获取处理流程数据<br/>repairId：报修单ID<br/>lastUpdateTime：最后更新时间")]
        public string GetProcessInfo(int repairId, string lastUpdateTime)
        {
            StringBuilder sb = new StringBuilder();
            string filter = string.Empty;
            if (repairId > 0)
            {
                filter += " and repair=" + repairId;
            }
            if (!string.IsNullOrEmpty(lastUpdateTime))
            {
                filter += " and dotime>@lastUpdateTime";
            }
            sb.AppendFormat("select * from [dbo].mind where 1=1 {0}", filter);
            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = oDbHelper.GetSqlStringCommond(sb.ToString());
            if (!string.IsNullOrEmpty(lastUpdateTime))
            {
                oDbHelper.AddInParameter(commond, "@lastUpdateTime", DbType.String, Server.UrlDecode(lastUpdateTime));
            }
            List<KD_Mind> result = JsonConvert.DeserializeObject<List<KD_Mind>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond)));
            return fastJSON.JSON.Instance.ToJSON(result);
        }

        /// <summary>
        /// Re-reads one repair order and returns it as JSON, or an empty string for a non-positive
        /// id or a missing row. The update operations use it to return the first order they
        /// changed.
        /// </summary>
        private string GetRepairInfoByID(int repairId)
        {
            if (repairId <= 0) return "";
            StringBuilder sb = new StringBuilder();
            // repairId is an int that has already been checked to be positive, so it is formatted
            // directly into the statement.
            sb.AppendFormat("select * from [dbo].repair where [id]={0}", repairId);
            DbHelper oDbHelper = new DbHelper();
            // Only the first row is used. Its values arrive as strings in a Hashtable, and
            // Newtonsoft converts them to KD_Repair's property types.
            Hashtable row = dataTable2HashTable(oDbHelper.ExecuteDataTable(oDbHelper.GetSqlStringCommond(sb.ToString())));
            if (row != null)
            {
                KD_Repair repair = JsonConvert.DeserializeObject<KD_Repair>(JsonConvert.SerializeObject(row));
                return fastJSON.JSON.Instance.ToJSON(repair);
            }
            return "";
        }

        /// <summary>
        /// Copies the first row of a table into a Hashtable keyed by column name, turning every
        /// value into a string, so DBNull becomes an empty string. Returns null for a null or empty
        /// table.
        /// </summary>
        private Hashtable dataTable2HashTable(DataTable dt)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                Hashtable ht = new Hashtable();
                for (int i = 0; i < dr.Table.Columns.Count; i++)
                {
                    // If two columns share a name, only the first one's value is kept;
                    // Hashtable.Add would otherwise throw on the duplicate key.
                    if (!ht.ContainsKey(dr.Table.Columns[i].ColumnName))
                    {
                        ht.Add(dr.Table.Columns[i].ColumnName, dr[i].ToString());
                    }
                }
                return ht;
            }
            return null;
        }

        /// <summary>
        /// Marks repair orders as not repaired. It clears xiuliren and jiedanren, sets State 1,
        /// refreshes lastUpdateTime, and logs one mind row per order, all in a single batch.
        /// </summary>
        [WebMethod(Description = "维修确认：未修复<br/>repairIds：报修单ID(注：多个ID时，用#号分割)<br/>repairPerson：报修人<br/>content：未修复描述<br/>返回 -1：更新失败；大于0：更新成功")]
        public string SetRepairIncompleted(string repairIds, string repairPerson, string content)
        {
            int result = -1;
            if (string.IsNullOrEmpty(repairIds)) return "";
            if (string.IsNullOrEmpty(repairPerson)) return "";
            // Ids separated by # become a comma list for the IN clause, so "5#7" turns into "5,7".
            string repairIdsString = Server.UrlDecode(repairIds).Replace('#', ',');
            if (repairIdsString.Length < 1) return "";
            StringBuilder sb = new StringBuilder("");
            sb.Append(" UPDATE [dbo].[repair]");
            sb.Append(" SET [xiuliren]=null");
            sb.Append("          ,[jiedanren]=null");
            sb.Append("          ,[State]=1");
            sb.Append("          ,[lastUpdateTime]=getdate()");
            // The IN list is the decoded id text itself, the same pieces the log loop below parses
            // one by one.
            sb.AppendFormat(" where [id] in ({0});", repairIdsString);
            // Each id is parsed with Convert.ToInt32 while the log inserts are built. A piece that
            // is not a whole number throws FormatException before any SQL runs.
            string[] repairIdList = repairIdsString.Split(',');
            foreach (string repairId in repairIdList)
            {
                sb.Append(" INSERT INTO [dbo].[mind]");
                sb.Append("    ([repair]");
                sb.Append("    ,[makeusername]");
                sb.Append("    ,[mind]");
                sb.Append("    ,[dotime]");
                sb.Append("    ,[chaozuo])");
                sb.Append(" VALUES");
                sb.Append("    (" + Convert.ToInt32(repairId) + "           ");
                sb.Append("    ,@repairPerson");
                // The log text wraps the content in a fixed prefix and parentheses inside SQL, so
                // the content itself stays a bound parameter.
                sb.Append("    ,'重新维修('+@content+')'");
                sb.Append("    ,getdate()");
                sb.Append("    ,'未修复');");
            }
            DbHelper dbHelper = new DbHelper();
            DbCommand commond = dbHelper.GetSqlStringCommond(sb.ToString());
            // repairPerson is bound as received, without URL-decoding, and a null content becomes
            // empty text.
            dbHelper.AddInParameter(commond, "@repairPerson", DbType.String, repairPerson);
            dbHelper.AddInParameter(commond, "@content", DbType.String, content + "");
            // The batch runs with a Trans that is committed on success. Any exception calls
            // RollBack, sets the result to -1, and the method returns an empty string.
            Trans trans = new Trans();
            try
            {
                result = dbHelper.ExecuteNonQuery(commond, trans);
                trans.Commit();
            }
            catch (Exception)
            {
                trans.RollBack();
                result = -1;
            }
            // Close is called on both paths, after either Commit or RollBack.
            trans.Close();
            // Only the first id in the list is re-read and returned, so a call with several ids
            // gets back the first order only.
            if (result > 0)
                return GetRepairInfoByID(Convert.ToInt32(repairIdList[0]));
            return "";
        }

        /// <summary>
        /// Confirms repair orders as completed. It writes a result line that starts with the
        /// completion time, sets State 10, refreshes lastUpdateTime, and logs one mind row per
        /// order in one batch under a Trans.
        /// </summary>
        [WebMethod(Description = "维修确认：维修完成<br/>repairIds：报修单ID(注：多个ID时，用#号分割)<br/>repairPerson：报修人<br/>content：故障处理结果<br/>返回 -1：更新失败；大于0：更新成功")]
        public string SetCompletedRepairs(string repairIds, string repairPerson, string content)
        {
            int result = -1;
            if (string.IsNullOrEmpty(repairIds)) return "";
            if (string.IsNullOrEmpty(repairPerson)) return "";
            // Unlike SetRepairIncompleted, empty content is rejected before anything runs.
            if (string.IsNullOrEmpty(content)) return "";
            string repairIdsString = Server.UrlDecode(repairIds).Replace('#', ',');
            if (repairIdsString.Length < 1) return "";
            StringBuilder sb = new StringBuilder("");
            sb.Append(" UPDATE [dbo].[repair]");
            // CONVERT style 20 renders GETDATE() as yyyy-mm-dd hh:mi:ss. The stored text is
            // therefore the fixed label, that timestamp, a comma and the content.
            sb.Append(" SET [chuliYJ]='完成时间：'+CONVERT(varchar(100), GETDATE(), 20)+','+@content");
            sb.Append("          ,[State]=10");
            sb.Append("          ,[lastUpdateTime]=getdate()");
            sb.AppendFormat(" where [id] in ({0});", repairIdsString);
            string[] repairIdList = repairIdsString.Split(',');
            foreach (string repairId in repairIdList)
            {
                sb.Append(" INSERT INTO [dbo].[mind]");
                sb.Append("    ([repair]");
                sb.Append("    ,[makeusername]");
                sb.Append("    ,[mind]");
                sb.Append("    ,[dotime]");
                sb.Append("    ,[chaozuo])");
                sb.Append(" VALUES");
                sb.Append("    (" + Convert.ToInt32(repairId) + "           ");
                sb.Append("    ,@repairPerson");
                sb.Append("    ,'客户确认单据已完成'");
                sb.Append("    ,getdate()");
                sb.Append("    ,'完成');");
            }
            DbHelper dbHelper = new DbHelper();
            DbCommand commond = dbHelper.GetSqlStringCommond(sb.ToString());
            dbHelper.AddInParameter(commond, "@repairPerson", DbType.String, repairPerson);
            dbHelper.AddInParameter(commond, "@content", DbType.String, content);
            Trans trans = new Trans();
            try
            {
                result = dbHelper.ExecuteNonQuery(commond, trans);
                trans.Commit();
            }
            catch (Exception)
            {
                trans.RollBack();
                result = -1;
            }
            trans.Close();
            if (result > 0)
                return GetRepairInfoByID(Convert.ToInt32(repairIdList[0]));
            return "";
        }

        /// <summary>
        /// Appends a numbered stage reply to each order, sets State 21, and logs one mind row per
        /// order, committing or rolling back the batch as a whole.
        /// </summary>
        [WebMethod(Description = "添加阶段回复<br/>repairIds：报修单ID(注：多个ID时，用#号分割)<br/>maintainPerson：维修人<br/>stageReplyContent：阶段回复内容<br/>返回 -1：添加失败；大于0：添加成功")]
        public string AddStageReplyInfo(string repairIds, string maintainPerson, string stageReplyContent)
        {
            int result = -1;
            if (string.IsNullOrEmpty(repairIds)) return "";
            if (string.IsNullOrEmpty(maintainPerson)) return "";
            if (string.IsNullOrEmpty(stageReplyContent)) return "";
            string repairIdsString = Server.UrlDecode(repairIds).Replace('#', ',');
            if (repairIdsString.Length < 1) return "";
            StringBuilder sb = new StringBuilder("");
            sb.Append(" UPDATE [dbo].[repair]");
            // jdHF collects numbered entries. With jdHF "1、a. " and jdHFno 1, content b gives
            // "1、a. 2、b. ". When either column is null, the text starts again at "1、b. ".
            sb.Append(" SET [jdHF]=(case when ([jdHF] is null or [jdHFno] is null) then '1、'+@stageReplyContent+'. ' else [jdHF]+cast([jdHFno]+1 as varchar)+'、'+@stageReplyContent+'. ' end)");
            // jdHFno counts replies: null becomes 1, otherwise it goes up by one.
            sb.Append("          ,[jdHFno]=(case when ([jdHFno] is null) then 1 else ([jdHFno]+1) end)");
            sb.Append("          ,[State]=21");
            sb.Append("          ,[lastUpdateTime]=getdate()");
            sb.AppendFormat(" where [id] in ({0});", repairIdsString);
            string[] repairIdList = repairIdsString.Split(',');
            foreach (string repairId in repairIdList)
            {
                sb.Append(" INSERT INTO [dbo].[mind]");
                sb.Append("    ([repair]");
                sb.Append("    ,[makeusername]");
                sb.Append("    ,[mind]");
                sb.Append("    ,[dotime]");
                sb.Append("    ,[chaozuo])");
                sb.Append(" VALUES");
                sb.Append("    (" + Convert.ToInt32(repairId) + "           ");
                sb.Append("    ,@maintainPerson");
                sb.Append("    ,'已阶段性回复'");
                sb.Append("    ,getdate()");
                sb.Append("    ,'阶段性回复');");
            }
            DbHelper dbHelper = new DbHelper();
            DbCommand commond = dbHelper.GetSqlStringCommond(sb.ToString());
            // Only the reply text is URL-decoded; the maintenance person is bound as received.
            dbHelper.AddInParameter(commond, "@stageReplyContent", DbType.String, Server.UrlDecode(stageReplyContent));
            dbHelper.AddInParameter(commond, "@maintainPerson", DbType.String, maintainPerson);
            Trans trans = new Trans();
            try
            {
                result = dbHelper.ExecuteNonQuery(commond, trans);
                trans.Commit();
            }
            catch (Exception)
            {
                trans.RollBack();
                result = -1;
            }
            trans.Close();
            if (result > 0)
                return GetRepairInfoByID(Convert.ToInt32(repairIdList[0]));
            return "";
        }

        /// <summary>
        /// Completes repair orders from a JSON payload parsed with fastJSON. Every listed order
        /// moves to State 9 with completion times, result text and SIM details, and one mind row is
        /// logged per order in one batch. Returns the first order's JSON or an empty string.
        /// </summary>
        [WebMethod(Description = "完成维修<br/>strJson：完成维修明细<br/>注：完成维修传递内容如下<br/>ID:维修单ID<br/>UserName:维修人<br/>Sim:是否烧坏Sim卡(值为2时，则需填写新旧Sim卡号)<br/>若烧坏Sim卡，则OldSimNum:旧Sim卡号，NewSimNum:新Sim卡号<br/>RepairNo:维修单号<br/>StartTime:维修开始时间<br/>EndTime:维修结束时间<br/>RepairDesc:维修描述<br/>RepairRemark:处理结果<br/>返回 -1：修改失败；大于0：修改成功")]
        public string SetRepairCompleted(string strJson)
        {
            int result = -1;
            KD_CompleteInfo model = null;
            try
            {
                // Any parse failure returns an empty string instead of raising an error to the
                // caller.
                model = fastJSON.JSON.Instance.ToObject<KD_CompleteInfo>(Server.UrlDecode(strJson));
            }
            catch (Exception)
            {
                return "";
            }
            if (model == null) return "";
            if (string.IsNullOrEmpty(model.id)) return "";
            if (string.IsNullOrEmpty(model.userName)) return "";
            // model.id is URL-decoded again after the whole payload was decoded, and then #
            // separators become commas.
            string repairIdsString = Server.UrlDecode(model.id).Replace('#', ',');
            if (repairIdsString.Length < 1) return "";
            StringBuilder sb = new StringBuilder("");
            sb.Append(" UPDATE [dbo].[repair] ");
            // State 9 is the value the advanced repair filters select when isConfirm is positive.
            sb.Append("    SET [State]=9");
            sb.Append("       ,[zhichuli]=0");
            sb.Append("       ,[yjWeiXiu]=1");
            sb.Append("       ,[daiqueren]=getdate()");
            sb.Append("       ,[wctime]=getdate()");
            sb.Append("       ,[saleCompleteDate]=getdate()");
            sb.Append("       ,[lastUpdateTime]=getdate()");
            // weixiuMS keeps a numbered history separated by spaces. With weixiuMS "1、x" and
            // weixiuCishu 1, description y gives "1、x 2、y" and weixiuCishu 2.
            sb.Append(" ,[weixiuMS]=(case when ([weixiuMS] is null or [weixiuCishu] is null) then '1、'+@repairDesc else [weixiuMS]+' '+cast([weixiuCishu]+1 as varchar)+'、'+@repairDesc end)");
            sb.Append("       ,[weixiuCishu]=(case when ([weixiuCishu] is null) then 1 else ([weixiuCishu]+1) end)");
            sb.Append(" ,[repairResult]=@repairRemark");
            sb.Append(" ,[weixiuID]=@repairNo");
            sb.Append(" ,[overXLR]=@userName");
            // model.sim is formatted directly into the SQL text. A value of 2 also writes the old
            // and new SIM numbers and changes the log text.
            sb.AppendFormat(" ,[SIMcard]={0}", model.sim);
            sb.Append(" ,[daodaSJ]=@startTime");
            sb.Append(" ,[wanchengSJ]=@endTime");
            if (model.sim == 2)
            {
                sb.Append(" ,[YSIM]=@oldSimNum");
                sb.Append(" ,[NSIM]=@newSimNum");
            }
            // Every listed id gets the same update. The numbering is computed from each row's own
            // weixiuMS and weixiuCishu.
            sb.AppendFormat(" where [id] in ({0});", repairIdsString);
            string[] repairIdList = repairIdsString.Split(',');
            foreach (string repairId in repairIdList)
            {
                sb.Append(" INSERT INTO [dbo].[mind]");
                sb.Append("    ([repair]");
                sb.Append("    ,[makeusername]");
                sb.Append("    ,[mind]");
                sb.Append("    ,[dotime]");
                sb.Append("    ,[chaozuo])");
                sb.Append(" VALUES");
                sb.Append("    (" + Convert.ToInt32(repairId) + "           ");
                sb.Append("    ,@userName");
                // With sim 2, the log line is the fixed SIM-damage label followed by the
                // description; otherwise it is the description alone.
                if (model.sim == 2)
                    sb.Append(" ,' -SIM卡损坏-'+@repairDesc+' '");
                else
                    sb.Append(" ,@repairDesc");
                sb.Append("    ,getdate()");
                sb.Append("    ,'完成');");
            }
            DbHelper dbHelper = new DbHelper();
            DbCommand commond = dbHelper.GetSqlStringCommond(sb.ToString());
            // All parameters are bound even when sim is not 2 and the SIM placeholders are absent
            // from the SQL. Null model values become empty text, except userName, which was
            // checked to be non-empty.
            dbHelper.AddInParameter(commond, "@repairDesc", DbType.String, model.repairDesc + "");
            dbHelper.AddInParameter(commond, "@repairRemark", DbType.String, model.repairRemark + "");
            dbHelper.AddInParameter(commond, "@repairNo", DbType.String, model.repairNo + "");
            dbHelper.AddInParameter(commond, "@userName", DbType.String, model.userName);
            dbHelper.AddInParameter(commond, "@startTime", DbType.String, model.startTime + "");
            dbHelper.AddInParameter(commond, "@endTime", DbType.String, model.endTime + "");
            dbHelper.AddInParameter(commond, "@oldSimNum", DbType.String, model.oldSimNum + "");
            dbHelper.AddInParameter(commond, "@newSimNum", DbType.String, model.newSimNum + "");
            Trans trans = new Trans();
            try
            {
                result = dbHelper.ExecuteNonQuery(commond, trans);
                trans.Commit();
            }
            catch (Exception)
            {
                trans.RollBack();
                result = -1;
            }
            trans.Close();
            if (result > 0)
                return GetRepairInfoByID(Convert.ToInt32(repairIdList[0]));
            return "";
        }

        /// <summary>
        /// Adds a repair order, or overwrites the order named by the payload's Id when that order
        /// exists. Returns the rows affected, or -1 on a parse or database failure; a null model
        /// after parsing also returns -1.
        /// </summary>
        [WebMethod(Description = "添加报修单<br/>repInfoJsonStr：报修单数据<br/>返回 -1：添加失败；大于0：添加成功")]
        public int AddRepairInfo(string repInfoJsonStr)
        {
            int result = -1;
            KD_JsonRepair model = null;
            try
            {
                model = fastJSON.JSON.Instance.ToObject<KD_JsonRepair>(Server.UrlDecode(repInfoJsonStr));
            }
            catch (Exception)
            {
                return -1;
            }
            if (model != null)
            {
                DbHelper dbHelper = new DbHelper();
                StringBuilder sbSql = new StringBuilder("");
                // A missing Id becomes -1, which the existence check below handles like any other
                // id that matches no row, so the insert branch runs.
                int modelOrderId = model.Id.HasValue ? model.Id.Value : -1;
                // seNumber is the number of whole seconds from the fixed tick offset to the
                // current UTC time, and integer division drops any fraction. For example, UTC
                // ticks equal to the offset plus 15,000,000,000 give 1500.
                long seNumber = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000L) / TimeSpan.TicksPerSecond;
                // The existence count decides between insert and update. The id is an int
                // formatted into the query text.
                if (Convert.ToInt32(dbHelper.ExecuteScalar("select count(*) from [dbo].repair where id=" + modelOrderId)) < 1)
                {
                    sbSql.Append(" INSERT INTO [dbo].[repair]");
                    sbSql.Append("    ([repairer]");
                    sbSql.Append("    ,[type]");
                    sbSql.Append("    ,[repairTime]");
                    sbSql.Append("    ,[lineid]");
                    sbSql.Append("    ,[xianluMC]");
                    sbSql.Append("    ,[cheliangLX]");
                    sbSql.Append("    ,[callstop]");
                    sbSql.Append("    ,[linkman]");
                    sbSql.Append("    ,[linkpho]");
                    sbSql.Append("    ,[xietiaoren]");
                    sbSql.Append("    ,[XTRdianhua]");
                    sbSql.Append("    ,[urgency]");
                    sbSql.Append("    ,[yuyueSJ]");
                    sbSql.Append("    ,[gs]");
                    sbSql.Append("    ,[bxfl]");
                    sbSql.Append("    ,[xianxiang]");
                    sbSql.Append("    ,[Remarks]");
                    sbSql.Append("    ,[Cuiban]");
                    sbSql.Append("    ,[SIMcard]");
                    sbSql.Append("    ,[State]");
                    sbSql.Append("    ,[RWDamage]");
                    sbSql.Append("    ,[Replacement]");
                    sbSql.Append("    ,[ZXmark]");
                    sbSql.Append("    ,[guiji]");
                    sbSql.Append("    ,[seNumber]");
                    sbSql.Append("    ,[repRes]");
                    sbSql.Append("    ,[lastUpdateTime])");
                    sbSql.Append(" VALUES");
                    sbSql.Append("    (@repairPerson");
                    // The type column gets a label from changeRepairType. An unknown type value
                    // stores an empty string.
                    sbSql.Append("    ,'" + changeRepairType(model.faultType) + "'");
                    sbSql.Append("    ,getdate()");
                    sbSql.Append("    ,@carPlateNumber");
                    sbSql.Append("    ,@lineName");
                    sbSql.Append("    ,@carType");
                    sbSql.Append("    ,@callstop");
                    sbSql.Append("    ,@linkPerson");
                    sbSql.Append("    ,@telephone");
                    sbSql.Append("    ,@coordinator");
                    sbSql.Append("    ,@coordinateTel");
                    sbSql.Append("    ,@urgentExtent");
                    sbSql.Append("    ,@bespeakTime");
                    sbSql.Append("    ,@repairUnit");
                    sbSql.Append("    ,@repairType");
                    sbSql.Append("    ,@hitchType");
                    sbSql.Append("    ,@faultDescription");
                    // The next five values are fixed: Cuiban 10, SIMcard 1, State 17, RWDamage 1
                    // and Replacement 1. After zxmark, guiji is the text '3'.
                    sbSql.Append("    ,10");
                    sbSql.Append("    ,1");
                    sbSql.Append("    ,17");
                    sbSql.Append("    ,1");
                    sbSql.Append("    ,1");
                    sbSql.Append("    ,@zxmark");
                    sbSql.Append("    ,'3'");
                    sbSql.Append("    ,'" + seNumber + "'  ");
                    sbSql.Append("    ,@repInfoType");
                    sbSql.Append("    ,getdate());");
                    sbSql.Append(" INSERT INTO [dbo].[mind]");
                    sbSql.Append("    ([repair]");
                    sbSql.Append("    ,[makeusername]");
                    sbSql.Append("    ,[mind]");
                    sbSql.Append("    ,[dotime]");
                    sbSql.Append("    ,[chaozuo])");
                    sbSql.Append(" VALUES");
                    // @@IDENTITY supplies the last identity value generated in the session, which
                    // links this log row to the repair row inserted just before it in the same
                    // batch.
                    sbSql.Append("    ((SELECT @@IDENTITY AS Id)");
                    sbSql.Append("    ,@repairPerson");
                    sbSql.Append("    ,'新增单据'");
                    sbSql.Append("    ,getdate()");
                    sbSql.Append("    ,'新增')");
                    DbCommand commond = dbHelper.GetSqlStringCommond(sbSql.ToString());
                    AddRepairParameters(dbHelper, commond, model);
                    // The insert branch runs under a Trans that is rolled back on any exception.
                    // The update branch below uses no Trans.
                    Trans trans = new Trans();
                    try
                    {
                        result = dbHelper.ExecuteNonQuery(commond, trans);
                        trans.Commit();
                    }
                    catch (Exception)
                    {
                        trans.RollBack();
                        result = -1;
                    }
                    trans.Close();
                }
                else
                {
                    // The update rewrites the same columns the insert fills, including the fixed
                    // values and a fresh seNumber, but adds no mind row.
                    sbSql.Append(" UPDATE [dbo].[repair]");
                    sbSql.Append(" SET [repairer] = @repairPerson");
                    sbSql.AppendFormat("    ,[type] = '{0}'", changeRepairType(model.faultType));
                    sbSql.Append("          ,[repairTime] =  getdate()");
                    sbSql.Append("    ,[lineid] = @carPlateNumber");
                    sbSql.Append("    ,[xianluMC] = @lineName");
                    sbSql.Append("    ,[cheliangLX] = @carType");
                    sbSql.Append("    ,[callstop] = @callstop");
                    sbSql.Append("    ,[linkman] = @linkPerson");
                    sbSql.Append("    ,[linkpho] = @telephone");
                    sbSql.Append("    ,[xietiaoren] = @coordinator");
                    sbSql.Append("    ,[XTRdianhua] = @coordinateTel");
                    sbSql.Append("    ,[urgency] = @urgentExtent");
                    sbSql.Append("    ,[yuyueSJ] = @bespeakTime");
                    sbSql.Append("    ,[gs] = @repairUnit");
                    sbSql.Append("    ,[bxfl] = @repairType");
                    sbSql.Append("    ,[xianxiang] = @hitchType");
                    sbSql.Append("    ,[Remarks] = @faultDescription");
                    sbSql.Append("          ,[Cuiban] =10");
                    sbSql.Append("          ,[SIMcard] =1");
                    sbSql.Append("          ,[State] =17");
                    sbSql.Append("          ,[RWDamage] =1");
                    sbSql.Append("          ,[Replacement] =1");
                    sbSql.Append("    ,[ZXmark] =@zxmark");
                    sbSql.Append("          ,[guiji] ='3'");
                    sbSql.AppendFormat("    ,[seNumber] = '{0}'", seNumber);
                    sbSql.Append("    ,[repRes] = @repInfoType");
                    sbSql.Append("          ,[lastUpdateTime] =  getdate()");
                    // The update targets the single id from the payload, which the existence check
                    // has just found.
                    sbSql.AppendFormat(" where [id] ={0}", modelOrderId);
                    DbCommand commond = dbHelper.GetSqlStringCommond(sbSql.ToString());
                    AddRepairParameters(dbHelper, commond, model);
                    try
                    {
                        // A failure here returns -1 without any rollback call, since no Trans was
                        // opened for this branch.
                        result = dbHelper.ExecuteNonQuery(commond);
                    }
                    catch (Exception)
                    {
                        result = -1;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Binds the seventeen named parameters shared by the insert and the update in
        /// AddRepairInfo. Null model strings become empty text, and callstop is built from the site
        /// type and site text by changeSiteType.
        /// </summary>
        private void AddRepairParameters(DbHelper dbHelper, DbCommand commond, KD_JsonRepair model)
        {
            dbHelper.AddInParameter(commond, "@repairPerson", DbType.String, model.repairPerson + "");
            dbHelper.AddInParameter(commond, "@carPlateNumber", DbType.String, model.carPlateNumber + "");
            dbHelper.AddInParameter(commond, "@lineName", DbType.String, model.lineName + "");
            dbHelper.AddInParameter(commond, "@carType", DbType.String, model.carType + "");
            dbHelper.AddInParameter(commond, "@callstop", DbType.String, changeSiteType(model.repairSiteType, model.repairSite));
            dbHelper.AddInParameter(commond, "@linkPerson", DbType.String, model.linkPerson + "");
            dbHelper.AddInParameter(commond, "@telephone", DbType.String, model.telephone + "");
            dbHelper.AddInParameter(commond, "@coordinator", DbType.String, model.coordinator + "");
            dbHelper.AddInParameter(commond, "@coordinateTel", DbType.String, model.coordinateTel + "");
            dbHelper.AddInParameter(commond, "@urgentExtent", DbType.String, model.urgentExtent + "");
            dbHelper.AddInParameter(commond, "@bespeakTime", DbType.String, model.bespeakTime + "");
            dbHelper.AddInParameter(commond, "@repairUnit", DbType.String, model.repairUnit + "");
            dbHelper.AddInParameter(commond, "@repairType", DbType.String, model.repairType + "");
            dbHelper.AddInParameter(commond, "@hitchType", DbType.String, model.hitchType + "");
            dbHelper.AddInParameter(commond, "@faultDescription", DbType.String, model.faultDescription + "");
            dbHelper.AddInParameter(commond, "@zxmark", DbType.String, model.zxmark + "");
            dbHelper.AddInParameter(commond, "@repInfoType", DbType.String, model.repInfoType + "");
        }

        /// <summary>
        /// Maps repair type 1 or 2 to its fixed label; any other value yields an empty string.
        /// </summary>
        private string changeRepairType(int type)
        {
            string result = "";
            switch (type)
            {
                case (int)RepairType.SYSTEMCRASH:
                    result = "系统故障";
                    break;
                case (int)RepairType.EQUIPMENTCRASH:
                    result = "车载设备故障";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Prefixes the site text with the label for site type 1 or 2, so type 1 with site X gives
        /// "市区:X". Any other type returns an empty string and drops the site text.
        /// </summary>
        private string changeSiteType(int type, string site)
        {
            string result = "";
            switch (type)
            {
                case (int)SiteType.REPAIREDTOCITY:
                    result = "市区:" + site;
                    break;
                case (int)SiteType.REPAIREDTOCOUNTY:
                    result = "区县:" + site;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns the terminal settings rows for one IP address as a JSON list, or an empty string
        /// when none match. The address is URL-decoded before binding.
        /// </summary>
        [WebMethod(Description = "根据车辆IpAddress获取参数设置")]
        public string GetTpVehSetByIpAddress(string IpAddress)
        {
            DbHelper oDbHelper = new DbHelper();

            DbCommand commond = oDbHelper.GetSqlStringCommond("select * from TpVehSet where IpAddress=@IpAddress");
            oDbHelper.AddInParameter(commond, "@IpAddress", DbType.String, Server.UrlDecode(IpAddress) + "");
            DataTable dt = oDbHelper.ExecuteDataTable(commond);
            if (dt != null && dt.Rows.Count > 0)
            {
                List<TpVehSet> users = JsonConvert.DeserializeObject<List<TpVehSet>>(JsonConvert.SerializeObject(dt));
                return fastJSON.JSON.Instance.ToJSON(users);
            }
            return "";
        }

        /// <summary>
        /// Records an alarm verdict on the alarm rows that match a vehicle id and GPS time, and
        /// returns the number of rows updated. The time is parsed on the server and bound as a
        /// DateTime.
        /// </summary>
        [WebMethod(Description = "报警核定</br>VehId 车辆ID</br>Time GPS时间</br>alarmhdtype 核定类型</br>alarmhdremark 核定情况")]
        public int HDAlarmData(string VehId, string Time, string alarmhdtype, string alarmhdremark)
        {
            DbHelper oDbHelper = new DbHelper();
            int result;
            DbCommand commond = oDbHelper.GetSqlStringCommond("Update AlarmReportTable set alarmhdtype=@alarmhdtype,alarmhdremark=@alarmhdremark  where VehId=@VehId and Time=@Time");
            oDbHelper.AddInParameter(commond, "@alarmhdtype", DbType.String, Server.UrlDecode(alarmhdtype) + "");
            oDbHelper.AddInParameter(commond, "@alarmhdremark", DbType.String, Server.UrlDecode(alarmhdremark) + "");
            oDbHelper.AddInParameter(commond, "@VehId", DbType.String, VehId + "");
            oDbHelper.AddInParameter(commond, "@Time", DbType.DateTime, Convert.ToDateTime(Time));
            result = oDbHelper.ExecuteNonQuery(commond);

            return result;
        }


        /// <summary>
        /// Records how an alarm was handled on the rows that match a vehicle id and time.
        /// DisposeAlarmTime is parsed into a DateTime, while the match time is bound as text and
        /// left for the database to convert. Returns the rows updated.
        /// </summary>
        [WebMethod(Description = "报警出警</br>VehId 车辆ID</br>Time GPS时间</br>DisposeAlarmTime 处警人</br>DisposeAlarmName 处警时间</br>alarmcl 处警方式(短信发送)</br>alarmclmsg 处警内容</br>alarmclstatus 处警类型(正常处警,延迟处警)")]
        public int CJAlarmData(string VehId, string Time, string DisposeAlarmName, string DisposeAlarmTime, string alarmcl, string alarmclmsg, string alarmclstatus)
        {
            DbHelper oDbHelper = new DbHelper();
            int result;
            DbCommand commond = oDbHelper.GetSqlStringCommond("Update AlarmReportTable set DisposeAlarmName=@DisposeAlarmName,DisposeAlarmTime=@DisposeAlarmTime,alarmcl=@alarmcl,alarmclmsg=@alarmclmsg,alarmclstatus=@alarmclstatus  where VehId=@VehId and Time=@Time");
            oDbHelper.AddInParameter(commond, "@DisposeAlarmName", DbType.String, Server.UrlDecode(DisposeAlarmName) + "");
            oDbHelper.AddInParameter(commond, "@DisposeAlarmTime", DbType.DateTime, Convert.ToDateTime(DisposeAlarmTime));
            oDbHelper.AddInParameter(commond, "@alarmcl", DbType.String, Server.UrlDecode(alarmcl) + "");
            oDbHelper.AddInParameter(commond, "@alarmclmsg", DbType.String, Server.UrlDecode(alarmclmsg) + "");
            oDbHelper.AddInParameter(commond, "@alarmclstatus", DbType.String, Server.UrlDecode(alarmclstatus) + "");
            oDbHelper.AddInParameter(commond, "@VehId", DbType.String, VehId + "");
            oDbHelper.AddInParameter(commond, "@Time", DbType.String, Time + "");
            result = oDbHelper.ExecuteNonQuery(commond);

            return result;
        }

        /// <summary>
        /// Returns the permission rows the procedure yields for a user id as a JSON list.
        /// </summary>
        [WebMethod(Description = "用户权限获取")]
        public string GetPression(int userid)
        {
            DbHelper oDbHelper = new DbHelper();


            DbCommand commond = null;
            commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetPression");
            oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, userid);
            List<Pression> result = JsonConvert.DeserializeObject<List<Pression>>
                (JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond)));

            return fastJSON.JSON.Instance.ToJSON(result);
        }

        /// <summary>
        /// Pages terminal settings, filtering in memory. A positive userid reads through the
        /// procedure; otherwise the whole KD_GetTpVehSet view is read. Company, team and plate
        /// filters apply when given, and pl, fd and hc use -1 or below to mean no filter, so 0 is a
        /// real value to match.
        /// </summary>
        [WebMethod(Description = "终端参数查询数据获取")]
        public string GetTpVehSet(int userid, int pageIndex, int pageSize, int companyid, string TeamNo, string Cph, int pl, int fd, int hc)
        {

            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = null;
            List<KD_GetTpVehSet> result;
            if (userid > 0)
            {
                commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_TpVehSet");
                oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, userid);
                result = JsonConvert.DeserializeObject<List<KD_GetTpVehSet>>
                   (JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond)));
            }
            else
            {
                result = JsonConvert.DeserializeObject<List<KD_GetTpVehSet>>
                    (JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable("select * from KD_GetTpVehSet")));
            }
            if (companyid > 0)
            {
                // Each filter narrows the list left by the one before it. Their order does not
                // change the result, only how many rows each later filter scans.
                result = result.Where(o => o.companyid == companyid).ToList();
            }
            if (!string.IsNullOrEmpty(TeamNo))
            {
                // Team and plate are URL-decoded inside the predicate, once for every row
                // compared.
                result = result.Where(o => o.TeamNo == Server.UrlDecode(TeamNo)).ToList();
            }
            if (!string.IsNullOrEmpty(Cph))
            {
                result = result.Where(o => o.Cph == Server.UrlDecode(Cph)).ToList();
            }
            if (pl > -1)
            {
                result = result.Where(o => o.pl1 == pl).ToList();
            }
            if (fd > -1)
            {
                result = result.Where(o => o.xs1 == fd).ToList();
            }
            if (hc > -1)
            {
                result = result.Where(o => o.Default_InterVal == hc).ToList();
            }
            // Paging happens after all filters. For example, pageIndex 2 with pageSize 25 skips
            // the first 25 filtered rows in companyid order.
            List<KD_GetTpVehSet> users = result.OrderBy(o => o.companyid).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();
            return fastJSON.JSON.Instance.ToJSON(users);
        }

        /// <summary>
        /// Count companion for GetTpVehSet. Its source query and filter chain must match the paged
        /// method step for step.
        /// </summary>
        [WebMethod(Description = "终端参数查询数量获取")]
        public int GetTpVehSetCount(int userid, int companyid, string TeamNo, string Cph, int pl, int fd, int hc)
        {

            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = null;
            List<KD_GetTpVehSet> result;
            if (userid > 0)
            {
                commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_TpVehSet");
                oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, userid);
                result = JsonConvert.DeserializeObject<List<KD_GetTpVehSet>>
                   (JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond)));
            }
            else
            {
                result = JsonConvert.DeserializeObject<List<KD_GetTpVehSet>>
                    (JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable("select * from KD_GetTpVehSet")));
            }
            if (companyid > 0)
            {
                result = result.Where(o => o.companyid == companyid).ToList();
            }
            if (!string.IsNullOrEmpty(TeamNo))
            {
                result = result.Where(o => o.TeamNo == Server.UrlDecode(TeamNo)).ToList();
            }
            if (!string.IsNullOrEmpty(Cph))
            {
                result = result.Where(o => o.Cph == Server.UrlDecode(Cph)).ToList();
            }
            if (pl > -1)
            {
                result = result.Where(o => o.pl1 == pl).ToList();
            }
            if (fd > -1)
            {
                result = result.Where(o => o.xs1 == fd).ToList();
            }
            if (hc > -1)
            {
                result = result.Where(o => o.Default_InterVal == hc).ToList();
            }
            return result.Count;
        }
        /// <summary>
        /// Pages alarm records that are still awaiting handling. It uses the same filters, id
        /// folding and in-memory paging as GetAlarmRecordInfo, but a different procedure.
        /// </summary>
        [WebMethod(Description = "未处警记录查询")]
        public string GetAlarmRecordInfoByIsNotAlarm(int UserID, int companyid, string TeamNo, string Cph, string BeginTime, string EndTime, int pageIndex, int pageSize)
        {
            if (companyid <= 0)
            {
                companyid = 0;
            }
            if (UserID <= 0)
            {
                UserID = 0;
            }
            List<KD_GetAlarmRecordInfo> result = new List<KD_GetAlarmRecordInfo>();
            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = null;
            commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetAlarmRecordInfoIsNotAlarm");
            oDbHelper.AddInParameter(commond, "CompanyId", DbType.Int32, companyid);
            oDbHelper.AddInParameter(commond, "TeamNo", DbType.String, TeamNo);
            oDbHelper.AddInParameter(commond, "Cph", DbType.String, Cph);
            oDbHelper.AddInParameter(commond, "BeginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
            oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
            oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);

            result = JsonConvert.DeserializeObject<List<KD_GetAlarmRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).OrderBy(o => o.companyid).Skip(pageSize * (pageIndex - 1)).Take(pageSize).ToList();

            return fastJSON.JSON.Instance.ToJSON(result);

        }

        /// <summary>
        /// Count companion for GetAlarmRecordInfoByIsNotAlarm, with the same procedure and filters.
        /// </summary>
        [WebMethod(Description = "未处理记录查询数据量")]
        public int GetAlarmRecordInfoIsNotAlarmCount(int UserID, int companyid, string TeamNo, string Cph, string BeginTime, string EndTime)
        {
            if (companyid <= 0)
            {
                companyid = 0;
            }
            if (UserID <= 0)
            {
                UserID = 0;
            }
            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = null;
            commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_GetAlarmRecordInfoIsNotAlarm");
            oDbHelper.AddInParameter(commond, "CompanyId", DbType.Int32, companyid);
            oDbHelper.AddInParameter(commond, "TeamNo", DbType.String, TeamNo);
            oDbHelper.AddInParameter(commond, "Cph", DbType.String, Cph);
            oDbHelper.AddInParameter(commond, "BeginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
            oDbHelper.AddInParameter(commond, "EndTime", DbType.DateTime, Convert.ToDateTime(EndTime));
            oDbHelper.AddInParameter(commond, "UserId", DbType.Int32, UserID);

       

            return JsonConvert.DeserializeObject<List<KD_GetAlarmRecordInfo>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond))).Count;
        }
        /// <summary>
        /// 根据旧版本号获取系统更新，如果没有新版本返回Null，存在则返回下载路径
        /// </summary>
        /// <param name="version">当前版本号</param>
        /// <returns></returns>
        [WebMethod(Description = "根据旧版本号获取系统更新，如果没有新版本返回Null，存在则返回下载路径<param name=\"version\">当前版本号</param>")]
        public string GetAndroidSystem(int version)
        {
            // All three settings come from appSettings. The [ipaddress] token in the download URL
            // is replaced with the host of the current request, so the link points at the host
            // name the client used.
            string ANDROID_SYSTEM_NAME = System.Configuration.ConfigurationManager.AppSettings["AndroidSystemName"];
            string ANDROID_SYSTEM_NAME_SUFFIX = System.Configuration.ConfigurationManager.AppSettings["AndroidSystemNameSuffix"];
            string ANDROID_SYSTEM_NAME_DOWN_URL = System.Configuration.ConfigurationManager.AppSettings["AndroidSystemDownUrl"].Replace("[ipaddress]", HttpContext.Current.Request.Url.Host);
            // The candidate files are those in ~/Folder/ whose names start with the configured
            // name. The version is the text after that prefix, up to the first dot.
            string[] files = System.IO.Directory.GetFiles(Server.MapPath("~/Folder/"), ANDROID_SYSTEM_NAME + "*");
            string DowurlList = null;
            foreach (string file in files)
            {
                int VerInt;
                // For the name app and the file app12.apk, the text after the prefix is 12.apk, so
                // VerInt is 12. Files whose middle part is not an integer are skipped.
                if (!int.TryParse(file.Substring(Server.MapPath("~/Folder/" + ANDROID_SYSTEM_NAME).Length).Split('.')[0], out VerInt)) continue;
                if (VerInt > version)
                {
                    // The URL is built from configuration, not from the file path: the base URL,
                    // the configured name, the version number and the configured suffix.
                    string Dowurl = ANDROID_SYSTEM_NAME_DOWN_URL + ANDROID_SYSTEM_NAME + VerInt + ANDROID_SYSTEM_NAME_SUFFIX;
                    // The entries are joined by hand into a JSON array: the first opens with [{
                    // and each later one with ,{.
                    DowurlList += DowurlList == null ? "[{" : ",{";
                    DowurlList += string.Format("\"url\":\"{0}\",\"version\":\"{1}\"", Dowurl, VerInt);
                    DowurlList += "}";
                }
            }
            // Null means no newer version was found; otherwise the array is closed. Entries appear
            // in the order the directory listing returned the files.
            return DowurlList == null ? null : DowurlList + "]";
        }

        /// <summary>
        /// 读取config文件中ios的版本号
        /// </summary>
        [WebMethod(Description = "读取config文件中ios的版本号")]
        public void GetIOSversion()
        {
            // Writes the raw setting straight to the response and ends it, bypassing the web
            // method's normal serialized return.
            string IOSversion = System.Configuration.ConfigurationManager.AppSettings["IOSversion"];
            HttpContext.Current.Response.Write(IOSversion);
            HttpContext.Current.Response.End();
        }
        /// <summary>
        /// 读取config文件中ios的下载地址
        /// </summary>
        [WebMethod(Description = "读取config文件中ios的更新地址")]
        public void GetIOSURL()
        {
            // Same pattern as GetIOSversion, applied to the IOSURL setting.
            string IOSURL = System.Configuration.ConfigurationManager.AppSettings["IOSURL"];
            HttpContext.Current.Response.Write(IOSURL);
            HttpContext.Current.Response.End();
        }
        /// <summary>
        /// 通过用户ID、车牌号查询车辆最新数据
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="cph"></param>
        [WebMethod(Description = "通过用户ID、车牌号获取车辆最新数据")]
        public void GetVehicleTpVehDataToUserIDCph(int userID, string cph)
        {
            // Reads the latest data for a user's vehicle by plate and writes it to the response as
            // JSONP instead of returning a value.
            try
            {
                List<KD_VehicleTpVehDataToUserIDCph> result = new List<KD_VehicleTpVehDataToUserIDCph>();

                DbHelper oDbHelper = new DbHelper();
                DbCommand commond = null;
                commond = oDbHelper.GetStoredProcedureCommond("KD_VehicleTpVehDataToUserIDCph");
                oDbHelper.AddInParameter(commond, "UserID", DbType.Int32, userID);
                oDbHelper.AddInParameter(commond, "cph", DbType.String, cph);

                result = JsonConvert.DeserializeObject<List<KD_VehicleTpVehDataToUserIDCph>>
                    (JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond)));


                // The response body comes from executing the command again and formatting the raw
                // table with GetJsonByDataset, using the callback name taken from the request; a
                // missing name becomes empty text.
                HttpContext.Current.Response.ContentType = "text/html;charset=utf-8";
                string callback = HttpContext.Current.Request.Params["callback"] + "";

                Context.Response.Write(GetJsonByDataset(oDbHelper.ExecuteDataTable(commond), callback));
                // Response.End stops the request after the write. In classic ASP.NET it does this
                // by raising a thread abort, which the catch block rethrows unchanged.
                Context.Response.End();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the vehicle count for a user as JSON text. The scalar is unboxed to int, so the
        /// procedure must return an int value.
        /// </summary>
        [WebMethod(Description = "获得车辆数量")]
        public string GetCarCountToUserID(int userid)
        {
            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = null;
            commond = oDbHelper.GetStoredProcedureCommond("KD_GetCarCountToUserID");
            oDbHelper.AddInParameter(commond, "UserID", DbType.Int32, userid);
            int result = (int)oDbHelper.ExecuteScalar(commond);

            return fastJSON.JSON.Instance.ToJSON(result);

        }

        /// <summary>
        /// Returns the driver rows the procedure finds for a plate and a user, sending non-positive
        /// user ids as 0.
        /// </summary>
        [WebMethod(Description = "根据车牌号码获取驾驶员")]
        public string GetDriverToCph(int userID, string cph)
        {
            if (userID <= 0)
            {
                userID = 0;
            }
            List<KD_GetDriver> result = new List<KD_GetDriver>();
            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = null;
      
            commond = oDbHelper.GetStoredProcedureCommond("KD_Procdure_Driver");
            oDbHelper.AddInParameter(commond, "cph", DbType.String, cph);
            oDbHelper.AddInParameter(commond, "userID", DbType.Int32, userID);
            result = JsonConvert.DeserializeObject<List<KD_GetDriver>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond)));
            return fastJSON.JSON.Instance.ToJSON(result);
        }
        /// <summary>
        /// Returns one page of a user's operation log. The procedure receives pageIndex and
        /// pageSize and does the paging.
        /// </summary>
        [WebMethod(Description = "获取用户操作记录--最新")]
        public string GetUserLog(int UserID, string BeginTime, string EndTime, int pageIndex, int pageSize)
        {

            if (UserID <= 0)
            {
                UserID = 0;
            }
            List<UserLog> result = new List<UserLog>();

            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = null;
         
            commond = oDbHelper.GetStoredProcedureCommond("KD_GetUserLog");
            oDbHelper.AddInParameter(commond, "userID", DbType.Int32, UserID);
            oDbHelper.AddInParameter(commond, "beginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
            oDbHelper.AddInParameter(commond, "endTime", DbType.DateTime, Convert.ToDateTime(EndTime));
            oDbHelper.AddInParameter(commond, "pageIndex", DbType.Int32, pageIndex);
            oDbHelper.AddInParameter(commond, "pageSize", DbType.Int32, pageSize);
            result = JsonConvert.DeserializeObject<List<UserLog>>(JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond)));
            return fastJSON.JSON.Instance.ToJSON(result);
        }

        /// <summary>
        /// Total for GetUserLog from its own count procedure, with the scalar unboxed directly to
        /// int.
        /// </summary>
        [WebMethod(Description = "获取用户操作记录总数")]
        public int GetUserLogCount(int UserID, string BeginTime, string EndTime)
        {

            if (UserID <= 0)
            {
                UserID = 0;
            }

            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = null;
     
            commond = oDbHelper.GetStoredProcedureCommond("KD_GetUserLogCount");
            oDbHelper.AddInParameter(commond, "userID", DbType.Int32, UserID);
            oDbHelper.AddInParameter(commond, "beginTime", DbType.DateTime, Convert.ToDateTime(BeginTime));
            oDbHelper.AddInParameter(commond, "endTime", DbType.DateTime, Convert.ToDateTime(EndTime));
            return (int)oDbHelper.ExecuteScalar(commond);
        }
        /// <summary>
        /// Builds a JSON object of three banner image URLs on the host and port of the current
        /// request.
        /// </summary>
        [WebMethod]
        public string GetBananar()
        {
            // The scheme is fixed to http, and the port is always included, even when it is the
            // default one.
            string path = "http://" + HttpContext.Current.Request.Url.Host + ":" + HttpContext.Current.Request.Url.Port;
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            sb.Append("\"image1\":\"" + path + "/images/home1.png\",");
            sb.Append("\"image2\":\"" + path + "/images/home2.png\",");
            sb.Append("\"image3\":\"" + path + "/images/home3.png\"");
            sb.Append("}");
            return sb.ToString();
        }
        /// <summary>
        /// 读取config文件中Android的版本号
        /// </summary>
        /// <param name="version"></param>
        [WebMethod(Description = "读取config文件中Android的版本号")]
        public string GetAndroidversion(string version)
        {
            // Returns "0" when the client's version string equals the configured one. Otherwise it
            // returns a JSON object with the text of apk/Desc.txt, the configured download URL and
            // the current version. The comparison is exact string equality, so "1.0" and "1.00"
            // count as different.
            string result = string.Empty;
            string Androidversion = System.Configuration.ConfigurationManager.AppSettings["Androidversion"];
            if (version == Androidversion)
            {
                result = "0";
            }
            else
            {
                // The description file is read with the system default encoding, and its text is
                // placed into the JSON string as it is.
                string Androidversionmore = System.IO.File.ReadAllText(Server.MapPath("apk/Desc.txt"), System.Text.Encoding.Default);
                string Androidversionurl = System.Configuration.ConfigurationManager.AppSettings["AndroidURL"];
                result = "{\"desc\":\"" + Androidversionmore + "\",\"url\":\"" + Androidversionurl + "\",\"version\":\"" + Androidversion + "\"}";

            }

            return result;
        }


        /// <summary>
        /// Returns mileage rows for all of a user's vehicles over a time window from the procedure,
        /// without paging.
        /// </summary>
        [WebMethod(Description = "根据登录ID获取所有车辆里程数")]
        public string GetMieageToUserID(int userID, string beginTime, string endTime)
        {
            DbHelper oDbHelper = new DbHelper();
            DbCommand commond = null;
            commond = oDbHelper.GetStoredProcedureCommond("KD_Proc_GetMieageToUserID");
            oDbHelper.AddInParameter(commond, "UserID", DbType.Int32, userID);
            oDbHelper.AddInParameter(commond, "beginTime", DbType.DateTime, Convert.ToDateTime(beginTime));
            oDbHelper.AddInParameter(commond, "endTime", DbType.DateTime, Convert.ToDateTime(endTime));
            List<KDMileage> result = JsonConvert.DeserializeObject<List<KDMileage>>
                (JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond)));

            return fastJSON.JSON.Instance.ToJSON(result);
        }

        /// <summary>
        /// 登陆接口
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="pwd"></param>
        [WebMethod]
        public void UserPwdToLogin(string userID, string pwd)
        {
            // Logs in through the proc_UserPwdToLogin procedure and writes the matching rows as
            // JSONP, the same way GetVehicleTpVehDataToUserIDCph does: the command is executed
            // again, formatted by GetJsonByDataset, and the response is ended.
            try
            {
                List<LoginToUserPwd> result = new List<LoginToUserPwd>();

                DbHelper oDbHelper = new DbHelper();
                DbCommand commond = null;
                commond = oDbHelper.GetStoredProcedureCommond("proc_UserPwdToLogin");

                oDbHelper.AddInParameter(commond, "loginName", DbType.String, userID);
                oDbHelper.AddInParameter(commond, "loginPwd", DbType.String, pwd);

                result = JsonConvert.DeserializeObject<List<LoginToUserPwd>>
                    (JsonConvert.SerializeObject(oDbHelper.ExecuteDataTable(commond)));


                HttpContext.Current.Response.ContentType = "text/html;charset=utf-8";
                string callback = HttpContext.Current.Request.Params["callback"] + "";

                Context.Response.Write(GetJsonByDataset(oDbHelper.ExecuteDataTable(commond), callback));
                Context.Response.End();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 获取多个车辆的最新位置
        /// </summary>
        /// <param name="cph"></param>
        /// <returns></returns>
        [WebMethod(Description = "获取多个车辆的最新位置")]
        public string GetAnyCarTpVeDate(string cph)
        {
            // Returns the latest time and coordinates for several vehicles at once, as a DataSet
            // serialized by fastJSON.
            DbHelper oDbHelper = new DbHelper();
            // A null cph becomes an empty string, which splits into a single empty id, so the
            // query runs with one empty parameter.
            string[] ids = (cph ?? "").Split(',');
            List<string> names = new List<string>();
            for (int i = 0; i < ids.Length; i++)
            {
                // One placeholder is created per id, so every value is bound. "A1, 'B2'" gives
                // @id0 and @id1 with the values A1 and B2 after trimming spaces and single quotes.
                names.Add("@id" + i);
            }
            string sql = string.Format("select VehId,Time,Longitude,Latitude from tpvehdata where VehId in ({0})", string.Join(",", names));
            DbCommand commond = oDbHelper.GetSqlStringCommond(sql);
            for (int i = 0; i < ids.Length; i++)
            {
                // Parameters are bound in the same order as the placeholders, each as a string.
                oDbHelper.AddInParameter(commond, names[i], DbType.String, ids[i].Trim().Trim('\''));
            }
          var ds= oDbHelper.ExecuteDataSet(commond);
          return fastJSON.JSON.Instance.ToJSON(ds);
        }

        /// <summary>
        /// Filter types used by GetRepairInfoCount and GetRepairInfo. Clients send these numbers as
        /// type, so changing them changes which query a client gets.
        /// </summary>
        [System.ComponentModel.Description("查询数据类型")]
        private enum FilterType
        {
            [System.ComponentModel.Description("根据用户名")]
            ByUserName = 1,
            [System.ComponentModel.Description("根据公司名")]
            ByCompanyName = 2,
            [System.ComponentModel.Description("根据完成情况(待处理)")]
            ByPendingState = 3,
            [System.ComponentModel.Description("根据完成情况(已完成)")]
            ByCompletedState = 4,
            [System.ComponentModel.Description("高级查询，根据用户名")]
            AdvanceByUserName = 5,
            [System.ComponentModel.Description("高级查询，根据公司名")]
            AdvanceByCompanyName = 6,
            [System.ComponentModel.Description("高级查询，根据完成情况(待处理)")]
            AdvanceByPendingState = 7,
            [System.ComponentModel.Description("高级查询，根据完成情况(已完成)")]
            AdvanceByCompletedState = 8,
        }

        /// <summary>
        /// Repair types accepted in AddRepairInfo payloads; changeRepairType maps each one to the
        /// label stored in the type column.
        /// </summary>
        [System.ComponentModel.Description("报修类型")]
        private enum RepairType
        {
            [System.ComponentModel.Description("系统故障")]
            SYSTEMCRASH = 1,
            [System.ComponentModel.Description("车载设备故障")]
            EQUIPMENTCRASH = 2,
        }

        /// <summary>
        /// Site types that changeSiteType maps to the prefix stored in the callstop column.
        /// </summary>
        [System.ComponentModel.Description("维修点类型")]
        private enum SiteType
        {
            [System.ComponentModel.Description("进站维修")]
            REPAIREDTOCITY = 1,
            [System.ComponentModel.Description("区县维修")]
            REPAIREDTOCOUNTY = 2,
        }
    }
}
