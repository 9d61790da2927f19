#!/bin/bash
# Starts the program: PostgreSQL, the SQL Server stand-in (stubs/sqlserver), the directory
# stand-in (stubs/ldap), Mono's FastCGI server
# with every web application, and nginx on http://127.0.0.1:8080. Stop it with ./stop.sh.
# Builds the web code first unless NOBUILD=1.
set -e
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/.run
PGBIN=/usr/lib/postgresql/15/bin
mkdir -p "$RUN/pg" "$RUN/nginx/logs" "$RUN/nginx/tmp" "$ROOT/src/helpdesk/temp"
export LANG=C.UTF-8 MONO_IOMAP=all

wait_port() { # port name
    for i in $(seq 1 120); do
        (echo > /dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0
        sleep 0.5
    done
    echo "$2 did not start; see $RUN/$2.log" >&2
    exit 1
}

if [ "${NOBUILD:-0}" != 1 ]; then
    (cd "$ROOT/src" && dotnet build -nologo -v q HrWeb.csproj)
fi

# PostgreSQL, a cluster of its own in .run/pg, run as the postgres user.
chown postgres "$RUN/pg"
if [ ! -f "$RUN/pg/data/PG_VERSION" ]; then
    runuser -u postgres -- $PGBIN/initdb -D "$RUN/pg/data" --auth=trust -U postgres -E UTF8 --locale=C.UTF-8 > "$RUN/pg/initdb.log"
fi
runuser -u postgres -- $PGBIN/pg_ctl -D "$RUN/pg/data" -o "-p 5432 -k $RUN/pg -c listen_addresses=''" -l "$RUN/pg/pg.log" -w start > /dev/null

# The SQL Server stand-in on 127.0.0.1:1433; it loads the schema and seed into an empty database.
PGHOST=$RUN/pg PGPORT=5432 PGUSER=postgres PGDATABASE=hr nohup /usr/bin/python3 "$ROOT/stubs/sqlserver/server.py" \
    --listen 127.0.0.1:1433 --schema "$ROOT/src/profile/app_data/hr.sql" --seed "$ROOT/src/profile/app_data/seed.sql" \
    > "$RUN/sqlserver.log" 2>&1 &
echo $! > "$RUN/sqlserver.pid"
wait_port 1433 sqlserver

# The directory stand-in (stubs/ldap): slapd on 127.0.0.1:389, loaded afresh from users.ldif.
"$ROOT/stubs/ldap/start.sh" "$RUN/ldap" > "$RUN/ldap.log" 2>&1
wait_port 389 ldap

# The mail stand-in: Debian's aiosmtpd on 127.0.0.1:2525 keeps each message as a file in .run/mail.
nohup /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox "$RUN/mail" > "$RUN/mail.log" 2>&1 &
echo $! > "$RUN/mail.pid"
wait_port 2525 mail

# The Exchange (EWS) stand-in: stubs/ews on 127.0.0.1:8081 keeps each message it is given to send in .run/ews.
nohup /usr/bin/python3 "$ROOT/stubs/ews/server.py" 127.0.0.1:8081 "$RUN/ews" > "$RUN/ews.log" 2>&1 &
echo $! > "$RUN/ews.pid"
wait_port 8081 ews

# Mono's FastCGI server with every web application, and nginx in front of it.
APPS=/profile:$ROOT/src/profile,/Dotnet:$ROOT/src/Dotnet,/helpdesk:$ROOT/src/helpdesk,/Vote:$ROOT/src/Vote,/Appform:$ROOT/src/Appform,/Book:$ROOT/src/Book,/purchase:$ROOT/src/purchase
nohup fastcgi-mono-server4 /applications=$APPS /socket=tcp:127.0.0.1:9000 /printlog=false > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
wait_port 9000 fastcgi
sed "s#@ROOT@#$ROOT#g" "$ROOT/conf/nginx.conf.in" > "$RUN/nginx/nginx.conf"
nginx -p "$RUN/nginx" -c "$RUN/nginx/nginx.conf"
wait_port 8080 nginx
echo "Started: http://127.0.0.1:8080/profile/"
