#!/usr/bin/env bash
# Starts the game-server stand-in in the background, plays the game with the example player against it,
# and stops the server when the game ends. Arguments go to the player (a scene name to start at).
set -euo pipefail
cd "$(dirname "$0")"
port=${PORT:-5080}
dotnet build stubs/GameServer -v q -nologo >/dev/null
dotnet build host -v q -nologo >/dev/null
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --port "$port" >/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
GAME_SERVER=${GAME_SERVER:-http://127.0.0.1:$port} dotnet host/bin/Debug/net10.0/host.dll "$@"
