#!/usr/bin/env bash
# Installs what is missing, starts MariaDB on 127.0.0.1 and 127.0.0.2 (port 3309), builds and runs the tests.
set -eu
cd "$(dirname "$0")/.."
bash scripts/mariadb.sh 127.0.0.1
bash scripts/mariadb.sh 127.0.0.2
dotnet test tests/API2.Tests
