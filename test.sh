#!/usr/bin/env bash
# Builds and starts the site on loopback (start.sh), runs the tests through it over HTTP, stops what it started.
cd "$(dirname "$0")"
U=http://127.0.0.1:8080
S=src/Scripts
passed=0; failed=0
check() { if eval "$2"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi; }
combine() { curl -s "$U/ScriptsManager.aspx?action=doCombine&files=$1&option=$2"; }
#packed script's last line run in node: what the test files' functions give
run() { (tail -n 1 "$1"; echo 'console.log(tA(1) + tJson())') | node; }
lastLine='f => require("fs").readFileSync(f, "utf8").trimEnd().split("\n").pop()'

mkdir -p run $S
printf 'function tA(a) {\n    // comment\n    var longName = a + 1;\n    return longName * 2;\n}\n' > $S/t_a.js
echo "function tJson() { return \"it's|ok\"; }" > $S/json2.js
echo 'var tMin = 1;' > $S/x.min.js
setsid ./start.sh > run/test-start.log 2>&1 &
pid=$!
trap 'kill -- -$pid 2>/dev/null; rm -f $S/t_a.js $S/json2.js $S/x.min.js' EXIT
for i in $(seq 600); do curl -sf -o /dev/null $U/ShowInIframe.aspx && break; kill -0 $pid 2>/dev/null || break; sleep 1; done

p=$(curl -s "$U/ShowInIframe.aspx?url=http%3A%2F%2F127.0.0.1%2Fa%3Fb%3D1%26c%3D2")
check "ShowInIframe: iframe shows url" '[[ $p == *"src=\"http://127.0.0.1/a?b=1&amp;c=2\""* ]]'
p=$(curl -s "$U/ShowInIframe.aspx")
check "ShowInIframe: no url, no src" '[[ $p == *"<iframe"* && $p != *"src="* ]]'
p=$(curl -s "$U/ShowInIframe.aspx?url=javascript%3Avoid(0)")
check "ShowInIframe: not http(s), no src" '[[ $p == *"<iframe"* && $p != *"src="* ]]'

m=$(combine "t_a.js%7C%7C%7Cjson2.js" 1)
cp $S/script.js run/script1.js
check "doCombine 1: size, jQuery first, files minified" '[[ $m == *執行成功*壓縮後大小*B* && $(head -c 12 run/script1.js) == "/*! jQuery v" && $(run run/script1.js) == "4it'"'"'s|ok" ]] && ! tail -n 1 run/script1.js | grep -q longName'
m=$(combine "t_a.js%7C%7C%7Cjson2.js" 4)
check "doCombine 4: packed eval gives back the minified code" '[[ $m == *執行成功* ]] && ! cmp -s run/script1.js $S/script.js && [[ $(run $S/script.js) == "4it'"'"'s|ok" ]] && node -e "const l = $lastLine; process.exit(eval(l(\"$S/script.js\").replace(/^eval\(/, \"(\")) === l(\"run/script1.js\") ? 0 : 1)"'
n=$(grep -c UnauthorizedAccessException src/App_Data/ErrorLog.txt 2>/dev/null)
m=$(combine "..%2FWeb.config" 1)
check "doCombine: file outside Scripts fails and is logged" '[[ $m == *執行失敗* && $(grep -c UnauthorizedAccessException src/App_Data/ErrorLog.txt) -gt ${n:-0} ]]'

p=$(curl -s $U/ScriptsManager.aspx)
check "ScriptsManager: lists names, not script.js or .min" '[[ $p == *">t_a.js</label>"* && $p == *合併壓縮* && $p != *"script.js<"* && $p != *x.min.js* ]]'
check "ScriptsManager: json2.js pre-checked" 'grep -q "checked='"'"'checked'"'"'[^>]*/json2.js'"'"'" <<< "$p"'

echo "$passed passed, $failed failed"
[ $failed -eq 0 ]
