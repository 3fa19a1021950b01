#!/usr/bin/env bash
# Starts the program with its stand-ins: PostgreSQL with the shops' databases and the user-service stand-in.
# Runs under Xvfb where there is no display.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh
export MONO_IOMAP=all
if [[ -n "${DISPLAY:-}" ]]; then
    exec mono bin/Debug/net48/OrdersManager.exe
else
    exec xvfb-run -a mono bin/Debug/net48/OrdersManager.exe
fi
