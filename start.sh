#!/usr/bin/env bash
# Builds the site and serves it on http://127.0.0.1:8080/: nginx in front of Mono's FastCGI server,
# with the Wolfram|Alpha stand-in on 127.0.0.1:8081. Ctrl-C stops them all.
# With a command after it (bash start.sh dotnet test tests), it runs that command once the site answers, then stops.
set -e
cd "$(dirname "$0")"
dotnet build src -nologo -v q
run=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
/usr/bin/python3 stubs/wolfram_alpha.py 8081 &
fastcgi-mono-server4 --applications=/:src --socket=tcp:127.0.0.1:8082 &
nginx -p "$PWD/" -c nginx.conf -e "$run/error.log" -g "pid $run/nginx.pid;" &
timeout 120 bash -c 'until curl -sfo /dev/null http://127.0.0.1:8080/About.aspx; do sleep 1; done'
echo "Serving http://127.0.0.1:8080/"
if [ $# -gt 0 ]; then "$@"; else wait; fi
