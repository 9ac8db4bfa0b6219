#!/usr/bin/env bash
# Builds and serves the application in src/ with fastcgi-mono-server4 behind nginx on
# 127.0.0.1:$PORT (8080 unless set); FASTCGI_PORT (9000 unless set) joins the two. Ending this
# script stops both.
set -eu
root=$(cd "$(dirname "$0")" && pwd)
port=${PORT:-8080}
fastcgi_port=${FASTCGI_PORT:-9000}
run=$(mktemp -d)

dotnet build "$root/src" -nologo -v q

cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    server {
        listen 127.0.0.1:$port;
        root $root/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$fastcgi_port;
        }
    }
}
CONF

trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
fastcgi-mono-server4 /applications=/:"$root/src/" /socket=tcp:127.0.0.1:"$fastcgi_port" &
nginx -c "$run/nginx.conf" &
echo "Serving on http://127.0.0.1:$port/"
wait -n
