/* Stand-in for the Windows system call through which DORVETRO.Catalog's Inf learns the host OS
 * version for CurrentHostOnly: RtlGetVersion (ntdll.dll). Windows is not here, so the host it
 * reports is fixed: a Windows 10 workstation, version 10.0 build 19045.
 * Mono's <dllmap> in stubs/DORVETRO.Catalog.dll.config points the DLL name at this library. */
#include <stdint.h>
#include <string.h>

/* OSVERSIONINFOEXW (RTL_OSVERSIONINFOEXW); RTL_OSVERSIONINFOW is its first six members. */
typedef struct {
	uint32_t dwOSVersionInfoSize;
	uint32_t dwMajorVersion;
	uint32_t dwMinorVersion;
	uint32_t dwBuildNumber;
	uint32_t dwPlatformId;
	uint16_t szCSDVersion[128];
	uint16_t wServicePackMajor;
	uint16_t wServicePackMinor;
	uint16_t wSuiteMask;
	uint8_t wProductType;
	uint8_t wReserved;
} OSVERSIONINFOEXW;

#define STATUS_SUCCESS 0
#define VER_PLATFORM_WIN32_NT 2
#define VER_SUITE_SINGLEUSERTS 0x0100
#define VER_NT_WORKSTATION 1

/* Like Windows, fills the extended members only when the caller's size says the structure has them. */
int32_t RtlGetVersion(OSVERSIONINFOEXW *versionInfo)
{
	versionInfo->dwMajorVersion = 10;
	versionInfo->dwMinorVersion = 0;
	versionInfo->dwBuildNumber = 19045;
	versionInfo->dwPlatformId = VER_PLATFORM_WIN32_NT;
	memset(versionInfo->szCSDVersion, 0, sizeof versionInfo->szCSDVersion);
	if (versionInfo->dwOSVersionInfoSize >= sizeof(OSVERSIONINFOEXW)) {
		versionInfo->wServicePackMajor = 0;
		versionInfo->wServicePackMinor = 0;
		versionInfo->wSuiteMask = VER_SUITE_SINGLEUSERTS;
		versionInfo->wProductType = VER_NT_WORKSTATION;
		versionInfo->wReserved = 0;
	}
	return STATUS_SUCCESS;
}
