/* Stand-in for SolidWorks (SLDWORKS.exe): a native process that runs until it is ended. */
#include <unistd.h>

int main(void)
{
    pause();
    return 0;
}
