#!/bin/bash
# Stops what start.sh started.
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/.run
[ -f "$RUN/nginx/nginx.pid" ] && nginx -p "$RUN/nginx" -c "$RUN/nginx/nginx.conf" -s stop 2>/dev/null
for p in fastcgi mail ews sqlserver; do
    [ -f "$RUN/$p.pid" ] && kill "$(cat "$RUN/$p.pid")" 2>/dev/null
    rm -f "$RUN/$p.pid"
done
[ -f "$RUN/ldap/slapd.pid" ] && kill "$(cat "$RUN/ldap/slapd.pid")" 2>/dev/null
[ -f "$RUN/pg/data/postmaster.pid" ] && runuser -u postgres -- /usr/lib/postgresql/15/bin/pg_ctl -D "$RUN/pg/data" -m fast -w stop > /dev/null
exit 0
