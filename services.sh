# Sourced by test.sh and example.sh: installs what the project needs and runs its local services.
packages="mono-complete"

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
