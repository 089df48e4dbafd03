/*
 * Declares managed entry points into the native library Native.dll so the rest of the game can
 * call its exported functions as ordinary static methods. Each declaration binds one export by its
 * exact entry point name, uses the Cdecl convention and the Unicode character set, and passes
 * every argument by value in the declared order. The runtime loads the library and looks up each
 * export lazily, on the first call to that method. There are no fields and no shared managed
 * state, and no call has to come before another. Each call is a direct, synchronous jump into
 * native code whose integer or enumeration result comes straight back. UnityEngine supplies the
 * RuntimePlatform type that several signatures use.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace Native.dll
{
    /// <summary>
    /// Holds only static extern declarations, so callers reach them as Native.dll.sa.dllf_4_0(...)
    /// or through a using directive; the dotted namespace name makes dll a namespace nested inside
    /// Native. Every declaration with parameters takes exactly eighty of them, p0 through p79.
    /// PreserveSig keeps its default, so each native return value arrives unchanged with no HRESULT
    /// translation. SetLastError is left false, so Marshal.GetLastWin32Error read after any of
    /// these calls does not reflect the native function's error state.
    /// </summary>
    public class sa
    {
        /// <summary>
        /// Takes only int, float and double, which are all blittable, so the arguments are copied
        /// into the native call frame with no conversion step. On a 32-bit target, where Cdecl
        /// applies, the caller removes the argument block after the call returns: 69 four-byte
        /// values plus 11 eight-byte doubles come to 276 + 88 = 364 bytes. On 64-bit targets there
        /// is a single native convention and the Cdecl setting has no effect. The int result is
        /// handed back as is.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_4_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_4_0(int p0, int p1, int p2, int p3, float p4, int p5, float p6, double p7, float p8, int p9, float p10, double p11, double p12, int p13, float p14, int p15, double p16, float p17, int p18, double p19, float p20, int p21, int p22, float p23, float p24, float p25, int p26, int p27, int p28, float p29, int p30, int p31, float p32, int p33, float p34, float p35, int p36, double p37, float p38, double p39, int p40, double p41, int p42, double p43, float p44, float p45, float p46, int p47, float p48, double p49, float p50, int p51, int p52, float p53, float p54, int p55, double p56, int p57, int p58, int p59, int p60, int p61, int p62, int p63, float p64, int p65, float p66, int p67, int p68, float p69, int p70, float p71, int p72, int p73, int p74, int p75, float p76, float p77, float p78, float p79);


        /// <summary>
        /// Has the same int, float and double mix as dllf_4_0, again with 11 doubles, so a 32-bit
        /// call pushes 364 bytes. Parameters p66 through p74 are nine ints in a row. Swapping two
        /// of them still compiles and silently hands the native side the wrong values. Writing
        /// those arguments by name, for example p70: value, keeps each position explicit, because
        /// C# allows named arguments on extern methods.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_17_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_17_0(float p0, int p1, double p2, int p3, int p4, int p5, int p6, int p7, double p8, double p9, float p10, int p11, int p12, float p13, int p14, int p15, float p16, float p17, int p18, int p19, int p20, int p21, float p22, int p23, int p24, int p25, int p26, float p27, int p28, double p29, float p30, float p31, double p32, float p33, int p34, double p35, float p36, int p37, float p38, int p39, double p40, float p41, int p42, float p43, int p44, int p45, int p46, double p47, double p48, int p49, int p50, float p51, int p52, double p53, int p54, int p55, int p56, float p57, float p58, int p59, int p60, int p61, float p62, float p63, int p64, float p65, int p66, int p67, int p68, int p69, int p70, int p71, int p72, int p73, int p74, float p75, float p76, double p77, int p78, int p79);


        /// <summary>
        /// Starts with a double and has 7 doubles in all, so the 32-bit argument block is 320 + 28
        /// = 348 bytes. An int variable passed to p0 widens to double implicitly and exactly. A
        /// double variable passed to a float slot such as p1 needs an explicit cast, which rounds
        /// to the nearest float: 0.1 becomes 0.100000001490116. Splitting the parameter list across
        /// two source lines has no effect on the binding. The ints p27 through p34 form an
        /// eight-long run whose order is easy to mix up.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_19_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_19_0(double p0, float p1, int p2, int p3, float p4, int p5, int p6, float p7, int p8, int p9, int p10, float p11, int p12, float p13, float p14, int p15, float p16, int p17, int p18, int p19, int p20, float p21, int p22, int p23, int p24, float p25, float p26, int p27, int p28, int p29, int p30, int p31, int p32, int p33, int p34, double p35, float p36, int p37, float p38, float p39, double p40, int p41, float p42, double p43, int p44, int p45, float p46, int p47, int p48, int p49, int p50, int p51, int p52, int p53, int p54, double p55, int p56, float p57, int p58, int p59, int p60, float p61, int p62,
            int p63, float p64, int p65, int p66, int p67, int p68, double p69, int p70, float p71, int p72, int p73, float p74, int p75, float p76, int p77, double p78, int p79);


        /// <summary>
        /// Has 18 doubles, the most among the early all-numeric signatures, so a 32-bit call
        /// carries 320 + 72 = 392 bytes of arguments. The runtime never checks that this list
        /// matches the native export. If a double is declared where the export expects an int, the
        /// callee reads the wrong bytes and no error is raised. Parameters p47 through p56 are ten
        /// consecutive ints.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_19_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_19_1(float p0, int p1, int p2, float p3, double p4, int p5, int p6, int p7, double p8, int p9, int p10, int p11, float p12, double p13, int p14, float p15, double p16, double p17, float p18, float p19, float p20, int p21, float p22, int p23, int p24, float p25, int p26, double p27, int p28, int p29, double p30, int p31, double p32, float p33, int p34, int p35, double p36, float p37, int p38, float p39, int p40, float p41, int p42, double p43, int p44, int p45, double p46, int p47, int p48, int p49, int p50, int p51, int p52, int p53, int p54, int p55, int p56, float p57, int p58, double p59, int p60, int p61, float p62, float p63, double p64, int p65, int p66, double p67, int p68, int p69, double p70, int p71, int p72, int p73, int p74, double p75, double p76, float p77, int p78, double p79);


        /// <summary>
        /// This is the first signature here with bool parameters. With no MarshalAs attribute, each
        /// bool goes out as a four-byte Win32 BOOL, true as 1 and false as 0. That conversion makes
        /// the signature non-blittable, so the runtime builds a marshaling stub for it rather than
        /// copying the arguments directly. Counting each BOOL as four bytes, the 9 doubles give a
        /// 32-bit block of 320 + 36 = 356 bytes.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_21_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_21_0(bool p0, int p1, bool p2, bool p3, int p4, int p5, int p6, float p7, int p8, bool p9, float p10, float p11, int p12, float p13, int p14, bool p15, int p16, bool p17, int p18, float p19, float p20, float p21, float p22, int p23, float p24, float p25, int p26, float p27, float p28, float p29, bool p30, int p31, double p32, double p33, int p34, int p35, int p36, int p37, int p38, int p39, bool p40, float p41, int p42, float p43, bool p44, bool p45, int p46, int p47, float p48, bool p49, float p50, double p51, bool p52, int p53, int p54, bool p55, double p56, int p57, int p58, bool p59, int p60, int p61, float p62, bool p63, double p64, int p65, int p66, int p67, double p68, int p69, bool p70, bool p71, bool p72, float p73, bool p74, double p75, double p76, double p77, int p78, int p79);


        /// <summary>
        /// Starts with two floats and ends with two bools, p78 and p79. An int cannot be passed
        /// where a bool is declared, because C# has no implicit or explicit int-to-bool conversion;
        /// callers that hold a flag as 0 or 1 must write value != 0. The int result comes back
        /// without any translation.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_21_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_21_1(float p0, float p1, int p2, double p3, float p4, int p5, int p6, float p7, float p8, int p9, int p10, int p11, float p12, int p13, float p14, int p15, bool p16, bool p17, float p18, int p19, int p20, bool p21, int p22, float p23, float p24, int p25, int p26, int p27, float p28, bool p29, int p30, int p31, int p32, bool p33, int p34, int p35, float p36, int p37, float p38, float p39, int p40, double p41, bool p42, bool p43, int p44, int p45, double p46, int p47, double p48, double p49, float p50, int p51, int p52, float p53, bool p54, double p55, float p56, int p57, bool p58, double p59, float p60, double p61, float p62, double p63, float p64, bool p65, double p66, double p67, float p68, float p69, float p70, int p71, bool p72, double p73, double p74, int p75, int p76, int p77, bool p78, bool p79);


        /// <summary>
        /// Mixes bool, int, float and double throughout. A float literal such as 1.5 must carry an
        /// f suffix, as in 1.5f, to go into the float slots. An unsuffixed 1.5 is a double, and C#
        /// rejects it there at compile time. Integer literals convert to float or double
        /// implicitly.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_21_2", CharSet = CharSet.Unicode)]
        public static extern int dllf_21_2(int p0, bool p1, float p2, bool p3, float p4, int p5, double p6, int p7, float p8, float p9, double p10, int p11, int p12, bool p13, float p14, int p15, int p16, int p17, float p18, int p19, int p20, bool p21, bool p22, int p23, int p24, bool p25, int p26, int p27, double p28, int p29, float p30, int p31, int p32, float p33, float p34, int p35, bool p36, bool p37, int p38, int p39, bool p40, int p41, double p42, bool p43, int p44, int p45, bool p46, int p47, bool p48, float p49, bool p50, bool p51, float p52, int p53, float p54, int p55, float p56, int p57, int p58, float p59, float p60, bool p61, double p62, float p63, int p64, bool p65, int p66, bool p67, double p68, float p69, int p70, int p71, bool p72, bool p73, int p74, int p75, int p76, int p77, double p78, double p79);


        /// <summary>
        /// Contains bools, so like the other bool-bearing declarations it goes through a marshaling
        /// stub that widens each bool to a four-byte BOOL. The managed side checks no ranges: NaN,
        /// infinities and negative values in the float and double slots reach native code bit for
        /// bit. Any rule on their range lives in the callee.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_21_3", CharSet = CharSet.Unicode)]
        public static extern int dllf_21_3(int p0, bool p1, int p2, int p3, int p4, bool p5, float p6, float p7, int p8, int p9, int p10, int p11, int p12, int p13, bool p14, float p15, int p16, int p17, int p18, int p19, bool p20, bool p21, float p22, double p23, double p24, int p25, float p26, int p27, bool p28, double p29, bool p30, int p31, int p32, float p33, int p34, int p35, int p36, int p37, float p38, int p39, float p40, int p41, int p42, bool p43, int p44, float p45, double p46, int p47, float p48, int p49, float p50, double p51, int p52, int p53, int p54, int p55, int p56, double p57, int p58, double p59, float p60, float p61, int p62, int p63, int p64, bool p65, bool p66, int p67, float p68, bool p69, int p70, bool p71, float p72, bool p73, int p74, float p75, int p76, bool p77, int p78, double p79);


        /// <summary>
        /// Has exactly four bools, at p3, p22, p42 and p70. Those four alone make the signature
        /// non-blittable; every other slot is copied unchanged. Parameters p16 through p20 are five
        /// consecutive ints, a spot where transposed arguments compile cleanly and go unnoticed.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_22_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_22_0(float p0, int p1, double p2, bool p3, int p4, int p5, float p6, float p7, int p8, int p9, int p10, int p11, float p12, int p13, int p14, float p15, int p16, int p17, int p18, int p19, int p20, float p21, bool p22, int p23, float p24, int p25, double p26, double p27, int p28, int p29, float p30, float p31, double p32, float p33, float p34, int p35, float p36, int p37, double p38, int p39, float p40, float p41, bool p42, int p43, int p44, int p45, int p46, float p47, double p48, double p49, int p50, float p51, int p52, float p53, int p54, int p55, int p56, int p57, double p58, float p59, double p60, float p61, float p62, float p63, double p64, int p65, int p66, float p67, double p68, double p69, bool p70, int p71, double p72, float p73, int p74, float p75, int p76, int p77, float p78, double p79);


        /// <summary>
        /// Also has four bools, at p18, p43, p50 and p57, with ints, floats and doubles around
        /// them. The first call to this method resolves the export named dllf_22_1 in Native.dll. A
        /// missing library raises DllNotFoundException and a missing export raises
        /// EntryPointNotFoundException, both at that call rather than when the class is first
        /// touched.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_22_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_22_1(int p0, int p1, int p2, float p3, int p4, int p5, float p6, int p7, double p8, float p9, float p10, float p11, float p12, int p13, float p14, int p15, int p16, int p17, bool p18, double p19, int p20, float p21, double p22, int p23, int p24, int p25, float p26, double p27, int p28, double p29, double p30, float p31, float p32, double p33, float p34, double p35, int p36, double p37, int p38, int p39, float p40, float p41, int p42, bool p43, float p44, double p45, double p46, int p47, int p48, float p49, bool p50, float p51, int p52, double p53, double p54, int p55, int p56, bool p57, int p58, float p59, double p60, double p61, int p62, float p63, int p64, int p65, int p66, int p67, int p68, int p69, int p70, int p71, int p72, float p73, float p74, double p75, int p76, int p77, int p78, int p79);


        /// <summary>
        /// Takes only int, float and double, starting with a double, so no conversion stub is
        /// needed. The list is wrapped over several source lines, which has no effect on the
        /// binding. Conversions happen at the call site by normal C# rules: an int converted to
        /// float can round, for example 16777217 becomes 16777216.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_23_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_23_0(double p0, int p1, int p2, int p3, float p4, double p5, double p6, int p7, float p8,
            int p9, int p10, float p11, int p12, int p13, int p14, float p15, float p16, double p17, int p18,
            int p19, int p20, float p21, float p22, double p23, float p24, int p25, int p26, double p27,
            int p28, double p29, int p30, double p31, double p32, int p33, int p34, double p35, int p36,
            int p37, double p38, int p39, int p40, float p41, int p42, float p43, float p44, int p45, float p46,
            float p47, double p48, int p49, float p50, double p51, int p52, double p53, float p54, int p55,
            double p56, int p57, float p58, float p59, int p60, float p61, int p62, float p63, float p64, int p65,
            float p66, int p67, int p68, double p69, float p70, float p71, int p72, int p73, int p74, int p75,
            int p76, double p77, int p78, int p79);


        /// <summary>
        /// Is float-heavy, opening with p0 through p2 as floats, with bools scattered later at p18,
        /// p27, p38 and others. A float variable passed to a double slot widens exactly. A double
        /// passed to a float slot needs a cast and loses precision. The cast is the only conversion
        /// point, since the managed side performs no other arithmetic on the values.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_28_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_28_0(float p0, float p1, float p2, int p3, int p4, float p5, float p6, float p7, float p8, float p9, float p10, int p11, int p12, int p13, float p14,
            double p15, float p16, int p17, bool p18, float p19, int p20, double p21, float p22, float p23,
            int p24, int p25, double p26, bool p27, int p28, double p29, int p30, float p31, int p32, float p33,
            float p34, int p35, float p36, float p37, bool p38, float p39, float p40, float p41, float p42,
            float p43, int p44, float p45, float p46, double p47, int p48, int p49, float p50, float p51, bool p52,
            float p53, int p54, bool p55, float p56, bool p57, bool p58, float p59, float p60, float p61, float p62,
            float p63, int p64, int p65, double p66, float p67, float p68, bool p69, float p70, float p71, int p72,
            float p73, float p74, int p75, int p76, double p77, int p78, float p79);


        /// <summary>
        /// Opens with four floats, p0 through p3, and carries bools from p5 onward. As with every
        /// declaration here, the parameter order is the binary contract with the export. Reordering
        /// or inserting a parameter in this declaration, without the same change on the native
        /// side, shifts every later argument into the wrong slot.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_28_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_28_1(float p0, float p1, float p2, float p3, int p4, bool p5, float p6, float p7, int p8, float p9,
            int p10, float p11, float p12, double p13, double p14, float p15, float p16, float p17, int p18,
            float p19, float p20, float p21, int p22, float p23, float p24, float p25, float p26, bool p27,
            double p28, float p29, int p30, float p31, bool p32, int p33, int p34, float p35, float p36, float p37,
            int p38, float p39, float p40, float p41, bool p42, float p43, int p44, float p45, float p46, int p47,
            bool p48, double p49, float p50, int p51, bool p52, int p53, double p54, float p55, float p56, int p57,
            float p58, bool p59, double p60, float p61, float p62, int p63, float p64, int p65, double p66, float p67,
            float p68, int p69, double p70, float p71, bool p72, float p73, float p74, double p75, int p76, float p77,
            int p78, float p79);


        /// <summary>
        /// Is mostly floats with a few bools, including p39 and p48. A default value for a float
        /// argument is 0f and for a bool is false. The native side receives 0 for that bool,
        /// because false is marshaled as a four-byte zero.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_28_2", CharSet = CharSet.Unicode)]
        public static extern int dllf_28_2(int p0, float p1, float p2, float p3, int p4, float p5, int p6, int p7, float p8, float p9, double p10, int p11, float p12,
            float p13, float p14, float p15, float p16, int p17, int p18, double p19, float p20, float p21,
            float p22, float p23, int p24, int p25, float p26, float p27, double p28, float p29,
            float p30, double p31, float p32, double p33, int p34, float p35, int p36, float p37, double p38,
            bool p39, float p40, float p41, float p42, float p43, int p44, float p45, int p46, float p47,
            bool p48, int p49, double p50, float p51, float p52, int p53, float p54, float p55, float p56,
            float p57, float p58, float p59, double p60, int p61, double p62, float p63, float p64, float p65,
            int p66, float p67, int p68, float p69, float p70, int p71, int p72, float p73, int p74,
            float p75, float p76, float p77, float p78, int p79);


        /// <summary>
        /// Alternates double and float at the start, p0 double, p1 float, p2 double. Passing 0.1f
        /// into p0 therefore gives 0.100000001490116 rather than 0.1, because the widening keeps
        /// the float's exact value. The list also has bools at p17, p29, p64, p65 and p77.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_28_3", CharSet = CharSet.Unicode)]
        public static extern int dllf_28_3(double p0, float p1, double p2, float p3, float p4,
            float p5, float p6, float p7, double p8, float p9, int p10, double p11, float p12, float p13, float p14,
            int p15,
            float p16, bool p17, int p18, int p19, int p20, float p21, int p22, double p23, float p24, float p25,
            int p26, int p27, float p28, bool p29, float p30, float p31, int p32, float p33,
            float p34, double p35, int p36, float p37, int p38, float p39, int p40, float p41, int p42, float p43,
            int p44, float p45, float p46, float p47, double p48, float p49, int p50, int p51,
            int p52, float p53, float p54, int p55, float p56, float p57, int p58, float p59, int p60, float p61,
            int p62, int p63, bool p64, bool p65, float p66, float p67, int p68, float p69, double p70,
            float p71, int p72, float p73, double p74, int p75, int p76, bool p77, float p78, float p79);


        /// <summary>
        /// Opens with two floats and two ints and has bools spread across the list, among them p14,
        /// p16, p37 and p38. Nothing is cached on the managed side between calls. Identical
        /// arguments produce identical native inputs, and any memory between calls belongs to the
        /// library.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_28_4", CharSet = CharSet.Unicode)]
        public static extern int dllf_28_4(float p0, float p1, int p2, int p3, float p4, int p5, int p6, int p7, float p8,
            float p9, float p10, float p11, float p12, float p13, bool p14, double p15, bool p16, float p17,
            float p18, float p19, int p20, double p21, float p22, int p23, float p24, float p25, double p26,
            float p27, float p28, float p29, float p30, float p31, double p32, float p33, int p34,
            double p35, float p36, bool p37, bool p38, int p39, float p40, float p41, float p42, float p43,
            int p44, float p45, float p46, float p47, float p48, float p49, float p50, int p51, float p52,
            double p53, float p54, float p55, float p56, float p57, bool p58, float p59, int p60, float p61, float p62,
            int p63, float p64, float p65, int p66, float p67, float p68, float p69, double p70, float p71, bool p72,
            int p73, bool p74, float p75, int p76, int p77, float p78, int p79);


        /// <summary>
        /// Begins with a double and includes bools such as p6, p26 and p32. The managed declaration
        /// adds no synchronization of its own. Calls may arrive from any thread, including worker
        /// threads outside the Unity main thread, and whatever ordering the callee needs has to be
        /// arranged by the caller.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_28_5", CharSet = CharSet.Unicode)]
        public static extern int dllf_28_5(double p0, float p1, float p2, int p3, float p4, float p5, bool p6, double p7, int p8, float p9, float p10,
            double p11, int p12, float p13, float p14, float p15, double p16, float p17, float p18, float p19,
            float p20, float p21, int p22, int p23, float p24, double p25, bool p26, float p27, int p28, int p29,
            float p30, float p31, bool p32, int p33, float p34, float p35, float p36, int p37, bool p38, double p39,
            float p40, int p41, int p42, float p43, int p44, double p45, int p46, float p47, int p48, float p49, int p50,
            int p51, bool p52, float p53, int p54, int p55, float p56, int p57, float p58, bool p59, double p60,
            int p61, bool p62, int p63, float p64, float p65, int p66, float p67, float p68, int p69, bool p70,
            bool p71, float p72, bool p73, float p74, float p75, float p76, int p77, float p78, float p79);


        /// <summary>
        /// Mixes floats, ints, doubles and bools, ending with a double at p79. Parameters p43
        /// through p46 are four consecutive ints and p39 through p41 are three more. Named
        /// arguments are the reliable way to keep such runs straight when filling eighty positions.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_28_6", CharSet = CharSet.Unicode)]
        public static extern int dllf_28_6(float p0, float p1, int p2, int p3, float p4, float p5, double p6, float p7, double p8, float p9, float p10, int p11, bool p12,
            int p13, float p14, int p15, float p16, float p17, float p18, float p19, float p20, int p21, float p22,
            float p23, int p24, int p25, double p26, float p27, float p28, float p29, float p30, float p31, int p32,
            float p33, float p34, int p35, bool p36, int p37, int p38, int p39, int p40, int p41, float p42, int p43,
            int p44, int p45, int p46, float p47, int p48, int p49, float p50, int p51, int p52, float p53, float p54,
            bool p55, float p56, float p57, double p58, int p59, float p60, double p61, int p62, float p63, float p64,
            float p65, float p66, bool p67, int p68, float p69, int p70, bool p71, float p72, int p73, int p74, int p75,
            int p76, int p77, int p78, double p79);


        /// <summary>
        /// Takes only int, float and double, so it is blittable and the call does no per-argument
        /// conversion. Its doubles include p2, p8, p10, p11 and p13 near the front. Each double
        /// occupies two 32-bit stack slots under Cdecl but counts as one argument in the C# list.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_29_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_29_0(float p0, int p1, double p2, int p3, int p4, int p5, int p6, float p7, double p8, int p9, double p10,
            double p11, float p12, double p13, float p14, int p15, int p16, int p17, float p18, int p19, int p20,
            int p21, float p22, int p23, int p24, int p25, double p26, int p27, int p28, int p29, int p30, double p31,
            int p32, double p33, double p34, float p35, int p36, float p37, int p38, float p39, int p40, float p41,
            double p42, float p43, double p44, int p45, float p46, int p47, int p48, int p49, int p50, int p51, float p52,
            int p53, int p54, int p55, int p56, float p57, int p58, int p59, int p60, float p61, int p62, int p63,
            double p64, double p65, float p66, double p67, int p68, float p69, float p70, double p71, int p72, double p73,
            float p74, double p75, int p76, int p77, int p78, float p79);


        /// <summary>
        /// Has bools at several positions, including p4, p9, p12, p13 and the pair p61 and p62. The
        /// adjacent bool pairs are especially easy to swap, since both sides of the swap
        /// type-check. The result is returned as a raw int with no success or failure
        /// interpretation on the managed side.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_32_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_32_0(int p0, float p1, int p2, int p3, bool p4, float p5, float p6, int p7, double p8, bool p9, int p10, double p11, bool p12,
            bool p13, int p14, int p15, float p16, int p17, double p18, double p19, float p20, int p21, int p22,
            int p23, double p24, double p25, int p26, int p27, int p28, double p29, float p30, double p31, float p32,
            int p33, bool p34, float p35, double p36, int p37, int p38, float p39, float p40, int p41, float p42,
            int p43, bool p44, float p45, int p46, int p47, float p48, int p49, int p50, float p51, int p52,
            int p53, int p54, float p55, int p56, double p57, int p58, int p59, double p60, bool p61,
            bool p62, int p63, int p64, bool p65, bool p66, double p67, bool p68, int p69, int p70, float p71,
            int p72, bool p73, double p74, int p75, double p76, int p77, float p78, float p79);


        /// <summary>
        /// Mixes ints, doubles, floats and a few bools, such as p2, p5, p31, p43, p68 and p74. The
        /// doubles p20 through p22 sit three in a row between ints. A caller passing int variables
        /// there compiles without complaint, because int converts implicitly to double.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_32_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_32_1(int p0, int p1, bool p2, float p3, int p4, bool p5, double p6, int p7, float p8, double p9,
            int p10, float p11, int p12, int p13, float p14, int p15, float p16, int p17, int p18, double p19,
            double p20, double p21, double p22, int p23, int p24, int p25, float p26, int p27, double p28, float p29,
            float p30, bool p31, float p32, double p33, int p34, double p35, int p36, double p37, float p38,
            double p39, int p40, int p41, float p42, bool p43, int p44, double p45, float p46, int p47,
            double p48, int p49, int p50, int p51, int p52, float p53, int p54, double p55, int p56,
            int p57, float p58, double p59, int p60, double p61, double p62, int p63, int p64, double p65,
            int p66, int p67, bool p68, int p69, int p70, int p71, double p72, double p73, bool p74,
            double p75, int p76, int p77, int p78, int p79);


        /// <summary>
        /// Takes only int, float and double, starting with two floats and ending with an int. Being
        /// blittable, it passes straight through, and its cost is dominated by pushing eighty
        /// values. Calling it inside a per-frame loop pays that cost on every iteration.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_32_2", CharSet = CharSet.Unicode)]
        public static extern int dllf_32_2(float p0, float p1, double p2, float p3, int p4, int p5, int p6,
            float p7, float p8, double p9, int p10, int p11, double p12, int p13, double p14, int p15,
            int p16, float p17, int p18, float p19, int p20, double p21, int p22, double p23, int p24,
            int p25, float p26, float p27, int p28, int p29, float p30, int p31, double p32, int p33, float p34,
            int p35, int p36, float p37, int p38, int p39, int p40, float p41, float p42, int p43, int p44,
            float p45, float p46, float p47, float p48, int p49, float p50, double p51, int p52, int p53, int p54,
            double p55, int p56, double p57, double p58, int p59, double p60, int p61, int p62, double p63,
            float p64, double p65, float p66, int p67, int p68, int p69, int p70, int p71, double p72, int p73, int p74,
            int p75, int p76, float p77, float p78, int p79);


        /// <summary>
        /// Ends with a bool at p79, and bools also appear at p5, p15, p24 and elsewhere. Parameters
        /// p60 through p69 are ten consecutive ints, the longest such run in this signature.
        /// Transposing two of them still compiles and goes unnoticed until the native behavior
        /// differs.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_32_3", CharSet = CharSet.Unicode)]
        public static extern int dllf_32_3(int p0, int p1, int p2, int p3, float p4, bool p5, float p6, double p7, int p8, double p9,
            int p10, int p11, int p12, float p13, float p14, bool p15, double p16, int p17, int p18, int p19,
            double p20, int p21, float p22, int p23, bool p24, double p25, float p26, double p27, float p28, int p29,
            bool p30, float p31, bool p32, bool p33, int p34, int p35, double p36, int p37, int p38, float p39,
            double p40, int p41, bool p42, float p43, bool p44, double p45, float p46, bool p47, int p48, float p49,
            int p50, float p51, double p52, int p53, int p54, int p55, int p56, int p57, double p58, float p59,
            int p60, int p61, int p62, int p63, int p64, int p65, int p66, int p67, int p68, int p69,
            double p70, float p71, double p72, int p73, double p74, int p75, int p76, int p77, double p78, bool p79);


        /// <summary>
        /// Takes only numeric values. p1 through p3 are three doubles in a row, and p41 through p49
        /// and p52 through p59 are long int runs. With no bool or string present the signature is
        /// blittable, and the marshaler copies every argument without a stub.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_32_4", CharSet = CharSet.Unicode)]
        public static extern int dllf_32_4(float p0, double p1, double p2, double p3, float p4, int p5, float p6, double p7, float p8, int p9,
            float p10, int p11, double p12, int p13, int p14, int p15, int p16, int p17, int p18, float p19,
            int p20, double p21, float p22, float p23, int p24, int p25, float p26, float p27, int p28, int p29,
            float p30, float p31, float p32, double p33, int p34, int p35, float p36, int p37, float p38,
            double p39, double p40, int p41, int p42, int p43, int p44, int p45, int p46, int p47, int p48,
            int p49, double p50, float p51, int p52, int p53, int p54, int p55, int p56, int p57, int p58, int p59,
            double p60, float p61, int p62, double p63, int p64, float p65, int p66, int p67, float p68, int p69,
            float p70, int p71, int p72, int p73, int p74, int p75, int p76, int p77, double p78, int p79);


        /// <summary>
        /// Is float-dominated with bools at p26, p27, p48, p53 and p78. The wrapped lines holding
        /// single parameters such as p46, p58 and p70 are layout only. The parameter order still
        /// follows p0 to p79 as written.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_34_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_34_0(float p0, int p1, float p2, float p3, float p4, int p5, float p6,
            int p7, int p8, float p9, float p10, float p11, float p12, float p13, double p14, int p15, double p16,
            float p17, float p18, double p19, float p20, int p21, float p22, float p23, float p24, float p25,
            bool p26, bool p27, float p28, double p29, float p30, float p31, double p32, int p33, float p34, float p35,
            double p36, float p37, float p38, int p39, float p40, int p41, float p42, int p43, float p44, int p45,
            float p46,
            float p47, bool p48, int p49, int p50, int p51, float p52, bool p53, int p54, int p55, double p56, double p57,
            int p58,
            float p59, int p60, float p61, int p62, int p63, int p64, float p65, float p66, int p67, float p68, int p69,
            int p70,
            int p71, int p72, int p73, int p74, int p75, int p76, float p77, bool p78, int p79);


        /// <summary>
        /// Takes only int, float and double. The declaration splits the type int from its name p30
        /// across two lines, which C# treats as a single parameter. p19 through p23 are five
        /// consecutive ints.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_35_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_35_0(float p0, float p1, int p2, double p3, double p4, int p5, int p6, int p7, double p8,
            int p9, float p10, double p11, int p12, int p13, int p14, double p15, double p16, int p17, int p18,
            int p19, int p20, int p21, int p22, int p23, float p24, float p25, int p26, int p27, int p28, int p29, int
            p30, double p31, int p32, float p33, int p34, int p35, int p36, double p37, int p38, double p39,
            float p40, double p41, double p42, float p43, float p44, float p45, float p46, int p47, float p48,
            float p49,
            int p50, int p51, int p52, int p53, int p54, int p55, float p56, int p57, double p58, int p59, float p60,
            int p61, int p62, int p63, int p64, float p65, int p66, float p67, int p68, int p69, double p70,
            int p71,
            double p72, double p73, int p74, int p75, float p76, float p77, int p78, float p79);


        /// <summary>
        /// Takes only numeric values and has 16 doubles, so the 32-bit argument block is 320 + 64 =
        /// 384 bytes, the largest worked here. p68 through p76 are nine consecutive ints before the
        /// closing float and two ints.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_36_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_36_0(int p0, int p1, int p2, int p3, double p4, int p5, double p6, float p7, int p8, int p9,
            int p10, double p11, double p12, float p13, int p14, int p15, double p16, int p17, int p18, int p19,
            int p20, double p21, double p22, int p23, int p24, float p25, int p26, double p27, float p28, double p29,
            float p30, double p31, int p32, int p33, int p34, double p35, double p36, double p37, int p38,
            float p39, float p40, int p41, int p42, int p43, int p44, int p45, double p46, int p47, int p48, int p49,
            double p50, float p51, int p52, int p53, float p54, float p55, int p56, double p57, float p58,
            float p59, int p60, int p61, int p62, int p63, float p64, int p65, int p66, float p67, int p68,
            int p69, int p70, int p71, int p72, int p73, int p74, int p75, int p76, float p77, int p78, int p79);


        /// <summary>
        /// Contains exactly one bool, p77, near the end, and everything else is int, float or
        /// double. That single bool is enough to make the signature non-blittable: the runtime
        /// builds a conversion stub for the call and writes p77 as a four-byte 1 or 0.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_38_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_38_0(int p0, double p1, int p2, int p3, int p4, int p5, float p6, float p7, int p8, int p9, float p10,
            int p11, int p12, float p13, float p14, double p15, int p16, int p17, float p18, double p19, int p20,
            float p21, int p22, int p23, double p24, float p25, int p26, double p27, double p28, double p29,
            int p30, double p31, float p32, int p33, int p34, int p35, int p36, float p37, float p38,
            float p39, int p40, float p41, float p42, int p43, int p44, int p45, int p46, double p47, double p48,
            float p49, double p50, int p51, int p52, int p53, double p54, double p55, int p56, int p57,
            float p58, int p59, int p60, double p61, float p62, double p63, int p64, int p65, float p66, double p67,
            int p68, float p69, float p70, float p71, int p72, float p73, float p74, float p75, float p76,
            bool p77, int p78, int p79);


        /// <summary>
        /// Takes only int, float and double and is blittable. Its doubles appear at scattered
        /// positions such as p4, p12, p14, p26 and p29. A literal like 2 passed to one of them
        /// becomes 2.0 exactly; a literal like 2.5 passed to a float slot fails to compile without
        /// the f suffix.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_39_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_39_1(float p0, int p1, float p2, float p3, double p4, float p5,
            float p6, int p7, int p8, int p9, int p10, float p11, double p12, float p13, double p14, float p15,
            int p16, float p17, int p18, int p19, float p20, int p21, float p22, int p23, int p24, int p25,
            double p26, float p27, int p28, double p29, int p30, int p31, float p32, double p33,
            int p34, double p35, int p36, double p37, int p38, double p39, int p40, int p41, int p42, int p43,
            float p44, double p45, int p46, double p47, int p48, int p49, int p50, int p51, float p52,
            int p53, float p54, float p55, double p56, int p57, float p58, float p59, int p60, int p61, float p62,
            int p63, double p64, float p65, int p66, int p67, int p68, int p69, float p70, int p71,
            int p72, int p73, int p74, int p75, double p76, int p77, int p78, int p79);


        /// <summary>
        /// Takes only numeric values. p40 through p43 are four consecutive doubles and p75 through
        /// p79 close on five ints. With no bool, string or enumeration among its parameters, the
        /// arguments reach the export exactly as the caller supplied them.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_44_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_44_1(int p0, float p1, int p2, int p3, int p4, int p5, int p6, int p7,
            double p8, int p9, int p10, float p11, int p12, double p13, int p14, float p15, int p16,
            double p17, int p18, int p19, float p20, float p21, int p22, int p23, double p24, int p25,
            int p26, double p27, double p28, float p29, int p30, int p31, double p32, int p33,
            int p34, double p35, int p36, int p37, double p38, float p39, double p40, double p41, double p42,
            double p43,
            int p44, int p45, float p46, float p47, int p48, double p49, double p50, int p51, int p52,
            float p53,
            float p54, int p55, double p56, float p57, int p58, int p59, int p60, int p61, double p62,
            float p63, int p64, int p65, double p66, int p67, double p68, int p69, int p70,
            float p71, float p72, float p73, float p74, int p75, int p76, int p77, int p78, int p79);


        /// <summary>
        /// Takes only int, float and double, ending with a double at p79. Long int runs such as p19
        /// through p25 and p37 through p41 dominate. The int result is not checked on the managed
        /// side, so any meaning it carries, such as a status or count, is left to the caller.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_48_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_48_1(int p0, int p1, float p2, int p3, int p4, int p5, int p6, double p7, int p8,
            int p9, float p10, float p11, int p12, float p13, int p14, int p15, int p16, int p17, float p18,
            int p19, int p20, int p21, int p22, int p23, int p24, int p25, float p26, float p27, int p28,
            int p29, double p30, int p31, int p32, double p33, int p34, double p35, int p36,
            int p37, int p38, int p39, int p40, int p41, double p42, double p43, int p44, float p45, int p46,
            double p47,
            int p48, int p49, float p50, float p51, int p52, double p53, int p54, int p55, int p56, int p57,
            double p58, int p59, double p60, int p61, float p62, float p63, int p64, double p65,
            int p66, double p67, int p68, int p69, int p70, int p71, float p72, double p73, int p74, int p75,
            int p76,
            int p77, int p78, double p79);


        /// <summary>
        /// Opens with eight ints, p0 through p7, followed by two floats. The signature is
        /// all-numeric and blittable. A long value passed into an int slot needs an explicit cast,
        /// and in unchecked context 4294967297L becomes 1 because only the low 32 bits survive.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_54_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_54_1(int p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7, float p8,
            float p9, int p10, int p11, double p12, int p13, int p14, int p15, int p16, int p17, float p18,
            int p19, int p20, int p21, float p22, int p23, float p24, int p25, int p26, float p27, float p28,
            double p29, double p30, int p31, double p32, int p33, float p34, int p35, int p36, float p37,
            double p38, int p39, int p40, int p41, int p42, float p43, int p44, double p45, int p46,
            int p47, double p48, double p49, int p50, float p51, int p52, float p53, float p54, double p55,
            float p56, double p57, float p58, float p59, float p60, int p61, int p62, int p63, double p64,
            int p65, int p66, float p67, double p68, float p69, float p70, int p71, int p72, float p73,
            int p74, float p75, int p76, float p77, double p78, float p79);


        /// <summary>
        /// Takes only numeric values. Doubles cluster at p4 through p6 and again at p8 and p9, and
        /// p10 through p15 are six consecutive ints. An int variable placed in one of the double
        /// positions compiles silently, so a shifted argument can move an int into a double slot
        /// with no error.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_56_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_56_1(int p0, int p1, int p2, int p3, double p4, double p5, double p6,
            float p7, double p8, double p9, int p10, int p11, int p12, int p13, int p14, int p15, float p16,
            int p17, int p18, int p19, int p20, float p21, float p22, int p23, int p24, int p25, int p26,
            int p27, float p28, double p29, int p30, int p31, int p32, int p33, float p34, int p35, int p36,
            double p37, int p38, double p39, int p40, float p41, int p42, int p43, int p44, float p45, float p46,
            double p47, double p48, int p49, int p50, double p51, float p52, int p53, int p54, double p55,
            float p56, double p57, int p58, int p59, int p60, int p61, int p62, float p63, int p64, double p65,
            int p66, int p67, double p68, float p69, int p70, int p71, int p72, float p73, int p74, int p75,
            float p76, int p77, double p78, int p79);


        /// <summary>
        /// Takes only int, float and double and is blittable. p71 through p76 are six consecutive
        /// ints just before the last float and two ints. As with every declaration here, calling it
        /// before Native.dll can be found raises DllNotFoundException at that first call.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_58_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_58_1(int p0, int p1, int p2, double p3, int p4, int p5, double p6,
            float p7, int p8, float p9, int p10, float p11, int p12, int p13, int p14, float p15, int p16,
            float p17, int p18, int p19, int p20, float p21, int p22, float p23, int p24, int p25,
            int p26, float p27, float p28, int p29, int p30, int p31, int p32, double p33, float p34,
            int p35, float p36, float p37, int p38, int p39, int p40, double p41, double p42, int p43,
            float p44, double p45, int p46, int p47, int p48, int p49, double p50, int p51, int p52,
            float p53, int p54, int p55, int p56, int p57, float p58, float p59, float p60, float p61,
            int p62, int p63, double p64, int p65, int p66, float p67, double p68, float p69, float p70,
            int p71, int p72, int p73, int p74, int p75, int p76, float p77, int p78, int p79);


        /// <summary>
        /// Takes only numeric values, starting with an int and a double and ending with ints p74
        /// through p79. No argument is transformed on the way in. A float NaN passed to a slot such
        /// as p7 arrives at the native side as the same NaN bit pattern.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_60_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_60_1(int p0, double p1, int p2, double p3, int p4, int p5, double p6, float p7,
            int p8, float p9, int p10, int p11, double p12, int p13, int p14, int p15, int p16, float p17,
            int p18, int p19, int p20, int p21, float p22, double p23, int p24, int p25, int p26,
            int p27, double p28, double p29, int p30, int p31, int p32, double p33, float p34,
            double p35, int p36, float p37, int p38, int p39, int p40, float p41, int p42, int p43, int p44,
            double p45, int p46, int p47, int p48, float p49, float p50, double p51, int p52,
            int p53, int p54, int p55, double p56, int p57, int p58, float p59, double p60,
            double p61, int p62, int p63, float p64, float p65, double p66, float p67, int p68, int p69,
            int p70, int p71, int p72, float p73, int p74, int p75, int p76, int p77,
            int p78, int p79);


        /// <summary>
        /// Takes only int, float and double. Its list is broken over many short lines, which only
        /// affects layout. p13 through p19 are seven consecutive ints and p71 through p75 five
        /// more, and both runs are places where positional mistakes compile unnoticed.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_61_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_61_1(int p0, int p1,
            float p2, double p3, int p4, int p5, int p6, int p7, float p8,
            double p9, int p10, int p11, double p12, int p13, int p14, int p15,
            int p16, int p17, int p18, int p19, double p20, double p21, int p22,
            float p23, int p24, int p25, int p26, int p27, float p28, float p29,
            int p30, int p31, float p32, int p33, int p34, int p35, float p36,
            double p37,
            double p38, float p39, int p40, int p41, float p42, int p43, int p44,
            int p45,
            int p46, int p47, int p48, float p49, int p50, int p51, int p52, float p53,
            double p54, int p55, float p56, int p57, int p58, float p59, double p60,
            int p61,
            int p62, float p63, float p64, int p65, int p66, int p67, float p68,
            int p69,
            double p70, int p71, int p72, int p73, int p74, int p75, double p76, int p77,
            int p78, double p79);


        /// <summary>
        /// Takes only numeric values, with doubles p64 through p66 in a row near the end. Being
        /// blittable, the call does no hidden work beyond the transition into native code. The int
        /// result is returned exactly as the export produced it.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_63_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_63_1(float p0, float p1, int p2, int p3, float p4, int p5, int p6, int p7,
            int p8, int p9, int p10, float p11, double p12, double p13, float p14, int p15,
            float p16,
            int p17, int p18, int p19, int p20, float p21, double p22, float p23, int p24, float p25, int p26,
            int p27,
            float p28, int p29, int p30, double p31, float p32, int p33, float p34, int p35,
            double p36,
            float p37, int p38, int p39, float p40, int p41, int p42, int p43, int p44, int p45, int p46,
            double p47, double p48, int p49, float p50, int p51, int p52, int p53, int p54,
            int p55, float p56, int p57, int p58, int p59, double p60, int p61, int p62,
            float p63, double p64, double p65, double p66, int p67, double p68, int p69, int p70,
            int p71,
            double p72, float p73, float p74, float p75, int p76, int p77, double p78, int p79);


        /// <summary>
        /// Opens with two doubles, p0 and p1, and continues with a mix of ints, floats and doubles.
        /// No bool, string or enumeration appears. A float variable passed to p0 or p1 widens
        /// exactly, and an int variable converts exactly, since every int value fits in a double.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_65_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_65_1(double p0, double p1, int p2, double p3, int p4, int p5, int p6,
            float p7, int p8, double p9, float p10, int p11, int p12, float p13, int p14, float p15,
            double p16, float p17, float p18, double p19, float p20, int p21, double p22,
            double p23, double p24, int p25, int p26, int p27, int p28, int p29, float p30,
            double p31, float p32, int p33, float p34, int p35, int p36, int p37, int p38,
            int p39, double p40, int p41, float p42, int p43, float p44, int p45, int p46,
            float p47, int p48, int p49, int p50, int p51, double p52, int p53, int p54,
            float p55, int p56, double p57, double p58, int p59, double p60, int p61, int p62,
            double p63, float p64, double p65, int p66, int p67, double p68, float p69,
            int p70, int p71, int p72, int p73, int p74, int p75, double p76, float p77,
            double p78, int p79);


        /// <summary>
        /// Takes only numeric values. p7 through p16 are ten consecutive ints, one of the longest
        /// runs in the declarations. A caller filling these positionally from an array must keep
        /// the array order identical to the parameter order, because nothing checks that
        /// correspondence.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_67_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_67_1(int p0, int p1, int p2, double p3, float p4, int p5, double p6, int p7, int p8,
            int p9, int p10, int p11, int p12, int p13, int p14, int p15, int p16,
            double p17,
            float p18, int p19, float p20, int p21, int p22, int p23, int p24, int p25, int p26, int p27,
            double p28,
            double p29, int p30, double p31, float p32, float p33, int p34, float p35, int p36, int p37,
            int p38, int p39, float p40, int p41, int p42, int p43, int p44, float p45, int p46, float p47,
            double p48, float p49, int p50, int p51, int p52, int p53, int p54, float p55,
            double p56, int p57, int p58, float p59, int p60, double p61, int p62, int p63, float p64, int p65,
            float p66, int p67, int p68, float p69, int p70, float p71, double p72, int p73, float p74, int p75,
            double p76, int p77, int p78, double p79);


        /// <summary>
        /// Takes only int, float and double, opening with int, double, float. The values are copied
        /// directly into the call without a marshaling stub. The export is looked up by the exact
        /// name dllf_69_1 on the first call.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_69_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_69_1(int p0, double p1, float p2, int p3, double p4, double p5,
            float p6, int p7, int p8, double p9, double p10, int p11, double p12, int p13, int p14,
            double p15, int p16, int p17, double p18, int p19, float p20, int p21, int p22, int p23,
            float p24, float p25, double p26, float p27, float p28, int p29, double p30, double p31, int p32, float p33,
            int p34,
            float p35, float p36, float p37, int p38, int p39, float p40, int p41, int p42, double p43, float p44,
            double p45,
            int p46, int p47, int p48, float p49, int p50, int p51, int p52, float p53, double p54,
            double p55,
            int p56, float p57, int p58, double p59, int p60, int p61, int p62, int p63, double p64,
            float p65, double p66, int p67, double p68, int p69, int p70, int p71, double p72, int p73,
            float p74, int p75, float p76, int p77, float p78, int p79);


        /// <summary>
        /// Takes only numeric values and ends with a double at p79. Doubles are frequent
        /// throughout, including p17 through p19 in a row. On a 32-bit target each of them costs
        /// two stack slots under Cdecl, so this call moves more bytes than an all-int signature of
        /// the same length.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_71_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_71_1(float p0, int p1, int p2, double p3, int p4, int p5, int p6, int p7,
            int p8, double p9, int p10, float p11, float p12, float p13, int p14, int p15, int p16,
            double p17,
            double p18, double p19, float p20, float p21, float p22, double p23, int p24, float p25,
            int p26,
            int p27, int p28, int p29, float p30, float p31, double p32, int p33, int p34, int p35,
            int p36,
            int p37, float p38, int p39, int p40, int p41, int p42, double p43, int p44,
            float p45, int p46, double p47, float p48, float p49, int p50, float p51, float p52,
            double p53,
            double p54, float p55, double p56, int p57, int p58, double p59, double p60,
            int p61, double p62, int p63, double p64, double p65, int p66, int p67, int p68,
            double p69,
            int p70, double p71, int p72, int p73, int p74, int p75, double p76, float p77,
            int p78,
            double p79);


        /// <summary>
        /// Is dominated by bools and floats, starting with a bool at p0 and ending with a bool at
        /// p79. Every bool is widened to a four-byte BOOL. Bools such as p35 through p37 sit back
        /// to back, and exchanging them compiles silently.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_73_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_73_0(bool p0, int p1, bool p2, float p3, bool p4, float p5, float p6, bool p7, int p8,
            bool p9, int p10, float p11, float p12, float p13, double p14, bool p15, bool p16,
            float p17, int p18, bool p19, float p20, float p21, float p22, float p23, float p24, float p25,
            bool p26, float p27, bool p28, bool p29, int p30, double p31, float p32, bool p33, int p34,
            bool p35, bool p36, bool p37, float p38, bool p39, int p40, bool p41, float p42, int p43, int p44,
            float p45, float p46, float p47, float p48, float p49, float p50, int p51, float p52, int p53,
            float p54, int p55, bool p56, float p57, bool p58, int p59, float p60, double p61, bool p62,
            float p63, float p64, float p65, float p66, float p67, int p68, float p69, float p70,
            int p71, float p72, bool p73, int p74, float p75, float p76, float p77, float p78, bool p79);


        /// <summary>
        /// Starts with a bool and ends with two bools, p78 and p79. Bools and floats interleave
        /// throughout, so a bool placed where a float is declared is rejected at compile time. A
        /// bool swapped with another bool, by contrast, is not caught.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_73_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_73_1(bool p0, int p1, float p2, float p3, bool p4, float p5, int p6, bool p7, float p8, float p9,
            int p10, float p11, float p12, bool p13, bool p14, int p15, bool p16, bool p17, float p18, float p19,
            int p20, bool p21, int p22, double p23, bool p24, float p25, bool p26, bool p27, double p28, bool p29,
            float p30, bool p31, float p32, float p33, int p34, bool p35, double p36, double p37, float p38, bool p39,
            float p40, float p41, bool p42, int p43, int p44, int p45, bool p46, bool p47, float p48, double p49,
            float p50, double p51, float p52, float p53, int p54, float p55, float p56, bool p57, float p58, int p59,
            bool p60, bool p61, int p62, bool p63, int p64, bool p65, int p66, int p67, float p68, float p69, float p70,
            float p71, bool p72, bool p73, int p74, float p75, bool p76, double p77, bool p78, bool p79);


        /// <summary>
        /// Mixes bools heavily with ints, floats and doubles and ends with a double at p79. The
        /// bool pairs p6 and p7, p19 and p20, and p60 through p62 are spots where order mistakes
        /// are invisible to the compiler. Each bool reaches native code as a four-byte 1 or 0.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_74_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_74_0(int p0, bool p1, int p2, float p3, bool p4, int p5, bool p6, bool p7, float p8, bool p9, int p10,
            bool p11, float p12, float p13, float p14, bool p15, int p16, bool p17, double p18, bool p19, bool p20,
            double p21, int p22, bool p23, float p24, int p25, bool p26, bool p27, float p28, bool p29, float p30,
            bool p31,
            double p32, double p33, int p34, float p35, float p36, int p37, double p38, bool p39, float p40, float p41,
            int p42, int p43, int p44, int p45, int p46, float p47, bool p48, bool p49, float p50, float p51, double p52,
            int p53, bool p54, bool p55, int p56, int p57, int p58, int p59, bool p60, bool p61, bool p62, double p63,
            bool p64, int p65, bool p66, double p67, int p68, int p69, int p70, float p71, bool p72, bool p73, double p74,
            float p75, float p76, float p77, bool p78, double p79);


        /// <summary>
        /// Takes no arguments, so the call pushes nothing and only the int result crosses the
        /// boundary. Its first call still loads Native.dll if that has not happened yet and
        /// resolves the export dllf_74_1. It can fail with DllNotFoundException or
        /// EntryPointNotFoundException just like the long signatures.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_74_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_74_1();


        /// <summary>
        /// Includes two uint parameters, p69 and p73, alongside many bools and floats. A uint
        /// occupies four bytes like an int, so the slot size is the same. A negative int reaches
        /// these slots only through an explicit cast: unchecked((uint)-1) is 4294967295.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_74_2", CharSet = CharSet.Unicode)]
        public static extern int dllf_74_2(float p0, float p1, int p2, int p3, float p4, float p5, int p6, int p7, int p8,
            bool p9, bool p10, int p11, int p12, float p13, int p14, int p15, int p16, bool p17, bool p18,
            float p19, int p20, bool p21, int p22, bool p23, bool p24, float p25, bool p26, float p27,
            int p28, float p29, int p30, int p31, float p32, bool p33, float p34, bool p35, float p36,
            float p37, int p38, float p39, int p40, int p41, float p42, float p43, bool p44, float p45, bool
            p46,
            float p47, float p48, float p49, int p50, bool p51, int p52, double p53, float p54, int p55,
            bool p56,
            bool p57, bool p58, float p59, bool p60, float p61, int p62, float p63, float p64,
            bool p65,
            bool p66, bool p67, bool p68, uint p69, float p70, bool p71, int p72, uint p73, float p74,
            int p75,
            float p76, bool p77, float p78, bool p79);


        /// <summary>
        /// Is bool-heavy, with p22 through p26 five bools in a row. The declaration splits float
        /// from its name p17 over two lines, which is still one parameter. Every bool is converted
        /// in the marshaling stub before the call.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_74_3", CharSet = CharSet.Unicode)]
        public static extern int dllf_74_3(int p0, float p1, float p2, bool p3, bool p4, int p5, int p6, bool p7,
            float p8, double p9, bool p10, bool p11, float p12, bool p13, float p14, float p15, float p16,
            float
            p17,
            bool p18, bool p19, bool p20, float p21, bool p22, bool p23, bool p24, bool p25, bool p26,
            int p27,
            float p28, bool p29, bool p30, bool p31, float p32, float p33, float p34, float p35,
            int p36,
            int p37, bool p38, int p39, bool p40, double p41, double p42, bool p43,
            float p44,
            bool p45, float p46, float p47, float p48, float p49, bool p50, bool p51,
            int p52,
            float p53, double p54, float p55, float p56, bool p57, bool p58, bool p59, bool p60,
            double p61,
            bool p62, bool p63, int p64, double p65, bool p66, float p67, float p68, float p69,
            float p70,
            int p71, bool p72, bool p73, float p74, bool p75, bool p76, float p77, bool p78, bool p79);


        /// <summary>
        /// Starts with two bools, p0 and p1, and bools run throughout, including p48 through p52
        /// and p58 through p60. Bool-heavy signatures like this one are the least likely to catch a
        /// transposition at compile time, since most neighbouring slots share a type.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_74_4", CharSet = CharSet.Unicode)]
        public static extern int dllf_74_4(bool p0, bool p1, int p2, bool p3, float p4, bool p5, float p6,
            float p7, float p8, float p9, bool p10, float p11, int p12, bool p13, bool p14, float p15,
            bool p16, double p17, int p18, float p19, float p20, float p21, float p22, bool p23, bool p24,
            bool p25, float p26, int p27, float p28, float p29, float p30, bool p31, bool p32, int p33,
            bool p34, bool p35, float p36, bool p37, bool p38, bool p39, double p40, int p41, int p42,
            float p43, bool p44, float p45, float p46, int p47, bool p48, bool p49, bool p50, bool p51,
            bool p52, float p53, bool p54, float p55, bool p56, float p57, bool p58, bool p59, bool p60,
            int p61, float p62, double p63, float p64, float p65, bool p66, bool p67, bool p68, double p69,
            int p70, float p71, int p72, float p73, double p74, bool p75, int p76, float p77, bool p78, float p79);


        /// <summary>
        /// Mixes floats, bools and ints and ends with a bool at p79. Bools p24 through p27 are four
        /// consecutive flags. Aside from the bool widening, each value crosses as written; the int
        /// result comes back untouched.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_74_5", CharSet = CharSet.Unicode)]
        public static extern int dllf_74_5(float p0, bool p1, int p2, float p3, bool p4, bool p5, bool p6, double p7,
            bool p8,
            float p9, int p10, float p11, float p12, float p13, bool p14, float p15, int p16, int p17,
            float p18, int p19, bool p20, float p21, int p22, double p23, bool p24, bool p25, bool p26,
            bool p27, int p28, int p29, int p30, float p31, bool p32, float p33, bool p34, float p35,
            float p36, float p37, float p38, int p39, float p40, int p41, bool p42, float p43, float p44,
            float p45, int p46, int p47, float p48, int p49, bool p50, float p51, bool p52, int p53,
            float p54, bool p55, float p56, bool p57, float p58, float p59, bool p60, int p61, bool p62,
            int p63, float p64, double p65, bool p66, bool p67, float p68, float p69, int p70, float p71,
            float p72, float p73, int p74, int p75, int p76, float p77, double p78, bool p79);


        /// <summary>
        /// Starts with a bool and is otherwise float- and bool-heavy, with doubles at p4, p7, p10,
        /// p19 and p48. Those doubles are the only eight-byte values in the list on a 32-bit
        /// target. An int passed into one widens exactly.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_74_6", CharSet = CharSet.Unicode)]
        public static extern int dllf_74_6(bool p0, float p1, float p2, float p3, double p4, float p5, bool p6,
            double p7, bool p8, float p9, double p10, float p11, bool p12, float p13, int p14,
            float p15, bool p16, bool p17, float p18, double p19, float p20, float p21, bool p22, int p23,
            float p24, float p25, float p26, bool p27, bool p28, float p29, int p30, float p31,
            float p32, int p33, bool p34, int p35, bool p36, bool p37, float p38, bool p39, float p40,
            float p41, float p42, int p43, bool p44, float p45, int p46, float p47, double p48, int p49,
            bool p50, bool p51, float p52, float p53, int p54, bool p55, bool p56, int p57, bool p58,
            bool p59, int p60, float p61, int p62, bool p63, int p64, float p65, float p66, float p67,
            bool p68, bool p69, float p70, float p71, bool p72, float p73, float p74, int p75, float p76,
            int p77, bool p78, float p79);


        /// <summary>
        /// Mixes ints, floats, doubles and bools. p44 through p47 are four consecutive ints. The
        /// wrapped single-parameter lines holding doubles such as p43, p63 and p73 are layout only
        /// and do not change parameter order.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_74_7", CharSet = CharSet.Unicode)]
        public static extern int dllf_74_7(int p0, float p1, int p2, float p3, bool p4, float p5, int p6, float p7, double p8,
            bool p9, float p10, bool p11, float p12, bool p13, bool p14, float p15, int p16,
            int p17, float p18, bool p19, double p20, bool p21, bool p22, double p23, bool p24,
            bool p25, float p26, double p27, bool p28, float p29, float p30, bool p31, int p32,
            bool p33, int p34, int p35, int p36, bool p37, float p38, float p39, int p40, float p41, float p42,
            double p43,
            int p44, int p45, int p46, int p47, double p48, float p49, bool p50, int p51, int p52,
            float p53,
            bool p54, float p55, int p56, int p57, float p58, int p59, float p60, int p61, float p62,
            double p63,
            int p64, int p65, int p66, bool p67, int p68, float p69, int p70, float p71, int p72,
            double p73,
            float p74, float p75, int p76, float p77, bool p78, int p79);


        /// <summary>
        /// Takes only int, float and double and is blittable. p59 through p65 are seven consecutive
        /// ints and p28 through p32 five more. The values are copied straight into the native
        /// frame, and the int result is returned unchanged.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_119_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_119_0(float p0, double p1, float p2, int p3, float p4, double p5, int p6,
            float p7, float p8, float p9, double p10, double p11, int p12, int p13, int p14, float p15,
            int p16, float p17, int p18, float p19, float p20, int p21, int p22, int p23, int p24,
            float p25, int p26, float p27, int p28, int p29, int p30, int p31, int p32, double p33,
            int p34, int p35, int p36, float p37, double p38, double p39, int p40, int p41,
            float p42, int p43, float p44, int p45, float p46, int p47, int p48, int p49, float p50,
            double p51, int p52, double p53, int p54, int p55, int p56, int p57, float p58, int p59,
            int p60, int p61, int p62, int p63, int p64, int p65, float p66, int p67, int p68,
            int p69, int p70, double p71, float p72, int p73, double p74, int p75, int p76, int p77,
            float p78, int p79);


        /// <summary>
        /// Is mostly ints with bools at p27, p36, p38, p47, p55 and p66. Those six conversions are
        /// the only managed-side work beyond the transition. p61 through p65 are five consecutive
        /// ints.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_128_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_128_0(int p0, float p1, int p2, double p3, int p4, int p5, int p6, double p7, int p8,
            float p9, float p10, int p11, int p12, double p13, int p14, int p15, int p16,
            int p17, int p18, int p19, float p20, int p21, int p22, float p23, double p24, int p25,
            int p26, bool p27, int p28, double p29, float p30, double p31, double p32, float p33,
            int p34, int p35, bool p36, int p37, bool p38, int p39, int p40, float p41, double p42,
            int p43, int p44, int p45, int p46, bool p47, float p48, int p49, float p50, int p51, int p52,
            int p53, int p54, bool p55, float p56, int p57, float p58, int p59, float p60, int p61, int p62,
            int p63, int p64, int p65, bool p66, int p67, int p68, int p69, int p70, float p71, int p72,
            int p73,
            double p74, int p75, int p76, double p77, int p78, int p79);


        /// <summary>
        /// Mixes ints, floats, doubles and bools at p1, p7, p14, p17, p23, p32, p62 and p65. p33
        /// through p39 are seven consecutive ints. The list is spread over many short lines, which
        /// has no bearing on the binding.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_132_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_132_0(int p0, bool p1, double p2, float p3, float p4, int p5, int p6, bool p7, float p8,
            float p9, int p10, int p11, int p12, int p13, bool p14, int p15, float p16, bool p17,
            double p18,
            int p19, float p20, int p21, int p22, bool p23, int p24, int p25, int p26, int p27, float p28,
            int p29, int p30, int p31, bool p32, int p33, int p34, int p35, int p36, int p37,
            int p38, int p39, double p40, float p41, int p42, int p43, float p44, float p45, float p46,
            int p47,
            int p48, float p49, float p50, int p51, float p52, int p53, int p54, int p55, int p56,
            int p57,
            int p58, int p59, int p60, int p61, bool p62, int p63, int p64, bool p65, double p66,
            float p67,
            float p68, int p69, int p70, int p71, int p72, double p73, int p74, double p75, float p76,
            int p77,
            float p78, int p79);


        /// <summary>
        /// Is int-heavy and ends with a bool at p79. Other bools include p5, p11, p20, p30 and the
        /// pair p37 and p38. Because bools and ints alternate often here, a misplaced bool usually
        /// surfaces as a compile error, but two neighbouring ints or two bools can still be swapped
        /// unnoticed.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_134_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_134_0(int p0, int p1, int p2, float p3, double p4, bool p5, int p6, int p7, int p8,
            int p9, int p10, bool p11, int p12, int p13, int p14, int p15, int p16,
            int p17, int p18, int p19, bool p20, int p21, double p22, int p23, int p24, int p25, int p26,
            int p27, int p28, int p29, bool p30, float p31, int p32, bool p33, int p34, int p35,
            int p36, bool p37, bool p38, float p39, int p40, float p41, int p42, int p43, int p44, int p45,
            float p46, double p47, int p48, int p49, int p50, bool p51, float p52, int p53,
            int p54, int p55, int p56, float p57, bool p58, bool p59, int p60, int p61, float p62, int p63,
            int p64, float p65, int p66, float p67, int p68, float p69, bool p70, int p71,
            float p72, bool p73, float p74, bool p75, int p76, int p77, float p78, bool p79);


        /// <summary>
        /// Takes only int, float and double. The declaration splits int from its name p16 over two
        /// lines, which the compiler reads as one parameter. p74 through p79 close the list, and
        /// p76 through p79 are four consecutive ints.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_136_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_136_0(int p0, float p1, int p2, float p3, int p4, float p5, float p6,
            float p7, int p8, int p9, int p10, int p11, double p12, int p13, float p14, int p15,
            int
            p16,
            int p17, double p18, int p19, int p20, int p21, int p22, float p23, int p24, int p25,
            float p26,
            float p27, int p28, int p29, int p30, double p31, int p32, float p33, float p34,
            int p35,
            int p36, int p37, float p38, int p39, int p40, int p41, float p42, int p43,
            float p44,
            int p45, int p46, float p47, int p48, float p49, int p50, double p51, double p52,
            int p53,
            float p54, int p55, int p56, int p57, int p58, double p59, float p60, int p61,
            int p62,
            float p63, float p64, int p65, int p66, float p67, int p68, int p69, double p70,
            int p71,
            int p72, double p73, int p74, float p75, int p76, int p77, int p78, int p79);


        /// <summary>
        /// Takes nine NS_Companion.ReactionConditionType values, at p3, p7, p19, p29, p53, p58,
        /// p64, p74 and p77. Each is passed as its underlying integer. The literal 0 converts
        /// implicitly to any enumeration; every other int needs a cast such as
        /// (NS_Companion.ReactionConditionType)2. The marshaler does not reject values outside the
        /// defined members, so any integer reaches the export.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_137_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_137_0(double p0, float p1, int p2, NS_Companion.ReactionConditionType p3, float p4, int p5, int p6, NS_Companion.ReactionConditionType p7,
            int p8, double p9, double p10, double p11, int p12, int p13, float p14, int p15, int p16,
            int p17, int p18,
            NS_Companion.ReactionConditionType p19, float p20, int p21, int p22, int p23, int p24, int p25, int p26,
            int p27,
            float p28, NS_Companion.ReactionConditionType p29, float p30, int p31, int p32, double p33, float p34,
            int p35,
            int p36, int p37, double p38, int p39, double p40, int p41, float p42, int p43,
            double p44,
            int p45, float p46, int p47, int p48, int p49, float p50, int p51, int p52,
            NS_Companion.ReactionConditionType p53,
            int p54, int p55, double p56, float p57, NS_Companion.ReactionConditionType p58, int p59, float p60,
            int p61,
            int p62, double p63, NS_Companion.ReactionConditionType p64, int p65, float p66, float p67, int p68,
            double p69,
            float p70, float p71, int p72, int p73, NS_Companion.ReactionConditionType p74, float p75, double p76,
            NS_Companion.ReactionConditionType p77, float p78, double p79);


        /// <summary>
        /// Takes seven NS_Companion.ReactionConditionType values, at p17, p37, p45, p49, p51, p59
        /// and p64. They pass as their underlying integers with no validation. The declaration
        /// splits the type name from p17 over two lines, which is still a single parameter.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_138_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_138_0(int p0, int p1, float p2, float p3, float p4, int p5, float p6, int p7, int p8,
            int p9, float p10, double p11, int p12, int p13, int p14, int p15, int p16,
            NS_Companion.ReactionConditionType
            p17,
            int p18, int p19, int p20, double p21, int p22, float p23, double p24, int p25, double p26,
            int p27,
            double p28, int p29, float p30, double p31, float p32, float p33, int p34, int p35, int p36,
            NS_Companion.ReactionConditionType p37, double p38, double p39, double p40, int p41, float p42,
            int p43,
            double p44, NS_Companion.ReactionConditionType p45, float p46, int p47, int p48,
            NS_Companion.ReactionConditionType p49,
            int p50, NS_Companion.ReactionConditionType p51, int p52, int p53, int p54, float p55, double p56,
            int p57,
            float p58, NS_Companion.ReactionConditionType p59, int p60, double p61, float p62, float p63,
            NS_Companion.ReactionConditionType p64,
            int p65, int p66, double p67, int p68, double p69, float p70, float p71, int p72,
            int p73,
            int p74, int p75, float p76, int p77, double p78, int p79);


        /// <summary>
        /// Carries thirteen NS_Companion.ReactionConditionType parameters, the most of any
        /// declaration here. They include the adjacent pairs p61 and p62 and p64 and p65. Swapping
        /// an enumeration with an int slot fails to compile unless a cast is written, but two
        /// adjacent enumeration slots can be exchanged silently.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_139_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_139_0(int p0, NS_Companion.ReactionConditionType p1, int p2, NS_Companion.ReactionConditionType p3, int p4, int p5, int p6,
            double p7, int p8, int p9, float p10, int p11, float p12, NS_Companion.ReactionConditionType p13, float p14, int p15,
            NS_Companion.ReactionConditionType p16, int p17, float p18, double p19, double p20, float p21, double p22,
            NS_Companion.ReactionConditionType p23, float p24, double p25, NS_Companion.ReactionConditionType p26, float p27, int p28,
            double p29, float p30, int p31, float p32, int p33, int p34, double p35, float p36,
            float p37, int p38, float p39, double p40, int p41, int p42, int p43, double p44,
            int p45, float p46, double p47, NS_Companion.ReactionConditionType p48, float p49, int p50, int p51,
            double p52, int p53, int p54, int p55, float p56, int p57, int p58, NS_Companion.ReactionConditionType p59,
            double p60, NS_Companion.ReactionConditionType p61, NS_Companion.ReactionConditionType p62, int p63,
            NS_Companion.ReactionConditionType p64,
            NS_Companion.ReactionConditionType p65, double p66, int p67, NS_Companion.ReactionConditionType p68, int p69,
            int p70,
            float p71, float p72, int p73, float p74, int p75, double p76, float p77, int p78,
            int p79);


        /// <summary>
        /// Takes nine NS_Companion.ReactionConditionType values, including the final parameter p79,
        /// with p18 and p20 close together. The split of double from p15 over two lines has no
        /// effect. Enumeration arguments cross as integers, so the native side sees whatever
        /// numeric value the cast produced.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_140_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_140_0(float p0, float p1, int p2, float p3, int p4, int p5, int p6, int p7,
            int p8, int p9, int p10, double p11, int p12, float p13, NS_Companion.ReactionConditionType p14,
            double
            p15,
            int p16, int p17, NS_Companion.ReactionConditionType p18, int p19, NS_Companion.ReactionConditionType p20, int p21,
            int p22,
            int p23, double p24, int p25, float p26, double p27, int p28, double p29,
            NS_Companion.ReactionConditionType p30,
            int p31, int p32, int p33, double p34, float p35, int p36, float p37, int p38,
            int p39,
            float p40, int p41, NS_Companion.ReactionConditionType p42, float p43, int p44, float p45,
            float p46,
            float p47, int p48, int p49, int p50, NS_Companion.ReactionConditionType p51, int p52,
            NS_Companion.ReactionConditionType p53,
            int p54, int p55, int p56, int p57, int p58, NS_Companion.ReactionConditionType p59, int p60,
            int p61,
            int p62, double p63, float p64, int p65, double p66, int p67, int p68, int p69, int p70,
            int p71, int p72, float p73, int p74, float p75, int p76, float p77, int p78,
            NS_Companion.ReactionConditionType p79);


        /// <summary>
        /// Takes four NS_Companion.ReactionConditionType values, at p12, p20, p48 and p71, among
        /// mostly ints and doubles. p56 through p66 are eleven consecutive ints. Positional
        /// mistakes there compile silently, so named arguments help.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_141_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_141_0(int p0, double p1, double p2, int p3, int p4, double p5, int p6, double p7,
            double p8, int p9, int p10, int p11, NS_Companion.ReactionConditionType p12, int p13, float p14, int p15,
            float p16,
            float p17, int p18, float p19, NS_Companion.ReactionConditionType p20, int p21, int p22, float p23,
            int p24,
            float p25, int p26, double p27, int p28, int p29, float p30, int p31, int p32, int p33,
            float p34,
            double p35, int p36, float p37, float p38, int p39, int p40, int p41, float p42,
            int p43,
            double p44, int p45, double p46, int p47, NS_Companion.ReactionConditionType p48, int p49, int p50,
            int p51,
            double p52, int p53, double p54, double p55, int p56, int p57, int p58, int p59, int p60,
            int p61, int p62, int p63, int p64, int p65, int p66, double p67, double p68, int p69,
            int p70,
            NS_Companion.ReactionConditionType p71, int p72, double p73, int p74, float p75, float p76, int p77,
            float p78, int p79);


        /// <summary>
        /// Takes only int, float and double and has many doubles, including p15 and p16 in a row
        /// and p30 and p31. Being blittable, the call involves no conversion stub. p70 through p76
        /// are seven consecutive ints.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_149_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_149_0(int p0, int p1, double p2, int p3, float p4, int p5, float p6, int p7,
            float p8, double p9, double p10, float p11, int p12, double p13, int p14, double p15,
            double p16, int p17, int p18, int p19, double p20, int p21, int p22, int p23, int p24,
            double p25, int p26, double p27, int p28, float p29, double p30, double p31, int p32,
            float p33, int p34, int p35, float p36, double p37, float p38, int p39, int p40,
            int p41, int p42, float p43, int p44, double p45, int p46, int p47, int p48,
            double p49, int p50, int p51, int p52, int p53, float p54, float p55, float p56, double p57,
            int p58,
            int p59, int p60, double p61, int p62, int p63, double p64, int p65, int p66, int p67,
            int p68, float p69, int p70, int p71, int p72, int p73, int p74, int p75, int p76, double p77,
            double p78, int p79);


        /// <summary>
        /// Takes only numeric values and is blittable. The list is wrapped over many lines with
        /// single parameters such as p17, p27 and p37 on their own lines, purely for layout. p61
        /// through p67 are seven consecutive ints.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_153_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_153_0(int p0, float p1, int p2, int p3, int p4, double p5, int p6,
            float p7, float p8, int p9, double p10, int p11, float p12, int p13, int p14, int p15, int p16,
            double p17,
            int p18, float p19, double p20, double p21, int p22, int p23, int p24, int p25, double p26,
            int p27,
            int p28, int p29, float p30, float p31, int p32, double p33, int p34, int p35, double p36,
            int p37,
            int p38, int p39, double p40, float p41, float p42, int p43, int p44, int p45, int p46,
            int p47,
            float p48, int p49, float p50, int p51, double p52, float p53, float p54, int p55,
            int p56,
            int p57, float p58, float p59, float p60, int p61, int p62, int p63, int p64, int p65,
            int p66,
            int p67, double p68, double p69, int p70, double p71, int p72, float p73, double p74, float p75,
            double p76, double p77, int p78, float p79);


        /// <summary>
        /// Starts with a bool and ends with a double, with bools scattered through it, such as p3,
        /// p4, p9, p13 and p18. Each bool becomes a four-byte 1 or 0. On a 32-bit target the block
        /// still counts four bytes per bool.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_157_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_157_0(bool p0, int p1, int p2, bool p3, bool p4, double p5, int p6,
            float p7, int p8, bool p9, int p10, float p11, int p12, bool p13, float p14, double p15,
            int p16,
            int p17, bool p18, int p19, bool p20, bool p21, int p22, double p23, float p24,
            float p25,
            int p26, float p27, int p28, int p29, int p30, float p31, float p32, bool p33, int p34,
            bool p35, double p36, bool p37, float p38, bool p39, int p40, bool p41, float p42,
            bool p43,
            float p44, bool p45, int p46, float p47, float p48, double p49, float p50, float p51, int p52,
            int p53, int p54, int p55, int p56, float p57, int p58, float p59, double p60,
            float p61,
            float p62, float p63, double p64, int p65, int p66, float p67, float p68, float p69, bool p70,
            int p71, int p72, float p73, int p74, float p75, float p76, int p77, float p78, double p79);


        /// <summary>
        /// Mixes ints, floats, doubles and bools, among them p5, p29, p45, p51, p54, p55, p57, p69
        /// and p74. p15 through p19 are five consecutive ints. The int result is passed back
        /// exactly as the export returned it.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_157_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_157_1(float p0, double p1, int p2, float p3, double p4, bool p5, int p6,
            double p7, int p8, int p9, int p10, float p11, int p12, int p13, float p14, int p15,
            int p16,
            int p17, int p18, int p19, double p20, int p21, double p22, int p23, double p24, int p25,
            int p26,
            int p27, float p28, bool p29, float p30, float p31, int p32, int p33, double p34,
            double p35,
            int p36, int p37, int p38, float p39, float p40, int p41, float p42, int p43, float p44,
            bool p45,
            int p46, int p47, int p48, float p49, int p50, bool p51, int p52, double p53, bool p54,
            bool p55,
            int p56, bool p57, float p58, int p59, double p60, int p61, float p62, int p63, float p64,
            int p65,
            float p66, int p67, int p68, bool p69, int p70, float p71, int p72, int p73, bool p74,
            double p75,
            int p76, int p77, float p78, int p79);


        /// <summary>
        /// Starts with two bools and alternates bools and ints often, for example p10 and p11, then
        /// p14. Because no bool converts to or from int in C#, most swaps between those types are
        /// caught at compile time. Swaps within the same type are not.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_157_2", CharSet = CharSet.Unicode)]
        public static extern int dllf_157_2(bool p0, bool p1, int p2, float p3, int p4, float p5, int p6,
            bool p7,
            int p8, int p9, bool p10, bool p11, int p12, int p13, bool p14, int p15, double p16,
            bool p17,
            int p18, float p19, int p20, bool p21, float p22, bool p23, float p24, bool p25, int p26,
            int p27,
            float p28, double p29, float p30, double p31, int p32, double p33, float p34,
            float p35,
            int p36, int p37, int p38, bool p39, int p40, int p41, float p42, int p43, int p44,
            int p45,
            double p46, int p47, float p48, double p49, bool p50, double p51, int p52, int p53,
            float p54,
            float p55, bool p56, int p57, float p58, bool p59, int p60, double p61, int p62,
            bool p63,
            int p64, int p65, float p66, float p67, int p68, float p69, int p70, bool p71,
            int p72,
            float p73, int p74, int p75, int p76, float p77, int p78, int p79);


        /// <summary>
        /// Mixes ints, bools, floats and doubles. Bool pairs include p32 and p33 and p45 and p46.
        /// p67 through p70 are four consecutive ints. The export name dllf_157_3 is resolved on
        /// first call and kept for later calls.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_157_3", CharSet = CharSet.Unicode)]
        public static extern int dllf_157_3(int p0, bool p1, float p2, double p3, int p4, int p5, float p6, int p7,
            bool p8, int p9, double p10, double p11, int p12, bool p13, int p14, int p15, int p16,
            int p17, bool p18, float p19, double p20, int p21, float p22, int p23, int p24,
            float p25,
            int p26, float p27, int p28, int p29, float p30, int p31, bool p32, bool p33, int p34,
            int p35,
            float p36, int p37, double p38, int p39, float p40, bool p41, float p42, int p43,
            int p44,
            bool p45, bool p46, float p47, int p48, bool p49, int p50, float p51, int p52,
            int p53,
            int p54, bool p55, int p56, int p57, int p58, float p59, float p60, float p61, double p62,
            double p63,
            double p64, int p65, float p66, int p67, int p68, int p69, int p70, double p71,
            int p72,
            float p73, float p74, float p75, int p76, int p77, double p78, int p79);


        /// <summary>
        /// Mixes floats, ints and doubles with only three bools, p12, p22 and p43. p7 through p11
        /// are five consecutive ints and p52 and p53 adjacent floats. As with all these
        /// declarations, the managed side does no range or NaN checking.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_157_4", CharSet = CharSet.Unicode)]
        public static extern int dllf_157_4(float p0, double p1, int p2, int p3, int p4, double p5, float p6,
            int p7, int p8, int p9, int p10, int p11, bool p12, int p13, int p14, float p15,
            int p16,
            double p17, int p18, int p19, int p20, float p21, bool p22, float p23, int p24, float p25,
            float p26, float p27, int p28, double p29, int p30, double p31, int p32, float p33,
            float p34,
            float p35, int p36, int p37, int p38, float p39, int p40, int p41, float p42, bool p43,
            int p44, float p45, double p46, float p47, int p48, float p49, int p50, float p51,
            float p52,
            float p53, int p54, float p55, double p56, float p57, float p58, double p59, float p60,
            int p61,
            float p62, double p63, float p64, int p65, int p66, int p67, int p68, int p69, float p70,
            int p71, int p72, int p73, double p74, double p75, int p76, float p77, int p78, double p79);


        /// <summary>
        /// Starts with a double and mixes ints, doubles, floats and bools such as p15, p19, p24,
        /// p26, p53, p54, p56, p59 and p67. p7 through p13 are seven consecutive ints before a
        /// float and a bool.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_157_5", CharSet = CharSet.Unicode)]
        public static extern int dllf_157_5(double p0, float p1, int p2, int p3, int p4, double p5, float p6,
            int p7, int p8, int p9, int p10, int p11, int p12, int p13, float p14, bool p15,
            int p16,
            double p17, int p18, bool p19, int p20, int p21, double p22, double p23, bool p24,
            int p25,
            bool p26, int p27, double p28, int p29, int p30, float p31, double p32, int p33,
            double p34,
            int p35, double p36, int p37, int p38, double p39, int p40, float p41, double p42,
            float p43,
            int p44, int p45, float p46, int p47, int p48, float p49, float p50, int p51, float p52,
            bool p53,
            bool p54, int p55, bool p56, int p57, int p58, bool p59, double p60, int p61, int p62,
            int p63,
            float p64, int p65, int p66, bool p67, int p68, float p69, int p70, float p71, int p72,
            int p73,
            double p74, float p75, int p76, double p77, float p78, int p79);


        /// <summary>
        /// Mixes ints, floats and doubles with bools at p3, p8, p44, p50 and p60. p42 and p43 are
        /// adjacent doubles. Because the signature has bools, the runtime generates a marshaling
        /// stub instead of copying the arguments directly.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_159_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_159_0(int p0, float p1, float p2, bool p3, double p4, float p5,
            int p6, int p7, bool p8, int p9, double p10, float p11, double p12, float p13, double p14,
            double p15, float p16, int p17, float p18, int p19, double p20, float p21, float p22,
            double p23, int p24, int p25, float p26, int p27, int p28, int p29, double p30, float p31,
            double p32, int p33, int p34, double p35, int p36, float p37, int p38, int p39,
            double p40, int p41, double p42, double p43, bool p44, int p45, int p46, int p47, int p48,
            float p49, bool p50, int p51, double p52, int p53, double p54, int p55, float p56,
            float p57, double p58, int p59, bool p60, int p61, int p62, int p63, double p64, double p65,
            int p66, int p67, int p68, float p69, float p70, int p71, int p72, int p73, int p74,
            int p75, int p76, int p77, float p78, float p79);


        /// <summary>
        /// Starts with four ints and has bools scattered widely, including p8 and p9, p20 and p21,
        /// p23 and p24, and p30 and p31. The adjacent bool pairs are the most likely places for a
        /// silent transposition.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_159_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_159_1(int p0, int p1, int p2, int p3, double p4, bool p5, int p6,
            double p7, bool p8, bool p9, int p10, int p11, bool p12, int p13, bool p14, int p15,
            int p16,
            float p17, double p18, int p19, bool p20, bool p21, double p22, bool p23, bool p24,
            double p25,
            double p26, int p27, bool p28, float p29, bool p30, bool p31, double p32, float p33,
            int p34,
            int p35, double p36, double p37, int p38, int p39, float p40, double p41, float p42,
            float p43,
            int p44, float p45, int p46, int p47, int p48, float p49, double p50, int p51,
            int p52,
            double p53, int p54, double p55, int p56, float p57, int p58, bool p59, int p60,
            int p61,
            bool p62, int p63, int p64, int p65, float p66, double p67, int p68, float p69,
            int p70,
            bool p71, float p72, float p73, int p74, int p75, int p76, int p77, float p78, int p79);


        /// <summary>
        /// Mixes ints, floats, doubles and bools, the bools including p50, p53, p55, p63, p69, p71,
        /// p72 and p77. p25 through p30 are six consecutive ints. The int result carries no
        /// managed-side meaning.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_159_2", CharSet = CharSet.Unicode)]
        public static extern int dllf_159_2(float p0, int p1, int p2, int p3, int p4, bool p5, int p6,
            int p7,
            int p8, double p9, int p10, int p11, int p12, double p13, float p14, int p15,
            double p16,
            float p17, float p18, int p19, double p20, double p21, float p22, double p23,
            float p24,
            int p25, int p26, int p27, int p28, int p29, int p30, float p31, int p32,
            int p33,
            int p34, int p35, int p36, double p37, float p38, int p39, int p40, float p41,
            int p42,
            double p43, double p44, int p45, double p46, int p47, double p48, int p49,
            bool p50,
            double p51, float p52, bool p53, int p54, bool p55, int p56, double p57,
            double p58,
            int p59, int p60, float p61, float p62, bool p63, double p64, float p65, float p66,
            int p67, double p68, bool p69, int p70, bool p71, bool p72, int p73, float p74,
            float p75,
            float p76, bool p77, float p78, int p79);


        /// <summary>
        /// Takes no arguments, so nothing is marshaled and only the int result returns. The first
        /// call resolves dllf_159_3 in Native.dll, loading the library if that has not yet
        /// happened. Later calls reuse the resolved entry point.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_159_3", CharSet = CharSet.Unicode)]
        public static extern int dllf_159_3();


        /// <summary>
        /// Includes three uint parameters, p20, p77 and p79, and bools at p16, p57 and p64. A uint
        /// keeps values up to 4294967295. Passing an int needs an explicit cast when the value is
        /// not a non-negative constant, and in unchecked context a negative int becomes a large
        /// uint, so -2 becomes 4294967294.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_159_4", CharSet = CharSet.Unicode)]
        public static extern int dllf_159_4(int p0, int p1, float p2,
            int p3, int p4, float p5, float p6, int p7, int p8, float p9,
            int p10, float p11, double p12, int p13, float p14, int p15, bool p16,
            int p17, int p18, int p19, uint p20, int p21, double p22, int p23, int p24, float p25, float p26,
            double p27, int p28, double p29, float p30, double p31, int p32, float p33, float p34,
            double p35, float p36, float p37, float p38, float p39, int p40, int p41, double p42, float p43,
            int p44,
            int p45, float p46, int p47, int p48, double p49, int p50, double p51, int p52, int p53,
            float p54, int p55, float p56, bool p57, float p58, int p59, int p60, int p61, int p62,
            double p63, bool p64, int p65, float p66, float p67, int p68, float p69, float p70, int p71,
            int p72, float p73, double p74, float p75, int p76, uint p77, int p78, uint p79);


        /// <summary>
        /// Is int-heavy with bools at p1, p3, p9, p37, p41, p46 and p59. p16 through p23 are eight
        /// consecutive ints and p68 through p74 seven more. The bools force a conversion stub; the
        /// ints pass unchanged.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_159_5", CharSet = CharSet.Unicode)]
        public static extern int dllf_159_5(int p0, bool p1, float p2, bool p3, int p4, int p5, int p6, int p7,
            float p8, bool p9, float p10, int p11, int p12, int p13, int p14, double p15, int p16,
            int p17,
            int p18, int p19, int p20, int p21, int p22, int p23, float p24, int p25, int p26,
            int p27,
            int p28, double p29, float p30, float p31, int p32, int p33, int p34, float p35,
            int p36,
            bool p37, int p38, int p39, int p40, bool p41, int p42, int p43, float p44, int p45,
            bool p46,
            int p47, int p48, double p49, float p50, double p51, int p52, int p53, int p54,
            int p55,
            int p56, double p57, double p58, bool p59, int p60, float p61, float p62, float p63,
            int p64,
            double p65, int p66, float p67, int p68, float p69, int p70, int p71, int p72, int p73,
            int p74, float p75, int p76, int p77, float p78, int p79);


        /// <summary>
        /// Is bool-heavy, with p12 through p15 four bools in a row and many more later, such as p41
        /// through p43 and p46 through p48. Each is widened to four bytes. The floats p17 through
        /// p20 are another run where order mistakes are invisible.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_164_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_164_0(int p0, int p1, float p2, float p3, float p4, int p5, int p6, bool p7,
            double p8, bool p9, bool p10, int p11, bool p12, bool p13, bool p14, bool p15, int p16,
            float p17,
            float p18, float p19, float p20, bool p21, float p22, float p23, float p24, bool p25,
            double p26,
            float p27, float p28, float p29, bool p30, bool p31, float p32, bool p33, bool p34, float p35,
            bool p36, double p37, int p38, float p39, double p40, bool p41, bool p42, bool p43, float p44,
            float p45, bool p46, bool p47, bool p48, float p49, bool p50, int p51, float p52, bool p53,
            bool p54, int p55, double p56, int p57, double p58, bool p59, float p60, int p61, bool p62,
            bool p63, int p64, bool p65, float p66, int p67, float p68, float p69, bool p70, int p71, float p72,
            bool p73, bool p74, double p75, int p76, int p77, float p78, float p79);


        /// <summary>
        /// Has p38 through p42 as five consecutive bools, and p50 through p52 and p55 through p57
        /// are further runs. With so many flags in sequence, named arguments are the practical way
        /// to keep their meaning tied to their position.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_164_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_164_1(float p0, float p1, bool p2, int p3, int p4, bool p5, int p6, int p7,
            float p8, int p9, float p10, int p11, bool p12, bool p13, float p14, double p15,
            int p16,
            float p17, int p18, bool p19, bool p20, bool p21, double p22, float p23, bool p24,
            int p25,
            bool p26, float p27, bool p28, float p29, bool p30, int p31, int p32, float p33,
            bool p34,
            bool p35, float p36, float p37, bool p38, bool p39, bool p40, bool p41, bool p42, float p43,
            float p44, bool p45, float p46, bool p47, float p48, float p49, bool p50, bool p51,
            bool p52,
            int p53, int p54, bool p55, bool p56, bool p57, float p58, double p59, double p60, float p61,
            bool p62,
            int p63, bool p64, int p65, bool p66, double p67, int p68, bool p69, bool p70, bool p71,
            int p72,
            bool p73, bool p74, bool p75, float p76, int p77, float p78, int p79);


        /// <summary>
        /// Ends with a long bool stretch: p71 through p76 are six consecutive bools, followed by a
        /// float, a bool and a float. Bools dominate the whole list. The marshaling stub converts
        /// every one of them before the call.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_164_2", CharSet = CharSet.Unicode)]
        public static extern int dllf_164_2(bool p0, int p1, bool p2, double p3, float p4, float p5, int p6, bool p7,
            int p8, float p9, int p10, bool p11, float p12, bool p13, bool p14, float p15,
            float p16,
            bool p17, float p18, int p19, bool p20, bool p21, bool p22, int p23, int p24, bool p25,
            bool p26,
            int p27, int p28, float p29, double p30, int p31, float p32, bool p33, bool p34, bool p35,
            int p36,
            bool p37, bool p38, double p39, int p40, bool p41, bool p42, bool p43, int p44, bool p45,
            int p46,
            bool p47, int p48, bool p49, int p50, bool p51, float p52, int p53, float p54, float p55,
            int p56,
            bool p57, float p58, bool p59, float p60, int p61, bool p62, bool p63, int p64, int p65,
            float p66,
            float p67, float p68, bool p69, float p70, bool p71, bool p72, bool p73, bool p74,
            bool p75,
            bool p76, float p77, bool p78, float p79);


        /// <summary>
        /// Ends with three bools, p77 through p79, and mixes bools, ints, floats and doubles
        /// throughout. Every double crosses unchanged, and every bool becomes a four-byte 1 or 0.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_164_3", CharSet = CharSet.Unicode)]
        public static extern int dllf_164_3(bool p0, bool p1, float p2, int p3, int p4, int p5, float p6, bool p7,
            bool p8, double p9, int p10, double p11, int p12, int p13, bool p14, int p15, bool p16,
            float p17,
            float p18, bool p19, float p20, bool p21, int p22, int p23, bool p24, int p25, float p26,
            int p27, float p28, double p29, int p30, double p31, int p32, float p33, bool p34,
            bool p35,
            float p36, bool p37, double p38, float p39, float p40, int p41, double p42, float p43,
            float p44,
            int p45, bool p46, float p47, int p48, double p49, int p50, float p51, bool p52,
            float p53,
            bool p54, float p55, int p56, int p57, int p58, bool p59, float p60, float p61,
            float p62,
            float p63, bool p64, int p65, int p66, bool p67, int p68, bool p69, int p70,
            double p71,
            float p72, int p73, int p74, float p75, float p76, bool p77, bool p78, bool p79);


        /// <summary>
        /// Starts with a bool and alternates bools with floats and ints, with p3 through p5 three
        /// bools in a row and p8 and p9 another pair. The final parameter p79 is a float. The
        /// result is a plain int.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_164_4", CharSet = CharSet.Unicode)]
        public static extern int dllf_164_4(bool p0, float p1, double p2, bool p3, bool p4, bool p5, int p6, float p7,
            bool p8,
            bool p9, int p10, float p11, float p12, int p13, int p14, bool p15, float p16,
            double p17,
            bool p18, int p19, bool p20, int p21, bool p22, int p23, float p24, int p25,
            float p26,
            int p27, float p28, float p29, double p30, float p31, bool p32, bool p33, int p34,
            bool p35,
            double p36, bool p37, int p38, float p39, bool p40, float p41, float p42, float p43,
            bool p44,
            int p45, bool p46, int p47, float p48, int p49, float p50, float p51, bool p52,
            int p53,
            float p54, int p55, double p56, bool p57, float p58, int p59, float p60, bool p61,
            int p62,
            bool p63, float p64, bool p65, int p66, float p67, bool p68, int p69, bool p70,
            float p71,
            bool p72, bool p73, int p74, bool p75, float p76, float p77, bool p78, float p79);


        /// <summary>
        /// Has p41 through p47 as seven consecutive bools, the longest bool run in the
        /// declarations, and p68 through p71 four more. A single misplaced flag in those runs
        /// compiles and reaches native code unnoticed.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_165_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_165_0(float p0, bool p1, bool p2, int p3, float p4, float p5, float p6,
            int p7,
            float p8, int p9, int p10, bool p11, bool p12, bool p13, int p14, float p15, bool p16,
            bool p17,
            int p18, double p19, bool p20, float p21, float p22, int p23, bool p24, float p25,
            float p26,
            int p27, float p28, bool p29, float p30, float p31, double p32, float p33, int p34,
            int p35,
            float p36, int p37, float p38, int p39, float p40, bool p41, bool p42, bool p43,
            bool p44,
            bool p45, bool p46, bool p47, double p48, bool p49, int p50, int p51, bool p52,
            int p53,
            bool p54, float p55, bool p56, float p57, int p58, int p59, int p60, float p61,
            bool p62,
            bool p63, float p64, bool p65, int p66, int p67, bool p68, bool p69, bool p70,
            bool p71,
            float p72, int p73, float p74, bool p75, int p76, double p77, bool p78, float p79);


        /// <summary>
        /// Takes no arguments and returns an int. Only the transition into native code and the
        /// result cross the boundary. As with every entry point here, the first call may load
        /// Native.dll and can raise DllNotFoundException or EntryPointNotFoundException.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_165_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_165_1();


        /// <summary>
        /// Takes no arguments and returns an int, like dllf_165_1. The two are bound to separate
        /// exports, and each is resolved on its own first call. Calling one does not resolve the
        /// other's entry point, although the library itself is loaded only once.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_165_2", CharSet = CharSet.Unicode)]
        public static extern int dllf_165_2();


        /// <summary>
        /// Takes only int, float and double, starting with a double and ending with six ints, p74
        /// through p79. p71 through p73 are three consecutive doubles. Being blittable, the call
        /// copies every argument directly.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_171_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_171_0(double p0, int p1, float p2, int p3, float p4, int p5, double p6,
            int p7,
            int p8, int p9, int p10, int p11, float p12, float p13, int p14, double p15,
            double p16,
            int p17, int p18, int p19, int p20, double p21, double p22, float p23, int p24,
            int p25,
            double p26, float p27, float p28, float p29, int p30, int p31, float p32, int p33,
            int p34,
            double p35, int p36, float p37, int p38, int p39, int p40, int p41, int p42, int p43,
            double p44,
            float p45, int p46, float p47, double p48, int p49, float p50, int p51, double p52,
            int p53,
            int p54, int p55, float p56, int p57, int p58, int p59, int p60, int p61, int p62,
            int p63,
            int p64, double p65, double p66, double p67, int p68, double p69, float p70,
            double p71,
            double p72, double p73, int p74, int p75, int p76, int p77, int p78, int p79);


        /// <summary>
        /// Takes only int, float and double and is blittable. p38 through p41 and p45 through p48
        /// are ints in runs of four, and p70 through p73 four floats. The int result is returned
        /// unchanged.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_176_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_176_0(float p0, double p1, int p2, double p3, double p4, int p5,
            float p6, int p7, float p8, int p9, float p10, int p11, int p12, double p13, int p14,
            int p15,
            float p16, double p17, int p18, float p19, float p20, int p21, float p22, float p23,
            int p24,
            float p25, int p26, int p27, float p28, float p29, int p30, double p31, int p32,
            float p33,
            int p34, int p35, float p36, float p37, int p38, int p39, int p40, int p41, double p42,
            int p43,
            float p44, int p45, int p46, int p47, int p48, float p49, int p50, int p51,
            int p52, int p53, float p54, int p55, int p56, int p57, float p58, double p59,
            double p60,
            int p61, int p62, float p63, double p64, double p65, float p66, int p67, int p68,
            int p69,
            float p70, float p71, float p72, float p73, int p74, double p75, int p76, int p77,
            int p78,
            int p79);


        /// <summary>
        /// Takes only numeric values. p7 through p14 are eight consecutive ints and p17 through p19
        /// three doubles. An int variable passed where a double is declared compiles silently, so a
        /// one-position shift across this list can go unnoticed.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_176_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_176_1(int p0, int p1, float p2, float p3, int p4, int p5, double p6,
            int p7,
            int p8, int p9, int p10, int p11, int p12, int p13, int p14, float p15, int p16,
            double p17,
            double p18, double p19, float p20, int p21, double p22, float p23, int p24, int p25,
            int p26,
            int p27, double p28, int p29, double p30, float p31, int p32, int p33, int p34,
            float p35,
            int p36, int p37, int p38, float p39, int p40, float p41, int p42, int p43, int p44,
            int p45,
            float p46, int p47, int p48, int p49, int p50, int p51, double p52, int p53,
            float p54,
            int p55, int p56, float p57, float p58, int p59, int p60, int p61, int p62, double p63,
            int p64,
            float p65, int p66, double p67, int p68, double p69, int p70, int p71, int p72,
            double p73,
            double p74, float p75, int p76, int p77, double p78, float p79);


        /// <summary>
        /// Starts with two bools and has p30 through p33 as four consecutive bools. Doubles sit at
        /// p14 through p16 in a row. The final parameter p79 is a double, which takes eight bytes
        /// on a 32-bit stack.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_178_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_178_0(bool p0, bool p1, float p2, int p3, double p4, float p5, double p6,
            double p7,
            int p8, bool p9, double p10, bool p11, bool p12, int p13, double p14, double p15,
            double p16,
            bool p17, float p18, int p19, int p20, int p21, float p22, int p23, float p24, int p25,
            bool p26,
            float p27, float p28, int p29, bool p30, bool p31, bool p32, bool p33, int p34,
            int p35,
            int p36, int p37, bool p38, float p39, bool p40, int p41, bool p42, float p43,
            int p44,
            bool p45, int p46, int p47, float p48, float p49, bool p50, double p51, bool p52,
            int p53,
            double p54, double p55, double p56, int p57, int p58, float p59, bool p60, int p61,
            float p62,
            bool p63, bool p64, double p65, bool p66, float p67, double p68, int p69,
            float p70,
            bool p71, double p72, bool p73, bool p74, float p75, int p76, int p77, float p78,
            double p79);


        /// <summary>
        /// Has p57 through p61 as five consecutive bools, and p4 through p6 and p45 through p47 as
        /// further runs. Each bool becomes a four-byte BOOL. The bool at p0 and the int at p1
        /// differ in type, so swapping them is a compile error.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_178_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_178_1(bool p0, int p1, bool p2, double p3, bool p4, bool p5, bool p6,
            int p7,
            float p8, double p9, double p10, float p11, float p12, double p13, bool p14, int p15,
            bool p16,
            double p17, int p18, int p19, bool p20, int p21, int p22, double p23, float p24,
            float p25,
            float p26, double p27, int p28, bool p29, float p30, bool p31, int p32, double p33,
            bool p34,
            int p35, int p36, int p37, float p38, float p39, int p40, int p41, int p42, bool p43,
            int p44,
            bool p45, bool p46, bool p47, double p48, int p49, int p50, int p51, float p52,
            int p53,
            int p54, int p55, double p56, bool p57, bool p58, bool p59, bool p60, bool p61, float p62,
            float p63,
            int p64, int p65, int p66, bool p67, double p68, int p69, bool p70,
            double p71,
            bool p72, int p73, float p74, int p75, bool p76, int p77, bool p78, int p79);


        /// <summary>
        /// Mixes bools, floats, ints and doubles, with bool pairs such as p26 and p27, p35 and p36,
        /// p63 and p64, and p72 through p74. p9 through p13 are five consecutive ints. The result
        /// is returned as a plain int.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_178_2", CharSet = CharSet.Unicode)]
        public static extern int dllf_178_2(bool p0, float p1, bool p2, int p3, float p4, float p5, int p6,
            float p7,
            float p8, int p9, int p10, int p11, int p12, int p13, double p14, int p15,
            int p16,
            bool p17, int p18, bool p19, double p20, bool p21, float p22, int p23, int p24,
            double p25,
            bool p26, bool p27, int p28, bool p29, float p30, bool p31, double p32, int p33,
            double p34,
            bool p35, bool p36, float p37, bool p38, int p39, float p40, int p41, double p42,
            float p43,
            double p44, int p45, int p46, int p47, float p48, float p49, double p50, bool p51,
            double p52,
            bool p53, int p54, bool p55, int p56, int p57, bool p58, int p59, int p60, int p61,
            float p62,
            bool p63, bool p64, float p65, int p66, double p67, int p68, int p69, int p70,
            int p71,
            bool p72, bool p73, bool p74, float p75, bool p76, float p77, int p78, float p79);


        /// <summary>
        /// Splits int from its name p15 over two lines, which is still one parameter. The list is
        /// float-heavy, with p35 through p39 five floats in a row and p29 through p32 four more.
        /// Bools appear at p8, p12, p20, p23, p33, p34 and others.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_178_3", CharSet = CharSet.Unicode)]
        public static extern int dllf_178_3(int p0, double p1, float p2, float p3, float p4, float p5,
            float p6, int p7, bool p8, float p9, int p10, int p11, bool p12, int p13, float p14,
            int
            p15,
            int p16, double p17, float p18, int p19, bool p20, int p21, float p22, bool p23,
            double p24,
            int p25, float p26, float p27, double p28, float p29, float p30, float p31, float p32, bool p33,
            bool p34,
            float p35, float p36, float p37, float p38, float p39, bool p40, double p41,
            float p42,
            float p43, bool p44, double p45, bool p46, int p47, float p48, float p49, double p50,
            int p51,
            int p52, bool p53, float p54, float p55, bool p56, bool p57, int p58, float p59,
            int p60,
            int p61, float p62, int p63, float p64, int p65, int p66, bool p67, int p68, bool p69,
            float p70,
            int p71, bool p72, int p73, int p74, bool p75, float p76, double p77, double p78,
            float p79);


        /// <summary>
        /// Has p44 through p48 as five consecutive bools and p30 through p32 three more. Floats and
        /// ints fill most of the rest. Every bool is converted by the stub, and every number is
        /// passed unchanged.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_178_4", CharSet = CharSet.Unicode)]
        public static extern int dllf_178_4(float p0, float p1, int p2, bool p3, int p4, int p5, bool p6,
            float p7,
            float p8, float p9, double p10, bool p11, int p12, float p13, bool p14, int p15,
            bool p16,
            bool p17, float p18, int p19, float p20, bool p21, bool p22, float p23, int p24,
            bool p25,
            float p26, float p27, int p28, int p29, bool p30, bool p31, bool p32, int p33,
            int p34,
            float p35, float p36, int p37, bool p38, int p39, int p40, int p41, float p42,
            float p43,
            bool p44, bool p45, bool p46, bool p47, bool p48, double p49, bool p50, int p51,
            double p52,
            int p53, int p54, bool p55, bool p56, int p57, int p58, bool p59, bool p60, double p61,
            bool p62,
            int p63, bool p64, int p65, float p66, double p67, float p68, bool p69, int p70,
            int p71,
            double p72, int p73, float p74, int p75, float p76, float p77, bool p78, int p79);


        /// <summary>
        /// Returns a MapType and takes seven MapType values, at p9, p17, p29, p30, p41, p55 and
        /// p76. The native integer result is cast to MapType without any check, so a value that
        /// matches no defined member still comes back as a MapType. A caller that relies on a known
        /// member can test it with Enum.IsDefined.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_196_0", CharSet = CharSet.Unicode)]
        public static extern MapType dllf_196_0(int p0, int p1, int p2, float p3, int p4, int p5, float p6,
            float p7,
            float p8, MapType p9, int p10, double p11, int p12, int p13, int p14, int p15, int p16,
            MapType p17,
            float p18, int p19, int p20, int p21, int p22, int p23, float p24, int p25, int p26,
            int p27,
            int p28, MapType p29, MapType p30, float p31, double p32, float p33, int p34, int p35,
            int p36,
            int p37, double p38, int p39, float p40, MapType p41, double p42, int p43, int p44,
            int p45,
            int p46, float p47, int p48, float p49, float p50, float p51, int p52, int p53, int p54,
            MapType p55,
            float p56, int p57, int p58, int p59, float p60, int p61, int p62, float p63, float p64,
            double p65,
            double p66, double p67, int p68, int p69, float p70, int p71, int p72, float p73,
            int p74,
            float p75, MapType p76, int p77, double p78, int p79);


        /// <summary>
        /// Returns an int and takes nine MapType values, at p25, p40, p44, p52, p62, p66, p70, p71
        /// and p73. The pair p70 and p71 is adjacent, so exchanging those two compiles silently.
        /// Every MapType crosses as its underlying integer.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_196_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_196_1(int p0, double p1, int p2, double p3, int p4, double p5,
            int p6, int p7, int p8, int p9, int p10, int p11, double p12, float p13, int p14,
            int p15, float p16, double p17, int p18, double p19, float p20, int p21, int p22,
            int p23, int p24, MapType p25, double p26, int p27, double p28, int p29, int p30,
            float p31, double p32, double p33, int p34, int p35, double p36, int p37, int p38, int p39,
            MapType p40, int p41, float p42, int p43, MapType p44, float p45, double p46, int p47,
            float p48, float p49, float p50, int p51, MapType p52, int p53, float p54, int p55,
            double p56, float p57, int p58, float p59, int p60, double p61, MapType p62, int p63,
            int p64, int p65, MapType p66, int p67, int p68, double p69, MapType p70, MapType p71,
            int p72, MapType p73,
            int p74, double p75, int p76, int p77, int p78, double p79);


        /// <summary>
        /// Returns a MapType and takes three MapType values, at p7, p62 and p68. The literal 0
        /// converts to MapType implicitly, while any other integer needs an explicit cast. The
        /// returned value is whatever integer the export produced, reinterpreted as MapType.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_197_0", CharSet = CharSet.Unicode)]
        public static extern MapType dllf_197_0(int p0, float p1, int p2, int p3, int p4, int p5, double p6,
            MapType p7,
            int p8, float p9, int p10, int p11, int p12, int p13, float p14, int p15, float p16,
            float p17,
            int p18, int p19, int p20, int p21, int p22, int p23, double p24, int p25, int p26,
            int p27,
            double p28, int p29, int p30, int p31, int p32, double p33, float p34, int p35,
            double p36,
            int p37, int p38, float p39, int p40, int p41, int p42, int p43, int p44, double p45,
            int p46,
            int p47, float p48, float p49, float p50, double p51, int p52, int p53, int p54, int p55,
            double p56,
            int p57, int p58, int p59, float p60, int p61, MapType p62, double p63, int p64,
            float p65,
            float p66, int p67, MapType p68, float p69, int p70, int p71, int p72, int p73,
            double p74,
            double p75, int p76, int p77, double p78, int p79);


        /// <summary>
        /// Returns an int and takes ten MapType values, including p2 and p4 near the start and p71
        /// near the end. Because MapType and int slots alternate often, passing an int where
        /// MapType is expected fails to compile unless it is cast. This catches many shifts.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_197_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_197_1(int p0, int p1, MapType p2, int p3, MapType p4, float p5, float p6,
            int p7,
            float p8, MapType p9, int p10, int p11, int p12, MapType p13, double p14, float p15,
            int p16,
            float p17, double p18, int p19, float p20, int p21, double p22, MapType p23, int p24,
            int p25,
            int p26, double p27, double p28, int p29, int p30, MapType p31, int p32, double p33,
            int p34,
            int p35, int p36, double p37, int p38, double p39, MapType p40, int p41, float p42,
            int p43,
            int p44, int p45, MapType p46, int p47, int p48, int p49, int p50, int p51, float p52,
            int p53,
            int p54, int p55, int p56, MapType p57, int p58, float p59, int p60, float p61,
            double p62,
            double p63, int p64, int p65, int p66, double p67, int p68, float p69, int p70, MapType p71,
            int p72,
            float p73, float p74, double p75, int p76, int p77, int p78, int p79);


        /// <summary>
        /// Takes seven MapType values, at p1, p23, p27, p29, p32, p35 and p38, clustered in the
        /// first half. The rest of the list is ints, floats and doubles. The enumeration values are
        /// not range-checked on the way in.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_197_2", CharSet = CharSet.Unicode)]
        public static extern int dllf_197_2(int p0, MapType p1, float p2, float p3, int p4, int p5, int p6,
            double p7,
            int p8, int p9, float p10, int p11, int p12, double p13, int p14, int p15, int p16,
            double p17,
            float p18, float p19, double p20, int p21, float p22, MapType p23, int p24, int p25,
            int p26,
            MapType p27, int p28, MapType p29, int p30, int p31, MapType p32, float p33, int p34,
            MapType p35,
            double p36, int p37, MapType p38, int p39, float p40, double p41, int p42, int p43,
            int p44,
            int p45, float p46, double p47, int p48, int p49, float p50, float p51, int p52,
            int p53,
            double p54, int p55, float p56, double p57, double p58, float p59, float p60,
            int p61,
            float p62, float p63, int p64, float p65, int p66, int p67, int p68, int p69,
            double p70,
            int p71, int p72, int p73, float p74, int p75, int p76, int p77, float p78,
            int p79);


        /// <summary>
        /// Returns a MapType and takes nine MapType values, at p4, p20, p30, p32, p35, p41, p51,
        /// p65 and p67. It opens with doubles p0 and p1. As with dllf_196_0, the returned integer
        /// is reinterpreted as MapType without validation.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_198_0", CharSet = CharSet.Unicode)]
        public static extern MapType dllf_198_0(double p0, double p1, float p2, double p3, MapType p4, int p5,
            int p6, double p7,
            float p8, float p9, int p10, float p11, float p12, float p13, int p14, int p15,
            int p16,
            int p17, float p18, int p19, MapType p20, int p21, float p22, int p23, int p24,
            double p25,
            double p26, float p27, int p28, double p29, MapType p30, float p31, MapType p32,
            int p33,
            float p34, MapType p35, float p36, float p37, int p38, double p39, float p40,
            MapType p41,
            double p42, double p43, double p44, float p45, int p46, int p47, int p48, int p49,
            int p50,
            MapType p51, float p52, float p53, int p54, int p55, int p56, int p57, int p58,
            int p59,
            int p60, int p61, int p62, int p63, float p64, MapType p65, int p66, MapType p67,
            int p68,
            int p69, int p70, double p71, double p72, int p73, float p74, int p75, int p76,
            double p77,
            double p78, float p79);


        /// <summary>
        /// Mixes ints, floats and doubles with bools at p31, p47, p49, p70 and p71. p20 through p28
        /// are nine consecutive ints. The adjacent bools p70 and p71 can be exchanged without a
        /// compiler error.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_204_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_204_0(int p0, int p1, double p2, int p3, int p4, float p5, double p6,
            float p7, float p8, int p9, float p10, int p11, float p12, double p13, double p14,
            int p15, int p16, int p17, int p18, double p19, int p20, int p21, int p22, int p23,
            int p24, int p25, int p26, int p27, int p28, float p29, float p30, bool p31, float p32,
            int p33,
            int p34, double p35, int p36, int p37, double p38, double p39, int p40, float p41,
            double p42, int p43, int p44, int p45, double p46, bool p47, float p48, bool p49,
            double p50, float p51, float p52, int p53, int p54, int p55, int p56, float p57,
            int p58, double p59, double p60, int p61, int p62, int p63, float p64, double p65,
            float p66,
            float p67, int p68, float p69, bool p70, bool p71, int p72, int p73, int p74,
            int p75,
            int p76, float p77, double p78, double p79);


        /// <summary>
        /// Starts with a double and has bools at p19, p27, p32, p35, p42, p55 and p59 through p61.
        /// p8 through p15 are eight consecutive ints. The int result is returned unchanged.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_205_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_205_0(double p0, int p1, int p2, int p3, float p4, int p5, float p6,
            float p7,
            int p8, int p9, int p10, int p11, int p12, int p13, int p14, int p15, float p16,
            int p17,
            float p18, bool p19, double p20, float p21, double p22, double p23, int p24, double p25,
            float p26, bool p27, int p28, int p29, double p30, int p31, bool p32, float p33,
            int p34,
            bool p35, int p36, double p37, int p38, int p39, int p40, double p41, bool p42,
            int p43,
            float p44, int p45, float p46, float p47, double p48, int p49, int p50, int p51,
            int p52,
            int p53, int p54, bool p55, int p56, int p57, float p58, bool p59, bool p60, bool p61,
            float p62,
            int p63, int p64, bool p65, int p66, double p67, int p68, double p69, float p70,
            int p71,
            int p72, int p73, int p74, float p75, float p76, float p77, float p78, int p79);


        /// <summary>
        /// Starts with a double and a bool and mixes all four kinds throughout. Bool pairs include
        /// p40 and p41. p14 through p18 are five consecutive ints. Each bool is widened to a
        /// four-byte BOOL before the call.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_205_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_205_1(double p0, bool p1, int p2, int p3, bool p4, float p5, int p6,
            bool p7,
            float p8, double p9, double p10, float p11, float p12, double p13, int p14, int p15,
            int p16,
            int p17, int p18, double p19, float p20, float p21, float p22, bool p23, int p24,
            double p25,
            int p26, double p27, float p28, float p29, double p30, int p31, int p32, int p33,
            float p34,
            int p35, bool p36, float p37, double p38, int p39, bool p40, bool p41, float p42,
            bool p43,
            float p44, float p45, bool p46, float p47, int p48, bool p49, int p50, int p51, int p52,
            int p53,
            bool p54, float p55, int p56, int p57, float p58, float p59, int p60, float p61,
            int p62,
            float p63, float p64, int p65, int p66, float p67, bool p68, int p69, int p70, int p71,
            float p72,
            float p73, int p74, float p75, int p76, double p77, int p78, int p79);


        /// <summary>
        /// Contains only two bools, p15 and p66, with ints, floats and doubles elsewhere. The two
        /// bools alone make the signature non-blittable. p60 through p65 are six consecutive ints,
        /// and the list ends with a double at p79.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_205_2", CharSet = CharSet.Unicode)]
        public static extern int dllf_205_2(float p0, float p1, float p2, float p3, int p4, int p5, int p6,
            int p7,
            double p8, float p9, int p10, float p11, double p12, int p13, double p14, bool p15,
            int p16,
            int p17, float p18, int p19, int p20, float p21, float p22, int p23, int p24,
            float p25,
            float p26, int p27, float p28, int p29, int p30, float p31, double p32, int p33,
            double p34,
            int p35, int p36, int p37, double p38, double p39, int p40, float p41, int p42,
            int p43,
            double p44, int p45, float p46, int p47, int p48, int p49, double p50, int p51,
            double p52,
            int p53, int p54, float p55, double p56, double p57, int p58, double p59,
            int p60,
            int p61, int p62, int p63, int p64, int p65, bool p66, int p67, int p68, int p69,
            int p70,
            float p71, int p72, double p73, double p74, int p75, float p76, double p77, int p78,
            double p79);


        /// <summary>
        /// Takes only int, float and double, opening with eight ints, p0 through p7. p43 through
        /// p48 are six more. The signature is blittable, so the argument values are copied
        /// directly.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_211_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_211_0(int p0, int p1, int p2, int p3, int p4, int p5,
            int p6,
            int p7, float p8, int p9, float p10, int p11, int p12, int p13, int p14, float p15,
            float p16,
            int p17, double p18, double p19, int p20, double p21, float p22, int p23, float p24,
            double p25,
            int p26, float p27, double p28, double p29, int p30, int p31, int p32, int p33,
            int p34,
            double p35, int p36, int p37, int p38, float p39, double p40, double p41, int p42,
            int p43,
            int p44, int p45, int p46, int p47, int p48, float p49, int p50, int p51, float p52,
            int p53,
            float p54, double p55, float p56, int p57, int p58, double p59, float p60, float p61,
            float p62,
            int p63, int p64, int p65, int p66, float p67, int p68, int p69, int p70, float p71,
            int p72,
            float p73, int p74, int p75, int p76, int p77, float p78, int p79);


        /// <summary>
        /// Takes only numeric values and splits int from its name p17 over two lines. p66 through
        /// p72 are seven consecutive ints and p73 and p74 two doubles. The call copies every
        /// argument without conversion.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_219_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_219_0(double p0, int p1, int p2, float p3, double p4, double p5, int p6, int p7,
            int p8, int p9, double p10, int p11, int p12, double p13, double p14, float p15, int p16,
            int
            p17, float p18, int p19, int p20, int p21, int p22, int p23, double p24, float p25,
            int p26, double p27, double p28, int p29, int p30, int p31, double p32, double p33,
            int p34,
            double p35, float p36, float p37, int p38, int p39, int p40, double p41, int p42,
            int p43,
            int p44, float p45, double p46, int p47, float p48, double p49, int p50, double p51,
            float p52,
            int p53, float p54, int p55, int p56, int p57, int p58, int p59, float p60, int p61,
            int p62,
            int p63, float p64, double p65, int p66, int p67, int p68, int p69, int p70, int p71,
            int p72,
            double p73, double p74, int p75, int p76, int p77, float p78, double p79);


        /// <summary>
        /// Takes only int, float and double and is blittable. p19 through p22 and p58 through p61
        /// are four-int runs. The int result is not interpreted on the managed side.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_230_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_230_0(int p0, float p1, float p2, double p3, float p4, int p5, int p6,
            int p7, double p8, int p9, float p10, int p11, int p12, int p13, int p14, float p15,
            float p16,
            int p17, float p18, int p19, int p20, int p21, int p22, double p23, int p24,
            float p25,
            int p26, double p27, int p28, int p29, float p30, int p31, float p32, int p33,
            float p34,
            double p35, int p36, double p37, float p38, float p39, int p40, double p41, int p42,
            int p43,
            float p44, double p45, int p46, int p47, double p48, float p49, int p50, float p51,
            float p52,
            int p53, int p54, int p55, int p56, float p57, int p58, int p59, int p60, int p61,
            int p62,
            double p63, int p64, int p65, float p66, int p67, int p68, int p69, int p70, float p71,
            double p72,
            int p73, int p74, int p75, double p76, float p77, double p78, int p79);


        /// <summary>
        /// Is float-heavy, with bools at p2, p24, p34, p45 and p66 and p17 through p21 five
        /// consecutive floats. The list ends with five floats, p75 through p79. Float arguments
        /// that carry NaN or infinity pass through unchanged.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_238_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_238_0(int p0, float p1, bool p2, int p3, float p4, float p5, double p6,
            int p7, int p8, float p9, int p10, float p11, float p12, float p13, int p14,
            float p15,
            int p16, float p17, float p18, float p19, float p20, float p21, int p22, float p23,
            bool p24, double p25, float p26, int p27, int p28, int p29, float p30, float p31,
            double p32, int p33, bool p34, int p35, float p36, float p37, int p38, int p39,
            float p40,
            int p41, float p42, double p43, double p44, bool p45, int p46, int p47, int p48,
            double p49,
            double p50, int p51, int p52, float p53, int p54, int p55, int p56, int p57, int p58,
            int p59,
            int p60, int p61, float p62, float p63, int p64, int p65, bool p66, float p67,
            float p68,
            double p69, float p70, int p71, int p72, double p73, double p74, float p75, float p76,
            float p77,
            float p78, float p79);


        /// <summary>
        /// Is int-heavy with bools at p1, p4, p27, p33, p63, p65, p72 and p78. p47 through p51 are
        /// five consecutive ints and p74 through p77 four more. The bool conversions are the only
        /// change made to the arguments.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_241_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_241_0(int p0, bool p1, int p2, double p3, bool p4, int p5, int p6, int p7,
            int p8,
            int p9, int p10, double p11, int p12, float p13, int p14, int p15, float p16, int p17,
            int p18,
            float p19, int p20, int p21, float p22, int p23, int p24, int p25, int p26, bool p27,
            int p28,
            float p29, float p30, float p31, int p32, bool p33, int p34, int p35, double p36,
            float p37,
            int p38, double p39, float p40, double p41, float p42, int p43, int p44, float p45,
            float p46,
            int p47, int p48, int p49, int p50, int p51, float p52, double p53, int p54, int p55,
            int p56,
            int p57, double p58, int p59, float p60, float p61, float p62, bool p63, int p64,
            bool p65,
            int p66, float p67, float p68, int p69, double p70, int p71, bool p72, int p73,
            int p74,
            int p75, int p76, int p77, bool p78, int p79);


        /// <summary>
        /// Takes only int, float and double and has 10 doubles, so a 32-bit call carries 320 + 40 =
        /// 360 bytes of arguments. p67 through p71 are five consecutive ints and p73 through p77
        /// five more.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_244_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_244_0(double p0, int p1, int p2, int p3, int p4, double p5, double p6,
            float p7, float p8, int p9, int p10, int p11, float p12, int p13, int p14, int p15,
            int p16, double p17, int p18, float p19, float p20, int p21, double p22, int p23,
            double p24, float p25, double p26, double p27, float p28, int p29, int p30, float p31,
            float p32, int p33, float p34, int p35, int p36, int p37, float p38, float p39, int p40,
            float p41, float p42, int p43, int p44, int p45, int p46, double p47, int p48, int p49,
            float p50, float p51, float p52, float p53, int p54, double p55, float p56, int p57,
            int p58, float p59, int p60, int p61, int p62, float p63, int p64, int p65, float p66,
            int p67, int p68, int p69, int p70, int p71, float p72, int p73, int p74, int p75,
            int p76, int p77, float p78, float p79);

        /// <summary>
        /// Returns a Language and takes five Language values, at p8, p10, p19, p29 and p47. The
        /// returned native integer is reinterpreted as Language without checking that it names a
        /// defined member. Arguments of that type need an explicit cast from int, except for the
        /// literal 0.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_269_0", CharSet = CharSet.Unicode)]
        public static extern Language dllf_269_0(int p0, double p1, int p2, int p3, int p4, float p5,
            int p6, int p7,
            Language p8, int p9, Language p10, int p11, double p12, double p13, int p14, int p15,
            int p16, float p17, double p18, Language p19, double p20, float p21, double p22,
            double p23, int p24, int p25, double p26, int p27, int p28, Language p29, int p30,
            int p31, double p32, int p33, double p34, float p35, int p36, double p37, int p38,
            int p39, int p40, int p41, float p42, int p43, int p44, float p45, float p46,
            Language p47, float p48, int p49, float p50, int p51, float p52, double p53,
            int p54, float p55, int p56, int p57, int p58, double p59, int p60, int p61, float p62,
            double p63, int p64, int p65, double p66, int p67, int p68, float p69, double p70,
            int p71, int p72, int p73, double p74, int p75, float p76, int p77, float p78,
            double p79);


        /// <summary>
        /// Takes no arguments and returns an int. Only the result crosses the boundary. The first
        /// call resolves dllf_269_1 and, if needed, loads Native.dll.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_269_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_269_1();


        /// <summary>
        /// Takes eight Language values, at p9, p18, p27, p44, p45, p50, p58 and p59. The pairs p44
        /// and p45 and p58 and p59 are adjacent, so exchanging them compiles silently. Each crosses
        /// as its underlying integer.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_269_2", CharSet = CharSet.Unicode)]
        public static extern int dllf_269_2(int p0, double p1, float p2, int p3, double p4, int p5, int p6,
            float p7,
            float p8, Language p9, int p10, int p11, int p12, int p13, float p14, double p15,
            int p16,
            int p17, Language p18, int p19, float p20, double p21, double p22, int p23, int p24,
            int p25,
            double p26, Language p27, int p28, float p29, float p30, int p31, int p32, int p33,
            float p34,
            double p35, int p36, float p37, int p38, int p39, double p40, double p41, int p42,
            int p43,
            Language p44, Language p45, int p46, int p47, float p48, float p49, Language p50,
            int p51,
            float p52, float p53, int p54, int p55, int p56, int p57, Language p58, Language p59,
            int p60,
            int p61, float p62, double p63, int p64, float p65, int p66, float p67, int p68,
            double p69,
            double p70, double p71, float p72, float p73, float p74, int p75, int p76, double p77,
            int p78,
            double p79);


        /// <summary>
        /// Takes no arguments and returns an int, like the other empty entry points in this group.
        /// It has nothing to marshal. Each call is a bare transition into the export dllf_269_3.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_269_3", CharSet = CharSet.Unicode)]
        public static extern int dllf_269_3();


        /// <summary>
        /// Takes no arguments and returns an int. Its entry point is resolved independently of
        /// dllf_269_3 and dllf_269_5, on its own first call.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_269_4", CharSet = CharSet.Unicode)]
        public static extern int dllf_269_4();


        /// <summary>
        /// Takes no arguments and returns an int. Like the other parameterless declarations, it can
        /// only fail on the managed side at load or lookup time, with DllNotFoundException or
        /// EntryPointNotFoundException.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_269_5", CharSet = CharSet.Unicode)]
        public static extern int dllf_269_5();


        /// <summary>
        /// Mixes ints, doubles, floats and bools, the bools at p1, p9, p21, p27, p28, p36, p40, p59
        /// and p61. p65 through p71 are seven consecutive ints and p62 through p64 three doubles.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_271_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_271_0(int p0, bool p1, double p2, float p3, int p4, int p5, int p6,
            int p7,
            int p8, bool p9, int p10, double p11, double p12, int p13, int p14, float p15,
            int p16,
            int p17, int p18, float p19, int p20, bool p21, int p22, int p23, int p24, float p25,
            int p26,
            bool p27, bool p28, float p29, float p30, int p31, int p32, int p33, double p34,
            double p35,
            bool p36, float p37, double p38, int p39, bool p40, int p41, int p42, int p43,
            float p44,
            float p45, int p46, double p47, float p48, int p49, float p50, int p51, double p52,
            int p53,
            float p54, double p55, int p56, float p57, int p58, bool p59, double p60, bool p61,
            double p62,
            double p63, double p64, int p65, int p66, int p67, int p68, int p69, int p70, int p71,
            double p72,
            double p73, double p74, int p75, double p76, int p77, int p78, int p79);


        /// <summary>
        /// Takes only int, float and double, opening with six ints, p0 through p5. p45 through p52
        /// are eight more consecutive ints. The signature is blittable.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_292_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_292_0(int p0, int p1, int p2, int p3, int p4, int p5, double p6,
            int p7,
            double p8, float p9, int p10, int p11, int p12, float p13, int p14, double p15,
            float p16,
            int p17, float p18, float p19, int p20, float p21, double p22, double p23, int p24,
            int p25,
            double p26, int p27, int p28, int p29, float p30, float p31, float p32, double p33,
            int p34,
            int p35, int p36, int p37, double p38, int p39, int p40, float p41, int p42,
            int p43,
            float p44, int p45, int p46, int p47, int p48, int p49, int p50, int p51, int p52,
            double p53,
            float p54, int p55, int p56, int p57, int p58, int p59, float p60, int p61, float p62,
            float p63,
            int p64, float p65, int p66, float p67, int p68, double p69, int p70, int p71,
            float p72,
            int p73, int p74, int p75, float p76, double p77, int p78, int p79);


        /// <summary>
        /// Takes only numeric values and splits float from its name p79 over two lines, which still
        /// declares one parameter. p26 through p29 and p54 through p59 are int runs. The int result
        /// is returned unchanged.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_294_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_294_0(float p0, int p1, double p2, int p3, int p4, int p5, int p6,
            float p7,
            float p8, double p9, int p10, int p11, float p12, int p13, int p14, int p15,
            int p16,
            int p17, int p18, float p19, double p20, float p21, int p22, int p23, float p24,
            int p25,
            int p26, int p27, int p28, int p29, float p30, float p31, float p32, int p33,
            float p34,
            int p35, float p36, float p37, float p38, int p39, int p40, int p41, int p42,
            float p43,
            float p44, float p45, float p46, int p47, int p48, double p49, int p50, int p51,
            int p52,
            double p53, int p54, int p55, int p56, int p57, int p58, int p59, double p60,
            int p61,
            int p62, int p63, float p64, int p65, double p66, int p67, int p68, float p69,
            int p70,
            int p71, int p72, double p73, int p74, double p75, int p76, int p77, int p78,
            float
            p79);


        /// <summary>
        /// Takes only int, float and double. p15 through p19 are five consecutive doubles, and on a
        /// 32-bit target those alone take 40 bytes of the argument block. p5 through p10 are six
        /// consecutive ints.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_305_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_305_0(int p0, double p1, float p2, float p3, double p4,
            int p5,
            int p6, int p7, int p8, int p9, int p10, double p11, float p12, int p13, float p14,
            double p15,
            double p16, double p17, double p18, double p19, int p20, int p21, int p22,
            int p23,
            int p24, int p25, int p26, double p27, int p28, double p29, float p30, double p31,
            int p32,
            int p33, float p34, double p35, double p36, float p37, int p38, float p39,
            int p40,
            float p41, float p42, int p43, double p44, float p45, double p46, double p47,
            int p48,
            float p49, double p50, int p51, int p52, int p53, int p54, double p55, int p56,
            float p57,
            double p58, int p59, int p60, float p61, int p62, double p63, double p64, float p65,
            float p66,
            int p67, float p68, float p69, float p70, double p71, int p72, int p73, int p74,
            int p75,
            float p76, int p77, int p78, double p79);


        /// <summary>
        /// Mixes ints, floats, doubles and bools, the bools at p2, p14, p38, p56, p71 and p78. p41
        /// through p45 are five consecutive ints. Each bool becomes a four-byte 1 or 0.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_312_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_312_0(int p0, double p1, bool p2, int p3, float p4, float p5, float p6,
            int p7,
            double p8, int p9, double p10, float p11, int p12, double p13, bool p14, float p15,
            float p16,
            double p17, float p18, float p19, int p20, int p21, float p22, int p23, int p24,
            float p25,
            int p26, double p27, float p28, int p29, int p30, int p31, int p32, int p33, float p34,
            double p35,
            float p36, int p37, bool p38, int p39, float p40, int p41, int p42, int p43, int p44,
            int p45,
            double p46, int p47, float p48, int p49, int p50, double p51, int p52, double p53,
            int p54,
            int p55, bool p56, double p57, int p58, int p59, float p60, float p61, int p62,
            int p63,
            float p64, int p65, int p66, int p67, double p68, int p69, float p70, bool p71,
            int p72,
            float p73, float p74, int p75, int p76, int p77, bool p78, int p79);


        /// <summary>
        /// Takes only numeric values. p15 through p19 are five consecutive ints and p46 through p51
        /// six more. The list ends with two ints and a double at p79.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_315_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_315_0(int p0, int p1, double p2, int p3, float p4, float p5, int p6,
            int p7,
            double p8, int p9, float p10, float p11, double p12, double p13, float p14,
            int p15,
            int p16, int p17, int p18, int p19, double p20, int p21, int p22, int p23, float p24,
            int p25,
            float p26, int p27, int p28, float p29, float p30, int p31, float p32, float p33,
            double p34,
            int p35, int p36, float p37, float p38, int p39, int p40, int p41, int p42,
            int p43,
            float p44, double p45, int p46, int p47, int p48, int p49, int p50, int p51,
            double p52,
            int p53, int p54, double p55, int p56, float p57,
            double p58,
            int p59, int p60, int p61, int p62, float p63, float p64, int p65, double p66,
            float p67,
            float p68, int p69, int p70, int p71, int p72, double p73, float p74, int p75, int p76,
            int p77,
            int p78, double p79);


        /// <summary>
        /// Is numeric apart from two bools, p64 and p68. p38 through p41 are four consecutive ints.
        /// Those two bools are enough to require a marshaling stub.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_317_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_317_0(int p0, float p1, int p2, int p3, float p4, float p5, int p6,
            int p7,
            double p8, int p9, int p10, float p11, int p12, int p13, double p14, float p15,
            float p16,
            int p17, float p18, float p19, int p20, float p21, float p22, float p23, double p24,
            int p25,
            int p26, float p27, float p28, int p29, int p30, float p31, float p32, int p33,
            int p34,
            int p35, double p36, float p37, int p38, int p39, int p40, int p41, float p42,
            int p43,
            double p44, float p45, int p46, double p47, float p48, int p49, double p50, int p51,
            int p52,
            int p53, float p54, int p55, float p56, int p57, int p58, int p59, int p60, double p61,
            int p62,
            int p63, bool p64, int p65, float p66, int p67, bool p68, int p69, float p70,
            float p71,
            double p72, int p73, int p74, float p75, int p76, int p77, int p78, double p79);


        /// <summary>
        /// Contains exactly two bools, p34 and p35, adjacent to each other, so their order is the
        /// one bool mistake the compiler cannot catch. p7 through p13 are seven consecutive ints
        /// and p52 through p58 more.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_325_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_325_0(int p0, int p1, float p2, float p3, float p4, double p5, double p6,
            int p7,
            int p8, int p9, int p10, int p11, int p12, int p13, float p14, int p15, int p16,
            float p17,
            int p18, int p19, double p20, int p21, int p22, int p23, int p24, float p25,
            float p26,
            int p27, int p28, int p29, int p30, double p31, float p32, double p33, bool p34,
            bool p35,
            int p36, int p37, double p38, float p39, float p40, float p41, int p42, int p43,
            int p44,
            float p45, int p46, int p47, float p48, int p49, int p50, float p51, int p52,
            int p53,
            int p54, int p55, int p56, int p57, int p58, double p59, float p60, int p61,
            int p62,
            int p63, int p64, double p65, int p66, int p67, int p68, double p69, int p70,
            int p71,
            double p72, int p73, int p74, double p75, float p76, float p77, double p78, int p79);


        /// <summary>
        /// Mixes ints, doubles, floats and bools, with bool pairs p20 and p21 and p55 and p56 and
        /// p64 and p65. p28 through p31 are four consecutive floats. The final parameter is an int.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_327_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_327_0(int p0, double p1, double p2, float p3, float p4, double p5,
            double p6,
            int p7, float p8, bool p9, float p10, int p11, double p12, float p13, double p14,
            int p15,
            bool p16, int p17, int p18, float p19, bool p20, bool p21, float p22, int p23,
            bool p24,
            double p25, bool p26, double p27, float p28, float p29, float p30, float p31,
            bool p32,
            int p33, int p34, int p35, float p36, int p37, float p38, double p39, bool p40,
            int p41,
            int p42, float p43, int p44, int p45, float p46, float p47, double p48, double p49,
            int p50,
            int p51, double p52, int p53, double p54, bool p55, bool p56, int p57, float p58,
            float p59,
            float p60, float p61, int p62, int p63, bool p64, bool p65, int p66, int p67,
            int p68,
            double p69, double p70, float p71, int p72, int p73, int p74, double p75, int p76,
            int p77,
            double p78, int p79);


        /// <summary>
        /// Is int-heavy with bools at p3, p4, p23, p39, p41, p47, p49, p69 and p77. p9 through p15
        /// are seven consecutive ints. The int result comes back unchanged.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_329_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_329_0(int p0, int p1, int p2, bool p3, bool p4, int p5, int p6,
            int p7,
            float p8, int p9, int p10, int p11, int p12, int p13, int p14, int p15, float p16,
            int p17,
            float p18, int p19, float p20, int p21, float p22, bool p23, int p24, int p25,
            int p26,
            float p27, int p28, int p29, int p30, double p31, int p32, float p33, float p34,
            double p35,
            int p36, int p37, int p38, bool p39, int p40, bool p41, int p42, int p43, int p44,
            int p45,
            int p46, bool p47, float p48, bool p49, float p50, float p51, int p52, float p53,
            int p54,
            float p55, float p56, float p57, int p58, int p59, double p60, int p61, int p62,
            int p63,
            int p64, int p65, int p66, float p67, int p68, bool p69, int p70, double p71, int p72,
            float p73,
            int p74, int p75, int p76, bool p77, double p78, int p79);


        /// <summary>
        /// Mixes ints, floats and doubles with bools at p7, p31 and p36. p25 through p30 are six
        /// consecutive ints and p65 through p69 five more. Only the three bools are converted.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_330_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_330_0(int p0, float p1, double p2, float p3, int p4, float p5, double p6,
            bool p7,
            int p8, int p9, int p10, double p11, float p12, int p13, int p14, double p15,
            float p16,
            float p17, float p18, int p19, int p20, int p21, int p22, double p23, int p24,
            int p25,
            int p26, int p27, int p28, int p29, int p30, bool p31, float p32, float p33, int p34,
            int p35,
            bool p36, float p37, double p38, float p39, int p40, int p41, int p42, float p43,
            int p44,
            int p45, int p46, double p47, int p48, int p49, int p50, int p51, double p52,
            double p53,
            int p54, float p55, int p56, int p57, int p58, double p59, float p60, float p61,
            int p62,
            int p63, float p64, int p65, int p66, int p67, int p68, int p69, float p70,
            double p71,
            int p72, float p73, int p74, int p75, float p76, float p77, int p78, int p79);


        /// <summary>
        /// Has p31 through p34 as four consecutive doubles and bools at p10, p20 and p48. p58
        /// through p65 are eight consecutive ints. On a 32-bit target the double run alone takes 32
        /// bytes.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_330_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_330_1(int p0, int p1, int p2, int p3, float p4, double p5, int p6,
            double p7,
            int p8, int p9, bool p10, double p11, double p12, float p13, float p14, int p15,
            double p16,
            int p17, float p18, float p19, bool p20, int p21, float p22, float p23, float p24,
            int p25,
            int p26, double p27, int p28, double p29, int p30, double p31, double p32, double p33,
            double p34,
            int p35, int p36, int p37, float p38, int p39, int p40, int p41, float p42, double p43,
            int p44,
            double p45, int p46, int p47, bool p48, double p49, int p50, double p51, float p52,
            int p53,
            int p54, float p55, double p56, int p57, int p58, int p59, int p60, int p61, int p62,
            int p63,
            int p64, int p65, float p66, float p67, int p68, float p69, int p70, int p71, int p72,
            int p73,
            float p74, int p75, float p76, double p77, int p78, double p79);


        /// <summary>
        /// Mixes ints, floats and doubles with bools at p10, p21, p36, p38, p46 and p60. p11
        /// through p16 are six consecutive ints and p64 through p68 five floats.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_331_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_331_0(int p0, double p1, double p2, int p3, float p4, int p5, int p6,
            float p7,
            int p8, int p9, bool p10, int p11, int p12, int p13, int p14, int p15, int p16,
            float p17,
            int p18, int p19, int p20, bool p21, float p22, double p23, int p24, int p25, int p26,
            int p27, double p28, double p29, int p30, int p31, int p32, int p33, int p34, int p35,
            bool p36, double p37, bool p38, int p39, float p40, int p41, int p42, double p43,
            int p44,
            int p45, bool p46, float p47, double p48, int p49, float p50, int p51, int p52,
            float p53,
            int p54, int p55, double p56, float p57, float p58, int p59, bool p60, int p61, int p62,
            int p63,
            float p64, float p65, float p66, float p67, float p68, int p69, int p70, int p71,
            float p72,
            double p73, float p74, float p75, float p76, int p77, int p78, double p79);


        /// <summary>
        /// Is int-heavy with bools at p8, p35, p50 and p56. p9 through p16 are eight consecutive
        /// ints and p73 through p79 seven more at the end. The list wraps irregularly, which is
        /// layout only.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_332_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_332_0(float p0, int p1, float p2, int p3, double p4, int p5, float p6,
            int p7,
            bool p8, int p9, int p10, int p11, int p12, int p13, int p14, int p15, int p16,
            double p17,
            int p18, int p19, float p20, float p21, int p22, int p23, float p24, int p25,
            int p26,
            double p27, int p28, int p29, float p30, int p31, int p32, float p33, int p34,
            bool p35,
            int p36, int p37, int p38, int p39, float p40, int p41,
            int p42, int p43,
            double p44,
            int p45, float p46, int p47, double p48, int p49, bool p50, int p51, float p52,
            float p53,
            double p54, int p55, bool p56,
            float p57, int p58, int p59, int p60, float p61, int p62, int p63, int p64, int p65,
            int p66, int p67, int p68, int p69,
            int p70, float p71, float p72, int p73, int p74, int p75, int p76, int p77, int p78,
            int p79);


        /// <summary>
        /// Takes only int, float and double and is blittable. p18 through p26 are nine consecutive
        /// ints. The call copies each value directly and returns the export's int result.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_334_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_334_0(int p0, int p1, int p2, float p3, double p4, float p5,
            int p6,
            double p7, double p8, float p9, int p10, float p11, float p12, int p13, double p14,
            float p15,
            float p16, float p17, int p18, int p19, int p20, int p21, int p22, int p23, int p24,
            int p25,
            int p26, float p27, float p28, int p29, int p30, double p31, int p32, int p33, int p34,
            double p35,
            int p36, int p37, int p38, int p39, float p40, float p41, int p42, int p43, int p44,
            float p45, double p46, int p47, int p48, float p49, int p50, int p51, double p52,
            float p53,
            int p54, int p55, int p56, double p57, int p58, int p59, int p60, double p61, int p62,
            int p63,
            int p64, float p65, int p66, int p67, int p68, double p69, int p70, int p71, int p72,
            float p73,
            int p74, int p75, int p76, int p77, float p78, int p79);


        /// <summary>
        /// Takes only numeric values. p7 through p15 are nine consecutive ints and p39 through p44
        /// six more. With this many same-typed neighbours, named arguments are the dependable way
        /// to match each value to its parameter.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_334_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_334_1(double p0, int p1, float p2, int p3, double p4, int p5, double p6,
            int p7,
            int p8, int p9, int p10, int p11, int p12, int p13, int p14, int p15, double p16, float p17,
            int p18,
            int p19, int p20, int p21, int p22, int p23, int p24, int p25, float p26, int p27, int p28,
            int p29, float p30, int p31, float p32, double p33, int p34, int p35, int p36,
            double p37, int p38,
            int p39, int p40, int p41, int p42, int p43, int p44, float p45, int p46, int p47, int p48, int p49,
            float p50, int p51, int p52, int p53, int p54, float p55, int p56, int p57, int p58, int p59,
            int p60,
            float p61, int p62, int p63, int p64, int p65, int p66, int p67, float p68, int p69, float p70, int p71,
            int p72, float p73, int p74, int p75, int p76, int p77, float p78, int p79);


        /// <summary>
        /// Takes only numeric values and ends with three doubles, p77 through p79. p20 through p31
        /// are twelve consecutive ints. The signature is blittable.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_334_2", CharSet = CharSet.Unicode)]
        public static extern int dllf_334_2(int p0, float p1, int p2, int p3, double p4, double p5, double p6,
            int p7,
            int p8, int p9, int p10, int p11, float p12, double p13, double p14, int p15, double p16,
            float p17,
            float p18, float p19, int p20, int p21, int p22, int p23, int p24, int p25, int p26, int p27,
            int p28, int p29, int p30, int p31, float p32, float p33, int p34, float p35, int p36,
            float p37,
            int p38, float p39, float p40, int p41, int p42, int p43, int p44, int p45, int p46, double p47,
            float p48,
            int p49, int p50, int p51, double p52, float p53, float p54, double p55, int p56, int p57,
            double p58,
            int p59, int p60, int p61, int p62, int p63, int p64, double p65, int p66, double p67,
            int p68,
            int p69, int p70, int p71, int p72, double p73, int p74, int p75, int p76, double p77, double p78,
            double p79);


        /// <summary>
        /// Takes only int, float and double, with p15 through p27 as thirteen consecutive ints, the
        /// longest int run in the declarations. A positional error anywhere in that stretch
        /// compiles cleanly.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_336_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_336_0(int p0, float p1, float p2, float p3, float p4, int p5, int p6,
            double p7,
            int p8, int p9, int p10, int p11, int p12, float p13, float p14, int p15, int p16,
            int p17, int p18, int p19, int p20, int p21, int p22, int p23, int p24, int p25, int p26,
            int p27,
            double p28,
            float p29, double p30, float p31, int p32, int p33, float p34, double p35, double p36,
            int p37,
            double p38, int p39, int p40, int p41, int p42, float p43, int p44, int p45, int p46,
            float p47,
            int p48, int p49, int p50, int p51, int p52, int p53, double p54, double p55, int p56,
            int p57,
            int p58, int p59, double p60, int p61, int p62, int p63, int p64, int p65, int p66, float p67,
            int p68,
            double p69, int p70, double p71, int p72, int p73, int p74, int p75, float p76, int p77, int p78,
            int p79);


        /// <summary>
        /// Is numeric apart from two bools, p49 and the final parameter p79. p40 through p48 are
        /// nine consecutive ints. The bools become four-byte 1 or 0 values in the call.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_338_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_338_0(int p0, int p1, float p2, int p3, double p4, float p5, int p6,
            double p7,
            double p8, int p9, int p10, double p11, float p12, float p13, float p14, int p15,
            double p16,
            float p17, int p18, int p19, int p20, double p21, int p22, int p23, int p24, double p25,
            double p26,
            int p27, int p28, float p29, int p30, int p31, double p32, int p33, int p34, int p35,
            int p36,
            int p37, int p38, double p39, int p40, int p41, int p42, int p43, int p44, int p45, int p46,
            int p47,
            int p48, bool p49, float p50, int p51, double p52, int p53, int p54, double p55, int p56,
            int p57,
            int p58, float p59, float p60, float p61, double p62, int p63, float p64, int p65,
            float p66,
            double p67, int p68, int p69, int p70, int p71, double p72, float p73, int p74, int p75,
            int p76,
            float p77, float p78, bool p79);


        /// <summary>
        /// Opens with four doubles, p0 through p3, and takes four InputEventType values, at p11,
        /// p39, p69 and p74. The enumeration values cross as their underlying integers without
        /// validation. The bool p32 is the only flag in the list.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_355_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_355_0(double p0, double p1, double p2, double p3, float p4, int p5,
            float p6,
            int p7, int p8, float p9, int p10, InputEventType p11, int p12, int p13, int p14, float p15,
            double p16, int p17, int p18, int p19, int p20, float p21, double p22, float p23, float p24,
            int p25, int p26, double p27, int p28, int p29, int p30, int p31, bool p32, float p33,
            float p34,
            float p35, int p36, int p37, int p38, InputEventType p39, double p40, int p41, int p42,
            float p43,
            int p44, int p45, int p46, double p47, int p48, int p49, int p50, float p51, int p52, int p53,
            int p54, float p55, float p56, int p57, int p58, float p59, int p60, int p61, int p62, int p63,
            double p64, double p65, double p66, double p67, double p68, InputEventType p69, int p70,
            int p71,
            double p72, int p73, InputEventType p74, int p75, float p76, float p77, float p78, int p79);


        /// <summary>
        /// Mixes ints, floats and doubles with three bools, p34, p49 and p76. p17 through p19 and
        /// p28 through p31 are int runs. The int result is returned unchanged.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_355_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_355_1(float p0, double p1, int p2, int p3, int p4, int p5, double p6,
            int p7,
            int p8, int p9, float p10, int p11, float p12, int p13, int p14, int p15, double p16,
            int p17, int p18, int p19, float p20, int p21, int p22, double p23, double p24,
            int p25,
            float p26, double p27, int p28, int p29, int p30, int p31, double p32, int p33, bool p34,
            int p35, int p36, double p37, float p38, double p39, int p40, int p41, int p42, float p43,
            int p44,
            int p45, int p46, double p47, int p48, bool p49, double p50, int p51, int p52, float p53,
            float p54,
            int p55, double p56, int p57, int p58, int p59, int p60, int p61, float p62, float p63, int p64,
            double p65, int p66, int p67, int p68, double p69, double p70, int p71, float p72, int p73,
            double p74,
            int p75, bool p76, int p77, double p78, int p79);


        /// <summary>
        /// Takes only int, float and double and is blittable. p30 through p34 and p46 through p50
        /// are five-int runs. The final two parameters, p78 and p79, are floats.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_359_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_359_0(int p0, int p1, int p2, double p3, float p4, int p5, float p6,
            int p7,
            double p8, double p9, int p10, int p11, int p12, float p13, int p14, int p15, float p16,
            int p17,
            float p18, double p19, int p20, int p21, float p22, int p23, float p24, int p25,
            float p26,
            int p27, int p28, float p29, int p30, int p31, int p32, int p33, int p34, double p35,
            int p36,
            int p37, int p38, int p39, float p40, int p41, double p42, int p43, float p44,
            float p45,
            int p46, int p47, int p48, int p49, int p50, double p51, float p52, int p53,
            int p54,
            float p55, int p56, float p57, double p58, double p59,
            float p60, int p61,
            float p62, double p63, float p64, int p65, int p66, int p67, float p68, int p69,
            int p70,
            float p71, int p72, int p73, double p74, float p75, float p76, double p77, float p78,
            float p79);


        /// <summary>
        /// Takes only numeric values. p9 through p12 and p63 through p67 are int runs, and p44
        /// through p46 three floats. Every value is copied without conversion.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_360_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_360_0(int p0, int p1, float p2, int p3, int p4, int p5, int p6,
            int p7, float p8, int p9, int p10, int p11, int p12, float p13,
            int p14,
            float p15, double p16, int p17, float p18, float p19, int p20, int p21, double p22,
            int p23,
            int p24, float p25, int p26, float p27, float p28, int p29, int p30, float p31,
            float p32,
            double p33, int p34, int p35, double p36, int p37, int p38, double p39, double p40,
            float p41,
            float p42, int p43, float p44, float p45, float p46, int p47, float p48, float p49,
            double p50,
            int p51, int p52, float p53, int p54, double p55, int p56, int p57, double p58,
            int p59,
            int p60, int p61, float p62, int p63, int p64, int p65, int p66, int p67, double p68,
            double p69,
            float p70, int p71, float p72, double p73, int p74, int p75, float p76, int p77, int p78,
            double p79);


        /// <summary>
        /// Takes six string arguments, at p3, p6, p14, p20, p31 and p39. CharSet.Unicode sends each
        /// as a pointer to a null-terminated UTF-16 buffer, so "abc" arrives as three two-byte
        /// characters plus a terminator. A null string passes a null pointer. The pointer is valid
        /// only for the duration of the call. An embedded '\0' ends the string as the native side
        /// reads it.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_361_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_361_0(float p0, int p1, int p2, string p3, float p4,
            int p5, string p6, int p7, float p8, float p9, float p10, int p11, int p12, double p13, string p14,
            float p15,
            int p16, float p17, int p18, int p19, string p20, double p21, int p22, float p23,
            float p24,
            int p25, double p26, int p27, float p28, double p29, double p30, string p31, int p32,
            int p33,
            int p34, int p35, float p36, int p37, int p38, string p39, int p40, float p41, float p42,
            int p43, int p44, int p45, int p46, int p47, int p48, int p49, int p50, double p51,
            float p52,
            double p53, float p54, float p55, float p56, int p57, int p58, int p59, int p60,
            double p61,
            float p62, int p63, float p64, double p65, double p66, int p67,
            int p68,
            double p69, double p70, double p71, int p72, int p73, int p74, int p75, int p76,
            float p77, int p78,
            float p79);


        /// <summary>
        /// Mixes ints, doubles, floats and bools, with p5 and p6, p37 and p38 and p58 and p59 as
        /// bool pairs. p53 through p57 are five consecutive ints. Each bool is widened to four
        /// bytes.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_368_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_368_0(int p0, int p1, float p2, bool p3, int p4, bool p5,
            bool p6,
            float p7, int p8, int p9, int p10, bool p11, double p12, bool p13, int p14, bool p15,
            int p16,
            int p17, double p18, double p19, int p20, int p21, bool p22, double p23, double p24,
            int p25,
            double p26, float p27, double p28, int p29, int p30, double p31, int p32, bool p33,
            double p34,
            float p35, float p36, bool p37, bool p38, float p39, int p40, int p41, int p42,
            int p43,
            int p44, bool p45, int p46, int p47, double p48, float p49, double p50, double p51,
            bool p52,
            int p53, int p54, int p55, int p56, int p57, bool p58, bool p59, int p60, int p61,
            double p62,
            bool p63, int p64, int p65, double p66, double p67, int p68, int p69, int p70,
            int p71,
            int p72, bool p73, int p74, int p75, int p76, double p77, int p78, double p79);


        /// <summary>
        /// Mixes ints, doubles, floats and bools, the bools including p7, p15, p18, p27, p37, p44,
        /// p51, p59 and p77. The list ends with a double at p79. The int result is returned
        /// unchanged.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_368_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_368_1(int p0, int p1, double p2, double p3, int p4, int p5, double p6,
            bool p7,
            float p8, int p9, int p10, int p11, float p12, float p13, int p14, bool p15, float p16,
            int p17,
            bool p18, float p19, int p20, float p21, float p22, int p23, int p24, int p25,
            float p26,
            bool p27, float p28, int p29, float p30, int p31, float p32, int p33, int p34,
            double p35, int p36,
            bool p37, int p38, float p39, double p40, int p41, double p42, double p43, bool p44,
            float p45,
            int p46, int p47, float p48, int p49, double p50, bool p51, float p52, float p53,
            int p54,
            float p55, int p56, int p57, int p58, bool p59, float p60, double p61, int p62, int p63,
            int p64,
            double p65, float p66, int p67, int p68, int p69, int p70, float p71, double p72,
            int p73,
            double p74, float p75, double p76, bool p77, int p78, double p79);


        /// <summary>
        /// Takes only int, float and double, opening with a double. p19 through p24, p27 through
        /// p30 and p37 through p40 are int runs. The signature is blittable.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_375_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_375_0(double p0, int p1, int p2, double p3, int p4,
            double p5, int p6,
            float p7, float p8, double p9, int p10, float p11, int p12, float p13, int p14, float p15,
            int p16,
            int p17, float p18, int p19, int p20, int p21, int p22, int p23, int p24, double p25,
            double p26,
            int p27, int p28, int p29, int p30, double p31, int p32, int p33, int p34, int p35,
            double p36,
            int p37, int p38, int p39, int p40, float p41, int p42, float p43, float p44,
            double p45,
            int p46, int p47, float p48, int p49, double p50, int p51, float p52, int p53, int p54,
            int p55,
            double p56, int p57, float p58, int p59, int p60, int p61, int p62, float p63,
            double p64,
            int p65, int p66, float p67, int p68, int p69, int p70, float p71, int p72, int p73,
            double p74,
            int p75, int p76, int p77, int p78, int p79);


        /// <summary>
        /// Mixes ints, floats and doubles with bools at p30, p45 and p57. p19 through p24 are six
        /// consecutive ints. Only those three bools need conversion.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_378_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_378_0(double p0, int p1, int p2, int p3, int p4, int p5, float p6,
            int p7,
            int p8, int p9, double p10, int p11, float p12, double p13, double p14, float p15,
            int p16,
            int p17, float p18, int p19, int p20, int p21, int p22, int p23, int p24, double p25,
            int p26,
            int p27, int p28, double p29, bool p30, double p31, int p32, int p33, int p34,
            double p35,
            int p36, int p37, float p38, double p39, int p40, int p41, double p42, int p43,
            int p44,
            bool p45, int p46, double p47, int p48, float p49, int p50, int p51, float p52,
            float p53,
            int p54, float p55, int p56, bool p57, float p58, float p59, double p60, int p61,
            int p62,
            float p63, int p64, double p65, int p66, int p67, float p68, int p69, double p70,
            double p71,
            int p72, int p73, int p74, float p75, int p76, double p77, float p78, int p79);


        /// <summary>
        /// Mixes ints, floats and doubles with bools at p18, p27, p72 and p78. p38 through p45 are
        /// eight consecutive ints and p62 through p66 five more.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_382_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_382_0(int p0, double p1, float p2, int p3, int p4, int p5, int p6,
            int p7,
            double p8, float p9, float p10, double p11, int p12, int p13, int p14, int p15,
            float p16,
            int p17, bool p18, int p19, int p20, double p21, float p22, int p23, float p24,
            int p25,
            int p26, bool p27, float p28, int p29, float p30, int p31, int p32, double p33,
            double p34,
            float p35, int p36, double p37, int p38, int p39, int p40, int p41, int p42, int p43,
            int p44,
            int p45, float p46, int p47, double p48, int p49, float p50, int p51, int p52,
            int p53,
            int p54, int p55, double p56, float p57, int p58, int p59, double p60, int p61,
            int p62,
            int p63, int p64, int p65, int p66, double p67, double p68, float p69, float p70,
            double p71,
            bool p72, int p73, float p74, double p75, int p76, float p77, bool p78, float p79);


        /// <summary>
        /// Mixes ints, floats and doubles with bools at p4 and p57. p26 through p29 are four
        /// consecutive doubles and p69 through p71 three more. On a 32-bit target each double
        /// occupies eight bytes of the Cdecl block.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_383_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_383_0(float p0, int p1, double p2, double p3,
            bool p4, float p5,
            int p6, int p7, float p8, double p9, int p10, int p11, double p12, float p13,
            float p14,
            int p15, double p16, double p17, int p18, double p19, int p20, int p21, int p22,
            double p23,
            int p24, int p25, double p26, double p27, double p28, double p29, float p30, int p31,
            int p32,
            float p33, int p34, int p35, double p36, int p37, double p38, double p39, int p40,
            float p41,
            int p42, int p43, float p44, int p45, int p46, double p47, int p48, int p49, int p50,
            int p51,
            float p52, double p53, double p54, int p55, int p56, bool p57, int p58, int p59,
            float p60,
            int p61, float p62, float p63, int p64, int p65, double p66, double p67, float p68,
            double p69,
            double p70, double p71, float p72, float p73, int p74, float p75, double p76, int p77,
            float p78,
            int p79);


        /// <summary>
        /// Starts with a bool and includes bools at p30 and p37. p17 through p22 are six
        /// consecutive ints. The rest is ints, floats and doubles passed unchanged.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_384_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_384_0(bool p0, float p1, int p2, double p3, float p4, float p5,
            double p6,
            float p7, float p8, int p9, int p10, int p11, int p12, float p13, float p14,
            double p15,
            double p16, int p17, int p18, int p19, int p20, int p21, int p22, float p23, int p24,
            double p25,
            int p26, int p27, float p28, int p29, bool p30, int p31, int p32, int p33, double p34,
            int p35,
            float p36, bool p37, int p38, float p39, float p40, int p41, double p42, float p43,
            double p44,
            double p45, int p46, double p47, double p48, float p49, int p50, int p51, float p52,
            int p53,
            double p54, float p55, int p56, double p57, double p58, int p59, int p60, double p61,
            double p62,
            int p63, int p64, int p65, float p66, int p67, int p68, int p69, float p70, float p71,
            float p72,
            int p73, float p74, int p75, int p76, int p77, double p78, int p79);


        /// <summary>
        /// Mixes ints, floats and doubles with bools at p18, p22, p25, p39, p51, p73 and p74. p52
        /// through p60 are nine consecutive ints. The adjacent bools p73 and p74 can be swapped
        /// silently.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_389_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_389_0(int p0, int p1, int p2, float p3, int p4, int p5, int p6,
            float p7,
            float p8, float p9, int p10, float p11, float p12, int p13, int p14, double p15,
            float p16, int p17, bool p18, int p19, int p20, double p21, bool p22, int p23, int p24,
            bool p25, double p26, int p27, int p28, float p29, int p30, double p31, float p32,
            float p33,
            int p34, float p35, int p36, int p37, float p38, bool p39, int p40, int p41, int p42,
            int p43, float p44, double p45, int p46, int p47, int p48, int p49, float p50, bool p51,
            int p52, int p53, int p54, int p55, int p56, int p57, int p58, int p59, int p60,
            float p61,
            int p62, double p63, double p64, int p65, float p66, float p67, int p68, float p69,
            double p70,
            int p71, int p72, bool p73, bool p74, int p75, float p76, float p77, int p78, int p79);


        /// <summary>
        /// Is numeric apart from bools at p19, p41 and p52. p15 through p18 and p58 through p61 are
        /// int runs. The last parameter is a double.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_390_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_390_1(float p0, float p1, int p2, float p3, float p4, int p5,
            double p6, int p7,
            int p8, float p9, float p10, int p11, int p12, double p13, float p14, int p15,
            int p16, int p17, int p18, bool p19, int p20, float p21, float p22, int p23, int p24,
            int p25, double p26, int p27, int p28, float p29, double p30, int p31, int p32,
            int p33,
            float p34, double p35, int p36, double p37, int p38, float p39, double p40, bool p41,
            int p42, float p43, float p44, float p45, int p46, int p47, double p48, float p49,
            float p50,
            int p51, bool p52, float p53, float p54, double p55, int p56, float p57, int p58,
            int p59,
            int p60, int p61, float p62, int p63, int p64, int p65, double p66, float p67, float p68,
            float p69, int p70, float p71, float p72, float p73, int p74, int p75, float p76,
            int p77,
            float p78, double p79);


        /// <summary>
        /// Splits double from its name p16 over two lines, which is still a single parameter. p35
        /// through p38 are four consecutive doubles and bool p15 is the only flag. p30 through p34
        /// are five ints.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_391_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_391_1(float p0, int p1, int p2, float p3, double p4, int p5, int p6, int p7,
            float p8, int p9, double p10, int p11, int p12, int p13, int p14, bool p15, double
            p16,
            double p17, float p18, float p19, double p20, int p21, float p22, int p23, double p24,
            double p25, int p26, int p27, int p28, double p29, int p30, int p31, int p32, int p33,
            int p34,
            double p35, double p36, double p37, double p38, int p39, int p40, float p41, int p42,
            float p43, float p44, int p45, double p46, int p47, float p48, int p49, int p50,
            int p51,
            int p52, int p53, double p54, int p55, float p56, float p57, int p58, float p59,
            float p60,
            int p61, int p62, int p63, float p64, int p65, int p66, float p67, double p68, float p69,
            int p70, float p71, int p72, int p73, int p74, float p75, int p76, float p77,
            double p78,
            int p79);


        /// <summary>
        /// Splits float from its name p31 over two lines. p24 through p26 are three consecutive
        /// doubles, and bools appear at p21, p27, p40, p53, p59 and p64. Each bool is marshaled as
        /// a four-byte value.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_393_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_393_0(float p0, int p1, float p2, int p3, double p4, int p5, int p6,
            float p7, int p8, float p9, double p10, int p11, int p12, int p13, double p14,
            int p15,
            int p16, float p17, double p18, double p19, int p20, bool p21, int p22, int p23,
            double p24, double p25, double p26, bool p27, int p28, float p29, double p30,
            float
            p31,
            float p32, int p33, float p34, int p35, float p36, int p37, float p38, int p39,
            bool p40,
            int p41, double p42, float p43, float p44, int p45, float p46, double p47, float p48,
            int p49,
            double p50, int p51, int p52, bool p53, double p54, double p55, float p56, int p57,
            int p58,
            bool p59, double p60, int p61, int p62, int p63, bool p64, float p65, int p66,
            int p67,
            double p68, int p69, float p70, int p71, float p72, int p73, float p74, int p75,
            int p76,
            float p77, int p78, float p79);


        /// <summary>
        /// Takes six RuntimePlatform values, a UnityEngine enumeration, at p3, p7, p13, p18, p22
        /// and p28. A value such as Application.platform can be passed straight in. Each crosses as
        /// its integer value, and only the literal 0 converts to the enumeration without a cast.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_404_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_404_0(int p0, double p1, int p2, RuntimePlatform p3, int p4, float p5,
            int p6, RuntimePlatform p7, int p8, int p9, float p10, int p11, float p12,
            RuntimePlatform p13,
            int p14, int p15, double p16, float p17, RuntimePlatform p18, int p19, double p20,
            int p21,
            RuntimePlatform p22, float p23, int p24, int p25, int p26, int p27, RuntimePlatform p28,
            double p29, int p30, float p31, int p32, int p33, double p34, int p35, float p36,
            int p37,
            double p38, int p39, int p40, int p41, float p42, float p43, int p44, int p45, int p46,
            double p47,
            int p48, int p49, double p50, float p51, int p52, int p53, float p54, float p55, int p56,
            int p57,
            int p58, float p59, int p60, int p61, int p62, float p63, double p64, int p65, int p66,
            int p67,
            int p68, int p69, float p70, int p71, int p72, int p73, int p74, float p75, int p76,
            int p77,
            int p78, int p79);


        /// <summary>
        /// Takes five RuntimePlatform values, at p15, p18, p20, p51 and p63. The split of
        /// RuntimePlatform from p15 over two lines is layout only. Enumeration arguments are not
        /// checked against the defined platforms.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_404_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_404_1(int p0, int p1, int p2, int p3, float p4, int p5, int p6, int p7,
            int p8, int p9, double p10, int p11, float p12, double p13, double p14, RuntimePlatform
            p15,
            float p16, float p17, RuntimePlatform p18, float p19, RuntimePlatform p20, double p21,
            int p22, double p23, int p24, float p25, double p26, int p27, int p28, int p29, int p30,
            double p31, float p32, double p33, double p34, int p35, double p36, double p37, double p38,
            int p39, int p40, float p41, float p42, int p43, double p44, double p45, double p46,
            int p47,
            int p48, int p49, double p50, RuntimePlatform p51, double p52, int p53, float p54,
            int p55,
            int p56, float p57, int p58, float p59, int p60, double p61, double p62, RuntimePlatform p63,
            int p64, double p65, double p66, int p67, int p68, int p69, float p70, double p71,
            int p72,
            int p73, int p74, int p75, int p76, int p77, int p78, float p79);


        /// <summary>
        /// Returns a RuntimePlatform and takes six of them, at p19, p28, p37, p41, p45 and p68. The
        /// native integer result is reinterpreted as RuntimePlatform without checking that it is a
        /// defined member. A float declaration split over two lines at p7 is still one parameter.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_404_2", CharSet = CharSet.Unicode)]
        public static extern RuntimePlatform dllf_404_2(float p0, float p1, double p2, int p3, float p4, int p5, int p6,
            float
            p7,
            float p8, int p9, int p10, int p11, double p12, int p13, float p14, int p15, double p16,
            int p17,
            float p18, RuntimePlatform p19, int p20, int p21, int p22, float p23, int p24, int p25,
            int p26,
            double p27, RuntimePlatform p28, float p29, float p30, int p31, double p32, int p33,
            int p34,
            int p35, int p36, RuntimePlatform p37, int p38, float p39, float p40, RuntimePlatform p41,
            double p42,
            float p43, int p44, RuntimePlatform p45, int p46, int p47, double p48, int p49, float p50,
            int p51,
            double p52, int p53, float p54, float p55, int p56, float p57, int p58, float p59, int p60,
            int p61,
            float p62, int p63, int p64, int p65, int p66, int p67, RuntimePlatform p68, int p69,
            int p70,
            int p71, int p72, float p73, double p74, double p75, int p76, float p77, int p78,
            int p79);


        /// <summary>
        /// Takes four RuntimePlatform values, at p1, p7, p24 and p58, among ints, floats and
        /// doubles. p12 through p16 are five consecutive ints. The result is a plain int.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_404_3", CharSet = CharSet.Unicode)]
        public static extern int dllf_404_3(int p0, RuntimePlatform p1, int p2, int p3, int p4,
            float p5, int p6, RuntimePlatform p7, int p8, double p9, int p10, float p11, int p12,
            int p13, int p14, int p15,
            int p16, float p17, int p18, int p19, int p20,
            int p21, double p22, double p23, RuntimePlatform p24, double p25, int p26, int p27,
            int p28, int p29, double p30, int p31, float p32, int p33, float p34, int p35,
            double p36, int p37, int p38, double p39, double p40, int p41, float p42, double p43,
            int p44,
            int p45, float p46, int p47, int p48, float p49, int p50, int p51, int p52, double p53,
            int p54, int p55, float p56, float p57, RuntimePlatform p58, int p59, double p60,
            float p61,
            int p62, double p63, int p64, int p65, float p66, int p67, int p68, float p69, int p70,
            double p71, int p72, double p73, int p74, float p75, int p76, double p77, double p78,
            int p79);


        /// <summary>
        /// Takes only int, float and double. p59 through p62 are four consecutive doubles and p28
        /// through p34 seven ints. The signature is blittable and every value is copied unchanged.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_406_0", CharSet = CharSet.Unicode)]
        public static extern int dllf_406_0(int p0, float p1, int p2, float p3, int p4, float p5, int p6,
            float p7,
            int p8, int p9, int p10, float p11, int p12, int p13, int p14, int p15, double p16,
            int p17,
            int p18, int p19, int p20, int p21, float p22, int p23, float p24, int p25, double p26,
            int p27,
            int p28, int p29, int p30, int p31, int p32, int p33, int p34, double p35, int p36,
            int p37,
            int p38, int p39, double p40, double p41, double p42, int p43, int p44, float p45,
            int p46,
            int p47, int p48, double p49, double p50, int p51, int p52, int p53, int p54, double p55,
            int p56, float p57, int p58, double p59, double p60, double p61, double p62, int p63,
            double p64,
            float p65, int p66, double p67, float p68, double p69, int p70, int p71, float p72, float p73,
            float p74, int p75, float p76, int p77, float p78, float p79);


        /// <summary>
        /// Includes three short parameters, p39, p76 and p79, among ints, floats and doubles. An
        /// int variable needs an explicit cast to fit a short slot, and in unchecked context
        /// (short)40000 becomes -25536. On a 32-bit stack each short still takes a four-byte slot.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_406_1", CharSet = CharSet.Unicode)]
        public static extern int dllf_406_1(int p0, int p1, int p2, int p3, int p4, double p5, int p6,
            double p7,
            int p8, int p9, float p10, int p11, int p12, float p13, float p14, double p15, int p16,
            int p17,
            int p18, int p19, int p20, float p21, int p22, double p23, float p24, int p25, int p26,
            int p27,
            double p28, int p29, int p30, int p31, int p32, int p33, double p34, int p35, int p36,
            int p37,
            int p38, short p39, float p40, int p41, float p42, float p43, int p44, int p45, int p46,
            int p47,
            float p48, float p49, double p50, int p51, double p52, int p53, int p54, int p55,
            int p56,
            int p57, float p58, double p59, int p60, int p61, double p62, int p63, int p64, int p65,
            int p66,
            int p67, float p68, int p69, float p70, int p71, int p72, int p73, float p74, int p75,
            short p76,
            int p77, int p78, short p79);


        /// <summary>
        /// Takes only numeric values, with p37 through p39 as three consecutive doubles and p31
        /// through p33 three more. p66 through p71 are six consecutive ints. The int result is
        /// returned as the export produced it.
        /// </summary>
        [DllImport("Native.dll", CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "dllf_406_2", CharSet = CharSet.Unicode)]
        public static extern int dllf_406_2(int p0, float p1, float p2, int p3, float p4, int p5, int p6,
            float p7,
            int p8, double p9, float p10, int p11, int p12, int p13, int p14, double p15, int p16,
            int p17,
            int p18, int p19, int p20, int p21, float p22, float p23, float p24, int p25, int p26,
            float p27,
            int p28, int p29, int p30, double p31, double p32, double p33, int p34, double p35,
            int p36,
            double p37, double p38, double p39, int p40, double p41, int p42, double p43, int p44,
            float p45,
            float p46, int p47, int p48, float p49, int p50, float p51, int p52, int p53, float p54,
            int p55,
            float p56, float p57, int p58, int p59, double p60, int p61, int p62, int p63, int p64,
            double p65,
            int p66, int p67, int p68, int p69, int p70, int p71, double p72, float p73,
            double p74,
            float p75, float p76, int p77, int p78, float p79);
    }
}
