# Sourced by test.sh and start.sh: installs what is missing (Mono, Xvfb, gcc) from Debian,
# builds the launcher, its tests and the stand-ins, and sets Mono's environment for them.
set -e
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)

need=""
command -v mono >/dev/null || need="$need mono-devel"
command -v xvfb-run >/dev/null || need="$need xvfb"
command -v xauth >/dev/null || need="$need xauth"
command -v gcc >/dev/null || need="$need gcc"
if [ -n "$need" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi

for project in tests/Launcher.Tests.csproj stubs/webkit/mono-webkit.csproj stubs/game/game.csproj; do
    dotnet build -nologo -v q "$ROOT/$project" >/dev/null || dotnet build -nologo -v q "$ROOT/$project"
done

# The Win32 stand-in, and a Mono config that maps user32, gdi32 and kernel32 to it; the rest of
# the system config stays, as System.Drawing needs it.
gcc -shared -fPIC -o "$ROOT/bin/libwin32stub.so" "$ROOT/stubs/win32/win32.c" -l:libgdiplus.so.0
sed -e '/gdi32/d' -e '/<\/configuration>/d' /etc/mono/config > "$ROOT/bin/mono.config"
for dll in user32.dll gdi32.dll kernel32.dll; do
    echo "	<dllmap dll=\"$dll\" target=\"$ROOT/bin/libwin32stub.so\" />" >> "$ROOT/bin/mono.config"
done
echo "</configuration>" >> "$ROOT/bin/mono.config"

export MONO_CONFIG="$ROOT/bin/mono.config"
export MONO_BROWSER_ENGINE=webkit
export MONO_PATH="$ROOT/stubs/webkit/bin/Debug/net48"
