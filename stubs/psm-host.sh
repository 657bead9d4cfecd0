#!/usr/bin/env bash
# Stand-in for the PlayStation Mobile host: the device maps /Application to the app's folder and /Documents to its
# save folder. This points /Application at this checkout's src/ (re-pointed each run), makes /Documents if it is
# missing, then runs its arguments as a command.
set -e
top="$(cd "$(dirname "$0")/.." && pwd)"
ln -sfn "$top/src" /Application
mkdir -p /Documents
exec "$@"
