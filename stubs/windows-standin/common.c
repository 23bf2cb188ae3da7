/* Windows API stand-in, common part: paths below WINDOWS_STANDIN_DIR, and descriptors handed to
   Mono. Mono only accepts in new FileStream(SafeFileHandle, ...) a descriptor that its own I/O
   layer opened, so mono_fd has Mono open /dev/null (a character device: not seekable) through
   its embedding API and moves the stand-in's descriptor onto that number. Closing then goes
   through Mono (SafeFileHandle or the kept stream), which keeps Mono's descriptor table right.
   Window messages for Windows Forms windows are posted through Mono as well (post_message). */
#define _GNU_SOURCE
#include "winstandin.h"
#include <dlfcn.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

char *standin_path(char *buf, size_t size, const char *fmt, ...)
{
    const char *root = getenv("WINDOWS_STANDIN_DIR");
    va_list ap;
    if (!root || !*root) return NULL;
    int n = snprintf(buf, size, "%s/", root);
    va_start(ap, fmt);
    int m = n < (int)size ? vsnprintf(buf + n, size - n, fmt, ap) : 0;
    va_end(ap);
    return n + m < (int)size ? buf : NULL;
}

/* Mono embedding API, looked up in the running process (exported by the mono binary). */
typedef void *P;
static struct {
    P (*domain_get)(void); P (*get_corlib)(void);
    P (*class_from_name)(P image, const char *ns, const char *name);
    P (*method_desc_new)(const char *desc, int include_namespace);
    P (*method_desc_search_in_class)(P desc, P klass);
    void (*method_desc_free)(P desc);
    P (*runtime_invoke)(P method, P obj, P *params, P *exc);
    P (*string_new)(P domain, const char *text);
    P (*object_unbox)(P obj);
    uint32_t (*gchandle_new)(P obj, int pinned);
    P (*gchandle_get_target)(uint32_t handle);
    void (*gchandle_free)(uint32_t handle);
    P (*get_root_domain)(void); P (*thread_attach)(P domain); void (*thread_detach)(P thread);
    P (*image_loaded)(const char *name);
    P (*enter_unsafe)(P *stack); void (*exit_unsafe)(P cookie, P *stack);
    P (*enter_safe)(P *stack); void (*exit_safe)(P cookie, P *stack);
} mono;
static P m_open, m_handle, m_value, m_invalid, m_suppress, m_dispose;
static pthread_once_t once = PTHREAD_ONCE_INIT;

static P method(const char *ns, const char *cls, const char *desc)
{
    P klass = mono.class_from_name(mono.get_corlib(), ns, cls), d = mono.method_desc_new(desc, 1);
    P m = klass ? mono.method_desc_search_in_class(d, klass) : NULL;
    mono.method_desc_free(d);
    return m;
}

/* Calls into Mono need the thread in Mono's running (GC-unsafe) state. A thread Mono didn't start
   (mono_domain_get is NULL there) is attached to the root domain for one call and detached after
   it, so it never holds up the garbage collector while it waits elsewhere. A thread inside a
   P/Invoke is in Mono's GC-safe state; it leaves that state for the call and goes back after it. */
typedef struct { P thread, cookie, stack; } entry;

static void enter(entry *e)
{
    e->thread = mono.domain_get() ? NULL : mono.thread_attach(mono.get_root_domain());
    e->cookie = e->thread ? NULL : mono.enter_unsafe(&e->stack);
}

static void leave(entry *e)
{
    if (e->thread) mono.thread_detach(e->thread);
    else mono.exit_unsafe(e->cookie, &e->stack);
}

static void init(void)
{
    static const char *names[] = { "mono_domain_get", "mono_get_corlib", "mono_class_from_name",
        "mono_method_desc_new", "mono_method_desc_search_in_class", "mono_method_desc_free",
        "mono_runtime_invoke", "mono_string_new", "mono_object_unbox", "mono_gchandle_new",
        "mono_gchandle_get_target", "mono_gchandle_free", "mono_get_root_domain", "mono_thread_attach",
        "mono_thread_detach", "mono_image_loaded", "mono_threads_enter_gc_unsafe_region",
        "mono_threads_exit_gc_unsafe_region", "mono_threads_enter_gc_safe_region",
        "mono_threads_exit_gc_safe_region" };
    void **slot = (void **)&mono;
    for (size_t i = 0; i < sizeof names / sizeof *names; i++)
        if (!(slot[i] = dlsym(RTLD_DEFAULT, names[i]))) { mono.domain_get = NULL; return; }
    if (!mono.get_root_domain()) { mono.domain_get = NULL; return; }
    entry e;
    enter(&e);
    m_open = method("System.IO", "File", "System.IO.File:Open(string,System.IO.FileMode,System.IO.FileAccess,System.IO.FileShare)");
    m_handle = method("System.IO", "FileStream", "System.IO.FileStream:get_SafeFileHandle()");
    m_value = method("System.Runtime.InteropServices", "SafeHandle", "System.Runtime.InteropServices.SafeHandle:DangerousGetHandle()");
    m_invalid = method("System.Runtime.InteropServices", "SafeHandle", "System.Runtime.InteropServices.SafeHandle:SetHandleAsInvalid()");
    m_suppress = method("System", "GC", "System.GC:SuppressFinalize(object)");
    m_dispose = method("System.IO", "Stream", "System.IO.Stream:Dispose()");
    leave(&e);
}

void *reader_begin(void)
{
    pthread_once(&once, init);
    return mono.domain_get ? mono.thread_attach(mono.get_root_domain()) : NULL;
}

void reader_end(void *thread)
{
    if (thread) mono.thread_detach(thread);
}

void *wait_begin(void **stack)
{
    return mono.domain_get ? mono.enter_safe(stack) : NULL;
}

void wait_end(void *cookie, void **stack)
{
    if (mono.domain_get) mono.exit_safe(cookie, stack);
}

void take_lines(int fd, char *buf, size_t size, size_t *len, void (*line)(void *ctx, char *text), void *ctx)
{
    ssize_t r;
    while (fd >= 0 && (r = read(fd, buf + *len, size - 1 - *len)) > 0) {
        char *nl;
        buf[*len += r] = 0;
        while ((nl = strchr(buf, '\n'))) {
            *nl = 0;
            line(ctx, buf);
            *len -= nl + 1 - buf;
            memmove(buf, nl + 1, *len + 1);
        }
        if (*len == size - 1) *len = 0; /* an overlong line is dropped */
    }
}

int mono_fd(int fd, uint32_t *keep)
{
    pthread_once(&once, init);
    if (keep) *keep = 0;
    if (!mono.domain_get) return fd;
    int mode = 3, access = 3, share = 3; /* FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite */
    entry e;
    enter(&e);
    P exc = NULL, args[4] = { mono.string_new(mono.domain_get(), "/dev/null"), &mode, &access, &share };
    P stream = mono.runtime_invoke(m_open, NULL, args, &exc);
    if (exc || !stream) { leave(&e); close(fd); errno = ERROR_GEN_FAILURE; return -1; }
    P safe = mono.runtime_invoke(m_handle, stream, NULL, &exc);
    int num = (int)*(intptr_t *)mono.object_unbox(mono.runtime_invoke(m_value, safe, NULL, &exc));
    if (keep)
        *keep = mono.gchandle_new(stream, 0);
    else {
        mono.runtime_invoke(m_invalid, safe, NULL, &exc);
        args[0] = stream;
        mono.runtime_invoke(m_suppress, NULL, args, &exc);
    }
    leave(&e);
    dup3(fd, num, O_CLOEXEC);
    close(fd);
    return num;
}

void mono_close(uint32_t keep)
{
    P exc = NULL;
    entry e;
    if (!keep) return;
    enter(&e);
    mono.runtime_invoke(m_dispose, mono.gchandle_get_target(keep), NULL, &exc);
    mono.gchandle_free(keep);
    leave(&e);
}

void post_message(uint32_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam)
{
    static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
    static P post;
    pthread_once(&once, init);
    if (!mono.domain_get) return;
    P exc = NULL;
    entry e;
    enter(&e);
    pthread_mutex_lock(&lock);
    P image = post ? NULL : mono.image_loaded("System.Windows.Forms");
    P klass = image ? mono.class_from_name(image, "System.Windows.Forms", "XplatUI") : NULL;
    if (klass) {
        P d = mono.method_desc_new("System.Windows.Forms.XplatUI:PostMessage(intptr,System.Windows.Forms.Msg,intptr,intptr)", 1);
        post = mono.method_desc_search_in_class(d, klass);
        mono.method_desc_free(d);
    }
    pthread_mutex_unlock(&lock);
    intptr_t window = hwnd;
    int32_t message = msg;
    P args[4] = { &window, &message, &wparam, &lparam };
    if (post) mono.runtime_invoke(post, NULL, args, &exc);
    leave(&e);
}
