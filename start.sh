#!/usr/bin/env bash
# Builds, then serves src/ at http://127.0.0.1:8080/ until Ctrl-C: nginx in front of mono-fastcgi-server4.
set -e
cd "$(dirname "$0")"
./build.sh
mkdir -p run
cat > run/nginx.conf <<CONF
daemon off;
pid $PWD/run/nginx.pid;
events {}
http {
  access_log off;
  charset utf-8;
  server {
    listen 127.0.0.1:8080;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME $PWD/src\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null' EXIT
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:$PWD/src/ /socket=tcp:127.0.0.1:9000 > run/mono.log 2>&1 &
nginx -e $PWD/run/nginx-error.log -c $PWD/run/nginx.conf
