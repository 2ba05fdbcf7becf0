/* Stand-in for the Windows kernel32.dll named file mapping functions, which Mono on Linux lacks
 * (used by the I/O trace monitor's shared trace memory). Built into bin/libkernel32.so with every
 * other *.c file of this folder. A mapping backed by the paging file (hFile = INVALID_HANDLE_VALUE)
 * is POSIX shared memory of the same name, so every process that maps the name sees the same
 * bytes; CreateFileMapping opens it when it exists already. Handles are pointers to a small
 * record; failures return NULL / 0 as on Windows. */
#include <fcntl.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

#define FILE_MAP_WRITE 0x0002
#define PAGE_READONLY 0x02

typedef struct mapping { int fd; } mapping;

/* Views remembered with their length, which UnmapViewOfFile needs. */
typedef struct view { void *addr; size_t len; struct view *next; } view;
static view *views;

void *CreateFileMapping(intptr_t hFile, void *attributes, uint32_t protect,
	uint32_t maxSizeHigh, uint32_t maxSizeLow, const char *name)
{
	char shmName[256] = "/";
	uint64_t size = ((uint64_t)maxSizeHigh << 32) | maxSizeLow;
	struct stat st;
	mapping *m;
	int fd, i;

	(void)attributes;
	if (hFile != -1 || name == NULL || strlen(name) >= sizeof(shmName) - 1)
		return NULL;
	/* a shared memory name has no slash after the first: "Global\x" becomes "/Global_x" */
	for (i = 0; name[i]; i++)
		shmName[i + 1] = (name[i] == '/' || name[i] == '\\') ? '_' : name[i];
	shmName[i + 1] = 0;

	fd = shm_open(shmName, protect == PAGE_READONLY ? O_RDONLY : O_RDWR | O_CREAT, 0666);
	if (fd < 0)
		return NULL;
	if (fstat(fd, &st) != 0 || ((uint64_t)st.st_size < size && ftruncate(fd, (off_t)size) != 0)) {
		close(fd);
		return NULL;
	}
	m = malloc(sizeof *m);
	if (m == NULL) {
		close(fd);
		return NULL;
	}
	m->fd = fd;
	return m;
}

void *MapViewOfFile(void *hFileMappingObject, uint32_t desiredAccess,
	uint32_t offsetHigh, uint32_t offsetLow, intptr_t bytesToMap)
{
	mapping *m = hFileMappingObject;
	off_t offset = (off_t)(((uint64_t)offsetHigh << 32) | offsetLow);
	struct stat st;
	size_t len;
	void *addr;
	view *v;

	if (m == NULL || fstat(m->fd, &st) != 0 || st.st_size <= offset)
		return NULL;
	/* zero bytes maps from the offset to the end of the section */
	len = bytesToMap > 0 ? (size_t)bytesToMap : (size_t)(st.st_size - offset);
	addr = mmap(NULL, len, (desiredAccess & FILE_MAP_WRITE) ? PROT_READ | PROT_WRITE : PROT_READ,
		MAP_SHARED, m->fd, offset);
	if (addr == MAP_FAILED)
		return NULL;
	v = malloc(sizeof *v);
	if (v == NULL) {
		munmap(addr, len);
		return NULL;
	}
	v->addr = addr;
	v->len = len;
	v->next = views;
	views = v;
	return addr;
}

int UnmapViewOfFile(void *baseAddress)
{
	view **p, *v;

	for (p = &views; (v = *p) != NULL; p = &v->next) {
		if (v->addr == baseAddress) {
			*p = v->next;
			munmap(v->addr, v->len);
			free(v);
			return 1;
		}
	}
	return 0;
}

int CloseHandle(void *hObject)
{
	mapping *m = hObject;

	if (m == NULL)
		return 0;
	close(m->fd);
	free(m);
	return 1;
}
