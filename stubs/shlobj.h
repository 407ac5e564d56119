// Stand-in for the Windows shell: what PostInstall2.cpp uses of <shlobj.h> and COM
#pragma once
#include "windows.h"

enum { CSIDL_STARTMENU, CSIDL_COMMON_STARTMENU, SHGFP_TYPE_CURRENT = 0, CLSCTX_INPROC_SERVER = 1 };
enum { CLSID_ShellLink, IID_IShellLinkW, IID_IPersistFile };

struct IShellLinkW : IUnknown
{
	virtual HRESULT WINAPI SetPath(LPCWSTR) = 0;
	virtual HRESULT WINAPI SetDescription(LPCWSTR) = 0;
};

struct IPersistFile : IUnknown
{
	virtual HRESULT WINAPI Save(LPCWSTR, BOOL) = 0;
};

HRESULT WINAPI SHGetFolderPathW(HWND, int, HANDLE, DWORD, LPWSTR);
HRESULT WINAPI CoCreateInstance(REFCLSID, IUnknown *, DWORD, REFIID, LPVOID *);
