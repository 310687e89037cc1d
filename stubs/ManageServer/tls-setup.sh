#!/bin/bash
# Part of the Manage server stand-in: serves https://localhost (port 443) with Debian's stunnel4,
# forwarding to the stand-in on port 80, with a self-signed certificate for localhost that this
# machine trusts (update-ca-certificates; Mono's certificate store follows it). Run as root.
set -e
dir=/etc/stunnel/manage-stub
mkdir -p "$dir"
if [ ! -f "$dir/localhost.pem" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
        -addext subjectAltName=DNS:localhost -keyout "$dir/localhost.key" -out "$dir/localhost.pem" 2>/dev/null
    cp "$dir/localhost.pem" /usr/local/share/ca-certificates/manage-stub-localhost.crt
    update-ca-certificates >/dev/null
    cert-sync --quiet /etc/ssl/certs/ca-certificates.crt || true
fi
cat > "$dir/stunnel.conf" <<CONF
pid = $dir/stunnel.pid
foreground = no
[manage-https]
accept = 443
connect = localhost:80
cert = $dir/localhost.pem
key = $dir/localhost.key
CONF
if [ -f "$dir/stunnel.pid" ] && kill -0 "$(cat "$dir/stunnel.pid")" 2>/dev/null; then
    exit 0
fi
stunnel4 "$dir/stunnel.conf"
