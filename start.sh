#!/usr/bin/env bash
# Starts the site at http://127.0.0.1:PORT/ (default 8080): creates App_Data/Project_Website.db
# from App_Data/schema.sql when it is missing, then runs fastcgi-mono-server4 (on PORT+1) and
# nginx, both on 127.0.0.1, in the foreground. Ctrl-C ends both.
# SITE names the site folder (default: src beside this script, built with dotnet build).
set -eu
PORT=${1:-8080}
FCGI_PORT=$((PORT + 1))
SITE=$(cd "${SITE:-$(dirname "$0")/src}" && pwd)
RUN=$(mktemp -d)
chmod 755 "$RUN" # nginx workers, which drop root, write request bodies under it
[ -f "$SITE/App_Data/Project_Website.db" ] || sqlite3 "$SITE/App_Data/Project_Website.db" < "$SITE/App_Data/schema.sql"
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN/body;
  fastcgi_temp_path $RUN/fastcgi;
  client_max_body_size 10m;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT &
FCGI=$!
nginx -c "$RUN/nginx.conf" &
NGINX=$!
trap 'kill $FCGI $NGINX 2>/dev/null; wait; rm -rf "$RUN"' EXIT INT TERM
echo "Site at http://127.0.0.1:$PORT/"
wait -n
