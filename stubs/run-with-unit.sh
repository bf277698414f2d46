#!/bin/bash
# Starts the stand-in unit on COM1 in the repository root, then the editor under the serial
# shim, in one go. Arguments go to the stand-in (e.g. --model 418 --boards BB); its log is
# unit.log. The stand-in stops when the editor exits.
set -e
cd "$(dirname "$0")/.."
gcc -shared -fPIC -o stubs/serialshim.so stubs/serialshim.c -ldl
dotnet build src >/dev/null
python3 stubs/engineer_unit.py --port 1 --dir . --log unit.log "$@" &
UNIT=$!
trap 'kill $UNIT 2>/dev/null' EXIT
while [ ! -L COM1 ]; do sleep 0.2; done
LD_PRELOAD=$PWD/stubs/serialshim.so mono src/bin/Debug/net48/Engineer.exe
