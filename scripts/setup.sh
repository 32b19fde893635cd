#!/usr/bin/env bash
# Setup for DaP (idempotent, run as root or with sudo): installs what is missing (mono, Xvfb, PostgreSQL, ODBC),
# starts PostgreSQL, creates the roles and the demo database "dap" from stubs/sqlserver/compat.sql and
# 000_Global/db/*.sql, lets the program's users in from 127.0.0.1 (the program checks their passwords itself,
# against KODY), writes the ODBC DSN "DaP" into /etc/odbc.ini and lays the demo files (000_Global/drives) into the
# data folder.
#   bash scripts/setup.sh           create what is missing; the database is rebuilt only when its SQL files changed
#   bash scripts/setup.sh --reset   drop the demo database and build it again from the SQL files
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$PWD
DB=${DAP_DB:-dap}     # SQL_DATABAZA in 000_Global/DaP.ini (DAP_DB/DAP_DSN: a second copy side by side, DaP.ini changed to match)
DSN=${DAP_DSN:-DaP}   # SQL_ODBC_ZDROJ in 000_Global/DaP.ini
OWNER=dap         # owns the database and its tables
USERS=dap_users   # group of the program's users (one login role per KODY.kod), trusted from 127.0.0.1
RESET=0
[ "${1:-}" = "--reset" ] && RESET=1

SUDO=""
[ "$(id -u)" -ne 0 ] && SUDO="sudo"
as_postgres() { if [ "$(id -u)" -eq 0 ]; then runuser -u postgres -- "$@"; else sudo -u postgres "$@"; fi; }

# 1. packages
missing=()
for p in mono-complete xvfb xauth postgresql unixodbc odbc-postgresql; do
  dpkg-query -W -f='${Status}' "$p" 2>/dev/null | grep -q "install ok installed" || missing+=("$p")
done
if [ ${#missing[@]} -gt 0 ]; then
  echo "setup: installing ${missing[*]}"
  $SUDO apt-get update -qq
  $SUDO env DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
fi

# 2. PostgreSQL cluster: the first one listed, created if there is none; started
read -r VER CLUSTER PORT STATUS _ < <(pg_lsclusters -h | head -n 1) || true
if [ -z "${VER:-}" ]; then
  VER=$(ls /usr/lib/postgresql | sort -n | tail -n 1)
  CLUSTER=main
  $SUDO pg_createcluster "$VER" "$CLUSTER" >/dev/null
  read -r VER CLUSTER PORT STATUS _ < <(pg_lsclusters -h | head -n 1)
fi
HBA=/etc/postgresql/$VER/$CLUSTER/pg_hba.conf
MARK="# DaP (scripts/setup.sh) $DB"
if ! $SUDO grep -qF "$MARK:" "$HBA"; then   # with the colon: a line of dap_x is not dap's
  tmp=$(mktemp)
  { echo "$MARK: the program's users log in from this machine with an empty ODBC password;"
    echo "# the program checks their passwords itself against KODY (DaP.ini KontrolaHesla=iba_kody)."
    echo "host    $DB    +$USERS    127.0.0.1/32    trust"
    $SUDO cat "$HBA"; } > "$tmp"
  $SUDO cp "$tmp" "$HBA"; rm -f "$tmp"
  [ "$STATUS" = "online" ] && $SUDO pg_ctlcluster "$VER" "$CLUSTER" reload
fi
if [ "$(pg_lsclusters -h | awk -v v="$VER" -v c="$CLUSTER" '$1==v && $2==c {print $4}')" != "online" ]; then
  $SUDO pg_ctlcluster "$VER" "$CLUSTER" start
fi
for _ in $(seq 1 30); do as_postgres pg_isready -q -p "$PORT" && break; sleep 1; done

psql_su() { as_postgres env PGOPTIONS='-c client_min_messages=warning' psql -X -q -v ON_ERROR_STOP=1 -p "$PORT" "$@"; }

# 3. roles
psql_su -d postgres <<SQL
DO \$\$ BEGIN
  IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = '$USERS') THEN CREATE ROLE $USERS NOLOGIN; END IF;
  IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = '$OWNER') THEN CREATE ROLE $OWNER LOGIN IN ROLE $USERS; END IF;
END \$\$;
SQL

# 4. database: built from the SQL files; rebuilt on --reset or when the files changed since it was built
shopt -s nullglob
FILES=(stubs/sqlserver/compat.sql 000_Global/db/*.sql)
HASH=$(cat scripts/setup.sh "${FILES[@]}" | sha256sum | cut -c1-16)
have=$(psql_su -d postgres -tAc "SELECT shobj_description(oid, 'pg_database') FROM pg_database WHERE datname = '$DB'")
if [ "$RESET" = 1 ] || [ "$have" != "dap-schema $HASH" ]; then
  # a test run holds /tmp/$DB-db.lock shared (flock -s) while it uses the database: the rebuild waits for it
  exec 9>/tmp/$DB-db.lock; flock -x 9
  psql_su -d postgres -c "DROP DATABASE IF EXISTS $DB WITH (FORCE)"
  psql_su -d postgres -c "CREATE DATABASE $DB OWNER $OWNER ENCODING 'UTF8' LC_COLLATE 'C' LC_CTYPE 'C' TEMPLATE template0"
  psql_su -d "$DB" <<SQL
ALTER DATABASE $DB SET search_path = "\$user", dbo, public;
ALTER DATABASE $DB SET datestyle = 'ISO, DMY';
REVOKE ALL ON DATABASE $DB FROM PUBLIC;
GRANT CONNECT, TEMPORARY, CREATE ON DATABASE $DB TO $USERS;
CREATE SCHEMA dbo AUTHORIZATION $USERS;
SQL
  for f in "${FILES[@]}"; do
    { echo "SET ROLE $USERS; SET search_path = dbo, public; SET client_min_messages = warning;"; cat "$f"; } \
      | psql_su -d "$DB" -f - >/dev/null || { echo "setup: loading $f failed" >&2; exit 1; }
  done
  psql_su -d postgres -c "COMMENT ON DATABASE $DB IS 'dap-schema $HASH'"
  flock -u 9
fi

# 5. one login role per user code in KODY (lower case, as the program logs in), member of the trusted group; its
#    sessions act as the group, which owns the tables: every user may alter them (the program upgrades its own
#    tables at start) and owns what it creates, as a SQL Server dbo does; and a schema of its name (<user>.<table>)
psql_su -d "$DB" <<SQL
DO \$\$ DECLARE r record; BEGIN
  IF to_regclass('dbo.kody') IS NULL THEN RETURN; END IF;
  FOR r IN SELECT DISTINCT lower(trim(kod)) AS kod FROM dbo.kody WHERE trim(coalesce(kod, '')) <> '' LOOP
    IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = r.kod) THEN
      EXECUTE format('CREATE ROLE %I LOGIN IN ROLE $USERS', r.kod);
    END IF;
    EXECUTE format('ALTER ROLE %I IN DATABASE $DB SET role = $USERS', r.kod);
    EXECUTE format('CREATE SCHEMA IF NOT EXISTS %I AUTHORIZATION $USERS', r.kod);
  END LOOP;
END \$\$;
SQL

# 6. the ODBC DSN the program names in DaP.ini (SQL_ODBC_ZDROJ); Protocol=7.4-2: a failed statement in a transaction
#    is undone alone (psqlODBC's per-statement savepoint) and the transaction goes on, as on SQL Server
ODBCINI=/etc/odbc.ini
tmp=$(mktemp)
{ [ -f "$ODBCINI" ] && awk -v s="[$DSN]" '/^\[/{skip=($0==s)} !skip' "$ODBCINI"
  cat <<INI
[$DSN]
Description=DaP demo database (PostgreSQL standing in for SQL Server), written by DaP scripts/setup.sh
Driver=PostgreSQL Unicode
Servername=127.0.0.1
Port=$PORT
Database=$DB
Protocol=7.4-2
INI
} > "$tmp"
$SUDO cp "$tmp" "$ODBCINI"; $SUDO chmod 644 "$ODBCINI"; rm -f "$tmp"
# the data folder of scripts/start.sh's run: the start lists the folders of c:\ (001 OverDirTalmelor) and DaP.ini's
# TalmelorVzor is c:\talmelor ($DAP_DRIVES, default the folder "drives" beside the exe); the demo's print templates
# (000_Global/drives: c:\vzory\..., where the print library's rows point) are laid into it, a changed one again
DRIVES=${DAP_DRIVES:-$ROOT/bin/Release/net48/drives}
mkdir -p "$DRIVES/c/talmelor"
cp -R -u 000_Global/drives/. "$DRIVES/"
# the cadastre office's demo delivery (c:\talmelor\kataster): the import (004 btnNovyKataster) reads the delivery of the
# day, c:\talmelor\kataster<yymmdd>
KAT="$DRIVES/c/talmelor/kataster$(date +%y%m%d)"; mkdir -p "$KAT"; cp -u "$DRIVES"/c/talmelor/kataster/*.dbf "$KAT/"
echo "setup: PostgreSQL $VER/$CLUSTER on port $PORT, database $DB, ODBC DSN $DSN"
