#!/usr/bin/env bash
# Stand-in for the database server: starts a private PostgreSQL 15 cluster on localhost:54329
# (data in $FOODANDBEVERAGE_PGDATA, default /tmp/foodandbeverage-pg), creates the database
# foodandbeverage and applies the host's schema (stubs/database/host.sql) and the module's
# (Bralavia.Business.FoodAndBeverage.Adapters/schema). Running it again leaves what is there.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$here/../.." && pwd)
bin=/usr/lib/postgresql/15/bin
data=${FOODANDBEVERAGE_PGDATA:-/tmp/foodandbeverage-pg}
port=54329

# initdb refuses root, so the cluster belongs to the postgres user when root runs this.
as_owner() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }

if [ ! -s "$data/PG_VERSION" ]; then
  mkdir -p "$data"
  [ "$(id -u)" = 0 ] && chown postgres "$data"
  as_owner "$bin/initdb" -D "$data" -U postgres --auth=trust >/dev/null
fi
if ! as_owner "$bin/pg_ctl" -D "$data" status >/dev/null 2>&1; then
  as_owner "$bin/pg_ctl" -D "$data" -l "$data/server.log" -w \
    -o "-p $port -k $data -c listen_addresses=localhost" start >/dev/null
fi

psql_do() { PGOPTIONS="-c client_min_messages=warning" psql -h localhost -p "$port" -U postgres -v ON_ERROR_STOP=1 -q "$@"; }
psql_do -d postgres -tAc "SELECT 1 FROM pg_database WHERE datname = 'foodandbeverage'" | grep -q 1 \
  || psql_do -d postgres -c "CREATE DATABASE foodandbeverage"
psql_do -d foodandbeverage -f "$here/host.sql"
psql_do -d foodandbeverage -f "$root/Bralavia.Business.FoodAndBeverage.Adapters/schema/foodandbeverage.sql"
echo "database foodandbeverage ready on localhost:$port"
