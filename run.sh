#!/usr/bin/env bash
# Builds, starts the game-server stand-in on a free loopback port and the game pointed at it.
# Typed commands come from standard input, or from a file given as the argument. The game's log goes to standard error.
set -euo pipefail
root="$(cd "$(dirname "$0")" && pwd)"
art="${DOG_TRIBE_BUILD:-$root/bin/run}"
log=$(dotnet build "$root/host/Host.csproj" -v q -nologo --artifacts-path "$art" 2>&1) || { echo "$log" >&2; exit 1; }
port=$((20000 + RANDOM % 20000))
while (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do port=$((20000 + RANDOM % 20000)); done
dotnet "$art/bin/Server/debug/Server.dll" "$port" >/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 100); do (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done
dotnet "$art/bin/Host/debug/Host.dll" --server "http://127.0.0.1:$port/dog-tribe/" "$@"
