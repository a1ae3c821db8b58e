#!/usr/bin/env bash
# Installs what is missing, starts the services the example needs, builds and runs it under Mono, and stops
# what it started.
set -eu
cd "$(dirname "$0")"
. ./services.sh
install_missing
start_services example/App.config
dotnet build example
mono example/bin/Debug/net48/Example.exe
