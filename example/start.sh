#!/usr/bin/env bash
# Builds and starts the example host site on 127.0.0.1 (the cloud replacement, the site under Debian's
# fastcgi-mono-server4 behind Debian's nginx), or stops it: example/start.sh [start|stop]
set -euo pipefail
shopt -s nullglob
EXAMPLE=$(cd "$(dirname "$0")" && pwd)
ROOT=$(dirname "$EXAMPLE")
SITE=$EXAMPLE/site
RUN=$EXAMPLE/.run
SITE_PORT=8080
FASTCGI_PORT=9191
CLOUD_PORT=8099
ORGANIZATION=example  # provisioned in the cloud replacement; the site's custom configs (example/custom) name it

stop() {
  for name in nginx fastcgi cloud; do
    if [ -f "$RUN/$name.pid" ]; then
      pid=$(cat "$RUN/$name.pid")
      kill "$pid" 2>/dev/null || true
      for _ in $(seq 1 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
      kill -9 "$pid" 2>/dev/null || true
      rm -f "$RUN/$name.pid"
    fi
  done
}

if [ "${1:-start}" = stop ]; then
  stop
  exit 0
fi

# What the start needs, installed only where missing.
if ! command -v nginx >/dev/null || ! command -v fastcgi-mono-server4 >/dev/null || ! command -v curl >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq nginx mono-fastcgi-server4 curl >/dev/null
fi

stop
# The site's bin, the plug-in's configs and views are copied afresh at each start.
# The site's own values, its *.Custom.config files (which the configuration service writes), stay: the example's are put in place
# where the site has none.
rm -rf "$SITE/bin" "$SITE/App_Config/Modules/Aldevel" "$SITE/Views" "$SITE/sitecore modules" "$SITE/layouts"
mkdir -p "$RUN" "$SITE/bin" "$SITE/App_Config/Include/Aldevel" "$SITE/App_Config/Modules/Aldevel"
find "$SITE/App_Config/Include/Aldevel" -type f ! -name '*.Custom.config' -delete
cp -n "$EXAMPLE"/custom/*.Custom.config "$SITE/App_Config/Include/Aldevel/"
dotnet build "$ROOT/Aldevel.sln" -c Release -nologo -clp:ErrorsOnly -v q
# The site's bin: every built assembly of the plug-in and the host stand-in (the tests' aside), and the plug-in's
# documentation files, which its Swagger documents read.
find "$ROOT" -path "$ROOT/tests" -prune -o -path "$ROOT/.slots" -prune -o -path '*/bin/Release/*' \( -name '*.dll' -o -name '*.exe' -o -name 'Aldevel.*.xml' \) -print \
  | awk -F/ '!seen[$NF]++' | xargs -r cp -t "$SITE/bin"
# The plug-in's configs, those shipped at the root and by each part, where its ConfigFolderPathResolver finds them on this host
# version: App_Config/Modules/Aldevel, but the custom ones (".custom." in the name) in App_Config/Include/Aldevel.
for file in "$ROOT"/App_Config/Include/Aldevel/* "$ROOT"/*/App_Config/Include/Aldevel/*; do
  case "$(basename "${file,,}")" in
    *.custom.*) cp "$file" "$SITE/App_Config/Include/Aldevel/" ;;
    *) cp "$file" "$SITE/App_Config/Modules/Aldevel/" ;;
  esac
done
# The parts' views (Views/...), rendered by the host stand-in's MVC part.
cp -r "$ROOT"/*/Views "$SITE/"
# The parts' web pages and user controls (sitecore modules/Web/...), under the paths the code names.
cp -r "$ROOT"/*/"sitecore modules" "$SITE/"
# The legacy UI's user controls (layouts/...).
cp -r "$ROOT"/*/layouts "$SITE/"

export MONO_IOMAP=all
cd "$RUN"
nohup mono "$SITE/bin/CloudPlatform.exe" 127.0.0.1 "$CLOUD_PORT" "$ORGANIZATION" >cloud.log 2>&1 &
echo $! >cloud.pid
nohup fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FASTCGI_PORT >fastcgi.log 2>&1 &
echo $! >fastcgi.pid
sed -e "s|@RUN@|$RUN|g" -e "s|@SITE@|$SITE|g" -e "s|@SITE_PORT@|$SITE_PORT|g" -e "s|@FASTCGI_PORT@|$FASTCGI_PORT|g" \
  "$EXAMPLE/nginx.conf" >"$RUN/nginx.conf"
nginx -p "$RUN" -c "$RUN/nginx.conf"

# The first request starts the host (config load, initialize).
for _ in $(seq 1 120); do
  if [ "$(curl -s -m 10 -o /dev/null -w '%{http_code}' "http://127.0.0.1:$SITE_PORT/host.aspx")" = 200 ]; then
    echo "Site: http://127.0.0.1:$SITE_PORT/host.aspx  cloud replacement: http://127.0.0.1:$CLOUD_PORT/"
    exit 0
  fi
  sleep 1
done
echo "The site did not answer; see $RUN/*.log" >&2
exit 1
