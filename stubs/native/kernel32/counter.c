/* Stand-in for the Windows kernel32.dll high-resolution counter functions, which Mono on Linux
 * lacks. Built into bin/libkernel32.so with every other *.c file of this folder (Mono probes
 * that name for "kernel32.dll"). The counter is the system's monotonic clock in nanoseconds, so
 * its frequency is 1 GHz. Both functions return non-zero on success, as on Windows. */
#include <stdint.h>
#include <time.h>

int QueryPerformanceFrequency(int64_t *frequency)
{
	*frequency = 1000000000LL;
	return 1;
}

int QueryPerformanceCounter(int64_t *count)
{
	struct timespec ts;
	if (clock_gettime(CLOCK_MONOTONIC, &ts) != 0)
		return 0;
	*count = (int64_t)ts.tv_sec * 1000000000LL + ts.tv_nsec;
	return 1;
}
