#!/usr/bin/env bash
# Runs CMD... with the device stand-in (stubs/Device) linked through socat as the pseudo-terminal
# /dev/ttyUSB0. CMD runs in a private mount namespace with a tmpfs over /sys/class, so that
# System.IO.Ports lists the /dev names (a pseudo-terminal has no kernel driver entry there).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
dotnet build "$here/Device" -v q -nologo >&2
socat PTY,link=/dev/ttyUSB0,raw,echo=0 EXEC:"dotnet $here/Device/bin/Debug/net10.0/Device.dll" &
socat_pid=$!
trap 'kill $socat_pid 2>/dev/null || true' EXIT
for _ in $(seq 100); do [ -e /dev/ttyUSB0 ] && break; sleep 0.1; done
unshare -m sh -c 'mount -t tmpfs none /sys/class && exec "$@"' sh "$@"
