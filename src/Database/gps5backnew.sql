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
    plat int NOT NULL DEFAULT 0,
    LogOut int NOT NULL DEFAULT 0
);

CREATE VIEW KD_GetTeamNoInfo AS
    SELECT DISTINCT TeamNo, client AS companyid FROM vehicle WHERE TeamNo IS NOT NULL;

-- J4 login (JSONP: the column is written as named)
CREATE FUNCTION proc_UserPwdToLogin("loginName" text, "loginPwd" text) RETURNS TABLE ("UserID" int) LANGUAGE sql STABLE AS $$
    SELECT u.userID FROM UserInfo u WHERE u.loginName = "loginName" AND u.loginPassword = "loginPwd"
$$;

-- J5 permissions
CREATE TABLE UserPression (
    userID int NOT NULL,
    value varchar(50) NOT NULL
);

CREATE FUNCTION KD_Procdure_GetPression("UserId" int) RETURNS TABLE (value varchar) LANGUAGE sql STABLE AS $$
    SELECT p.value FROM UserPression p WHERE p.userID = "UserId" ORDER BY p.value
$$;

-- J6 user log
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

-- J7, J8 track playback log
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
