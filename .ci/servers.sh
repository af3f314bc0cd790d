#!/usr/bin/env bash
# Starts the local servers that the tests and manual runs use, all on 127.0.0.1:
#   HTTP  8765  python3 http.server over /tmp/hta-http (update XML for the updater)
#   FTP/FTPS 2121 and SFTP 2222 for the test user (see below)
set -euo pipefail

# --- HTTP server for the updater ---
mkdir -p /tmp/hta-http
if ! (exec 3<>/dev/tcp/127.0.0.1/8765) 2>/dev/null; then
    nohup python3 -m http.server --bind 127.0.0.1 8765 --directory /tmp/hta-http >/tmp/hta-http.log 2>&1 &
fi

# --- FTP, FTPS and SFTP ---
