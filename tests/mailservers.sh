#!/usr/bin/env bash
# Starts and stops the local mail servers that the tests and the README's try-it steps use:
# Debian's dovecot-pop3d (POP3) and python3-aiosmtpd (SMTP) on free ports of 127.0.0.1, with one
# mailbox (a maildir) that both share, so mail sent over SMTP can be read back over POP3.
#   bash tests/mailservers.sh start [DIR]   prints MAIL_DIR, POP3_PORT, SMTP_PORT, MAIL_USER, MAIL_PASSWORD
#   bash tests/mailservers.sh stop DIR    stops both and removes DIR
set -eu
cmd=${1:-}; dir=${2:-}
freeport() { /usr/bin/python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])'; }
case "$cmd" in
start)
	[ -n "$dir" ] || dir=$(mktemp -d /tmp/mailservers.XXXXXX)
	mkdir -p "$dir/Maildir/new" "$dir/Maildir/cur" "$dir/Maildir/tmp" "$dir/run"
	# dovecot serves no mailbox as root: as root, the mailbox belongs to nobody, and both servers may write it
	chmod 755 "$dir"; chmod 777 "$dir/Maildir" "$dir/Maildir/"*
	muid=$(id -u); mgid=$(id -g); [ "$muid" != 0 ] || { muid=$(id -u nobody); mgid=$(id -g nobody); }
	# as any other user, dovecot runs all its services (without chroot) as that user
	pop3=$(freeport); smtp=$(freeport)
	while [ "$smtp" = "$pop3" ]; do smtp=$(freeport); done
	echo "responder:{PLAIN}responder" > "$dir/passwd"
	cat > "$dir/dovecot.conf" <<EOF
base_dir = $dir/run
state_dir = $dir/run
log_path = $dir/dovecot.log
protocols = pop3
listen = 127.0.0.1
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain
auth_failure_delay = 0
$([ "$(id -u)" = 0 ] || printf "default_login_user = %s\ndefault_internal_user = %s\ndefault_internal_group = %s" "$(id -un)" "$(id -un)" "$(id -gn)")
mail_location = maildir:$dir/Maildir
pop3_uidl_format = %08Xu%08Xv
service pop3-login {
  chroot =
  inet_listener pop3 {
    address = 127.0.0.1
    port = $pop3
  }
}
service anvil {
  chroot =
}
passdb {
  driver = passwd-file
  args = $dir/passwd
}
userdb {
  driver = static
  args = uid=$muid gid=$mgid home=$dir/Maildir
}
EOF
	dovecot -c "$dir/dovecot.conf"
	umask 000; nohup /usr/bin/python3 -m aiosmtpd -n -l "127.0.0.1:$smtp" -c aiosmtpd.handlers.Mailbox "$dir/Maildir" \
		> "$dir/smtp.log" 2>&1 &
	echo $! > "$dir/smtp.pid"
	for i in $(seq 50); do
		(exec 3<>/dev/tcp/127.0.0.1/$smtp && exec 4<>/dev/tcp/127.0.0.1/$pop3) 2>/dev/null && break
		sleep 0.1
	done
	echo "MAIL_DIR=$dir"; echo "POP3_PORT=$pop3"; echo "SMTP_PORT=$smtp"
	echo "MAIL_USER=responder"; echo "MAIL_PASSWORD=responder"
	;;
stop)
	[ -n "$dir" ] || { echo "usage: $0 stop DIR" >&2; exit 2; }
	dovecot -c "$dir/dovecot.conf" stop 2>/dev/null || true
	[ -f "$dir/smtp.pid" ] && kill "$(cat "$dir/smtp.pid")" 2>/dev/null || true
	sleep 0.2; rm -rf "$dir"
	;;
*)
	echo "usage: $0 start [DIR] | stop DIR" >&2; exit 2
	;;
esac
