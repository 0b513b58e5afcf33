#!/usr/bin/env bash
# Runs the register stand-in (stubs/register) on a pseudo-terminal pair, and stops what it started.
#   kkm.sh COMMAND...               builds the modem-lines preload library and runs COMMAND with it
#   kkm.sh --state FILE             starts socat and the stand-in; prints "port: PATH", the end the
#                                   driver opens; the stand-in reads its own frames from stdin
#   kkm.sh --state FILE COMMAND...  the same, and runs COMMAND with the library and KKM_PORT=PATH
# Needs socat, gcc, mono and a built stubs/register (dotnet build).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
lib="$here/bin/libmodemlines.so"
mkdir -p "$here/bin"
[ "$lib" -nt "$here/modemlines.c" ] || gcc -shared -fPIC -O2 -o "$lib" "$here/modemlines.c" -ldl
export LD_PRELOAD="$lib${LD_PRELOAD:+:$LD_PRELOAD}"

if [ "${1:-}" != "--state" ]; then
    exec "$@"
fi
state="$(cd "$(dirname "$2")" && pwd)/$(basename "$2")"
shift 2
line="$(mktemp -d)"
pids=()
cleanup() { kill "${pids[@]}" 2>/dev/null || true; wait 2>/dev/null || true; rm -rf "$line"; }
trap cleanup EXIT
trap 'exit 1' INT TERM
socat pty,raw,echo=0,link="$line/kkm" pty,raw,echo=0,link="$line/register" &
pids+=($!)
for _ in $(seq 50); do [ -e "$line/kkm" ] && [ -e "$line/register" ] && break; sleep 0.1; done
# Keeps the driver's end open, so that socat stays up while the driver closes and reopens the port.
exec 3<>"$line/kkm"
export KKM_PORT="$line/kkm"
echo "port: $KKM_PORT"
if [ $# -eq 0 ]; then
    mono "$here/bin/Debug/net48/Register.exe" "$line/register" "$state"
else
    if [ -t 0 ]; then
        mono "$here/bin/Debug/net48/Register.exe" "$line/register" "$state" 0<&0 &
    else
        # Without a terminal, the stand-in reads an empty input that stays open as long as COMMAND runs.
        mkfifo "$line/in"
        mono "$here/bin/Debug/net48/Register.exe" "$line/register" "$state" 0<>"$line/in" &
    fi
    pids+=($!)
    "$@"
fi
