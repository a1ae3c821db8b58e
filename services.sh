# Sourced by test.sh and example.sh: installs what the project needs, starts its local services, and stops
# on exit what it started.
packages="mono-complete postgresql"
started_pids=""
started_cluster=""

install_missing() {
  local missing=""
  for p in $packages; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
  done
  if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
  fi
}

stop_services() {
  [ -n "$started_pids" ] && kill $started_pids 2>/dev/null
  [ -n "$started_cluster" ] && pg_ctlcluster $started_cluster stop
  return 0
}
trap stop_services EXIT

# wait_port PORT: until something listens on 127.0.0.1:PORT, for 60 seconds at most.
wait_port() {
  for _ in $(seq 600); do
    (exec 3<>/dev/tcp/127.0.0.1/"$1") 2>/dev/null && return 0
    sleep 0.1
  done
  echo "nothing listens on port $1" >&2
  return 1
}

# start_databases CONFIG: PostgreSQL with a database for each catalog CONFIG's connection strings name, the
# audit schema in the "AuditTrial" one, and the SQL Server stand-in in front of them on port 1433.
start_databases() {
  if ! pg_lsclusters -h | grep -q online; then
    started_cluster=$(pg_lsclusters -h | head -n 1 | awk '{print $1, $2}')
    pg_ctlcluster $started_cluster start
  fi
  local user; user=$(whoami)
  runuser -u postgres -- psql -tAc "select 1 from pg_roles where rolname = '$user'" | grep -q 1 ||
    runuser -u postgres -- createuser --superuser "$user"
  for db in $(grep -o 'Initial Catalog=[^;"]*' "$1" | cut -d= -f2 | sort -u); do
    psql -d postgres -tAc "select 1 from pg_database where datname = '$db'" | grep -q 1 || createdb "$db"
  done
  psql -q -d "$(grep 'name="AuditTrial"' "$1" | grep -o 'Initial Catalog=[^;"]*' | cut -d= -f2)" -f src/DbCalls/AuditTrial.sql
  dotnet build stubs/SqlServer -o stubs/SqlServer/bin/out
  dotnet stubs/SqlServer/bin/out/SqlServer.dll 1433 &
  started_pids="$started_pids $!"
  wait_port 1433
}
