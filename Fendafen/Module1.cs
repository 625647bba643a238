    /*
     * Declares process-wide native state and the native entry points used by the rest of this
     * partial class. The static fields are pinned at fixed addresses, so native code can keep
     * pointers to them across calls. Every method here is extern with no managed body; each is
     * either a DllImport or a method marked MethodImplOptions.Unmanaged, so each call leaves the
     * runtime and runs native code. Arguments and results are raw pointers: sbyte* for narrow
     * strings, char* for UTF-16 strings, void* for handles and blocks. Memory from malloc, calloc,
     * realloc or _strdup must go back through free.
     */
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ConstrainedExecution;
    using System.Runtime.InteropServices;
    using System.Security;

    internal unsafe partial class Module1
    {
        /// <summary>
        /// FixedAddressValueType keeps this static's storage at one address for its whole lifetime.
        /// A pointer taken to it therefore stays valid, and native code can read or write it
        /// directly.
        /// </summary>
        [FixedAddressValueType]
        internal static b.Progress currentProgress;

        /// <summary>
        /// This int is pinned like the field above, so its address can be handed to native code and
        /// stays valid.
        /// </summary>
        [FixedAddressValueType]
        internal static int currentStep;

        /// <summary>
        /// This field has the same b.Progress type as currentProgress. It is pinned separately, so
        /// each of these fields has its own stable address.
        /// </summary>
        [FixedAddressValueType]
        internal static b.Progress subProgress;

        /// <summary>
        /// This int counter is pinned, so a pointer to it taken once can be reused on later calls.
        /// </summary>
        [FixedAddressValueType]
        internal static int subStep;

        /// <summary>
        /// This field is a third pinned b.Progress slot with a fixed address of its own.
        /// </summary>
        [FixedAddressValueType]
        internal static b.Progress totalProgress;

        /// <summary>
        /// A C# bool is one byte. Any native code that reads this field through its address must
        /// treat it as a one-byte value, not a four-byte BOOL.
        /// </summary>
        [FixedAddressValueType]
        internal static bool progressActive;

        /// <summary>
        /// This field is another pinned b.Progress slot. Its address does not move for the lifetime
        /// of the field.
        /// </summary>
        [FixedAddressValueType]
        internal static b.Progress fileProgress;

        /// <summary>
        /// The field's type is a pointer to a slot holding a managed-convention function pointer
        /// that takes and returns nothing. Subtracting two such pointers counts slots, not bytes.
        /// For example, on 64-bit, a pointer 24 bytes past another gives a difference of 3.
        /// </summary>
        [FixedAddressValueType]
        internal static unsafe delegate*<void>* __onexitend_app_domain;

        /// <summary>
        /// Only this field's own storage is pinned. The memory it points to is whatever native
        /// block was stored in it, and the attribute does nothing to keep that block alive.
        /// </summary>
        [FixedAddressValueType]
        internal static unsafe void* sharedPointer;

        /// <summary>
        /// This int sits at a fixed address, like the other pinned fields, so native code may
        /// update it in place.
        /// </summary>
        [FixedAddressValueType]
        internal static int sharedCount;

        /// <summary>
        /// The count is unsigned, so decrementing it at zero wraps to 4294967295. Compare it before
        /// subtracting.
        /// </summary>
        [FixedAddressValueType]
        internal static uint __exit_list_size_app_domain;

        /// <summary>
        /// This field has the same pointer-to-function-pointer type as __onexitend_app_domain.
        /// Pointer arithmetic between the two fields is therefore measured in slots.
        /// </summary>
        [FixedAddressValueType]
        internal static unsafe delegate*<void>* __onexitbegin_app_domain;

        /// <summary>
        /// DecodePointer only gives a usable pointer back when it is handed a value that
        /// EncodePointer produced in this process. The ReliabilityContract lets it be called inside
        /// constrained execution regions.
        /// </summary>
        [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer"), ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SecurityCritical()]
        [SuppressUnmanagedCodeSecurity]
        extern public static unsafe void* DecodePointer(void* _Ptr);

        /// <summary>
        /// The encoded value must never be dereferenced. The round trip
        /// DecodePointer(EncodePointer(p)) returns p, so store the encoded form and decode it just
        /// before use.
        /// </summary>
        [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer"), ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SecurityCritical()]
        [SuppressUnmanagedCodeSecurity]
        extern public static unsafe void* EncodePointer(void* _Ptr);

        /// <summary>
        /// SetLastError = true makes the runtime save the thread's last error right after the call,
        /// and Marshal.GetLastWin32Error reads that saved value. MethodImplOptions.Unmanaged marks
        /// the body as native.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal UInt32 GetLastError();

        /// <summary>
        /// The Buff variant converts exactly cchDstLength characters and does not stop at a
        /// terminator. The destination must therefore hold at least that many bytes.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 CharToOemBuffA(sbyte* lpszSrc, sbyte* lpszDst, UInt32 cchDstLength);

        /// <summary>
        /// memmove copies correctly even when source and destination overlap. The uint size limits
        /// one call to 4294967295 bytes.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void* memmove(void* _Dst, void* _Src, uint _Size);

        /// <summary>
        /// The result is null when the allocation fails, so check it before use. Release the block
        /// with free, or resize it with realloc.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void* malloc(uint _Size);

        /// <summary>
        /// This call takes a single sbyte* and returns nothing. Under Cdecl, the caller removes the
        /// argument from the stack after the call.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void WriteMessage(sbyte* sz);

        /// <summary>
        /// These __Cxx entry points take exception and frame data as void*. Nothing is type-checked
        /// across the boundary, so each pointer must already be of the kind the native side
        /// expects.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void __CxxUnregisterExceptionObject(void* _ExceptionObj, Int32 _FrameDetected);

        /// <summary>
        /// This function takes no arguments and returns an Int32 size.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 __CxxQueryExceptionSize();

        /// <summary>
        /// The Int32 result comes straight from native code; read it as the native routine defines
        /// it.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 __CxxDetectRethrow(void* _ExceptionPtr);

        /// <summary>
        /// This function takes the exception pointer first and the frame info second. Swapping them
        /// still compiles, because both parameters are void*.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 __CxxRegisterExceptionObject(void* _ExceptionPtr, void* _FrameInfo);

        /// <summary>
        /// The catch depth is passed by value, while the other three arguments are raw pointers.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 __CxxExceptionFilter(void* _ppExcept, void* _pFH, Int32 _CatchDepth, void* _pEstablisherFrame);

        /// <summary>
        /// strrchr returns a pointer to the last match, or null if there is none. Searching for 0
        /// returns a pointer to the terminator itself.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal sbyte* strrchr(sbyte* _Str, Int32 _Ch);

        /// <summary>
        /// This method names no library. MethodImplOptions.Unmanaged marks it as native, and
        /// PreserveSig keeps the declared signature, so the Int32 arrives exactly as the native
        /// side returned it. vsprintf_s writes at most sz bytes, terminator included, into c.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 vsprintf_s(sbyte* c, uint sz, sbyte* c1, sbyte* c2);

        /// <summary>
        /// _vscprintf returns the formatted length without the terminator, so size the buffer one
        /// larger. For example, "%d" with 42 gives 2, so allocate 3 bytes and pass sz = 3 to
        /// vsprintf_s.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 _vscprintf(sbyte* c, sbyte* c1);

        /// <summary>
        /// strnlen never reads past _MaxCount bytes. For example, "abc" with a maximum of 2 returns
        /// 2, and a buffer with no terminator returns _MaxCount.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal uint strnlen(sbyte* _String, uint _MaxCount);

        /// <summary>
        /// The pointer refers to the calling thread's errno. Read it straight after the failing CRT
        /// call, because a later call may overwrite it.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32* _errno();

        /// <summary>
        /// This call hands control to the CRT invalid-parameter handler.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void _invalid_parameter_noinfo();

        /// <summary>
        /// _CxxThrowException does not return normally. Control leaves through the exception
        /// described by pThrowInfo.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void _CxxThrowException(void* pExceptionObject, _s__ThrowInfo* pThrowInfo);

        /// <summary>
        /// As the name says, this call never returns. Code after it is unreachable.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void _invalid_parameter_noinfo_noreturn();

        /// <summary>
        /// This releases whatever the __std_exception_data holds. Each structure filled by
        /// __std_exception_copy needs its own destroy call.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void __std_exception_destroy(__std_exception_data* data);

        /// <summary>
        /// The copy goes from the first argument into the second. Reversing the arguments
        /// overwrites the source instead.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void __std_exception_copy(__std_exception_data* from, __std_exception_data* to);

        /// <summary>
        /// Passing null to free does nothing. Any other pointer must come from malloc, calloc,
        /// realloc or _strdup, and must not be freed twice.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void free(void* _Block);

        /// <summary>
        /// lpTempFileName needs room for 260 characters. When uUnique is 0, the function picks a
        /// number and creates the file. When uUnique is nonzero, the number is written in
        /// hexadecimal (26 becomes "1A") and no file is created. A return of 0 means failure.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal UInt32 GetTempFileNameA(sbyte* lpPathName, sbyte* lpPrefixString, UInt32 uUnique, sbyte* lpTempFileName);

        /// <summary>
        /// The copy is allocated with malloc and must be released with free. The result is null
        /// when memory runs out.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal sbyte* _strdup(sbyte* _Str);

        /// <summary>
        /// Each handle from CreateFileA must be closed exactly once. A nonzero result means
        /// success.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 CloseHandle(void* hObject);

        /// <summary>
        /// Pass null for lpOverlapped to read synchronously. A successful read that reports 0 bytes
        /// read means end of file.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 ReadFile(void* hFile, void* lpBuffer, UInt32 nNumberOfBytesToRead, UInt32* lpNumberOfBytesRead, _OVERLAPPED* lpOverlapped);

        /// <summary>
        /// On failure the result is INVALID_HANDLE_VALUE, which is (void*)-1, not null. Compare
        /// against that value before using the handle.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void* CreateFileA(sbyte* lpFileName, UInt32 dwDesiredAccess, UInt32 dwShareMode, _SECURITY_ATTRIBUTES* lpSecurityAttributes, UInt32 dwCreationDisposition, UInt32 dwFlagsAndAttributes, void* hTemplateFile);

        /// <summary>
        /// This function takes no length, so pDst must be at least as long as pSrc, including its
        /// terminator.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 OemToCharA(sbyte* pSrc, sbyte* pDst);

        /// <summary>
        /// The counter is in raw ticks. A difference between two readings becomes a duration only
        /// after dividing by the counter's frequency.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 QueryPerformanceCounter(_LARGE_INTEGER* lpPerformanceCount);

        /// <summary>
        /// The function returns the low 32 bits and writes the high 32 bits through lpFileSizeHigh.
        /// For example, high 1 and low 16 give (1 &lt;&lt; 32) | 16 = 4294967312. A return of
        /// 0xFFFFFFFF may be a real low word, so confirm failure with GetLastError.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal UInt32 GetFileSize(void* hFile, UInt32* lpFileSizeHigh);

        /// <summary>
        /// The unlock must name exactly a range that was locked before, with the same offset and
        /// the same length.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 UnlockFile(void* hFile, UInt32 dwFileOffsetLow, UInt32 dwFileOffsetHigh, UInt32 nNumberOfBytesToUnlockLow, UInt32 nNumberOfBytesToUnlockHigh);

        /// <summary>
        /// Offsets and lengths are split into low and high words. For example, locking 50 bytes at
        /// offset 100 is LockFile(h, 100, 0, 50, 0). The call fails at once if another lock
        /// overlaps the range.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 LockFile(void* hFile, UInt32 dwFileOffsetLow, UInt32 dwFileOffsetHigh, UInt32 nNumberOfBytesToLockLow, UInt32 nNumberOfBytesToLockHigh);

        /// <summary>
        /// This forces data buffered for the handle out to the device. The handle needs write
        /// access.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 FlushFileBuffers(void* hFile);

        /// <summary>
        /// The returned pointer refers into the environment block and must not be freed. It is null
        /// when the variable is not set.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal sbyte* getenv(sbyte* _VarName);

        /// <summary>
        /// For the Ex functions, the range's starting offset comes from the Offset fields of
        /// _OVERLAPPED, and dwReserved must be 0.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 UnlockFileEx(void* hFile, UInt32 dwReserved, UInt32 nNumberOfBytesToUnlockLow, UInt32 nNumberOfBytesToUnlockHigh, _OVERLAPPED* lpOverlapped);

        /// <summary>
        /// A value of 0 gives up the rest of the current time slice without a real delay.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void Sleep(UInt32 dwMilliseconds);

        /// <summary>
        /// dwFlags selects an exclusive or shared lock and whether to fail at once. Without the
        /// fail-at-once bit, the call waits until the range is free.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 LockFileEx(void* hFile, UInt32 dwFlags, UInt32 dwReserved, UInt32 nNumberOfBytesToLockLow, UInt32 nNumberOfBytesToLockHigh, _OVERLAPPED* lpOverlapped);

        /// <summary>
        /// The flags are written through lpdwFlags. A nonzero result means the handle was valid.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 GetHandleInformation(void* hObject, UInt32* lpdwFlags);

        /// <summary>
        /// Loads are reference counted. Each successful LoadLibraryA needs exactly one matching
        /// FreeLibrary.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 FreeLibrary(HINSTANCE__* hLibModule);

        /// <summary>
        /// The result is null on failure, with the reason available through GetLastError.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal HINSTANCE__* LoadLibraryA(sbyte* lpLibFileName);

        /// <summary>
        /// The radix must be between 2 and 36. For example, 255 in radix 16 gives "ff". Radix 2 can
        /// need 33 bytes of buffer: 32 digits plus the terminator.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal sbyte* _ltoa(Int32 _Value, sbyte* _Dest, Int32 _Radix);

        /// <summary>
        /// Pass null for lpOverlapped to write synchronously. Check lpNumberOfBytesWritten as well
        /// as the nonzero result.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 WriteFile(void* hFile, void* lpBuffer, UInt32 nNumberOfBytesToWrite, UInt32* lpNumberOfBytesWritten, _OVERLAPPED* lpOverlapped);

        /// <summary>
        /// dwMoveMethod 0, 1 or 2 means from the start, from the current position, or from the end.
        /// The result is the new position's low 32 bits. Moving 0 from the end yields the file
        /// size's low word.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal UInt32 SetFilePointer(void* hFile, Int32 lDistanceToMove, Int32* lpDistanceToMoveHigh, UInt32 dwMoveMethod);

        /// <summary>
        /// The comparison respects multibyte character boundaries. It returns a negative, zero or
        /// positive value like strcmp.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 _mbscmp(byte* _Str1, byte* _Str2);

        /// <summary>
        /// strchr returns a pointer to the first match, or null if there is none.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal sbyte* strchr(sbyte* _Str, Int32 _Val);

        /// <summary>
        /// This is the reverse of CharToOemBuffA. It converts exactly cchDstLength characters and
        /// does not stop at a terminator.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 OemToCharBuffA(sbyte* lpszSrc, sbyte* lpszDst, UInt32 cchDstLength);

        /// <summary>
        /// The result is null when the substring is not found. An empty substring returns _Str
        /// itself.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal byte* _mbsstr(byte* _Str, byte* _Substr);

        /// <summary>
        /// atoi reports no errors. For example, "12ab" gives 12 and "ab" gives 0, so a 0 result
        /// cannot tell an invalid string from zero.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 atoi(sbyte* _String);

        /// <summary>
        /// This works like _ltoa above; both take a 32-bit Int32.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal sbyte* _itoa(Int32 _Value, sbyte* _Dest, Int32 _Radix);

        /// <summary>
        /// This fills every field of the _SYSTEMTIME with the current local time and returns
        /// nothing.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void GetLocalTime(_SYSTEMTIME* lpSystemTime);

        /// <summary>
        /// strspn returns the length of the leading run made only of characters in _Control. For
        /// example, "  42" with " " gives 2.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal uint strspn(sbyte* _Str, sbyte* _Control);

        /// <summary>
        /// atof returns 0.0 when the text does not start with a number, the same as for real zero.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Double atof(sbyte* _String);

        /// <summary>
        /// _fcvt returns digits without a point or sign, writes the point's position to *_PtDec,
        /// and sets *_PtSign nonzero for negatives. For example, 3.14159 with 2 digits gives "314"
        /// and 1. The buffer is reused, so copy the result before the next call.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal sbyte* _fcvt(Double _Value, Int32 _FractionalDigitCount, Int32* _PtDec, Int32* _PtSign);

        /// <summary>
        /// The comparison ignores case, so "ABC" against "abc" returns 0.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 _stricmp(sbyte* _Str1, sbyte* _Str2);

        /// <summary>
        /// This advances by one character, which is one or two bytes depending on the lead byte.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal byte* _mbsinc(byte* _Ptr);

        /// <summary>
        /// _Ch is a uint, so a double-byte character can be searched for as one value.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal byte* _mbschr(byte* _Str, uint _Ch);

        /// <summary>
        /// LocalFree returns null on success, and returns the handle itself on failure.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void* LocalFree(void* hMem);

        /// <summary>
        /// With the allocate-buffer flag, lpBuffer is really the address of an sbyte* that receives
        /// a new buffer, which must later go to LocalFree. The result is the character count
        /// without the terminator, and 0 on failure.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal UInt32 FormatMessageA(UInt32 dwFlags, void* lpSource, UInt32 dwMessageId, UInt32 dwLanguageId, sbyte* lpBuffer, UInt32 nSize, sbyte** Arguments);

        /// <summary>
        /// On failure, realloc returns null and leaves the old block alive. Assign the result to a
        /// temporary first, or the old pointer is lost.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void* realloc(void* _Block, uint _Size);

        /// <summary>
        /// This function takes the section to set up plus two UInt32 counts, and returns an Int32
        /// status.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 InitCriticalSection(_RTL_CRITICAL_SECTION* this_, UInt32 uAlloc, UInt32 uMaxAlloc);

        /// <summary>
        /// The returned pointer has the same CAtlComModule type that TermComModule and
        /// DestroyComModule take.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal ATL.CAtlComModule* ConstructComModule(ATL.CAtlComModule* _this);

        /// <summary>
        /// The char* names are UTF-16. A name may also be a small integer identifier carried in the
        /// pointer value. The result is null when no resource matches.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal HRSRC__* FindResourceExW(HINSTANCE__* hModule, char* lpName, char* lpType, UInt16 wLanguage);

        /// <summary>
        /// This variant has no language argument.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal HRSRC__* FindResourceW(HINSTANCE__* hModule, char* lpName, char* lpType);

        /// <summary>
        /// LoadResource takes the handle from a FindResource call. LockResource then turns it into
        /// a data pointer, and SizeofResource gives its length in bytes. The data needs no explicit
        /// release.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void* LoadResource(HINSTANCE__* hModule, HRSRC__* hResInfo);

        /// <summary>
        /// The pointer returned by LockResource is the start of the resource bytes.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void* LockResource(void* hResData);

        /// <summary>
        /// SizeofResource returns 0 when hResInfo is not valid for the module.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal UInt32 SizeofResource(HINSTANCE__* hModule, HRSRC__* hResInfo);

        /// <summary>
        /// Call this function twice: first with cbMultiByte 0 to get the needed size, then with a
        /// buffer of that size. With cchWideChar -1 the count includes the terminator, so "abc"
        /// gives 4.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 WideCharToMultiByte(UInt32 CodePage, UInt32 dwFlags, char* lpWideCharStr, Int32 cchWideChar, sbyte* lpMultiByteStr, Int32 cbMultiByte, sbyte* lpDefaultChar, Int32* lpUsedDefaultChar);

        /// <summary>
        /// The @ prefix is needed because new is a C# keyword. The size is a UInt32 byte count.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void* @new(UInt32 __formal);

        /// <summary>
        /// This function reads through the CTabellFelt_BELOPP pointer and returns a Double.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Double GetAmount(CTabellFelt_BELOPP* field);

        /// <summary>
        /// The process heap belongs to the process. Never pass it to HeapDestroy.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void* GetProcessHeap();

        /// <summary>
        /// The result is null on failure unless the flags ask for an exception instead. Blocks from
        /// this call go to HeapFree on the same heap, never to free.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void* HeapAlloc(void* hHeap, UInt32 dwFlags, UInt32 dwBytes);

        /// <summary>
        /// HeapFree returns nonzero on success. The block must belong to hHeap.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 HeapFree(void* hHeap, UInt32 dwFlags, void* lpMem);

        /// <summary>
        /// On failure the original block is left unchanged. Keep the old pointer until the new one
        /// is known to be non-null.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void* HeapReAlloc(void* hHeap, UInt32 dwFlags, void* lpMem, UInt32 dwBytes);

        /// <summary>
        /// On failure the result is 0xFFFFFFFF.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal UInt32 HeapSize(void* hHeap, UInt32 dwFlags, void* lpMem);

        /// <summary>
        /// Every block allocated from the heap becomes invalid once the heap is destroyed.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 HeapDestroy(void* hHeap);

        /// <summary>
        /// This call takes the block and its size in bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void DeleteSized(void* __formal, UInt32 __formal1);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void delete(void* __formal, UInt32 __formal1);

        /// <summary>
        /// The result has the HINSTANCE__* type that FindResourceW, LoadResource and SizeofResource
        /// take as their module.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal HINSTANCE__* GetResourceInstance(ATL.CAtlBaseModule* this_, Int32 state);

        /// <summary>
        /// This takes the same pointer that ConstructComModule returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void TermComModule(ATL.CAtlComModule* this_);

        /// <summary>
        /// This also takes the pointer from ConstructComModule. After the call, the module at that
        /// address is no longer usable.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void DestroyComModule(ATL.CAtlComModule* this_);

        /// <summary>
        /// The pointer refers to the calling thread's saved operating system error code from the
        /// last CRT call.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal UInt32* __doserrno();

        /// <summary>
        /// rename returns 0 on success. Otherwise it returns nonzero and the cause is in errno; an
        /// existing target name makes it fail.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 rename(sbyte* _OldFilename, sbyte* _NewFilename);

        /// <summary>
        /// _unlink returns 0 on success, and -1 with errno set on failure.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 _unlink(sbyte* _Filename);

        /// <summary>
        /// This edits the path in place, leaving only the last element. For example,
        /// "C:\dir\file.txt" becomes "file.txt".
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void PathStripPathA(sbyte* pszPath);

        /// <summary>
        /// This edits the path in place. For example, "file.txt" becomes "file".
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void PathRemoveExtensionA(sbyte* pszPath);

        /// <summary>
        /// PathIsFileSpecA returns nonzero when the path has no ':' or '\'.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 PathIsFileSpecA(sbyte* pszPath);

        /// <summary>
        /// pszDest needs room for 260 characters. The result is pszDest on success and null on
        /// failure.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal sbyte* PathCombineA(sbyte* pszDest, sbyte* pszDir, sbyte* pszFile);

        /// <summary>
        /// The extension is added only when the path has none. For example, "report" becomes
        /// "report.txt", while "report.csv" stays as it is.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 PathAddExtensionA(sbyte* pszPath, sbyte* pszExtension);

        /// <summary>
        /// The result points at the '.' of the extension. When there is no extension, it points at
        /// the terminator, so it is never null.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal sbyte* PathFindExtensionA(sbyte* pszPath);

        /// <summary>
        /// This is the same case-insensitive comparison as _stricmp.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 _strcmpi(sbyte* _Str1, sbyte* _Str2);

        /// <summary>
        /// This is the narrow-string form of FindResourceW.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal HRSRC__* FindResourceA(HINSTANCE__* hModule, sbyte* lpName, sbyte* lpType);

        /// <summary>
        /// calloc zeroes the block. If _Count times _Size is too large, it returns null instead of
        /// a short block.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void* calloc(UInt32 _Count, UInt32 _Size);

        /// <summary>
        /// This takes a single pointer and no size, unlike DeleteSized.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void DeleteSingle(void* __formal);

        /// <summary>
        /// This function takes no arguments and returns a raw void*.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void* _getFiberPtrId();

        /// <summary>
        /// _cexit runs the CRT's termination steps but does not end the process.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void _cexit();

        /// <summary>
        /// abort ends the process at once and never returns.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void abort();

        /// <summary>
        /// __security_init_cookie takes no arguments and returns nothing. It must run before code
        /// that checks the cookie.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void __security_init_cookie();

        /// <summary>
        /// This waits at most the given number of milliseconds.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void _Init_thread_wait(UInt32 _Milliseconds);

        /// <summary>
        /// This call takes no arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void _Init_thread_notify();

        /// <summary>
        /// Each _Init_thread_lock must be matched by one unlock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void _Init_thread_unlock();

        /// <summary>
        /// Take the lock before touching the shared initialization state, and release it with
        /// _Init_thread_unlock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void _Init_thread_lock();

        /// <summary>
        /// The Int32 returned by __FrameUnwindFilter is a filter result for the _EXCEPTION_POINTERS
        /// passed in.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal Int32 __FrameUnwindFilter(_EXCEPTION_POINTERS* _ExceptionInfo);

        /// <summary>
        /// This returns the address of a slot, not the context itself; dereference it to read the
        /// slot's current value.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void** __current_exception_context();

        /// <summary>
        /// terminate never returns.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void terminate();

        /// <summary>
        /// This returns the address of a slot; dereference it to read the slot's current value.
        /// </summary>
        [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        extern static internal void** __current_exception();
    }
