#!/usr/bin/env bash
# Installs PostgreSQL where it is missing, starts it, and creates the role and the database
# lorneren anew from db/schema.sql, so that every run starts clean. Runs as root.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)

if ! ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
if [ -z "$(pg_lsclusters -h)" ]; then
    pg_createcluster "$(ls /usr/lib/postgresql | sort -V | tail -1)" main
fi
read -r version cluster port status _ <<<"$(pg_lsclusters -h | head -1)"
[ "$status" = online ] || pg_ctlcluster "$version" "$cluster" start

as_postgres() { runuser -u postgres -- psql -p "$port" -v ON_ERROR_STOP=1 -q "$@"; }
as_postgres -c "DROP DATABASE IF EXISTS lorneren WITH (FORCE)"
as_postgres -c "DROP ROLE IF EXISTS lorneren"
as_postgres -c "CREATE ROLE lorneren LOGIN PASSWORD 'lorneren'"
as_postgres -c "CREATE DATABASE lorneren OWNER lorneren ENCODING 'UTF8' TEMPLATE template0"
PGPASSWORD=lorneren psql -h localhost -p "$port" -U lorneren -d lorneren -v ON_ERROR_STOP=1 -q -f "$here/schema.sql"
echo "database lorneren ready on port $port"
