/* Stand-in for Windows' wininet.dll, which Linux does not have: only InternetSetOption, which
 * FormSetting.RefreshIESettings calls to set the process's proxy. It sets nothing; it prints the
 * access type and proxy string it was given to stderr and reports success. */
#include <stdio.h>

typedef struct
{
	int dwAccessType;
	const char *proxy;
	const char *proxyBypass;
} INTERNET_PROXY_INFO;

int InternetSetOption(void *hInternet, int dwOption, void *lpBuffer, int dwBufferLength)
{
	INTERNET_PROXY_INFO *info = (INTERNET_PROXY_INFO *)lpBuffer;
	fprintf(stderr, "wininet: InternetSetOption %d: access type %d, proxy \"%s\"\n", dwOption, info->dwAccessType, info->proxy ? info->proxy : "");
	return 1;
}
