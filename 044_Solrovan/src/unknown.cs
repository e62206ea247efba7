/*
 * Declares four 12-byte native structs. Each has a static Release that passes the struct's own
 * address to its Module1 routine.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Size reserves 12 bytes with no declared fields, so the contents are reachable only through
/// native routines such as the one Release calls.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct NativeCleanupC
{
	[SpecialName]
	public unsafe static void Release(NativeCleanupC* A_0)
	{
		Module1.zhn(A_0);
	}
}
[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct NativeCleanupD
{
	[SpecialName]
	public unsafe static void Release(NativeCleanupD* A_0)
	{
		Module1.zhp(A_0);
	}
}
[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct NativeCleanupF
{
	[SpecialName]
	public unsafe static void Release(NativeCleanupF* A_0)
	{
		Module1.zhr(A_0);
	}
}
[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct NativeCleanupG
{
	[SpecialName]
	public unsafe static void Release(NativeCleanupG* A_0)
	{
		Module1.zht(A_0);
	}
}
