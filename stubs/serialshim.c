/*
 * Preload shim for running the editor against the stand-in unit on Linux. Mono's SerialPort
 * sets and reads the modem lines (DTR, RTS, ...) with ioctl calls that a pseudo-terminal refuses
 * with ENOTTY. This library answers those four calls with success when the kernel refuses them
 * and passes every other call through unchanged.
 *
 * Build: gcc -shared -fPIC -o stubs/serialshim.so stubs/serialshim.c -ldl
 * Use:   LD_PRELOAD=$PWD/stubs/serialshim.so mono ...
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && (errno == ENOTTY || errno == EINVAL)
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        errno = 0;
        return 0;
    }
    return result;
}
