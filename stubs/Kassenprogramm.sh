#!/bin/sh
# Stand-in for the till programs (X3000.exe, Kassa.exe, KDisp.exe ...) that ModulModel.Start
# starts from the Kassenverzeichnis; the real programs are outside this library. Copied there
# under the name the code looks for, it appends the arguments it was started with, as one line,
# to started.txt in its working directory.
echo "$*" >> started.txt
