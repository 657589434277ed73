-- gps5backnew: the tables, views and stored procedures (as SQL functions) that the service reads.
-- PostgreSQL, loaded after stubs/SqlServer/tsql.sql; objects unqualified, so they land in dbo.
-- Rules: UserId > 0 = the companies allotted to that user, 0 = every company; CompanyId > 0 = that
-- company, 0 = all; empty TeamNo/Cph = no filter; a window is BeginTime <= time < EndTime.

-- Users and companies
CREATE TABLE UserInfo (
    userID int PRIMARY KEY,
    loginName varchar(50) NOT NULL,
    loginPassword varchar(100),
    identityID int NOT NULL DEFAULT 0          -- 1 = system user
);

CREATE VIEW KD_UserInfo AS
    SELECT userID, loginName AS Name, loginPassword AS PassWord, identityID FROM UserInfo;

CREATE TABLE Client (
    id int PRIMARY KEY,
    khqc varchar(100),                         -- company name
    CompanyLong varchar(200),
    modifyTime timestamp NOT NULL DEFAULT localtimestamp
);

CREATE TABLE UserClientAllot (
    userid int NOT NULL,
    companyid int NOT NULL,
    PRIMARY KEY (userid, companyid)
);

-- the companies a user sees
CREATE FUNCTION KD_UserCompanies("UserId" int) RETURNS TABLE (companyid int) LANGUAGE sql STABLE AS $$
    SELECT c.id FROM Client c
    WHERE "UserId" <= 0 OR c.id IN (SELECT a.companyid FROM UserClientAllot a WHERE a.userid = "UserId")
$$;

CREATE VIEW KD_GetClientInfo AS
    SELECT c.id AS companyid, c.khqc, c.CompanyLong, a.userid
    FROM Client c LEFT JOIN UserClientAllot a ON a.companyid = c.id;

-- a record (company, team, plate, time) against the asked user, company, team, plate and window
CREATE FUNCTION KD_RecordFilter(rec_company int, rec_team varchar, rec_cph varchar, rec_time timestamp, "CompanyId" int,
                                "TeamNo" text, "Cph" text, "BeginTime" timestamp, "EndTime" timestamp, "UserId" int)
RETURNS boolean LANGUAGE sql STABLE AS $$
    SELECT rec_company IN (SELECT companyid FROM KD_UserCompanies("UserId")) AND ("CompanyId" <= 0 OR rec_company = "CompanyId")
       AND ("TeamNo" IS NULL OR "TeamNo" = '' OR rec_team = "TeamNo") AND ("Cph" IS NULL OR "Cph" = '' OR rec_cph = "Cph")
       AND rec_time >= "BeginTime" AND rec_time < "EndTime"
$$;

-- Vehicles
CREATE TABLE vehicle (
    VehId int PRIMARY KEY,
    Cph varchar(20) NOT NULL,                  -- plate
    client int NOT NULL REFERENCES Client (id),
    TeamNo varchar(50),
    OwnNo varchar(20),
    platecolor varchar(10),
    vehtype varchar(20),
    LineId varchar(20),
    Deviceid varchar(30),
    IpAddress varchar(20),
    owner varchar(50),                         -- driver
    divers varchar(100),
    Dname varchar(50),
    Dphone varchar(20),
    simNo varchar(20),
    cameraTotal int NOT NULL DEFAULT 0,
    plat int NOT NULL DEFAULT 0,
    LogOut int NOT NULL DEFAULT 0
);

CREATE VIEW KD_GetTeamNoInfo AS
    SELECT DISTINCT TeamNo, client AS companyid FROM vehicle WHERE TeamNo IS NOT NULL;

-- login (JSONP: the column is written as named)
CREATE FUNCTION proc_UserPwdToLogin("loginName" text, "loginPwd" text) RETURNS TABLE ("UserID" int) LANGUAGE sql STABLE AS $$
    SELECT u.userID FROM UserInfo u WHERE u.loginName = "loginName" AND u.loginPassword = "loginPwd"
$$;

-- permissions
CREATE TABLE UserPression (
    userID int NOT NULL,
    value varchar(50) NOT NULL
);

CREATE FUNCTION KD_Procdure_GetPression("UserId" int) RETURNS TABLE (value varchar) LANGUAGE sql STABLE AS $$
    SELECT p.value FROM UserPression p WHERE p.userID = "UserId" ORDER BY p.value
$$;

-- user log
CREATE TABLE UserLog (
    userID int NOT NULL,
    loginName varchar(50),
    host1 varchar(50),
    host2 varchar(50),
    source int NOT NULL DEFAULT 0,
    version varchar(20),
    time timestamp NOT NULL,
    eventts varchar(50),
    description varchar(500)
);

CREATE FUNCTION KD_GetUserLogCount("userID" int, "beginTime" timestamp, "endTime" timestamp) RETURNS int LANGUAGE sql STABLE AS $$
    SELECT count(*)::int FROM UserLog l
    WHERE ("userID" <= 0 OR l.userID = "userID") AND l.time >= "beginTime" AND l.time < "endTime"
$$;

CREATE FUNCTION KD_GetUserLog("userID" int, "beginTime" timestamp, "endTime" timestamp, "pageIndex" int, "pageSize" int)
RETURNS SETOF UserLog LANGUAGE sql STABLE AS $$
    SELECT l.* FROM UserLog l
    WHERE ("userID" <= 0 OR l.userID = "userID") AND l.time >= "beginTime" AND l.time < "endTime"
    ORDER BY l.time DESC
    OFFSET ("pageIndex" - 1) * "pageSize" LIMIT "pageSize"
$$;

-- track playback log
CREATE TABLE HisQueryLog (
    id int PRIMARY KEY,
    cph varchar(20),
    username varchar(50),
    time timestamp NOT NULL,
    starttime timestamp,
    endtime timestamp,
    type int,
    userid int
);

CREATE VIEW KD_Get_HisQueryLogRecordInfo AS
    SELECT h.userid, h.username AS Name, h.type AS Type, h.cph, h.time, h.starttime, h.endtime FROM HisQueryLog h;

-- vehicles of the user's companies
CREATE FUNCTION KD_Procdure_GetvehicleInfo("UserId" int)
RETURNS TABLE (VehId int, Cph varchar, IpAddress varchar, platecolor varchar, LineId varchar, TeamNo varchar,
               client int, khqc varchar, CompanyLong varchar, userid text, plat int, divers varchar, Deviceid varchar,
               cameraTotal int) LANGUAGE sql STABLE AS $$
    SELECT v.VehId, v.Cph, v.IpAddress, v.platecolor, v.LineId, v.TeamNo, v.client, c.khqc, c.CompanyLong, "UserId"::text, v.plat,
           v.divers, v.Deviceid, v.cameraTotal
    FROM vehicle v JOIN Client c ON c.id = v.client
    WHERE v.client IN (SELECT companyid FROM KD_UserCompanies("UserId"))
$$;

CREATE FUNCTION KD_GetCarCountToUserID("UserID" int) RETURNS int LANGUAGE sql STABLE AS $$
    SELECT count(*)::int FROM vehicle v WHERE v.client IN (SELECT companyid FROM KD_UserCompanies("UserID"))
$$;

-- driver of a plate
CREATE FUNCTION KD_Procdure_Driver("cph" text, "userID" int) RETURNS TABLE (owner varchar, "Cph" varchar) LANGUAGE sql STABLE AS $$
    SELECT v.owner, v.Cph FROM vehicle v
    WHERE v.Cph = KD_Procdure_Driver.cph AND v.client IN (SELECT companyid FROM KD_UserCompanies("userID"))
$$;

-- the latest position of each vehicle
CREATE TABLE tpvehdata (
    VehId int PRIMARY KEY REFERENCES vehicle (VehId),
    Time timestamp NOT NULL,                   -- GPS time
    Longitude numeric(10, 6) NOT NULL DEFAULT 0,
    Latitude numeric(10, 6) NOT NULL DEFAULT 0,
    Velocity int NOT NULL DEFAULT 0,
    Angle int NOT NULL DEFAULT 0,
    Locate boolean NOT NULL DEFAULT true,
    Alarm int NOT NULL DEFAULT 0,
    signal int,
    satelliteLen int,
    sysTime timestamp NOT NULL DEFAULT localtimestamp,
    limited int NOT NULL DEFAULT 0,
    lastlocatetime timestamp NOT NULL DEFAULT localtimestamp
);

-- vehicles with their latest position
CREATE FUNCTION KD_Procdure_GetTpVehDataRecordInfo_New("Cph" text, "UserId" int)
RETURNS TABLE (companyid int, khqc varchar, TeamNo varchar, OwnNo varchar, cph varchar, platecolor varchar, Deviceid varchar,
               "Time" timestamp, Longitude numeric, Latitude numeric, Velocity int, Locate boolean, Alarm int, signal int,
               satelliteLen int, Angle int, VehId int, userid text, cameraTotal int, simNo varchar, Dname varchar, Dphone varchar)
LANGUAGE sql STABLE AS $$
    SELECT v.client, c.khqc, v.TeamNo, v.OwnNo, v.Cph, v.platecolor, v.Deviceid, d.Time, d.Longitude, d.Latitude,
           d.Velocity, d.Locate, d.Alarm, d.signal, d.satelliteLen, d.Angle, v.VehId, "UserId"::text, v.cameraTotal, v.simNo, v.Dname, v.Dphone
    FROM vehicle v JOIN Client c ON c.id = v.client JOIN tpvehdata d ON d.VehId = v.VehId
    WHERE v.client IN (SELECT companyid FROM KD_UserCompanies("UserId")) AND ("Cph" IS NULL OR "Cph" = '' OR v.Cph = "Cph")
$$;

-- the latest position of a plate of the user's companies (JSONP: the columns are written as named)
CREATE FUNCTION KD_VehicleTpVehDataToUserIDCph("UserID" int, "cph" text)
RETURNS TABLE ("VehId" int, "Time" timestamp, "Longitude" numeric, "Latitude" numeric, "Velocity" int, "Angle" int,
               "sysTime" timestamp, "limited" int, "lastlocatetime" timestamp, "Deviceid" varchar, "IpAddress" varchar,
               "Cph" varchar, "TeamNo" varchar, "lineid" varchar, "platecolor" varchar, "vehtype" varchar, "clientID" int)
LANGUAGE sql STABLE AS $$
    SELECT d.VehId, d.Time, d.Longitude, d.Latitude, d.Velocity, d.Angle, d.sysTime, d.limited, d.lastlocatetime,
           v.Deviceid, v.IpAddress, v.Cph, v.TeamNo, v.LineId, v.platecolor, v.vehtype, v.client
    FROM vehicle v JOIN tpvehdata d ON d.VehId = v.VehId
    WHERE v.Cph = KD_VehicleTpVehDataToUserIDCph.cph AND v.client IN (SELECT companyid FROM KD_UserCompanies("UserID"))
$$;

-- the history track
CREATE TABLE dyndata (
    VehId int NOT NULL REFERENCES vehicle (VehId),
    Time timestamp NOT NULL,
    Longitude numeric(10, 6) NOT NULL DEFAULT 0,
    Latitude numeric(10, 6) NOT NULL DEFAULT 0,
    Velocity int NOT NULL DEFAULT 0,
    Angle int NOT NULL DEFAULT 0,
    Locate boolean NOT NULL DEFAULT true,
    PRIMARY KEY (VehId, Time)
);

CREATE VIEW KD_DynDataRecord AS
    SELECT v.client AS companyid, c.khqc, v.TeamNo, v.OwnNo, v.Cph, v.platecolor, d.VehId, d.Time,
           d.Longitude, d.Latitude, d.Velocity, d.Angle, d.Locate
    FROM dyndata d JOIN vehicle v ON v.VehId = d.VehId JOIN Client c ON c.id = v.client;

CREATE FUNCTION KD_Procdure_GetDynDataRecordInfoCount("CompanyId" int, "TeamNo" text, "Cph" text, "BeginTime" timestamp,
                                                      "EndTime" timestamp, "UserId" int) RETURNS int LANGUAGE sql STABLE AS $$
    SELECT count(*)::int FROM KD_DynDataRecord r
    WHERE KD_RecordFilter(r.companyid, r.TeamNo, r.Cph, r.Time, "CompanyId", "TeamNo", "Cph", "BeginTime", "EndTime", "UserId")
$$;

CREATE FUNCTION KD_Procdure_GetDynDataRecordInfo("CompanyId" int, "TeamNo" text, "Cph" text, "BeginTime" timestamp,
                                                 "EndTime" timestamp, "UserId" int, "pageIndex" int, "pageSize" int)
RETURNS TABLE (companyid int, khqc varchar, teamno varchar, ownno varchar, cph varchar, platecolor varchar, vehid int,
               "Time" timestamp, longitude numeric, latitude numeric, velocity int, angle int, locate boolean, userid text)
LANGUAGE sql STABLE AS $$
    SELECT r.*, "UserId"::text FROM KD_DynDataRecord r
    WHERE KD_RecordFilter(r.companyid, r.TeamNo, r.Cph, r.Time, "CompanyId", "TeamNo", "Cph", "BeginTime", "EndTime", "UserId")
    ORDER BY r.Time, r.VehId
    OFFSET ("pageIndex" - 1) * "pageSize" LIMIT "pageSize"
$$;

-- terminal settings
CREATE TABLE TpVehSet (
    IpAddress varchar(20) PRIMARY KEY,
    VehId int REFERENCES vehicle (VehId),
    Decph varchar(20),
    pl1 int NOT NULL DEFAULT 0,
    pl2 int NOT NULL DEFAULT 0,
    jx1 int NOT NULL DEFAULT 0,
    jx2 int NOT NULL DEFAULT 0,
    yx1 int NOT NULL DEFAULT 0,
    yx2 int NOT NULL DEFAULT 0,
    xs1 int NOT NULL DEFAULT 0,
    xs2 int NOT NULL DEFAULT 0,
    NightLimite_per int,
    Default_InterVal int
);

CREATE VIEW KD_GetTpVehSet AS
    SELECT s.IpAddress, v.client AS companyid, c.khqc, v.TeamNo, v.OwnNo, v.Cph, v.platecolor, v.Deviceid, s.Decph,
           s.pl1, s.pl2, s.jx1, s.jx2, s.yx1, s.yx2, s.xs1, s.xs2, s.NightLimite_per, s.Default_InterVal
    FROM TpVehSet s JOIN vehicle v ON v.VehId = s.VehId JOIN Client c ON c.id = v.client;

CREATE FUNCTION KD_Procdure_TpVehSet("UserId" int) RETURNS SETOF KD_GetTpVehSet LANGUAGE sql STABLE AS $$
    SELECT * FROM KD_GetTpVehSet s WHERE s.companyid IN (SELECT companyid FROM KD_UserCompanies("UserId"))
$$;

-- Alarms
CREATE TABLE AlarmReportTable (
    VehId int NOT NULL REFERENCES vehicle (VehId),
    Time timestamp NOT NULL,                   -- GPS time
    Note varchar(50),                          -- alarm type
    Velocity int,
    Longitude numeric(10, 6),
    Latitude numeric(10, 6),
    limited int,
    alarmhdtype varchar(50),                   -- check
    alarmhdremark varchar(200),
    DisposeAlarmName varchar(50),              -- dispatch
    DisposeAlarmTime timestamp,
    alarmcl varchar(50),
    alarmclmsg varchar(200),
    alarmclstatus varchar(50),
    PRIMARY KEY (VehId, Time)
);

CREATE VIEW KD_AlarmRecord AS
    SELECT v.client AS companyid, c.khqc, v.TeamNo, v.OwnNo, v.Cph, v.platecolor, a.VehId, a.Time, a.Note, a.Velocity,
           a.Longitude, a.Latitude, a.limited, a.DisposeAlarmName, a.DisposeAlarmTime, a.alarmhdtype, a.alarmhdremark,
           a.alarmcl, a.alarmclmsg, a.alarmclstatus, NULL::text AS userid
    FROM AlarmReportTable a JOIN vehicle v ON v.VehId = a.VehId JOIN Client c ON c.id = v.client;

-- dispatch messages
CREATE TABLE msgnote (
    VehId int NOT NULL REFERENCES vehicle (VehId),
    Time timestamp NOT NULL,
    sendmessagename varchar(50),
    note varchar(500),
    msgtype varchar(20),
    io int NOT NULL DEFAULT 0
);

-- one row a company
CREATE FUNCTION KD_Procdure_GetTonJiInfo("StarTime" timestamp, "EndTime" timestamp, "UserId" int)
RETURNS TABLE (companyid int, CompanyName varchar, VCount int, Alarm int, AlarmResult int, SMS int, OnLineV int, LocateV int,
               userid text, StopV int, NoData int) LANGUAGE sql STABLE AS $$
    SELECT c.id, c.khqc, veh.n, al.n, al.disposed, sms.n, pos.online, pos.located, "UserId"::text, pos.stopped, veh.n - pos.n
    FROM Client c
    CROSS JOIN LATERAL (SELECT count(*)::int AS n FROM vehicle v WHERE v.client = c.id) veh
    CROSS JOIN LATERAL (SELECT count(*)::int AS n, count(a.DisposeAlarmTime)::int AS disposed FROM KD_AlarmRecord a
                        WHERE a.companyid = c.id AND a.Time >= "StarTime" AND a.Time < "EndTime") al
    CROSS JOIN LATERAL (SELECT count(*)::int AS n FROM msgnote m JOIN vehicle v ON v.VehId = m.VehId
                        WHERE v.client = c.id AND m.Time >= "StarTime" AND m.Time < "EndTime") sms
    CROSS JOIN LATERAL (SELECT count(*)::int AS n, count(*) FILTER (WHERE w.inside)::int AS online,
                               count(*) FILTER (WHERE w.inside AND w.Locate)::int AS located,
                               count(*) FILTER (WHERE w.inside AND w.Velocity = 0)::int AS stopped
                        FROM (SELECT d.Time >= "StarTime" AND d.Time < "EndTime" AS inside, d.Locate, d.Velocity
                              FROM tpvehdata d JOIN vehicle v ON v.VehId = d.VehId WHERE v.client = c.id) w) pos
    WHERE c.id IN (SELECT companyid FROM KD_UserCompanies("UserId"))
$$;

-- the alarm figures of the same rows
CREATE FUNCTION KD_Procdure_GetTonJiAlarmInfo("StarTime" timestamp, "EndTime" timestamp, "UserId" int)
RETURNS TABLE (companyid int, CompanyName varchar, VCount int, Alarm int, AlarmResult int, userid text) LANGUAGE sql STABLE AS $$
    SELECT t.companyid, t.CompanyName, t.VCount, t.Alarm, t.AlarmResult, t.userid FROM KD_Procdure_GetTonJiInfo("StarTime", "EndTime", "UserId") t
$$;

CREATE FUNCTION KD_Procdure_GetTonJiAlarmInfo_Admin("StarTime" timestamp, "EndTime" timestamp)
RETURNS TABLE (companyid int, CompanyName varchar, VCount int, Alarm int, AlarmResult int, userid text) LANGUAGE sql STABLE AS $$
    SELECT * FROM KD_Procdure_GetTonJiAlarmInfo("StarTime", "EndTime", 0)
$$;

-- vehicles per company and team
CREATE FUNCTION KD_Procdure_GetTonJiTeamNoInfo("UserId" int)
RETURNS TABLE (userid text, companyid int, teamno varchar, Num int) LANGUAGE sql STABLE AS $$
    SELECT "UserId"::text, v.client, v.TeamNo, count(*)::int FROM vehicle v
    WHERE v.client IN (SELECT companyid FROM KD_UserCompanies("UserId"))
    GROUP BY v.client, v.TeamNo
$$;

-- alarms per company and alarm type
CREATE FUNCTION KD_Procdure_GetTonJiAlarmTypeInfo("StarTime" timestamp, "EndTime" timestamp, "UserId" int)
RETURNS TABLE (userid text, companyid int, note varchar, Num int) LANGUAGE sql STABLE AS $$
    SELECT "UserId"::text, a.companyid, a.Note, count(*)::int FROM KD_AlarmRecord a
    WHERE a.companyid IN (SELECT companyid FROM KD_UserCompanies("UserId")) AND a.Time >= "StarTime" AND a.Time < "EndTime"
    GROUP BY a.companyid, a.Note
$$;

-- the alarms themselves
CREATE FUNCTION KD_Procdure_GetTonJiDetailAlarmInfo_New("StarTime" timestamp, "EndTime" timestamp, "UserId" int)
RETURNS TABLE (userid text, companyid int, CompanyName varchar, TeamNo varchar, Cph varchar, platecolor varchar, "Time" timestamp,
               Note varchar, Longitude numeric, Latitude numeric, Velocity int, limited int, DisposeAlarmTime timestamp)
LANGUAGE sql STABLE AS $$
    SELECT "UserId"::text, a.companyid, a.khqc, a.TeamNo, a.Cph, a.platecolor, a.Time, a.Note, a.Longitude, a.Latitude,
           a.Velocity, a.limited, a.DisposeAlarmTime
    FROM KD_AlarmRecord a
    WHERE a.companyid IN (SELECT companyid FROM KD_UserCompanies("UserId")) AND a.Time >= "StarTime" AND a.Time < "EndTime"
    ORDER BY a.Time
$$;

CREATE FUNCTION KD_Procdure_GetTonJiDetailAlarmInfo_Admin("StarTime" timestamp, "EndTime" timestamp)
RETURNS TABLE (userid text, companyid int, CompanyName varchar, TeamNo varchar, Cph varchar, platecolor varchar, "Time" timestamp,
               Note varchar, Longitude numeric, Latitude numeric, Velocity int, limited int, DisposeAlarmTime timestamp)
LANGUAGE sql STABLE AS $$
    SELECT * FROM KD_Procdure_GetTonJiDetailAlarmInfo_New("StarTime", "EndTime", 0)
$$;

-- one row a vehicle
CREATE FUNCTION KD_Procdure_GetTonJiDetailInfo("StarTime" timestamp, "EndTime" timestamp, "UserId" int)
RETURNS TABLE (userid text, companyid int, CompanyName varchar, TeamNo varchar, Cph varchar, platecolor varchar, Deviceid varchar,
               IpAddress varchar, lineName varchar, LogOut int, Locate boolean, VehId int, ExistsData int, sysTime timestamp)
LANGUAGE sql STABLE AS $$
    SELECT "UserId"::text, v.client, c.khqc, v.TeamNo, v.Cph, v.platecolor, v.Deviceid, v.IpAddress, v.LineId, v.LogOut, d.Locate,
           v.VehId, CASE WHEN d.Time >= "StarTime" AND d.Time < "EndTime" THEN 1 ELSE 0 END, d.sysTime
    FROM vehicle v JOIN Client c ON c.id = v.client LEFT JOIN tpvehdata d ON d.VehId = v.VehId
    WHERE v.client IN (SELECT companyid FROM KD_UserCompanies("UserId"))
    ORDER BY v.VehId
$$;

-- alarm records (rows of KD_AlarmRecord with userid = the asked user)
CREATE FUNCTION KD_Procdure_GetAlarmRecordInfo("CompanyId" int, "TeamNo" text, "Cph" text, "BeginTime" timestamp,
                                               "EndTime" timestamp, "UserId" int) RETURNS SETOF KD_AlarmRecord LANGUAGE sql STABLE AS $$
    SELECT a.companyid, a.khqc, a.TeamNo, a.OwnNo, a.Cph, a.platecolor, a.VehId, a.Time, a.Note, a.Velocity, a.Longitude,
           a.Latitude, a.limited, a.DisposeAlarmName, a.DisposeAlarmTime, a.alarmhdtype, a.alarmhdremark, a.alarmcl,
           a.alarmclmsg, a.alarmclstatus, "UserId"::text
    FROM KD_AlarmRecord a
    WHERE KD_RecordFilter(a.companyid, a.TeamNo, a.Cph, a.Time, "CompanyId", "TeamNo", "Cph", "BeginTime", "EndTime", "UserId")
    ORDER BY a.Time
$$;

CREATE FUNCTION KD_Procdure_GetAlarmRecordInfoIsNotAlarm("CompanyId" int, "TeamNo" text, "Cph" text, "BeginTime" timestamp,
                                                         "EndTime" timestamp, "UserId" int) RETURNS SETOF KD_AlarmRecord LANGUAGE sql STABLE AS $$
    SELECT * FROM KD_Procdure_GetAlarmRecordInfo("CompanyId", "TeamNo", "Cph", "BeginTime", "EndTime", "UserId") a
    WHERE a.DisposeAlarmTime IS NULL
$$;

-- dispatch messages
CREATE VIEW KD_MsgnoteRecord AS
    SELECT v.client AS companyid, c.khqc, v.TeamNo, v.OwnNo, v.Cph, v.platecolor, m.Time, m.sendmessagename, m.note, m.msgtype,
           m.io, v.Deviceid, NULL::text AS userid
    FROM msgnote m JOIN vehicle v ON v.VehId = m.VehId JOIN Client c ON c.id = v.client;

CREATE FUNCTION KD_Procdure_GetMsgnoteRecordInfo("CompanyId" int, "TeamNo" text, "Cph" text, "BeginTime" timestamp,
                                                 "EndTime" timestamp, "UserId" int) RETURNS SETOF KD_MsgnoteRecord LANGUAGE sql STABLE AS $$
    SELECT m.companyid, m.khqc, m.TeamNo, m.OwnNo, m.Cph, m.platecolor, m.Time, m.sendmessagename, m.note, m.msgtype, m.io,
           m.Deviceid, "UserId"::text
    FROM KD_MsgnoteRecord m
    WHERE KD_RecordFilter(m.companyid, m.TeamNo, m.Cph, m.Time, "CompanyId", "TeamNo", "Cph", "BeginTime", "EndTime", "UserId")
    ORDER BY m.Time
$$;

-- the same, its company named "companyid" (positional: that name is also a column's)
CREATE FUNCTION KD_Procdure_GetMsgnoteRecordInfo_New("companyid" int, "TeamNo" text, "Cph" text, "BeginTime" timestamp,
                                                     "EndTime" timestamp, "UserId" int) RETURNS SETOF KD_MsgnoteRecord LANGUAGE sql STABLE AS $$
    SELECT * FROM KD_Procdure_GetMsgnoteRecordInfo($1, $2, $3, $4, $5, $6)
$$;

-- photos
CREATE TABLE PhotoTable (
    VehId int NOT NULL REFERENCES vehicle (VehId),
    Time timestamp NOT NULL,
    image bytea,
    ss int                                     -- camera
);

CREATE VIEW KD_PhotoRecord AS
    SELECT v.client AS companyid, c.khqc, v.TeamNo, v.OwnNo, v.Cph, v.platecolor, p.Time, v.IpAddress AS v_ipaddress, p.image, p.ss,
           NULL::text AS userid
    FROM PhotoTable p JOIN vehicle v ON v.VehId = p.VehId JOIN Client c ON c.id = v.client;

CREATE FUNCTION KD_Procdure_GetPhotoTableRecordInfo("CompanyId" int, "TeamNo" text, "Cph" text, "BeginTime" timestamp,
                                                    "EndTime" timestamp, "UserId" int) RETURNS SETOF KD_PhotoRecord LANGUAGE sql STABLE AS $$
    SELECT p.companyid, p.khqc, p.TeamNo, p.OwnNo, p.Cph, p.platecolor, p.Time, p.v_ipaddress, p.image, p.ss, "UserId"::text
    FROM KD_PhotoRecord p
    WHERE KD_RecordFilter(p.companyid, p.TeamNo, p.Cph, p.Time, "CompanyId", "TeamNo", "Cph", "BeginTime", "EndTime", "UserId")
    ORDER BY p.Time
$$;

-- patrol checks of the companies
CREATE TABLE ClientCheck (
    companyid int NOT NULL REFERENCES Client (id),
    CheckType int NOT NULL,
    Time timestamp NOT NULL,
    CheckName varchar(50),
    note varchar(200)
);

CREATE VIEW KD_ClientCheckRecord AS
    SELECT k.companyid, c.khqc, k.CheckType, k.Time, k.CheckName, k.note, NULL::text AS userid
    FROM ClientCheck k JOIN Client c ON c.id = k.companyid;

CREATE FUNCTION KD_Procdure_GetClientCheckRecordInfo_Count("CompanyId" int, "CheckType" int, "BeginTime" timestamp,
                                                           "EndTime" timestamp, "UserId" int) RETURNS int LANGUAGE sql STABLE AS $$
    SELECT count(*)::int FROM KD_ClientCheckRecord k
    WHERE k.companyid IN (SELECT companyid FROM KD_UserCompanies("UserId")) AND ("CompanyId" <= 0 OR k.companyid = "CompanyId")
      AND ("CheckType" <= 0 OR k.CheckType = "CheckType") AND k.Time >= "BeginTime" AND k.Time < "EndTime"
$$;

CREATE FUNCTION KD_Procdure_GetClientCheckRecordInfo_New("CompanyId" int, "CheckType" int, "BeginTime" timestamp, "EndTime" timestamp,
                                                         "UserId" int, "pageSize" int, "pageIndex" int)
RETURNS SETOF KD_ClientCheckRecord LANGUAGE sql STABLE AS $$
    SELECT k.companyid, k.khqc, k.CheckType, k.Time, k.CheckName, k.note, "UserId"::text
    FROM KD_ClientCheckRecord k
    WHERE k.companyid IN (SELECT companyid FROM KD_UserCompanies("UserId")) AND ("CompanyId" <= 0 OR k.companyid = "CompanyId")
      AND ("CheckType" <= 0 OR k.CheckType = "CheckType") AND k.Time >= "BeginTime" AND k.Time < "EndTime"
    ORDER BY k.Time DESC
    OFFSET ("pageIndex" - 1) * "pageSize" LIMIT "pageSize"
$$;

-- companies online/offline
CREATE TABLE CompanyOnOff (
    companyid int NOT NULL REFERENCES Client (id),
    Time timestamp NOT NULL,
    OnOff int NOT NULL                         -- 1 online, 0 offline
);

CREATE FUNCTION KD_Procdure_GetCompanyOnOffInfoRecordInfo("CompanyId" int, "BeginTime" timestamp, "EndTime" timestamp, "UserId" int)
RETURNS TABLE (companyid int, khqc varchar, "Time" timestamp, OnOff int, userid text) LANGUAGE sql STABLE AS $$
    SELECT o.companyid, c.khqc, o.Time, o.OnOff, "UserId"::text
    FROM CompanyOnOff o JOIN Client c ON c.id = o.companyid
    WHERE o.companyid IN (SELECT companyid FROM KD_UserCompanies("UserId")) AND ("CompanyId" <= 0 OR o.companyid = "CompanyId")
      AND o.Time >= "BeginTime" AND o.Time < "EndTime"
    ORDER BY o.Time
$$;

-- day, week and month reports (one row an employee, type and date; written by the reporting side)
CREATE TABLE KD_GetDataReportRecordInfo (
    Emp_Id int NOT NULL,
    Name varchar(50),
    Type int NOT NULL,                         -- 1 passenger, 2 taxi, 3 dangerous goods
    Date timestamp NOT NULL,
    VehCount int, TYVehCount int, YYVehCount int, OnLineVehCount int, NotOnLineVehCount int, LocateVehCount int,
    AlarmCount int, CheckAlarmCount int, OnlineLv numeric(6, 2), LocateLv numeric(6, 2), CheckAlarmLv numeric(6, 2)
);

CREATE TABLE KD_Get_WeekReportRecordInfo (
    Emp_Id int NOT NULL,
    Name varchar(50),
    Type int NOT NULL,
    Date timestamp NOT NULL,
    VehCount int, YYVehCount int, OnLineVehCount int, LocateVehCount int, AlarmCount int, CheckAlarmCount int,
    OnlineLv numeric(6, 2), LocateLv numeric(6, 2), CheckAlarmLv numeric(6, 2)
);

CREATE TABLE KD_Get_MonthReportRecordInfo (LIKE KD_Get_WeekReportRecordInfo);

-- mileage (one row a vehicle and day)
CREATE TABLE mileage (
    VehId int NOT NULL REFERENCES vehicle (VehId),
    time timestamp NOT NULL,
    mileage numeric(12, 2) NOT NULL DEFAULT 0
);

CREATE VIEW KD_GetMileageInfo AS
    SELECT m.time, v.client AS companyid, c.khqc, v.TeamNo, m.VehId, v.Cph, m.mileage
    FROM mileage m JOIN vehicle v ON v.VehId = m.VehId JOIN Client c ON c.id = v.client;

-- mileage summed per vehicle (model KDMileage)
CREATE TYPE KD_MileageRow AS (mileageCount real, UserId int, loginName varchar, vehid int, cph varchar);

CREATE FUNCTION KD_GetMileageCount("companyID" int, "beginTime" timestamp, "endTime" timestamp)
RETURNS SETOF KD_MileageRow LANGUAGE sql STABLE AS $$
    SELECT coalesce(sum(m.mileage), 0)::real, 0, NULL::varchar, v.VehId, v.Cph
    FROM vehicle v LEFT JOIN mileage m ON m.VehId = v.VehId AND m.time >= "beginTime" AND m.time < "endTime"
    WHERE "companyID" <= 0 OR v.client = "companyID"
    GROUP BY v.VehId, v.Cph ORDER BY v.VehId
$$;

CREATE FUNCTION KD_GetVehicleMileageCount("cph" text, "beginTime" timestamp, "endTime" timestamp)
RETURNS SETOF KD_MileageRow LANGUAGE sql STABLE AS $$
    SELECT coalesce(sum(m.mileage), 0)::real, 0, NULL::varchar, v.VehId, v.Cph
    FROM vehicle v LEFT JOIN mileage m ON m.VehId = v.VehId AND m.time >= "beginTime" AND m.time < "endTime"
    WHERE v.Cph = $1                           -- positional: cph is also a column
    GROUP BY v.VehId, v.Cph
$$;

CREATE FUNCTION KD_Proc_GetMieageToUserID("UserID" int, "beginTime" timestamp, "endTime" timestamp)
RETURNS SETOF KD_MileageRow LANGUAGE sql STABLE AS $$
    SELECT coalesce(sum(m.mileage), 0)::real, u.userID, u.loginName, v.VehId, v.Cph
    FROM vehicle v JOIN UserInfo u ON u.userID = "UserID"
    LEFT JOIN mileage m ON m.VehId = v.VehId AND m.time >= "beginTime" AND m.time < "endTime"
    WHERE v.client IN (SELECT companyid FROM KD_UserCompanies("UserID"))
    GROUP BY v.VehId, v.Cph, u.userID, u.loginName ORDER BY v.VehId
$$;

-- repair orders
CREATE TABLE Employee (
    Name varchar(50) PRIMARY KEY,
    filiale varchar(100)                       -- the employee's company
);

CREATE TABLE repair (
    id serial PRIMARY KEY,
    repairer varchar, type varchar, repairTime timestamp, lineid varchar, ownno varchar, State int, xianxiang varchar,
    Remarks varchar, Description varchar, linkman varchar, linkpho varchar, callstop varchar, jiedanren varchar,
    xiuliren varchar, zjtime timestamp, wctime timestamp, yingpancj varchar, SIMcard int, Cuiban int, RWDamage int,
    Replacement int, photoname varchar, YSIM varchar, NSIM varchar, xinxiRemark varchar, zhongduanleixing varchar,
    kahao varchar, zhongduanhao varchar, zhichuli int, kaLX varchar, xianluMC varchar, cheliangLX varchar,
    fzx varchar, gs varchar, fuheMS varchar, guiji varchar, yuyueSJ varchar, daodaSJ varchar, chuliYJ varchar,
    weixiuMS varchar, zhudianMS varchar, zdAnZhuangTime varchar, wubao varchar, weixiuCishu int, xietiaoren varchar,
    XTRdianhua varchar, shibaiMS varchar, quxianR varchar, quxianDH varchar, dailidian varchar, yjWeiXiu int,
    guobao varchar, ZXmark varchar, weixiuID varchar, jdHF varchar, jdHFno int, jiaochaWX varchar, chedan varchar,
    wanchengSJ varchar, daiqueren timestamp, zcl varchar, paidanSJ varchar, zhuanjiaoSJ varchar, xlrCompany varchar,
    bxfl varchar, yiweixiuuser varchar, jryjweixiusj varchar, yjwxjg varchar, yjwxbj varchar, yjgzxs varchar,
    ghbjqd varchar, kgy varchar, fcsj varchar, fhsj varchar, urgency varchar, saleCompleteDate timestamp,
    photoname2 varchar, photoname3 varchar, repairResult varchar, overXLR varchar, orderno varchar, seNumber varchar,
    repRes varchar, lastUpdateTime timestamp
);

-- the steps of an order; id stays the last column (AddRepairInfo's insert draws its repair from lastval() first)
CREATE TABLE mind (
    repair int NOT NULL,
    makeusername varchar(50),
    mind varchar(500),
    dotime timestamp,
    chaozuo varchar(50),
    id serial PRIMARY KEY
);
