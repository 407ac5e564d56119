// Stand-in for the Windows shell, built as libshell32.so: Start menus are folders under
// $HOME, a shell link is a text file of its target and description.
#include <algorithm>
#include <codecvt>
#include <cstdlib>
#include <fstream>
#include <iostream>
#include <locale>
#include <string>
#include "shlobj.h"

static std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t>	utf8;

// A Windows path as a Linux one: UTF-8, with / for each backslash
static std::string StrPath(LPCWSTR wszPath)
{
	std::string	str = utf8.to_bytes(wszPath);
	std::replace(str.begin(), str.end(), '\\', '/');
	return str;
}

class ShellLink final : public IShellLinkW, public IPersistFile
{
	DWORD	cRef = 1;
	std::string	strPath, strDesc;

public:
	HRESULT WINAPI QueryInterface(REFIID riid, LPVOID *ppv)
	{
		if (IID_IPersistFile != riid)
		{
			return E_FAIL;
		}
		cRef++;
		*ppv = static_cast<IPersistFile *>(this);
		return S_OK;
	}

	DWORD WINAPI Release()
	{
		if (0 == --cRef)
		{
			delete this;
			return 0;
		}
		return cRef;
	}

	HRESULT WINAPI SetPath(LPCWSTR wszFile)
	{
		strPath = StrPath(wszFile);
		return S_OK;
	}

	HRESULT WINAPI SetDescription(LPCWSTR wszName)
	{
		strDesc = utf8.to_bytes(wszName);
		return S_OK;
	}

	HRESULT WINAPI Save(LPCWSTR wszFileName, BOOL)
	{
		std::ofstream	of(StrPath(wszFileName));
		of << strPath << '\n' << strDesc << '\n';
		return of ? S_OK : E_FAIL;
	}
};

HRESULT WINAPI CoCreateInstance(REFCLSID rclsid, IUnknown *, DWORD, REFIID riid, LPVOID *ppv)
{
	if ((CLSID_ShellLink != rclsid) || (IID_IShellLinkW != riid))
	{
		return E_FAIL;
	}
	*ppv = static_cast<IShellLinkW *>(new ShellLink());
	return S_OK;
}

HRESULT WINAPI SHGetFolderPathW(HWND, int csidl, HANDLE, DWORD, LPWSTR wszPath)
{
	std::string	str = getenv("HOME");
	str += (CSIDL_COMMON_STARTMENU == csidl) ? "/All Users/Start Menu" : "/Start Menu";
	lstrcpynW(wszPath, utf8.from_bytes(str).c_str(), MAX_PATH);
	return S_OK;
}

LPWSTR WINAPI lstrcpynW(LPWSTR wszTo, LPCWSTR wszFrom, int iMax)
{
	wszTo[std::u16string(wszFrom).copy(wszTo, iMax - 1)] = 0;
	return wszTo;
}

// Takes Mono's default ANSI strings, UTF-8 here, and prints what the shell would do
extern "C" int WINAPI ShellExecute(HWND, const char *szOperation, const char *szFile, const char *, const char *, int)
{
	std::cout << szOperation << ' ' << szFile << std::endl;
	return 33;	// above 32 is success
}
