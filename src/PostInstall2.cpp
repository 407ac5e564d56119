// PostInstall2.cpp : the native helper that Form1 imports as PostInstall2.dll
#include <windows.h>
#include <shlobj.h>

// wszPath gets the all-users Start menu when bCommon, else the user's, at most iPathLen
// characters with the terminator
extern "C" __declspec(dllexport) HRESULT WINAPI GetStartMenu(BOOL bCommon, LPWSTR wszPath, int iPathLen)
{
	WCHAR	wszFolder[MAX_PATH];
	HRESULT	hr = SHGetFolderPathW(NULL, bCommon ? CSIDL_COMMON_STARTMENU : CSIDL_STARTMENU, NULL, SHGFP_TYPE_CURRENT, wszFolder);
	if (SUCCEEDED(hr))
	{
		lstrcpynW(wszPath, wszFolder, iPathLen);
	}
	return hr;
}

// Saves a shell link to wszPathObj at wszFullPath
extern "C" __declspec(dllexport) HRESULT WINAPI CreateLink(LPCWSTR wszPathObj, LPCWSTR wszFullPath, LPCWSTR wszDesc)
{
	IShellLinkW	*psl = NULL;
	HRESULT	hr = CoCreateInstance(CLSID_ShellLink, NULL, CLSCTX_INPROC_SERVER, IID_IShellLinkW, (LPVOID *)&psl);
	if (SUCCEEDED(hr))
	{
		psl->SetPath(wszPathObj);
		psl->SetDescription(wszDesc);

		IPersistFile	*ppf = NULL;
		hr = psl->QueryInterface(IID_IPersistFile, (LPVOID *)&ppf);
		if (SUCCEEDED(hr))
		{
			hr = ppf->Save(wszFullPath, TRUE);
			ppf->Release();
		}
		psl->Release();
	}
	return hr;
}
