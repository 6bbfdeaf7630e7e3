#!/usr/bin/env bash
# Sets going on this machine, in place of what the program reaches outside itself (safe to run again):
# - PostgreSQL on 127.0.0.1:5432 for the back-office Oracle database: the role SYSADM (password cazkyc), the
#   database cazkyc, the program's schema.sql and decode.sql;
# - KycServer on 127.0.0.1:8091 for the KYC vendor's server, serving the clients in stubs/KycServer/data;
# - LicenceServer on 127.0.0.1:8089 for the vendor's licence server, which refuses every request.
# Their output goes to stubs/*.log, their process ids to stubs/*.pid, by which a new run ends the old ones.
set -e
here=$(cd "$(dirname "$0")" && pwd)
pgdata=/var/lib/postgresql/cazkyc
if [ ! -f $pgdata/PG_VERSION ]; then
    install -d -o postgres -g postgres $pgdata
    runuser -u postgres -- initdb -D $pgdata --auth-local=trust --auth-host=scram-sha-256 > /dev/null
fi
# The lock files of a server that was killed name its process id, which may since be another process's.
pid=$(head -1 $pgdata/postmaster.pid 2> /dev/null || true)
if [ -n "$pid" ] && ! grep -qs "$pgdata" /proc/$pid/cmdline; then
    rm -f $pgdata/postmaster.pid /var/run/postgresql/.s.PGSQL.5432.lock
fi
if ! runuser -u postgres -- pg_ctl -D $pgdata status > /dev/null; then
    runuser -u postgres -- pg_ctl -D $pgdata -w -l $pgdata/server.log -o "-c listen_addresses=127.0.0.1" start
fi
psql="runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 -tA"
[ "$($psql -c "select 1 from pg_roles where rolname = 'SYSADM'")" = 1 ] ||
    $psql -c "create role \"SYSADM\" login password 'cazkyc'"
[ "$($psql -c "select 1 from pg_database where datname = 'cazkyc'")" = 1 ] ||
    $psql -c "create database cazkyc owner \"SYSADM\""
PGPASSWORD=cazkyc PGOPTIONS="-c client_min_messages=warning" psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U SYSADM -d cazkyc \
    -f "$here/../src/CAZKYC-CSMS2.0-API/schema.sql" -f "$here/decode.sql"

for server in KycServer LicenceServer; do
    dotnet build -nologo -v q "$here/$server" -o "$here/$server/bin/run" > /dev/null
    pid=$(cat "$here/$server.pid" 2> /dev/null || true)
    if [ -n "$pid" ] && grep -qs "$server.exe" /proc/$pid/cmdline; then
        kill $pid
        tail --pid=$pid -f /dev/null
    fi
done
nohup mono "$here/KycServer/bin/run/KycServer.exe" http://127.0.0.1:8091/ "$here/KycServer/data" \
    >> "$here/KycServer.log" 2>&1 &
echo $! > "$here/KycServer.pid"
nohup mono "$here/LicenceServer/bin/run/LicenceServer.exe" http://127.0.0.1:8089/ >> "$here/LicenceServer.log" 2>&1 &
echo $! > "$here/LicenceServer.pid"
sleep 1
echo "PostgreSQL, KycServer and LicenceServer are running"
