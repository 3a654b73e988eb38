#!/bin/bash
# Stand-in for the installers of the scanner driver, the OCR engine and .NET Framework 4:
# writes the records they would leave in the registry (Mono's registry on disk) and the
# driver's install folder. Safe to run again. The registry is MONO_REGISTRY_PATH if set, else
# /etc/mono/registry.
set -euo pipefail

driverDir="$HOME/.local/share/GartaVanScanner"
ocrDir="$HOME/.local/share/GartaVanOCR"
machineStore="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine"

mkdir -p "$driverDir/Feeder" "$ocrDir"
if ! mkdir -p "$machineStore" 2>/dev/null || [ ! -w "$machineStore" ]; then
    echo "setup.sh: cannot write $machineStore; run as root, or export" \
        "MONO_REGISTRY_PATH=\$HOME/.mono/registry for this script and the program" >&2
    exit 1
fi

xmlEscape()
{
    local s="$1"
    s="${s//&/&amp;}"
    s="${s//</&lt;}"
    s="${s//>/&gt;}"
    s="${s//\"/&quot;}"
    printf '%s' "$s"
}

# writeKey 'Software\A\B' [name type value]... ; Mono keeps a key as a lower-case folder
# holding values.xml (type "string"); a key without values is the folder alone.
writeKey()
{
    local key="$1"
    shift
    local dir="$machineStore/$(printf '%s' "${key//\\//}" | tr '[:upper:]' '[:lower:]')"
    mkdir -p "$dir"
    if [ $# -eq 0 ]; then
        return
    fi
    {
        echo '<values>'
        while [ $# -ge 3 ]; do
            printf '<value name="%s"\ntype="%s">%s</value>\n' "$(xmlEscape "$1")" "$2" "$(xmlEscape "$3")"
            shift 3
        done
        echo '</values>'
    } > "$dir/values.xml.tmp"
    mv "$dir/values.xml.tmp" "$dir/values.xml"
}

writeKey 'Software\Torviza\ScanWizard .Doc' InstallPath string "$driverDir"
writeKey 'Software\Torviza\ABBYY FineReader Engine V11 for Torviza' \
    InstallPath string "$ocrDir" Version string "11.10.00"
# The program checks only that the Full or the Client key exists.
writeKey 'Software\Microsoft\Net Framework Setup\NDP\v4\Full'

echo "Registry records written under $machineStore; driver folder $driverDir"
