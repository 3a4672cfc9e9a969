#!/usr/bin/env bash
# Stand-in for installing RALVIRIX Conference Center, which can't be had here:
#   bash stubs/rcc-install.sh DIR [VERSION]
# lays out a fresh installation of VERSION (by default 1.4.1.0) with its registry in DIR/registry,
# the folder to give the tool as MONO_REGISTRY_PATH, and its files in DIR/install.
set -euo pipefail
dir=$(realpath -m "$1")
mkdir -p "$dir"
{ cat "$(dirname "$0")/RccInstall.cs"; echo "RccInstall.Lay(\"$dir\", \"${2:-1.4.1.0}\");"; } |
    MONO_REGISTRY_PATH="$dir/registry" csharp
