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
