#!/usr/bin/env bash
# Installs what a clean machine lacks to build, test and run the program here, builds it, and puts
# the stand-ins for kernel32 and Playwright's browser download in place. Safe to run again; quiet
# on success.
set -euo pipefail
cd "$(dirname "$0")/.."

packages=(mono-complete xvfb xauth chromium xdg-utils libgdiplus fonts-comfortaa gcc python3)
missing=$(for package in "${packages[@]}"; do dpkg -s "$package" > /dev/null 2>&1 || echo "$package"; done)
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing > /dev/null
fi

# Mono looks for "kernel32" as libkernel32.so in the machine's library path.
gcc -shared -fPIC -O2 -o /usr/local/lib/libkernel32.so stubs/kernel32.c
ldconfig

# The links open in Debian's Chromium, which starts as root (as here) only without its sandbox.
echo '[ "$(id -u)" != 0 ] || export CHROMIUM_FLAGS="$CHROMIUM_FLAGS --no-sandbox"' > /etc/chromium.d/root-no-sandbox

dotnet build -nologo -v q GalmeTecGoogleWorkspace.sln > /tmp/galmetec-build.log || { cat /tmp/galmetec-build.log; exit 1; }
bash stubs/browsers.sh GalmeTecGoogleWorkspaceUI/bin/Debug/net48/.playwright/package/browsers.json
