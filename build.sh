#!/usr/bin/env bash
# Installs what is missing, restores and builds: the packer stand-in into src/bin, jQuery into src/Scripts.
set -e
cd "$(dirname "$0")"
need=""
for p in mono-fastcgi-server4 mono-mcs nginx-light; do dpkg -s $p >/dev/null 2>&1 || need="$need $p"; done
if [ -n "$need" ]; then apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $need; fi
dotnet build stubs -c Release -o src/bin -nologo -v q
npm ci --no-audit --no-fund
mkdir -p src/Scripts
cp node_modules/jquery/dist/jquery.min.js src/Scripts/jquery-core.min.js
cp node_modules/jquery-ui/dist/jquery-ui.min.js src/Scripts/jquery-ui.min.js
