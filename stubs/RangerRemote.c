/*
 * Stand-in for the Ranger Remote service, installed by stubs/run as RangerRemote.exe. It is a
 * native program so that Mono names its process RangerRemote. It lets go of stdin, stdout and
 * stderr, so whoever started it does not wait on them, and then waits until it is killed.
 */
#include <fcntl.h>
#include <unistd.h>

int main(void)
{
    int null = open("/dev/null", O_RDWR);

    dup2(null, 0);
    dup2(null, 1);
    dup2(null, 2);
    for (;;)
        pause();
}
