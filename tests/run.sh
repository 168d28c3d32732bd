#!/usr/bin/env bash
# Builds the solution and runs every test under Mono, with pcscd (and its virtual reader)
# running for the card tests: started here where it is not running, and stopped again.
set -eu
cd "$(dirname "$0")/.."
dotnet build All.slnx
started=""
if ! pgrep -x pcscd >/dev/null; then
  mkdir -p /run/pcscd
  pcscd --foreground >/dev/null 2>&1 &
  started=$!
  for i in $(seq 50); do [ -S /run/pcscd/pcscd.comm ] && break; sleep 0.1; done
fi
stop() { if [ -n "$started" ]; then kill "$started"; fi; }
trap stop EXIT
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" tests/bin/Debug/net48/Tests.dll -noshadow
