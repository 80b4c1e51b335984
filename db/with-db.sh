#!/usr/bin/env bash
# Runs a command against a throwaway PostgreSQL database loaded with db/schema.sql.
# Usage: bash db/with-db.sh <command> [args...]
# Exports WEBDISK_DB (connection string) and WEBDISK_ROOT (a temporary folder for the users' files).
set -u
here=$(cd "$(dirname "$0")" && pwd)
bindir=$(ls -d /usr/lib/postgresql/*/bin 2>/dev/null | sort -V | tail -1)
if [ -z "$bindir" ] || [ ! -x "$bindir/initdb" ]; then
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql || exit 1
  bindir=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
fi
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
data=$(mktemp -d)
files=$(mktemp -d)
[ "$(id -u)" = 0 ] && chown postgres "$data"
port=$((20000 + $$ % 20000))
while (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null; do port=$((port + 1)); done
cleanup() {
  as_pg "$bindir/pg_ctl" -D "$data/pg" -m fast stop >/dev/null 2>&1
  rm -rf "$data" "$files"
}
trap cleanup EXIT
as_pg "$bindir/initdb" -D "$data/pg" -U postgres --auth=trust >/dev/null || exit 1
as_pg "$bindir/pg_ctl" -D "$data/pg" -l "$data/log" -w \
  -o "-p $port -k $data -c listen_addresses=localhost" start >/dev/null || { cat "$data/log"; exit 1; }
"$bindir/createdb" -h localhost -p "$port" -U postgres webdisk || exit 1
"$bindir/psql" -q -v ON_ERROR_STOP=1 -h localhost -p "$port" -U postgres -d webdisk -f "$here/schema.sql" || exit 1
export WEBDISK_DB="Host=localhost;Port=$port;Username=postgres;Database=webdisk"
export WEBDISK_ROOT="$files"
"$@"
