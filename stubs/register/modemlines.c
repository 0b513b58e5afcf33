/* Stand-in for a serial line's modem signals (DTR, RTS, ...), preloaded into Mono so that
 * SerialPort can open one end of a pseudo-terminal pair as its port. A pty has no modem lines,
 * so TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC fail with ENOTTY there; this lets exactly those four
 * succeed (TIOCMGET reports no signal raised) and passes every other ioctl through unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list args;
	void *arg;
	int result;

	va_start(args, request);
	arg = va_arg(args, void *);
	va_end(args);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	result = real_ioctl(fd, request, arg);
	if (result == -1 && errno == ENOTTY &&
	    (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
		if (request == TIOCMGET)
			*(int *)arg = 0;
		errno = 0;
		return 0;
	}
	return result;
}
