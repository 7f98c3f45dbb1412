#!/usr/bin/env bash
# Starts the SQL Server stand-in (stubs/sqlserver) and the program under Mono; without a display it
# opens one with Xvfb (:98).
set -eu
cd "$(dirname "$0")"
command -v mono >/dev/null || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete xvfb >/dev/null; }
dotnet build src -c Release -nologo -v q
stubs/sqlserver/start
if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:98
    Xvfb :98 -screen 0 1280x1024x24 >/dev/null 2>&1 &
    sleep 1
fi
MONO_IOMAP=all exec mono src/bin/Release/net48/DataTrans.exe
