#!/usr/bin/env bash
# Starts a local MariaDB on ADDRESS port 3309 (the port the service uses), with the user audit / audit.
# Usage: bash scripts/mariadb.sh [ADDRESS]   (default 127.0.0.1)
set -eu
export PATH="$PATH:/usr/sbin"
address=${1:-127.0.0.1}
data=/tmp/audittrail-mariadb-$address
socket=$data/mysqld.sock

if ! command -v mariadbd >/dev/null || ! command -v mono >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel mariadb-server
fi

if ! mariadb-admin --socket="$socket" ping >/dev/null 2>&1; then
  if [ ! -d "$data/mysql" ]; then
    mkdir -p "$data"
    mariadb-install-db --user=root --datadir="$data" >/dev/null 2>&1
  fi
  mariadbd --user=root --datadir="$data" --socket="$socket" --pid-file="$data/mysqld.pid" \
    --bind-address="$address" --port=3309 >"$data/log.txt" 2>&1 &
  for _ in $(seq 60); do
    mariadb-admin --socket="$socket" ping >/dev/null 2>&1 && break
    sleep 1
  done
fi

mariadb --socket="$socket" -u root <<'SQL'
CREATE USER IF NOT EXISTS 'audit'@'localhost' IDENTIFIED BY 'audit';
CREATE USER IF NOT EXISTS 'audit'@'%' IDENTIFIED BY 'audit';
GRANT ALL PRIVILEGES ON *.* TO 'audit'@'localhost';
GRANT ALL PRIVILEGES ON *.* TO 'audit'@'%';
SQL
echo "MariaDB on $address:3309 (user audit, password audit)"
