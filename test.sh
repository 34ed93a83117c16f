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
dotnet build stubs/SqlServer/SqlServer.csproj

# DBManager 테스트용 SQL Server 대용(stubs/SqlServer)을 루프백에 띄운다.
export WELVILIA_SQL_PORT=${WELVILIA_SQL_PORT:-1433}
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll "$WELVILIA_SQL_PORT" &
SQL_PID=$!
trap 'kill $SQL_PID ${XVFB_PID:-} 2>/dev/null || true' EXIT
for _ in $(seq 50); do
  (exec 3<>"/dev/tcp/127.0.0.1/$WELVILIA_SQL_PORT") 2>/dev/null && break
  sleep 0.2
done

dotnet test tests/WELVILIA.Tests.csproj
