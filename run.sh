#!/usr/bin/env bash
# 建置並啟動網站: nginx (http://127.0.0.1:8080/) -> fastcgi-mono-server4 (127.0.0.1:9000) -> src/ePRO2
set -e
cd "$(dirname "$0")"
dotnet build src/ePRO2/ePRO2.csproj
site=$PWD/src/ePRO2
conf=$(mktemp)
cat > "$conf" <<CONF
daemon off;
pid $conf.pid;
error_log stderr;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8080;
        root $site;
        location / {
            include /etc/nginx/fastcgi.conf;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
fastcgi-mono-server4 --applications=/:"$site" --socket=tcp:127.0.0.1:9000 &
nginx -c "$conf" &
trap 'kill $(jobs -p); rm -f "$conf"*; exit' INT TERM
wait
