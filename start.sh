#!/usr/bin/env bash
# Builds the guestbook, makes its database when missing and serves it with Mono's ASP.NET
# (fastcgi-mono-server4) behind nginx at http://127.0.0.1:PORT/dradefen/guestbook/index.aspx
# until stopped.  Usage: ./start.sh [port] [web root]  (8080 and src/ by default; a web root
# given is served as it is, without a build: the tests serve a copy of the built src/).
set -eu
here=$(cd "$(dirname "$0")" && pwd)
port=${1:-8080}
root=$(cd "${2:-$here/src}" && pwd)
[ -n "${2:-}" ] || dotnet build "$here/gb.csproj" -nologo -v q -clp:ErrorsOnly
db=$root/dradefen/guestbook/Data_guestb
[ -f "$db/Data_guestb.mdb" ] || sqlite3 "$db/Data_guestb.mdb" < "$db/Data_guestb.sql"
run=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
cat > "$run/nginx.conf" <<CONF
daemon off;
user root;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
  access_log off;
  include /etc/nginx/mime.types;
  server {
    listen 127.0.0.1:$port;
    root $root;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass unix:$run/fcgi.sock;
    }
  }
}
CONF
fastcgi-mono-server4 --applications=/:"$root" --socket=unix --filename="$run/fcgi.sock" &
nginx -c "$run/nginx.conf" 2>/dev/null &
echo "guestbook: http://127.0.0.1:$port/dradefen/guestbook/index.aspx"
wait
