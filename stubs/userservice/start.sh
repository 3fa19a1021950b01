#!/usr/bin/env bash
# Starts the user-service stand-in (server.py) in the background on localhost, unless it already answers.
# USERSERVICE_PORT (default 7071) and USERSERVICE_STATE (default <tmp>/userservice/state.json) are passed on.
set -euo pipefail
cd "$(dirname "$0")"
port="${USERSERVICE_PORT:-7071}"
state="${USERSERVICE_STATE:-${TMPDIR:-/tmp}/userservice/state.json}"
answers() { (exec 3<>"/dev/tcp/localhost/$port") 2>/dev/null; }
answers && exit 0
mkdir -p "$(dirname "$state")"
USERSERVICE_PORT="$port" USERSERVICE_STATE="$state" nohup python3 server.py >"$(dirname "$state")/server.log" 2>&1 &
echo $! >"$(dirname "$state")/server.pid"
for _ in $(seq 50); do answers && exit 0; sleep 0.1; done
echo "user-service stand-in did not start, see $(dirname "$state")/server.log" >&2
exit 1
