#!/usr/bin/env bash
# Serves the web root TimeManager.Web/ on 127.0.0.1:$PORT (8080 by default): fastcgi-mono-server4 behind nginx.
set -eu
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
mkdir -p run
sed -e "s/@PORT@/$PORT/" -e "s/@FASTCGI_PORT@/$FASTCGI_PORT/" -e "s#@ROOT@#$PWD/TimeManager.Web#" nginx.conf > run/nginx.conf
fastcgi-mono-server4 /applications=/:"$PWD/TimeManager.Web/" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" &
trap 'kill $!' EXIT
nginx -p "$PWD" -c run/nginx.conf
