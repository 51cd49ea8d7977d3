#!/usr/bin/env bash
# Builds, tests and starts Pos_Move on this machine (see README.md).
#   bash run.sh test [xunit options, e.g. -class Pos_Move.Tests.PMainTests]
#                       build, start the services, run the tests under Xvfb, print "N passed, N failed"
#   bash run.sh start   build, start the services, show PMain (on $DISPLAY, or on a new Xvfb)
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
export POS_MOVE_DB_PORT=${POS_MOVE_DB_PORT:-11433}
export POS_MOVE_PG_PORT=${POS_MOVE_PG_PORT:-55432}
export POS_MOVE_PG=${POS_MOVE_PG:-"Host=127.0.0.1;Port=$POS_MOVE_PG_PORT;Username=postgres;Database=pos_move"}
export POS_MOVE_CONNECTION=${POS_MOVE_CONNECTION:-"Data Source=127.0.0.1,$POS_MOVE_DB_PORT;Initial Catalog=Pos_Move;User ID=sa;Password=sa;Encrypt=False"}
export MONO_IOMAP=all
STATE=${POS_MOVE_STATE:-/tmp/pos_move}
mkdir -p "$STATE"

packages() {
  local need=()
  command -v mono >/dev/null || need+=(mono-complete)
  command -v Xvfb >/dev/null || need+=(xvfb xauth)
  [ -x /usr/lib/postgresql/15/bin/initdb ] || need+=(postgresql)
  if [ ${#need[@]} -gt 0 ]; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
  fi
}

# POS_MOVE_ARTIFACTS (optional) builds into another folder, so two checkouts or developers don't share bin/obj.
ART=${POS_MOVE_ARTIFACTS:-}
out() { if [ -n "$ART" ]; then echo "$ART/bin/$1/debug"; else echo "$2/bin/Debug/$3"; fi; }
build() {
  local a=(-nologo -v q -clp:ErrorsOnly); [ -z "$ART" ] || a+=(--artifacts-path "$ART")
  dotnet build tests/Pos_Move.Tests.csproj "${a[@]}"
  dotnet build stubs/Host/Start/Start.csproj "${a[@]}"
  dotnet build stubs/SqlServer/SqlServer.csproj "${a[@]}"
}

# PostgreSQL (Debian's package) in a data folder of our own, a fresh database loaded from src/Database,
# then the SQL Server stand-in in front of it.
services() {
  local bin=/usr/lib/postgresql/15/bin pg="$STATE/pg"
  if ! su postgres -c "$bin/pg_ctl -D $pg status" >/dev/null 2>&1; then
    mkdir -p "$pg" && chown postgres "$pg" "$STATE"
    [ -f "$pg/PG_VERSION" ] || su postgres -c "$bin/initdb -D $pg -A trust -U postgres" >/dev/null
    su postgres -c "$bin/pg_ctl -D $pg -o '-p $POS_MOVE_PG_PORT -k /tmp' -l $STATE/pg.log -w start" >/dev/null
  fi
  local psql="psql -h 127.0.0.1 -p $POS_MOVE_PG_PORT -U postgres -v ON_ERROR_STOP=1 -q"
  $psql -d postgres -c "DROP DATABASE IF EXISTS pos_move WITH (FORCE)" -c "CREATE DATABASE pos_move"
  if [ -f src/Database/load.sql ]; then (cd src/Database && $psql -d pos_move -f load.sql); fi
  if [ -f "$STATE/sqlserver.pid" ]; then kill "$(cat "$STATE/sqlserver.pid")" 2>/dev/null || true; fi
  dotnet "$(out SqlServer stubs/SqlServer net10.0)/SqlServer.dll" >"$STATE/sqlserver.log" 2>&1 </dev/null &
  echo $! >"$STATE/sqlserver.pid"
  for _ in $(seq 50); do (echo >/dev/tcp/127.0.0.1/$POS_MOVE_DB_PORT) 2>/dev/null && return 0; sleep 0.2; done
  echo "the SQL Server stand-in did not start: $STATE/sqlserver.log" >&2; return 1
}

display() {
  if [ -z "${DISPLAY:-}" ]; then
    Xvfb :97 -screen 0 1400x900x24 -nolisten tcp >"$STATE/xvfb.log" 2>&1 </dev/null &
    XVFB_PID=$!
    export DISPLAY=:97
    sleep 1
  fi
}

case "${1:-}" in
  test)
    packages; build; services; display
    trap 'kill ${XVFB_PID:-} "$(cat "$STATE/sqlserver.pid" 2>/dev/null)" 2>/dev/null || true' EXIT
    runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
    # The runner runs from the tests' folder, so the program's folder (Application.StartupPath) holds Template.xls.
    tests=$(out Pos_Move.Tests tests net48)
    cp "$(dirname "$runner")"/* "$tests/"
    set +e
    mono "$tests/xunit.console.exe" "$tests/Pos_Move.Tests.dll" "${@:2}" -noshadow -parallel none -xml "$STATE/results.xml"
    rc=$?
    set -e
    python3 - "$STATE/results.xml" <<'EOF'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find('assembly')
print(f"{a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed, {a.get('skipped')} skipped")
EOF
    exit $rc ;;
  start)
    packages; build; services; display
    exec mono "$(out Start stubs/Host/Start net48)/PosMoveStart.exe" ;;
  *) echo "usage: bash run.sh test|start" >&2; exit 2 ;;
esac
