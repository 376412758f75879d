#!/usr/bin/env bash
# Starts the local PostgreSQL server, which stands in for the Oracle database, creates its user and
# database once and loads the schema. Run as root from anywhere.
set -euo pipefail
cd "$(dirname "$0")"

service postgresql start
as_postgres() { su postgres -c "$1"; }
as_postgres "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname = 'occupation'\"" | grep -q 1 \
    || as_postgres "psql -c \"CREATE USER occupation PASSWORD 'occupation'\""
as_postgres "psql -tAc \"SELECT 1 FROM pg_database WHERE datname = 'occupation'\"" | grep -q 1 \
    || as_postgres "createdb -O occupation occupation"
PGPASSWORD=occupation psql -q -h localhost -U occupation -d occupation -f schema.sql
