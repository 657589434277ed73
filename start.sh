#!/usr/bin/env bash
# Builds the service, starts PostgreSQL (creating the database on first run), fastcgi-mono-server4
# on 127.0.0.1:9000 and nginx on 127.0.0.1:8080. Run again, it restarts what it started.
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
web="$root/src/MoveBus_CYLATROWebService"
run="$root/.run"
mkdir -p "$run/nginx"

dotnet build "$web/MoveBus_CYLATROWebService.csproj" -nologo -v q

pg_ctlcluster 15 main start >/dev/null 2>&1 || true
until pg_isready -q -h 127.0.0.1; do sleep 0.5; done
psql_admin() { su postgres -c "psql -qAt -v ON_ERROR_STOP=1 $*"; }
if [ -z "$(psql_admin "-c \"select 1 from pg_roles where rolname='movebus'\"")" ]; then
    psql_admin "-c \"create role movebus login password 'movebus'\""
fi
# the database is made anew whenever its SQL files change (their checksum is the database's comment)
sql=("$root/stubs/SqlServer/tsql.sql" "$root/src/Database/gps5backnew.sql")
sum=$(cat "${sql[@]}" | sha1sum | cut -c1-40)
if [ "$(psql_admin "-c \"select shobj_description(oid, 'pg_database') from pg_database where datname='gps5backnew'\"")" != "$sum" ]; then
    psql_admin "-c \"drop database if exists gps5backnew with (force)\""
    psql_admin "-c \"create database gps5backnew owner movebus encoding 'UTF8' template template0\""
    for f in "${sql[@]}"; do
        PGPASSWORD=movebus psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U movebus -d gps5backnew -f "$f"
    done
    psql_admin "-c \"comment on database gps5backnew is '$sum'\""
fi

if [ -f "$run/fastcgi.pid" ]; then kill "$(cat "$run/fastcgi.pid")" 2>/dev/null || true; sleep 1; fi
if [ -f "$run/nginx/nginx.pid" ]; then nginx -p "$run/nginx" -c "$root/nginx.conf" -s stop 2>/dev/null || true; sleep 1; fi

nohup fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:9000 \
    /logfile="$run/fastcgi.log" /loglevels=Standard >"$run/fastcgi.out" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -p "$run/nginx" -c "$root/nginx.conf"

for i in $(seq 1 120); do
    if curl -sf -o /dev/null http://127.0.0.1:8080/WebService.asmx/GetBananar -d ''; then break; fi
    sleep 1
done
echo "MoveBus service: http://127.0.0.1:8080/WebService.asmx"
