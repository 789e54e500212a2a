#!/usr/bin/env bash
# Starts the launcher in a fresh game folder (run/game) holding the game client and file checker
# stand-ins, with the web host stand-in serving run/host on 127.0.0.1:18080 until it exits.
source "$(dirname "$0")/setup.sh"

rm -rf "$ROOT/run"
mkdir -p "$ROOT/run/game"
cp "$ROOT"/bin/Debug/net48/* "$ROOT/run/game/"
mono "$ROOT/stubs/webhost/bin/Debug/net48/webhost.exe" "$ROOT/run/host" http://127.0.0.1:18080/ \
    "$ROOT/stubs/game/bin/Debug/net48/game.exe" "$ROOT/run/game"

python3 -m http.server --bind 127.0.0.1 18080 --directory "$ROOT/run/host" >"$ROOT/run/host.log" 2>&1 &
HOST_PID=$!
trap 'kill $HOST_PID 2>/dev/null' EXIT
sleep 1

cd "$ROOT/run/game"
if [ -n "$DISPLAY" ]; then
    mono Launcher.exe
else
    xvfb-run -a -s "-screen 0 1280x800x24 -noreset" mono Launcher.exe
fi
