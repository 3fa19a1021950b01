#!/usr/bin/env bash
# Installs what is missing, starts PostgreSQL and the stand-ins, builds, and runs all tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh
MONO_IOMAP=all xvfb-run -a dotnet test tests/OrdersManager.Tests
