#!/usr/bin/env bash
# Installs what is missing, starts MariaDB on 127.0.0.1:3309 (user audit / audit), builds and starts the service.
set -eu
cd "$(dirname "$0")/.."
bash scripts/mariadb.sh 127.0.0.1
dotnet build src/API2 -c Release
cd src/API2/bin/Release/net48
exec mono API2.exe
