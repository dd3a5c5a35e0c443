/*
 * Part of the relay stand-in (stubs/RelayDevice): lets Mono's SerialPort open one end of the
 * socat pseudo-terminal pair. On opening, Mono reads and sets the modem lines (RTS, DTR), which a
 * pseudo-terminal lacks: Linux answers ENOTTY and Mono reports an error. Loaded with LD_PRELOAD,
 * this answers those requests as for a port whose lines are all off; every other ioctl is untouched.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*next)(int, unsigned long, ...);
    va_list args;
    void *argument;
    int result;

    va_start(args, request);
    argument = va_arg(args, void *);
    va_end(args);
    if (!next)
        next = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = next(fd, request, argument);
    if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)argument = 0;
        return 0;
    }
    return result;
}
