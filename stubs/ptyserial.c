/* Stand-in for a serial line's modem lines, for the barcode scanner's pty pair made by socat.
   Mono's SerialPort sets DTR and RTS with the ioctls TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC, which a
   pty refuses. Loaded with LD_PRELOAD, this answers those on a pty as a serial line would, and passes
   every other call on. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines = TIOCM_DSR | TIOCM_CTS | TIOCM_CAR;

int ioctl(int fd, unsigned long request, ...)
{
   static int (*real)(int, unsigned long, void *);
   va_list ap;
   va_start(ap, request);
   int *arg = va_arg(ap, int *);
   va_end(ap);
   if (!real)
      real = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
   int result = real(fd, request, arg);
   if (result == 0 || (errno != ENOTTY && errno != EINVAL))
      return result;
   switch (request)
   {
      case TIOCMGET: *arg = lines; return 0;
      case TIOCMSET: lines = *arg; return 0;
      case TIOCMBIS: lines |= *arg; return 0;
      case TIOCMBIC: lines &= ~*arg; return 0;
   }
   return result;
}
