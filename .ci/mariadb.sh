#!/usr/bin/env bash
# Debian's MariaDB for the WinTas (MySQL) transfer tests: installs it if missing, starts it on
# 127.0.0.1:3306 and waits until it answers. root connects over TCP with a password the tests use.
# MySql.Data (the program's MySQL client) can't read the NULL collation ids that MariaDB 10.10+
# lists, so the server runs with old_mode NO_NULL_COLLATION_IDS.
set -euo pipefail
if ! command -v mysqld_safe >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
if ! mysqladmin -uroot status >/dev/null 2>&1 && ! mysqladmin -h127.0.0.1 -uroot -ptest status >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  (mysqld_safe --user=mysql --bind-address=127.0.0.1 --port=3306 --old-mode=UTF8_IS_UTF8MB3,NO_NULL_COLLATION_IDS >/dev/null 2>&1 &)
fi
for _ in $(seq 1 60); do
  if mysqladmin -uroot status >/dev/null 2>&1 || mysqladmin -h127.0.0.1 -uroot -ptest status >/dev/null 2>&1; then break; fi
  sleep 1
done
# The tests log in as root/test over TCP (the client library does not use the unix-socket login).
mysql -uroot -e "SET GLOBAL old_mode='UTF8_IS_UTF8MB3,NO_NULL_COLLATION_IDS'" 2>/dev/null || true
mysql -uroot -e "ALTER USER 'root'@'localhost' IDENTIFIED VIA mysql_native_password USING PASSWORD('test') OR unix_socket; FLUSH PRIVILEGES;" 2>/dev/null || true
mysqladmin -h127.0.0.1 -uroot -ptest status
