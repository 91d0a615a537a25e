#!/usr/bin/env bash
# Stand-in for Playwright's browser download, which cannot reach its servers here: places Debian's
# Chromium where Playwright looks for each browser that `install chromium` wants, at the revisions
# in the package's browsers.json, so that install finds them and the tasks launch that Chromium.
# Usage: stubs/browsers.sh PATH/TO/.playwright/package/browsers.json
set -euo pipefail

browsers_json=$1
root=${PLAYWRIGHT_BROWSERS_PATH:-$HOME/.cache/ms-playwright}

# Playwright's folder names differ between x86-64 and Arm64.
case "$(uname -m)" in
    aarch64 | arm64) suffix=linux-arm64 ;;
    *) suffix=linux64 ;;
esac

revision() {
    python3 -c 'import json, sys
print(next(b["revision"] for b in json.load(open(sys.argv[1]))["browsers"] if b["name"] == sys.argv[2]))' "$browsers_json" "$1"
}

place() { # folder, executable path inside it, target
    mkdir -p "$root/$1/$(dirname "$2")"
    ln -sfn "$3" "$root/$1/$2"
    touch "$root/$1/INSTALLATION_COMPLETE"
}

place "chromium-$(revision chromium)" "chrome-$suffix/chrome" /usr/bin/chromium
place "chromium_headless_shell-$(revision chromium-headless-shell)" \
    "chrome-headless-shell-$suffix/chrome-headless-shell" /usr/bin/chromium
place "ffmpeg-$(revision ffmpeg)" ffmpeg-linux /usr/bin/ffmpeg
