/* Stand-in for the iOS host app (not the app itself): the native functions that src/SDK.cs imports
   with DllImport("__Internal"). Each prints its name and argument. Built to lib__Internal.so. */
#include <stdio.h>

#define CALL0(name) void name(void) { printf("ios: %s()\n", #name); fflush(stdout); }
#define CALL1(name) void name(const char *s) { printf("ios: %s(\"%s\")\n", #name, s); fflush(stdout); }

CALL0(_shiping) CALL0(_zhaopian) CALL0(_DanMu) CALL0(_xiangce) CALL0(_yinyue) CALL0(_fanhui)
CALL1(_shaixuan) CALL0(_liebiao) CALL0(_OpenDanMu) CALL0(_CloseDanMu)
CALL1(_FaSongId) CALL1(_FaSongImage) CALL1(_FaSongText) CALL1(_FaSongType)
CALL0(_OpenXiangxi) CALL0(_PeopleLieBiao) CALL0(_LoadOver) CALL0(_ReadOne) CALL1(_AllCount)
CALL1(_PeoplePassd) CALL1(_UserImageOn) CALL1(_moodIDUp) CALL0(_BiaoQianBack) CALL0(_PeopleBack)
CALL0(_XiaoShiZhenDong) CALL0(_OnePeoplePassd) CALL0(_OneBiaoQinPassd) CALL0(_peopleDown)
