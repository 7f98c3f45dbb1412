#!/usr/bin/env bash
# Installs what is missing (Mono, Xvfb, a window manager; the SQL Server stand-in installs PostgreSQL),
# builds the program and its tests, starts the SQL Server stand-in and runs all tests under Xvfb.
set -eu
cd "$(dirname "$0")"
need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v Xvfb >/dev/null || need="$need xvfb"
command -v openbox >/dev/null || need="$need openbox"
if [ -n "$need" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
dotnet build tests/DataTrans.Tests -c Release -nologo -v q
stubs/sqlserver/start
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: *//')
export DISPLAY=:97 MONO_IOMAP=all
Xvfb :97 -screen 0 1280x1024x24 >/dev/null 2>&1 &
xvfb=$!
sleep 1
openbox >/dev/null 2>&1 &
wm=$!
trap 'kill $wm $xvfb 2>/dev/null; stubs/sqlserver/stop >/dev/null 2>&1' EXIT
timeout 1800 mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
    tests/DataTrans.Tests/bin/Release/net48/DataTrans.Tests.dll -noshadow
