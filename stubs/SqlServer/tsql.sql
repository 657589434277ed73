-- Stand-in for SQL Server (PostgreSQL), run once on a new database before src/Database/gps5backnew.sql:
-- what of T-SQL the service's own SQL uses and PostgreSQL lacks.
CREATE SCHEMA IF NOT EXISTS dbo;
ALTER DATABASE gps5backnew SET search_path = dbo, public;
SET search_path = dbo, public;

-- getdate(): the current local date and time
CREATE OR REPLACE FUNCTION dbo.getdate() RETURNS timestamp LANGUAGE sql STABLE AS $$ SELECT localtimestamp $$;

-- text + text: T-SQL's string concatenation
CREATE OR REPLACE FUNCTION dbo.tsql_concat(text, text) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT $1 || $2 $$;
CREATE OPERATOR dbo.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = dbo.tsql_concat);
