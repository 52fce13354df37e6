#!/usr/bin/env bash
# The start: builds, starts the web-server stand-in on 127.0.0.1, then the game, which reads
# typed commands on stdin. The stand-in stops with the game.
cd "$(dirname "$0")/.." || exit 2
dotnet build Game.slnx -v q --nologo -clp:ErrorsOnly >&2 || exit 1
dotnet stubs/WebServer/bin/Debug/net10.0/WebServer.dll --port 8780 --data webserver-data.json >webserver.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
dotnet play/bin/Debug/net10.0/play.dll "$@"
