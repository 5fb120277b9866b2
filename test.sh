#!/usr/bin/env bash
# Builds RegTradeScript and runs it as a user would, on stubs/regsvr32.exe, once for each outcome.
cd "$(dirname "$0")" && set -o pipefail
P=src/Create-DLL-TradeScript-Installer/RegScript_old_version
dotnet build $P -v q -nologo || exit 1
bin=$PWD/$P/bin/Debug/net10.0/RegTradeScript pass=0 fail=0
new() { d=$(mktemp -d); mkdir $d/c; p="$d/c\\ITInvest\\SmartX™\\plugins"; export XDG_CONFIG_HOME=$d/c REGSVR32_LOG=$d/log; }
check() { # check NAME PATH PATTERN [LOG]: runs it with a key piped in; passes when it ends, its output matches PATTERN and the log holds LOG
  out=$(echo | PATH=$2 timeout 30 script -qec "$bin" /dev/null | tr -d '\r') && [[ $out == $3 && $(cat $d/log 2>/dev/null) == "${4-}" ]] &&
    ((++pass)) || { ((++fail)); echo "FAIL: $1: $out"; }
}
s=$PWD/stubs:$PATH
new; mkdir -p "$p/a/b"; echo MZ >"$p/a/Other.dll"; echo MZ >"$p/a/b/TradeScript.dll"
check registers "$s" '!(*was not found*|*Press any key*)' "$p/a/b/TradeScript.dll"
new; mkdir -p "$p/a"; echo MZ >"$p/a/Other.dll"
check 'no TradeScript.dll' "$s" "*File 'TradeScript.dll' was not found*Press any key to continue...*"
new; check 'no plugins folder' "$s" '*Could not find a part of the path*Press any key to continue...*'
new; mkdir "$p"; echo XX >"$p/TradeScript.dll"
check 'not a DLL' "$s" '*was not found*'
new; mkdir "$p"; echo MZ >"$p/TradeScript.dll"
check 'no regsvr32.exe' "$PATH" '*regsvr32.exe*was not found*'
echo "$pass passed, $fail failed"; ((!fail))
