#!/bin/bash
# Directory stand-in for Active Directory: starts Debian's slapd on 127.0.0.1:389 with the domain
# DC=hr,DC=local loaded afresh from users.ldif. Usage: start.sh RUNDIR (its pid goes to RUNDIR/slapd.pid).
set -e
STUB=$(cd "$(dirname "$0")" && pwd)
RUN=$1
rm -rf "$RUN/data"
mkdir -p "$RUN/data"
sed -e "s#@STUB@#$STUB#g" -e "s#@RUN@#$RUN#g" "$STUB/slapd.conf" > "$RUN/slapd.conf"
slapadd -q -f "$RUN/slapd.conf" -l "$STUB/users.ldif"
slapd -f "$RUN/slapd.conf" -h ldap://127.0.0.1:389/
