#!/usr/bin/env bash
# Installs what the program, its tests and its stand-ins need on a clean Debian machine, starts PostgreSQL with the
# shops' databases and the user-service stand-in, and builds the program.
set -euo pipefail
cd "$(dirname "$0")/.."

missing=()
for package in mono-complete xvfb xauth postgresql python3; do
    dpkg -s "$package" >/dev/null 2>&1 || missing+=("$package")
done
if (( ${#missing[@]} )); then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y "${missing[@]}"
fi

bash stubs/shopdb/start.sh
bash stubs/userservice/start.sh
dotnet build OrdersManager.csproj
