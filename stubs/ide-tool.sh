#!/bin/sh
# Stand-in for the IDE tools (devenv.exe, rascal.exe, ...) that the installer starts: appends its
# own file name and its arguments, one line a call, to the file that IDE_TOOL_LOG names.
echo "$(basename "$0") $*" >> "$IDE_TOOL_LOG"
