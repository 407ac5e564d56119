#!/bin/bash
# Runs the start command, each case in a fresh HOME with the key and install folder kit/
cd "$(dirname "$0")/.." || exit 1
exe=$PWD/bin/PostInstall.exe
key=$(sed -n 's/.*strKeyName *= *@"\(.*\)";/\1/p' src/Form1.cs | tr 'A-Z\\' 'a-z/')
dir=$(sed -n 's/.*strShortcutDir *= *@"\(.*\)";/\1/p' src/Form1.cs | tr '\\' /)
root=$(mktemp -d)
trap 'rm -rf "$root"' EXIT
passed=0
failed=0

# setup TYPE: a fresh HOME whose key has InstallationType TYPE
setup()
{
	HOME=$(mktemp -d -p "$root")
	mkdir -p "$HOME/.mono/registry/CurrentUser/$key" "$HOME/kit/SDK Installer"
	printf '<values><value name="InstallationLocation" type="string">%s</value>
<value name="InstallationType" type="string">%s</value></values>' "$HOME/kit/" "$1" \
		> "$HOME/.mono/registry/CurrentUser/$key/values.xml"
}

run()
{
	out=$(MONO_IOMAP=all mono "$exe" "$1" 2>&1)
}

check()
{
	if eval "$2"
	then
		passed=$((passed + 1))
	else
		failed=$((failed + 1))
		echo "FAIL: $1; printed: $out"
	fi
}

# linked MENU OTHER: the link lies in MENU, Explorer opened kit/, no OTHER was made
linked()
{
	[ "$(head -n 1 "$HOME/$1${dir}SamplePages.mcl.lnk")" = "$HOME/kit/HTML Templates/SamplePages.mcl" ] &&
		[ "$out" = "open $HOME/kit/" ] && [ ! -e "$HOME/$2" ]
}

# refused ARG [GONE]: with ARG and no GONE, it prints and makes nothing
refused()
{
	setup 1
	[ -z "$2" ] || rm -r "${HOME:?}/$2"
	run "$1"
	[ -z "$out" ] && [ ! -e "$HOME/Start Menu" ] && [ ! -e "$HOME/All Users" ]
}

setup 1
run /finishInstall
check "all users" 'linked "All Users/Start Menu" "Start Menu"'
setup 0
run /finishInstall
check "current user" 'linked "Start Menu" "All Users"'
check "quiet refusals" 'refused /finish && refused /finishInstall .mono && refused /finishInstall kit'

echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
