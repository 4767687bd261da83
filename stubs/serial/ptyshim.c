/* Stands in for the modem-control lines of a real serial port (COM port of the radio base station), for
 * the pseudo-terminal that plays that port here. Mono's SerialPort sets DTR and RTS with the ioctls
 * TIOCMGET/TIOCMBIS/TIOCMBIC when it opens a port; a pseudo-terminal has no modem lines and answers
 * ENOTTY, so the open fails ("Inappropriate ioctl for device"). Preloaded into the program, this makes
 * those modem-line ioctls succeed on a device that has no such lines (TIOCMGET reports DTR, RTS, CTS,
 * DSR and CD up); every other ioctl, and these on a device that has the lines, go through unchanged.
 *
 * Build:  gcc -shared -fPIC -O2 -o bin/libptyshim.so stubs/serial/ptyshim.c -ldl
 * Use:    LD_PRELOAD=$PWD/bin/libptyshim.so MONO_IOMAP=all mono bin/BRATENO.exe */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (real_ioctl == 0)
    {
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    }
    result = real_ioctl(fd, request, arg);
    if (result == -1 && (errno == ENOTTY || errno == EINVAL)
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET && arg != 0)
        {
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        }
        errno = 0;
        return 0;
    }
    return result;
}
