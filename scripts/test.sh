#!/usr/bin/env bash
# Installs what is missing, builds, and runs the tests under Mono inside Xvfb. Xvfb runs with
# -noreset: a server that resets when its last client leaves drops connections made meanwhile,
# and Mono then fails with "Could not open display".
source "$(dirname "$0")/setup.sh"

PACKAGES=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
cd "$ROOT/tests/bin/Debug/net48"
xvfb-run -a -s "-screen 0 1280x800x24 -noreset" mono "$PACKAGES/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
    Launcher.Tests.dll -noshadow -parallel none "$@"
