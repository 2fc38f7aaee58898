/* Stand-in for the Windows library winmm.dll (PlaySound). There is no sound
   device here: it reports the sound it was asked to play and returns success. */
#include <stdio.h>

int PlaySound(const char *pszSound, void *hmod, unsigned int fdwSound)
{
    fprintf(stderr, "PlaySound: %s\n", pszSound ? pszSound : "(none)");
    return 1;
}
