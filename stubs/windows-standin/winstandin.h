/* Windows API stand-in: declarations shared by its source files. The library stands in for the
   parts of hid.dll, setupapi.dll, kernel32.dll, wtsapi32.dll and user32.dll that NorroRa calls
   and for the vendor driver libraries it loads,
   and answers from the folder named by WINDOWS_STANDIN_DIR (see README.md). */
#ifndef WINSTANDIN_H
#define WINSTANDIN_H
#include <errno.h>
#include <stddef.h>
#include <stdint.h>

#define EXPORT __attribute__((visibility("default")))
typedef int32_t BOOL;
typedef uint32_t DWORD;
typedef intptr_t HANDLE;
#define INVALID_HANDLE_VALUE ((HANDLE)-1)

/* Win32 error codes. Mono's SetLastError=true reads errno after the call, so failures put
   the Win32 code into errno. */
enum { ERROR_FILE_NOT_FOUND = 2, ERROR_INVALID_HANDLE = 6, ERROR_GEN_FAILURE = 31,
       ERROR_INVALID_PARAMETER = 87, ERROR_INSUFFICIENT_BUFFER = 122, ERROR_MOD_NOT_FOUND = 126,
       ERROR_PROC_NOT_FOUND = 127, ERROR_NO_MORE_ITEMS = 259, ERROR_OPERATION_ABORTED = 995,
       ERROR_INVALID_FLAGS = 1004, ERROR_INVALID_DATA = 13, ERROR_INVALID_USER_BUFFER = 1784 };

static inline BOOL fail(int err) { errno = err; return 0; }
static inline BOOL ok(void) { errno = 0; return 1; }

/* Formats a path below WINDOWS_STANDIN_DIR into buf; returns buf, or NULL if the variable is
   unset or the path does not fit. */
char *standin_path(char *buf, size_t size, const char *fmt, ...);

/* Reads what waits on the non-blocking descriptor fd into buf (size bytes; *len bytes of an
   unfinished line are kept there between calls) and hands each complete line, without its
   newline, to line(ctx, text). */
void take_lines(int fd, char *buf, size_t size, size_t *len, void (*line)(void *ctx, char *text), void *ctx);

/* Makes fd usable as a Mono file handle: Mono opens /dev/null as a FileStream, fd is moved onto
   that descriptor number and closed, and the number is returned (-1 on failure). With keep ==
   NULL the stream gives the handle up, so the caller's SafeFileHandle owns it; otherwise the
   stream is kept alive and *keep gets a GC handle for mono_close. Outside Mono, fd is returned. */
int mono_fd(int fd, uint32_t *keep);
/* Disposes a stream kept by mono_fd, which closes its descriptor through Mono. */
void mono_close(uint32_t keep);

/* Posts a window message to a Windows Forms window through Mono's message queue, from any
   thread (XplatUI.PostMessage); it reaches the window's WndProc when its thread pumps. */
void post_message(uint32_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam);
/* A reader thread that posts messages is attached to Mono from reader_begin to reader_end and
   waits between wait_begin and wait_end in Mono's GC-safe state (stack: a variable of the
   waiting function), so the garbage collector never waits for it. Outside Mono they do nothing. */
void *reader_begin(void);
void reader_end(void *thread);
void *wait_begin(void **stack);
void wait_end(void *cookie, void **stack);

/* Open a device of the folder for CreateFile; both return the handle or -1 with errno set. */
int hid_open(const char *name, DWORD access);
int com_open(const char *port);
#endif
