#!/usr/bin/env bash
# Starts and stops the MariaDB server that the tests and the README's try-it steps export contact lists to:
# Debian's mariadb-server on a free port of 127.0.0.1, with a throwaway data folder and a database "contacts"
# holding a table Subscribers (Address, FullName, Site), that the user root (no password) may use.
#   bash tests/mariadb.sh start [DIR]   prints MYSQL_DIR, MYSQL_PORT, MYSQL_DATABASE, MYSQL_USER
#   bash tests/mariadb.sh stop DIR      stops it and removes DIR
set -eu
cmd=${1:-}; dir=${2:-}
freeport() { /usr/bin/python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])'; }
case "$cmd" in
start)
	[ -n "$dir" ] || dir=$(mktemp -d /tmp/mariadb.XXXXXX)
	port=$(freeport); user=$(id -un)
	mariadb-install-db --no-defaults --user="$user" --datadir="$dir/data" --auth-root-authentication-method=normal \
		--skip-test-db > "$dir/install.log" 2>&1
	nohup mariadbd --no-defaults --user="$user" --datadir="$dir/data" --bind-address=127.0.0.1 --port="$port" \
		--socket="$dir/mysqld.sock" --pid-file="$dir/mysqld.pid" --skip-name-resolve > "$dir/mysqld.log" 2>&1 &
	for i in $(seq 100); do
		mariadb --no-defaults --socket="$dir/mysqld.sock" -uroot -e "CREATE DATABASE IF NOT EXISTS contacts; CREATE TABLE IF NOT EXISTS contacts.Subscribers (Address varchar(255), FullName varchar(255), Site varchar(255))" 2>/dev/null && break
		sleep 0.2
	done
	echo "MYSQL_DIR=$dir"; echo "MYSQL_PORT=$port"; echo "MYSQL_DATABASE=contacts"; echo "MYSQL_USER=root"
	;;
stop)
	[ -n "$dir" ] || { echo "usage: $0 stop DIR" >&2; exit 2; }
	[ -f "$dir/mysqld.pid" ] && kill "$(cat "$dir/mysqld.pid")" 2>/dev/null || true
	for i in $(seq 50); do [ -f "$dir/mysqld.pid" ] || break; sleep 0.2; done
	rm -rf "$dir"
	;;
*)
	echo "usage: $0 start [DIR] | stop DIR" >&2; exit 2
	;;
esac
