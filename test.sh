#!/usr/bin/env bash
# 전체 빌드와 모든 테스트: bash test.sh
set -euo pipefail
cd "$(dirname "$0")"

# WinForms 창에는 X 디스플레이가 필요하다: 없으면 Xvfb 를 띄운다.
if [ -z "${DISPLAY:-}" ]; then
  export DISPLAY=:97
  Xvfb "$DISPLAY" -screen 0 1024x768x24 -nolisten tcp >/dev/null 2>&1 &
  XVFB_PID=$!
  trap 'kill $XVFB_PID 2>/dev/null || true' EXIT
  sleep 1
fi

dotnet build example/Example.csproj
dotnet test tests/WELVILIA.Tests.csproj
