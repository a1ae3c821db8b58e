# Sourced by test.sh and example.sh: installs what the project needs, starts its local services, and stops
# on exit what it started.
packages="mono-complete ca-certificates-mono openssl postgresql redis-server python3-aiosmtpd"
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

listening() { (exec 3<>/dev/tcp/127.0.0.1/"$1") 2>/dev/null; }

# start_on PORT COMMAND...: runs COMMAND in the background, its output in /tmp/shared-PORT.log, unless
# something listens on 127.0.0.1:PORT already, then waits up to 60 seconds for the port.
start_on() {
  local port=$1; shift
  listening "$port" && return 0
  "$@" > "/tmp/shared-$port.log" 2>&1 &
  started_pids="$started_pids $!"
  for _ in $(seq 600); do
    listening "$port" && return 0
    sleep 0.1
  done
  echo "nothing listens on port $port" >&2
  return 1
}

setting() { grep -o "key=\"$2\" value=\"[^\"]*\"" "$1" | sed 's/.*value="//; s/"$//'; }
# catalog CONFIG [NAME]: the catalog of connection string NAME in CONFIG, or of every one.
catalog() { grep "name=\"${2:-[^\"]*}\"" "$1" | grep -o 'Initial Catalog=[^;"]*' | cut -d= -f2; }

# start_services CONFIG: what CONFIG points the library at. PostgreSQL with a database for each catalog its
# connection strings name and the audit schema in the "AuditTrial" one, the SQL Server stand-in on 1433, Redis
# on 6379, the SMTP stand-in on 587 taking the "SmtpPassword" setting over STARTTLS, with a certificate for
# localhost that Mono is told to trust, and keeping mail in the Maildir of the "Maildir" setting, and the link
# shortener stand-in on 5080.
start_services() {
  if ! pg_lsclusters -h | grep -q online; then
    started_cluster=$(pg_lsclusters -h | head -n 1 | awk '{print $1, $2}')
    pg_ctlcluster $started_cluster start
  fi
  local user; user=$(whoami)
  runuser -u postgres -- psql -tAc "select 1 from pg_roles where rolname = '$user'" | grep -q 1 ||
    runuser -u postgres -- createuser --superuser "$user"
  for db in $(catalog "$1" | sort -u); do
    psql -d postgres -tAc "select 1 from pg_database where datname = '$db'" | grep -q 1 || createdb "$db"
  done
  psql -q -d "$(catalog "$1" AuditTrial)" -f src/DbCalls/AuditTrial.sql
  dotnet build stubs/SqlServer -o stubs/SqlServer/bin/out
  dotnet build stubs/UrlShortener -o stubs/UrlShortener/bin/out
  local maildir; maildir=$(setting "$1" Maildir)
  rm -rf "$maildir"
  start_on 1433 dotnet stubs/SqlServer/bin/out/SqlServer.dll 1433
  start_on 6379 redis-server --bind 127.0.0.1 --port 6379 --save '' --appendonly no
  local tls=/tmp/shared-smtp-tls
  if [ ! -f $tls/cert.pem ]; then
    mkdir -p -m 700 $tls
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost -addext subjectAltName=DNS:localhost \
      -keyout $tls/key.pem -out $tls/cert.pem
  fi
  cert-sync --quiet --user $tls/cert.pem
  start_on 587 /usr/bin/python3 stubs/Smtp/smtp.py 127.0.0.1 587 "$maildir" $tls/cert.pem $tls/key.pem \
    monitoring@mailhost.example "$(setting "$1" SmtpPassword)"
  start_on 5080 dotnet stubs/UrlShortener/bin/out/UrlShortener.dll --urls http://127.0.0.1:5080
}
