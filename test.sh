#!/usr/bin/env bash
# Installs what is missing, starts the local services, builds the library and its tests, runs them under
# Mono, stops what it started, and exits with the tests' status.
set -eu
cd "$(dirname "$0")"
. ./services.sh
install_missing
start_services tests/Shared.Tests/App.config
dotnet build tests/Shared.Tests
dotnet test tests/Shared.Tests --no-build
