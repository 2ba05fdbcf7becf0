/*
 * simdmm.h - C header of the small simulated DMM driver (prefix "simdmm") that example 009 and
 * the tests of parts 009/010 wrap. Its native half is stubs/native/simdmm_32 (libsimdmm_32.so).
 */
#ifndef __SIMDMM_HEADER
#define __SIMDMM_HEADER

#include <vpptype.h>

#if defined(__cplusplus) || defined(__cplusplus__)
extern "C" {
#endif

/* Measurement functions */
#define SIMDMM_VAL_DC_VOLTS     0
#define SIMDMM_VAL_AC_VOLTS     1
#define SIMDMM_VAL_OHMS         2

/* Attributes */
#define SIMDMM_ATTR_FUNCTION    1250001
#define SIMDMM_ATTR_RANGE       1250002

ViStatus _VI_FUNC simdmm_init (ViRsrc resourceName, ViBoolean IDQuery,
                               ViBoolean resetDevice, ViSession _VI_FAR *vi);
ViStatus _VI_FUNC simdmm_close (ViSession vi);
ViStatus _VI_FUNC simdmm_reset (ViSession vi);
ViStatus _VI_FUNC simdmm_self_test (ViSession vi, ViInt16 _VI_FAR *selfTestResult,
                                    ViChar _VI_FAR selfTestMessage[]);
ViStatus _VI_FUNC simdmm_revision_query (ViSession vi, ViChar _VI_FAR driverRev[],
                                         ViChar _VI_FAR instrRev[]);
ViStatus _VI_FUNC simdmm_error_query (ViSession vi, ViInt32 _VI_FAR *errorCode,
                                      ViChar _VI_FAR errorMessage[]);
ViStatus _VI_FUNC simdmm_error_message (ViSession vi, ViStatus statusCode,
                                        ViChar _VI_FAR message[]);

ViStatus _VI_FUNC simdmm_ConfigureMeasurement (ViSession vi, ViInt32 function, ViReal64 range);
ViStatus _VI_FUNC simdmm_Read (ViSession vi, ViInt32 maxTime, ViReal64 _VI_FAR *reading);

ViStatus _VI_FUNC simdmm_GetAttributeViInt32 (ViSession vi, ViConstString repCapIdentifier,
                                              ViAttr attributeId, ViInt32 _VI_FAR *value);
ViStatus _VI_FUNC simdmm_SetAttributeViInt32 (ViSession vi, ViConstString repCapIdentifier,
                                              ViAttr attributeId, ViInt32 value);

#if defined(__cplusplus) || defined(__cplusplus__)
}
#endif

#endif
