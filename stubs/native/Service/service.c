/* Stand-in for the native licence server library Service.dll that part 001 (Module.cs) calls.
 * The licence server itself can't be had, so this stand-in ALWAYS refuses: no key, feature,
 * version or date passes ValidateLicense, and GetErrorDetails reports that no licence file was
 * found (LmNoConfFile, -1). Built into bin/libService.so by part 001's project (its .dll.config
 * maps Service.dll to it). */
#include <stddef.h>

static const char refusal[] =
	"No licence file was found: this licence server stand-in refuses every licence.";

/* DLL_PROCESS_ATTACH succeeds: the library is loaded, which licenses nothing. */
int _DllMainCRTStartup(void *instance, unsigned int reason, void *reserved)
{
	return 1;
}

/* Always fails with a non-zero result; the caller then asks GetErrorDetails. */
int ValidateLicense(const char *feature, const char *version, const char *productKey,
	int isEval, char *registryMessageFeature, unsigned char *isRegistryHandled)
{
	if (registryMessageFeature != NULL)
		registryMessageFeature[0] = '\0';
	if (isRegistryHandled != NULL)
		*isRegistryHandled = 0;
	return -1;
}

void GetErrorDetails(int *major, int *minor, int *system, const char **message)
{
	*major = -1;
	*minor = 0;
	*system = 0;
	*message = refusal;
}

/* No product key verifies. */
int VerifyProductKey(const char *productKey, const char *a, const char *b, const char *c)
{
	return -1;
}

/* Displaying from this machine is not permitted without a licence. */
unsigned char OkToDisplay(const char *productKey)
{
	return 0;
}
