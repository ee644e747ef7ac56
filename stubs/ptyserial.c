/* Stand-in for the modem lines of a serial cable: an LD_PRELOAD library that lets Mono's SerialPort
 * open a pseudo-terminal. Mono reads the modem lines with TIOCMGET, which a pty answers with ENOTTY;
 * here TIOCMGET then reports no lines set and TIOCMSET succeeds, as on a cable with no modem lines.
 * Every other ioctl passes through unchanged.
 * Build: gcc -shared -fPIC -o stubs/ptyserial.so stubs/ptyserial.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl) real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET))
    {
        if (request == TIOCMGET) *(int *)arg = 0;
        result = 0;
    }
    return result;
}
