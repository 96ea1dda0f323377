#!/usr/bin/env bash
# 安装构建、测试和启动所需的 Debian 软件包 (新机器上运行一次; 已安装时很快结束)
set -e
SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
need() { local m=""; for p in "$@"; do dpkg -s "$p" >/dev/null 2>&1 || m="$m $p"; done; echo "$m"; }
updated=""
install() { # install [apt options] -- packages
  local opts=() ; while [ "$1" != "--" ]; do opts+=("$1"); shift; done; shift
  local missing; missing=$(need "$@")
  [ -z "$missing" ] && return 0
  [ -n "$updated" ] || { $SUDO apt-get update -q; updated=1; }
  DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -q "${opts[@]}" $missing
}
install -- mono-devel mono-fastcgi-server4 libmono-sqlite4.0-cil libgdiplus nginx-light redis-server
# Office 文档转换 (stubs/OfficeInterop 交给 LibreOffice)
install --no-install-recommends -- libreoffice-writer libreoffice-calc libreoffice-impress fonts-wqy-zenhei
