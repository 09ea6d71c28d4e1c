#!/usr/bin/env bash
# Sets up the MariaDB server that the tool talks to; safe to run again.
set -e
if ! command -v mariadbd >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
service mariadb start
mysql -u root -e "SET PASSWORD FOR root@localhost = PASSWORD('')"
mysql_tzinfo_to_sql /usr/share/zoneinfo | mysql -u root mysql
