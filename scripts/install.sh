#!/usr/bin/env bash
# 安装构建、测试和启动所需的 Debian 软件包 (新机器上运行一次; 已安装时很快结束)
set -e
PKGS="mono-devel mono-fastcgi-server4 libmono-sqlite4.0-cil nginx-light redis-server"
missing=""
for p in $PKGS; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
  SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
  $SUDO apt-get update -q
  DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -q $missing
fi
