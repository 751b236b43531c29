#!/usr/bin/env bash
# run.sh: builds the harness and its example, then runs TestExecutive on the example requests
set -e
cd "$(dirname "$0")"
dotnet build
cd src/TestExecutive/bin/Debug
mono TestExecutive.exe ../../../requests ../../../REPOSITORY/ Ann20161005100000.xml Bob20161006113000.xml
