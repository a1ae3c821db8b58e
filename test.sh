#!/usr/bin/env bash
# Installs what is missing, builds the library and its tests, runs them under Mono, and exits with their status.
set -eu
cd "$(dirname "$0")"
. ./services.sh
install_missing
dotnet build tests/Shared.Tests
set +e
dotnet test tests/Shared.Tests --no-build
status=$?
exit $status
