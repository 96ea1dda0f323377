#!/usr/bin/env bash
# 启动网站: 构建, 数据库不存在时按 db/schema.sql 创建, 启动 redis-server, fastcgi-mono-server4 和 nginx (127.0.0.1)
# 用法: scripts/start.sh [端口, 默认 8080]      Ctrl-C 停止
#   SKIP_BUILD=1  不构建 (测试已构建过)      FRESH_DB=1  重新按 db/schema.sql 建库 (测试用, 会删掉原有数据)
set -e
cd "$(dirname "$0")/.."
ROOT=$(pwd)
PORT=${1:-${PORT:-8080}}
FCGI_PORT=$((PORT + 1000))
REDIS_PORT=${REDIS_PORT:-6379}
SITE=$ROOT/GARMEREL.Web/site
RUN=$ROOT/run
mkdir -p "$RUN" "$SITE/App_Data"
# 网站上传和生成文件的目录 (代码直接往里写)
for d in AD Campaign CardReader ExamImportWord ExamXml ExcelTemp Face Img/ranking Live LiveTelecast Moive News/Img/fengmian \
         RaisePlanImg Review SharesFiles htm math movie zhengshu/Images; do mkdir -p "$SITE/Resources/$d"; done

[ -n "$SKIP_BUILD" ] || dotnet build GARMEREL.Web/GARMEREL.Web.csproj -nologo -v q

DB=$SITE/App_Data/garmerel.db
[ -z "$FRESH_DB" ] || rm -rf "$DB" "$DB-wal" "$DB-shm" "$SITE/Resources/htm"
if [ ! -f "$DB" ]; then
  echo "creating database $DB from db/schema.sql"
  # 小加载器: 通过 SQL Server 替身 (stubs/SqlServerLite) 执行 T-SQL 建表脚本
  echo 'class SchemaLoad { static void Main(string[] a) { for (int i = 1; i < a.Length; i++) SqlServerLite.SchemaLoader.Run(a[0], a[i]); } }' >"$RUN/SchemaLoad.cs"
  mcs -nologo -r:"$SITE/bin/Stubs.dll" -r:Mono.Data.Sqlite -out:"$RUN/SchemaLoad.exe" "$RUN/SchemaLoad.cs"
  rm -f "$DB.tmp"
  MONO_PATH="$SITE/bin" mono "$RUN/SchemaLoad.exe" "$DB.tmp" "$ROOT/db/schema.sql" "$ROOT/db/t1_schema.sql"
  mv "$DB.tmp" "$DB"
fi

pids=()
cleanup() { for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done; wait 2>/dev/null; echo "stopped"; }
trap cleanup EXIT INT TERM

if ! redis-cli -p "$REDIS_PORT" ping >/dev/null 2>&1; then
  redis-server --port "$REDIS_PORT" --bind 127.0.0.1 --save "" --dir "$RUN" >"$RUN/redis.log" 2>&1 &
  pids+=($!)
fi
# 新数据库时, 清掉 redis 里旧数据的缓存
[ -z "$FRESH_DB" ] || { for i in $(seq 1 20); do redis-cli -p "$REDIS_PORT" ping >/dev/null 2>&1 && break; sleep 0.5; done; redis-cli -p "$REDIS_PORT" flushall >/dev/null; }

MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT >"$RUN/fastcgi.log" 2>&1 &
pids+=($!)

# Debian 的 fastcgi_params 把 HTTP_HOST 设成 $host (不带端口); 站点按 HTTP_HOST 回取自己的页面 (APPH5/AppH5Location.ashx),
# 所以用去掉这一行的副本, 下面另给带端口的 HTTP_HOST
grep -v "HTTP_HOST" /etc/nginx/fastcgi_params >"$RUN/fastcgi_params"

# 以启动者本人运行 worker: root 启动时 worker 默认换成别的用户, 进不了私有 (0700) 目录里的网站和请求体临时目录
cat >"$RUN/nginx.conf" <<CONF
user $(id -un) $(id -gn);
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 256; }
http {
  include /etc/nginx/mime.types;
  access_log $RUN/nginx-access.log;
  client_max_body_size 200m;
  client_body_temp_path $RUN/body; fastcgi_temp_path $RUN/fastcgi; proxy_temp_path $RUN/proxy;
  uwsgi_temp_path $RUN/uwsgi; scgi_temp_path $RUN/scgi;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    index Frame/Login.aspx;
    location / {
      include $RUN/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_param HTTP_HOST \$host:\$server_port;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF
nginx -c "$RUN/nginx.conf" -g "daemon off;" &
pids+=($!)

for i in $(seq 1 60); do
  curl -sf -o /dev/null "http://127.0.0.1:$PORT/Frame/Login.aspx" && break
  sleep 1
done
echo "GARMEREL is running at http://127.0.0.1:$PORT/Frame/Login.aspx  (Ctrl-C stops it)"
wait
