#!/usr/bin/env bash
# Starts the program here: the Admin Console stand-in on a free loopback port, then the built exe
# under Mono (and Xvfb when there is no display), pointed at the stand-in through environment
# variables. Arguments are passed on: `bash stubs/start.sh install` runs the install command.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)

port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
python3 "$root/stubs/admin_console.py" "$port" &
server=$!
trap 'kill $server' EXIT
until (: > "/dev/tcp/127.0.0.1/$port") 2> /dev/null; do sleep 0.1; done

url=http://127.0.0.1:$port
export GoogleWorkspace__Url=$url/ GoogleWorkspace__CreateHostUrl=$url/hosts
export GoogleWorkspace__CreateComplianceUrl=$url/compliance GoogleWorkspace__DefineSmtpRelayUrl=$url/relay
export GoogleWorkspace__AutoLogin=true GoogleWorkspace__Login=admin@example.com GoogleWorkspace__Password=stand-in
export GalmeTecConfiguration__RegionsUrl=$url/regions.json

# appsettings.json is read from the current folder.
cd "$root/GalmeTecGoogleWorkspaceUI/bin/Debug/net48"
if [ -n "${DISPLAY:-}" ]; then
    mono GalmeTecGoogleWorkspaceUI.exe "$@"
else
    xvfb-run -a mono GalmeTecGoogleWorkspaceUI.exe "$@"
fi
