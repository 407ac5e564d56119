// Stand-in for the Windows shell: what PostInstall2.cpp uses of <windows.h>
#pragma once
#include <cstddef>

#define WINAPI
#define __declspec(x)	__attribute__((visibility("default")))
#define MAX_PATH	260
#define TRUE	1
#define S_OK	0
#define E_FAIL	((HRESULT)0x80004005)
#define SUCCEEDED(hr)	((hr) >= 0)

typedef int	BOOL, HRESULT, REFIID, REFCLSID;
typedef unsigned int	DWORD;
typedef void	*HANDLE, *HWND, *LPVOID;
typedef char16_t	WCHAR, *LPWSTR;	// Mono passes LPWStr strings as UTF-16
typedef const WCHAR	*LPCWSTR;

struct IUnknown
{
	virtual HRESULT WINAPI QueryInterface(REFIID, LPVOID *) = 0;
	virtual DWORD WINAPI Release() = 0;
};

LPWSTR WINAPI lstrcpynW(LPWSTR, LPCWSTR, int);
