/*
 * Stand-in for Native.dll, the game's native helper library. The game code calls two of its
 * exports through src/Native/dll/sa.cs (DllImport "Native.dll", cdecl, every argument by value);
 * this library exports exactly those two, with the same 80 parameters in the same order, so the
 * native call frame matches the managed declaration (a C# bool is marshalled as a 4-byte int).
 *
 *   dllf_305_0 (SystemManager.GetSystemSpec): the machine's SystemSpec; every machine that runs
 *     the game is reported as SystemSpec.FullSpec (= 2; the enum is Inexecutable, LowSpec, FullSpec).
 *   dllf_338_0 (ReplayChecker.EndReplay): the new replay flag, nonzero meaning "still replaying".
 *     The current flag arrives as p49 and again as p79; ending a replay clears it, which this
 *     computes as p49 && !p79 (0 for either flag value).
 *
 * Built by Native.proj with gcc into libNative.so. Mono resolves DllImport("Native.dll") to it
 * without a dllmap: after "Native.dll" and "libNative.dll.so" it strips ".dll" and finds
 * libNative.so in the calling assembly's folder, so the file only has to sit beside the game assembly.
 */
#if defined(_WIN32)
#define NATIVE_API __declspec(dllexport)
#else
#define NATIVE_API __attribute__((visibility("default")))
#endif

#define SYSTEM_SPEC_FULL 2

NATIVE_API int dllf_305_0(
	int p0, double p1, float p2, float p3, double p4, int p5, int p6, int p7,
	int p8, int p9, int p10, double p11, float p12, int p13, float p14, double p15,
	double p16, double p17, double p18, double p19, int p20, int p21, int p22, int p23,
	int p24, int p25, int p26, double p27, int p28, double p29, float p30, double p31,
	int p32, int p33, float p34, double p35, double p36, float p37, int p38, float p39,
	int p40, float p41, float p42, int p43, double p44, float p45, double p46, double p47,
	int p48, float p49, double p50, int p51, int p52, int p53, int p54, double p55,
	int p56, float p57, double p58, int p59, int p60, float p61, int p62, double p63,
	double p64, float p65, float p66, int p67, float p68, float p69, float p70, double p71,
	int p72, int p73, int p74, int p75, float p76, int p77, int p78, double p79)
{
	return SYSTEM_SPEC_FULL;
}

NATIVE_API int dllf_338_0(
	int p0, int p1, float p2, int p3, double p4, float p5, int p6, double p7,
	double p8, int p9, int p10, double p11, float p12, float p13, float p14, int p15,
	double p16, float p17, int p18, int p19, int p20, double p21, int p22, int p23,
	int p24, double p25, double p26, int p27, int p28, float p29, int p30, int p31,
	double p32, int p33, int p34, int p35, int p36, int p37, int p38, double p39,
	int p40, int p41, int p42, int p43, int p44, int p45, int p46, int p47,
	int p48, int p49, float p50, int p51, double p52, int p53, int p54, double p55,
	int p56, int p57, int p58, float p59, float p60, float p61, double p62, int p63,
	float p64, int p65, float p66, double p67, int p68, int p69, int p70, int p71,
	double p72, float p73, int p74, int p75, int p76, float p77, float p78, int p79)
{
	return (p49 && !p79) ? 1 : 0;
}
