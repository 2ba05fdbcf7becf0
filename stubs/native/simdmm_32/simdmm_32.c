/*
 * Stand-in for a native instrument driver DLL (simdmm_32): a small VXIplug&play / IVI-C style
 * driver with the prefix "simdmm", for the wrappers that the driver-wrapper generator (parts
 * 009/010) produces. No vendor driver exists on this machine; this one talks to the simulated
 * instrument bus of the visa32 stand-in (libvisa32.so beside this library): init opens the
 * resource and checks the *IDN? reply, reset sends *RST, self_test asks *TST?, revision_query
 * reads the firmware field of *IDN?. Attributes are kept per session in memory.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int ViStatus;
typedef int ViSession;
typedef int ViInt32;
typedef short ViInt16;
typedef unsigned short ViBoolean;
typedef double ViReal64;

#define VI_SUCCESS 0
#define VI_ERROR_PARAMETER2 ((ViStatus)0xBFFC0002)
#define VI_ERROR_FAIL_ID_QUERY ((ViStatus)0xBFFC0011)
#define VI_ERROR_INV_RESPONSE ((ViStatus)0xBFFC0012)
#define VI_ERROR_INV_OBJECT ((ViStatus)0xBFFF000E)
#define VI_ERROR_LIB_NFOUND ((ViStatus)0xBFFF009E)
#define SIMDMM_ATTR_FUNCTION 1250001
#define SIMDMM_ATTR_RANGE 1250002
#define MAX_ATTR 16

typedef struct { int used, vi; ViInt32 function; ViReal64 range; ViInt32 attrId[MAX_ATTR]; ViInt32 attrVal[MAX_ATTR]; } Sesn;
static Sesn sessions[64];

static ViStatus (*pOpenDefaultRM)(int *);
static ViStatus (*pOpen)(int, const char *, unsigned, unsigned, int *);
static ViStatus (*pClose)(int);
static ViStatus (*pWrite)(int, const char *, unsigned, unsigned *);
static ViStatus (*pRead)(int, char *, unsigned, unsigned *);
static int rm;

static int load_visa(void)
{
    Dl_info info; char path[1024]; void *h;
    if (pOpen) return 1;
    if (!dladdr((void *)load_visa, &info)) return 0;
    snprintf(path, sizeof path, "%s", info.dli_fname);
    char *slash = strrchr(path, '/');
    strcpy(slash ? slash + 1 : path, "libvisa32.so");
    if (!(h = dlopen(path, RTLD_NOW)) && !(h = dlopen("libvisa32.so", RTLD_NOW))) return 0;
    pOpenDefaultRM = dlsym(h, "viOpenDefaultRM"); pOpen = dlsym(h, "viOpen"); pClose = dlsym(h, "viClose");
    pWrite = dlsym(h, "viWrite"); pRead = dlsym(h, "viRead");
    return pOpenDefaultRM && pOpen && pClose && pWrite && pRead && pOpenDefaultRM(&rm) >= 0;
}

static Sesn *sesn(ViSession vi) { return vi > 0 && vi <= 64 && sessions[vi - 1].used ? &sessions[vi - 1] : NULL; }

static ViStatus query(Sesn *s, const char *cmd, char *reply, int size)
{
    unsigned n; ViStatus st = pWrite(s->vi, cmd, (unsigned)strlen(cmd), &n);
    if (st < 0) return st;
    st = pRead(s->vi, reply, (unsigned)size - 1, &n);
    if (st < 0) return st;
    reply[n] = 0;
    while (n > 0 && (reply[n - 1] == '\n' || reply[n - 1] == '\r')) reply[--n] = 0;
    return VI_SUCCESS;
}

ViStatus simdmm_init(const char *rsrc, ViBoolean idQuery, ViBoolean reset, ViSession *vi)
{
    int i, h; char idn[256]; ViStatus st;
    *vi = 0;
    if (!load_visa()) return VI_ERROR_LIB_NFOUND;
    for (i = 0; i < 64 && sessions[i].used; i++) ;
    if (i == 64) return VI_ERROR_INV_OBJECT;
    if ((st = pOpen(rm, rsrc, 0, 2000, &h)) < 0) return st;
    memset(&sessions[i], 0, sizeof sessions[i]);
    sessions[i].used = 1; sessions[i].vi = h; sessions[i].range = 10.0;
    *vi = i + 1;
    if (idQuery && (query(&sessions[i], "*IDN?\n", idn, sizeof idn) < 0 || strstr(idn, ",") == NULL))
        return VI_ERROR_FAIL_ID_QUERY;
    if (reset) { unsigned n; pWrite(h, "*RST\n", 5, &n); }
    return VI_SUCCESS;
}

ViStatus simdmm_InitWithOptions(const char *rsrc, ViBoolean idQuery, ViBoolean reset, const char *options, ViSession *vi)
{
    return simdmm_init(rsrc, idQuery, reset, vi);
}

ViStatus simdmm_close(ViSession vi)
{
    Sesn *s = sesn(vi);
    if (!s) return VI_ERROR_INV_OBJECT;
    pClose(s->vi);
    s->used = 0;
    return VI_SUCCESS;
}

ViStatus simdmm_reset(ViSession vi)
{
    unsigned n; Sesn *s = sesn(vi);
    if (!s) return VI_ERROR_INV_OBJECT;
    s->function = 0; s->range = 10.0;
    return pWrite(s->vi, "*RST\n", 5, &n) < 0 ? VI_ERROR_INV_RESPONSE : VI_SUCCESS;
}

ViStatus simdmm_self_test(ViSession vi, ViInt16 *result, char *message)
{
    char reply[256]; Sesn *s = sesn(vi);
    if (!s) return VI_ERROR_INV_OBJECT;
    if (query(s, "*TST?\n", reply, sizeof reply) < 0) return VI_ERROR_INV_RESPONSE;
    *result = (ViInt16)atoi(reply);
    strcpy(message, *result == 0 ? "Self test passed" : "Self test failed");
    return VI_SUCCESS;
}

ViStatus simdmm_revision_query(ViSession vi, char *driverRev, char *instrRev)
{
    char idn[256], *fw; Sesn *s = sesn(vi);
    if (!s) return VI_ERROR_INV_OBJECT;
    if (query(s, "*IDN?\n", idn, sizeof idn) < 0) return VI_ERROR_INV_RESPONSE;
    fw = strrchr(idn, ',');
    strcpy(driverRev, "1.0");
    strcpy(instrRev, fw ? fw + 1 : idn);
    return VI_SUCCESS;
}

ViStatus simdmm_error_query(ViSession vi, ViInt32 *code, char *message)
{
    if (!sesn(vi)) return VI_ERROR_INV_OBJECT;
    *code = 0;
    strcpy(message, "No error");
    return VI_SUCCESS;
}

ViStatus simdmm_error_message(ViSession vi, ViStatus code, char *message)
{
    switch (code) {
    case VI_SUCCESS: strcpy(message, "No error"); break;
    case VI_ERROR_PARAMETER2: strcpy(message, "Parameter 2 out of range"); break;
    case VI_ERROR_FAIL_ID_QUERY: strcpy(message, "Instrument identification query failed"); break;
    case VI_ERROR_INV_OBJECT: strcpy(message, "Invalid session"); break;
    default: sprintf(message, "Error 0x%08X", (unsigned)code); break;
    }
    return VI_SUCCESS;
}

/* Measurement functions: the selected function (0 DC volts, 1 AC volts, 2 ohms) and a reading. */
ViStatus simdmm_ConfigureMeasurement(ViSession vi, ViInt32 function, ViReal64 range)
{
    Sesn *s = sesn(vi);
    if (!s) return VI_ERROR_INV_OBJECT;
    if (function < 0 || function > 2) return VI_ERROR_PARAMETER2;
    s->function = function; s->range = range;
    return VI_SUCCESS;
}

ViStatus simdmm_Read(ViSession vi, ViInt32 maxTime, ViReal64 *reading)
{
    Sesn *s = sesn(vi);
    if (!s) return VI_ERROR_INV_OBJECT;
    *reading = s->range / 10.0 * (s->function + 1);
    return VI_SUCCESS;
}

/* IVI-C attribute access: the two driver attributes above, others kept as plain integers. */
ViStatus simdmm_SetAttributeViInt32(ViSession vi, const char *repCap, ViInt32 id, ViInt32 value)
{
    int i; Sesn *s = sesn(vi);
    if (!s) return VI_ERROR_INV_OBJECT;
    if (id == SIMDMM_ATTR_FUNCTION) return simdmm_ConfigureMeasurement(vi, value, s->range);
    for (i = 0; i < MAX_ATTR && s->attrId[i] && s->attrId[i] != id; i++) ;
    if (i == MAX_ATTR) return VI_ERROR_PARAMETER2;
    s->attrId[i] = id; s->attrVal[i] = value;
    return VI_SUCCESS;
}

ViStatus simdmm_GetAttributeViInt32(ViSession vi, const char *repCap, ViInt32 id, ViInt32 *value)
{
    int i; Sesn *s = sesn(vi);
    if (!s) return VI_ERROR_INV_OBJECT;
    if (id == SIMDMM_ATTR_FUNCTION) { *value = s->function; return VI_SUCCESS; }
    for (i = 0; i < MAX_ATTR && s->attrId[i] != id; i++) ;
    if (i == MAX_ATTR) return VI_ERROR_PARAMETER2;
    *value = s->attrVal[i];
    return VI_SUCCESS;
}

ViStatus simdmm_SetAttributeViReal64(ViSession vi, const char *repCap, ViInt32 id, ViReal64 value)
{
    Sesn *s = sesn(vi);
    if (!s) return VI_ERROR_INV_OBJECT;
    if (id != SIMDMM_ATTR_RANGE) return VI_ERROR_PARAMETER2;
    s->range = value;
    return VI_SUCCESS;
}

ViStatus simdmm_GetAttributeViReal64(ViSession vi, const char *repCap, ViInt32 id, ViReal64 *value)
{
    Sesn *s = sesn(vi);
    if (!s) return VI_ERROR_INV_OBJECT;
    if (id != SIMDMM_ATTR_RANGE) return VI_ERROR_PARAMETER2;
    *value = s->range;
    return VI_SUCCESS;
}
