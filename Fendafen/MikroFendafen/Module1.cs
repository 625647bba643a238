/*
 * Helpers that work on raw 32-bit memory layouts through fixed byte offsets, with pointers stored
 * and loaded as 32-bit ints. Reference-counted strings keep a 16-byte data header just below the
 * character pointer, and PrepareWrite chooses between writing in place, growing through
 * ReallocateString and copying out through ForkString. Tree nodes come in 24-, 28- and 32-byte
 * units, and each size must match across the node's allocator, its erase walk and its node holder.
 * Other code here reads a block-file object and a timer by offset and reaches the Win32 heap and
 * string resources. Money amounts are a 32-bit whole part at offset 0 and a signed hundredths byte
 * at offset 4. Their arithmetic runs in double and is rounded back by DA_float_to_bel, with
 * results outside ±999999999 saturated.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MikroFendafen
{
	internal partial class Module1
	{
		/// <summary>
		/// Raises the calling thread's last Win32 error as an HRESULT through ThrowHResult; error codes
		/// above zero are wrapped into the Win32 facility.
		/// </summary>
		internal static void ThrowLastWin32Error()
		{
			uint error = Module1.GetLastError();
			uint hresult;
			// Casting to int passes zero and codes with the top bit set through unchanged; a
			// positive code keeps its low 16 bits under the Win32 facility, so error 5 becomes
			// 0x80070005.
			if ((int)error <= 0)
			{
				hresult = error;
			}
			else
			{
				hresult = ((error & 65535u) | 2147942400u);
			}
			Module1.ThrowHResult((int)hresult);
		}

		internal unsafe static void delete(void* pointer, void* place, c.__clr_placement_new_t tag)
		{
		}

		/// <summary>
		/// The string object's first 32-bit field is the character pointer itself; the data header
		/// lives 16 bytes below that address.
		/// </summary>
		internal unsafe static sbyte* GetStringPointer(ATL.ak* self)
		{
			return (sbyte*)(*(int*)self);
		}

		[SpecialName]
		internal unsafe static ATL.aj* CopyConstructString(ATL.aj* self, ATL.aj* strSrc)
		{
			// The string data header sits 16 bytes before the character pointer, so the source
			// buffer is shared through CloneStringData and the new string points just past that header again.
			ATL.CStringData* data = Module1.CloneStringData((ATL.CStringData*)(*(int*)strSrc - 16));
			*(int*)self = (int)data + 16;
			return self;
		}

		internal unsafe static void DestroyString(ATL.aj* self)
		{
			Module1.ReleaseString((ATL.ak*)self);
		}

		/// <summary>
		/// The heap handle is the 32-bit field at offset 4 of the heap object; HeapAllocate,
		/// HeapRelease and HeapGetSize each pass it with flags 0.
		/// </summary>
		internal unsafe static void* HeapAllocate(ATL.CWin32Heap* self, uint nBytes)
		{
			return Module1.HeapAlloc((void*)(*(int*)((IntPtr)self + 4)), 0U, nBytes);
		}

		internal unsafe static void HeapRelease(ATL.CWin32Heap* self, void* p)
		{
			if (p != null)
			{
				Module1.HeapFree((void*)(*(int*)((IntPtr)self + 4)), 0U, p);
			}
		}

		internal unsafe static uint HeapGetSize(ATL.CWin32Heap* self, void* p)
		{
			return Module1.HeapSize((void*)(*(int*)((IntPtr)self + 4)), 0U, p);
		}

		/// <summary>
		/// Builds a shared empty header: the first field, length and allocated length are zero, and
		/// the two 16-bit slots after the header are zero so the text reads as empty. The count at
		/// offset 12 is 2, so PrepareWrite always takes the slow path for it and ForkString copies
		/// it out before any write.
		/// </summary>
		internal unsafe static ATL.CNilStringData* InitNilStringData(ATL.CNilStringData* self)
		{
			*(int*)self = 0;
			*(int*)((IntPtr)self + 12) = 2;
			*(int*)((IntPtr)self + 4) = 0;
			*(int*)((IntPtr)self + 8) = 0;
			*(short*)((IntPtr)self + 16) = 0;
			*(short*)((IntPtr)self + 18) = 0;
			return self;
		}

		internal unsafe static ATL.IAtlStringMgr* AsStringManager(ATL.CAtlStringMgr* self)
		{
			return (ATL.IAtlStringMgr*)self;
		}

		internal unsafe static void* StaticInitializerAddress(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* self)
		{
			return self;
		}

		internal unsafe static void RunStaticInitializer()
		{
			Module1.GetStringManager();
		}

		/// <summary>
		/// Win32 string tables hold 16 strings per block, so the block id is id / 16 + 1: id 37 is
		/// looked up as block 3 under resource type 6. A missing block yields null without raising.
		/// </summary>
		internal unsafe static ATL.ATLSTRINGRESOURCEIMAGE* FindStringResourceImage(HINSTANCE__* hInstance, uint id)
		{
			HRSRC__* resource = Module1.FindResourceW(hInstance, (ushort)((id >> 4) + 1U), 6);
			ATL.ATLSTRINGRESOURCEIMAGE* result;
			if (resource == null)
			{
				result = null;
			}
			else
			{
				result = Module1.GetStringResourceImage(hInstance, resource, id);
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool CheckImplicitLoad(ATL.aj* self, void* pv)
		{
			uint id;
			bool result = false;
			// A non-null value whose upper 16 bits are zero is taken as a resource id, not a text
			// pointer, and the method returns true even when no module holds that string, leaving
			// self unchanged. Null and ordinary pointers return false.
			if (pv != null && ((int)pv & -65536) == 0)
			{
				id = (ushort)(int)pv;
				HINSTANCE__* instance = Module1.FindStringResourceInstance(id, 0);
				if (instance != null)
				{
					Module1.LoadStringResource(self, instance, id);
				}
				result = true;
			}
			return result;
		}

		internal static void ThrowOutOfMemory()
		{
			Module1.ThrowHResult(-2147024882);
		}

		internal unsafe static void PrepareWriteSlow(ATL.ak* self, int nLength)
		{
			ATL.CStringData* data = (ATL.CStringData*)(*(int*)self - 16);
			int currentLength = *(int*)((IntPtr)data + 4);
			int wantedLength;
			// The target length is the larger of the current length and the request, so a smaller
			// request never cuts below the text already held.
			if (currentLength <= nLength)
			{
				wantedLength = nLength;
			}
			else
			{
				wantedLength = currentLength;
			}
			nLength = wantedLength;
			// A buffer shared by more than one string is copied out through ForkString before any write,
			// so other holders never see the change.
			if ((*(int*)((IntPtr)data + 12) > 1 ? 1 : 0) != 0)
			{
				Module1.ForkString(self, nLength);
			}
			else
			{
				int allocLength = *(int*)((IntPtr)data + 8);
				if (allocLength < nLength)
				{
					int grownLength;
					// Growth is 1.5 times the allocation, or a flat 1048576 more once it passes
					// 2^30, and never below the need: allocation 20 with need 25 grows to 30, with
					// need 40 grows to 40.
					if (allocLength > 1073741824)
					{
						grownLength = allocLength + 1048576;
					}
					else
					{
						grownLength = allocLength / 2 + allocLength;
					}
					int newLength;
					if (grownLength >= nLength)
					{
						newLength = grownLength;
					}
					else
					{
						newLength = nLength;
					}
					Module1.ReallocateString(self, newLength);
				}
			}
		}

		internal unsafe static sbyte* PrepareWrite(ATL.ak* self, int nLength)
		{
			// Negative lengths are rejected through ThrowHResult before the header is read.
			if (nLength < 0)
			{
				Module1.ThrowHResult(-2147024809);
			}
			ATL.CStringData* data = (ATL.CStringData*)(*(int*)self - 16);
			// The OR is negative when either term is: a count above 1 makes 1 - count negative,
			// and an allocation shorter than nLength makes the second term negative. Count 1,
			// allocation 10 and nLength 12 give -2, so the slow path runs; otherwise the buffer is
			// returned as it is.
			if ((1 - *(int*)((IntPtr)data + 12) | *(int*)((IntPtr)data + 8) - nLength) < 0)
			{
				Module1.PrepareWriteSlow(self, nLength);
			}
			return (sbyte*)(*(int*)self);
		}

		internal unsafe static int SafeMemMove(void* _Destination, uint _DestinationSize, void* _Source, uint _SourceSize)
		{
			int result;
			// Checks run in order: a zero size returns 0 before any pointer is looked at, a null
			// destination or source sets errno and returns 22, a destination smaller than the
			// source sets errno and returns 34, and only then does memmove run. The
			// invalid-parameter handler is called before each error return.
			if (_SourceSize == 0U)
			{
				result = 0;
			}
			else if (_Destination == null)
			{
				*Module1._errno() = 22;
				Module1._invalid_parameter_noinfo();
				result = 22;
			}
			else if (_Source == null)
			{
				*Module1._errno() = 22;
				Module1._invalid_parameter_noinfo();
				result = 22;
			}
			else if (_DestinationSize < _SourceSize)
			{
				*Module1._errno() = 34;
				Module1._invalid_parameter_noinfo();
				result = 34;
			}
			else
			{
				Module1.memmove(_Destination, _Source, _SourceSize);
				result = 0;
			}
			return result;
		}

		internal unsafe static ATL.CAtlException* InitAtlException(ATL.CAtlException* self, int hr)
		{
			*(int*)self = hr;
			return self;
		}

		internal unsafe static ATL.aj* ConstructString(ATL.aj* self, sbyte* pszSrc)
		{
			sbyte* end;
			int length;
			if (pszSrc == null)
			{
				length = 0;
			}
			else
			{
				end = pszSrc;
				// Counts bytes up to the terminating zero, the same count strlen would give; a
				// null source goes on to SetString with length 0.
				if (*pszSrc != 0)
				{
					do
					{
						end += 1;
					}
					while (*(sbyte*)end != 0);
				}
				length = (int)(end - pszSrc);
			}
			Module1.SetString((ATL.ak*)self, pszSrc, length);
			return self;
		}

		internal unsafe static ushort GetBlockPayloadSize(CBlockFil* self)
		{
			// The 16-bit value at offset 118 less 2, matching the 2-byte header that
			// GetBlockHeader reads just before a block buffer.
			return (ushort)(*(ushort*)((IntPtr)((void*)self) + 118) - 2);
		}

		internal unsafe static ushort GetBlockHeader(CBlockFil* self, void* blockbuf)
		{
			// The header is the 16-bit value stored just before the buffer; self is not read.
			return *(ushort*)((IntPtr)blockbuf - 2);
		}

		internal unsafe static sbyte* GetFileName(CBlockFil* self)
		{
			return (sbyte*)(*(int*)((IntPtr)((void*)self) + 32));
		}

		internal unsafe static void* GetAttachedBuffer(CBlockFil* self)
		{
			return (void*)(*(int*)((IntPtr)((void*)self) + 24));
		}

		/// <summary>
		/// References are 4-byte entries from offset 36, a 16-bit block value followed by a 16-bit
		/// offset, so refnr 2 reads offsets 44 and 46.
		/// </summary>
		internal unsafe static void GetReference(CBlockFil* self, REFNR refnr, ushort* block, short* offset)
		{
			*block = *(ushort*)((IntPtr)((void*)self) + (int)refnr * 4 + 36);
			*offset = (short)(*(ushort*)((IntPtr)((void*)self) + (int)refnr * 4 + 38));
		}

		internal unsafe static void SetAttachedBuffer(CBlockFil* self, void* buffer)
		{
			*(int*)((IntPtr)((void*)self) + 24) = (int)buffer;
		}

		internal static void InitializeModule()
		{
			Module1.LS_initiera();
		}

		internal static void CleanupModule()
		{
		}

		internal unsafe static FILMODE GetFileMode(CBlockFil* self)
		{
			return (FILMODE)(*(int*)((IntPtr)((void*)self) + 76));
		}

		internal unsafe static byte GetFileFlag(CBlockFil* self)
		{
			return *(byte*)((IntPtr)((void*)self) + 80);
		}

		internal unsafe static uint GetFileLength(CBlockFil* self)
		{
			// The handle is the field at offset 20; with no high-part pointer passed, GetFileSize
			// returns only the low 32 bits of the size.
			return Module1.GetFileSize((void*)(*(int*)((IntPtr)((void*)self) + 20)), null);
		}

		internal unsafe static void DestroyTreeAw(std.aw* self)
		{
			Module1.acq((std.bc*)self, (std.bg*)self);
		}

		/// <summary>
		/// Timing slot k is 16 bytes at offset 120 + 16k, holding a call count at its start and a
		/// 64-bit running total 8 bytes in, since (k + 8) * 16 equals 120 + 16k + 8. For k = 1 the
		/// count sits at 136 and the total at 144. The timer's first 8 bytes must already hold the
		/// start count; the stop count lands in its next 8.
		/// </summary>
		internal unsafe static void StopTimer(CTimer* self, CBlockFil* fil, int k)
		{
			CTimer* stop = (CTimer*)((IntPtr)((void*)self) + 8);
			Module1.QueryPerformanceCounter((_LARGE_INTEGER*)stop);
			long elapsed = *(long*)stop - *(long*)self;
			IntPtr countAddress = (IntPtr)((void*)fil) + k * 16 + 120;
			*(int*)countAddress = *(int*)countAddress + 1;
			IntPtr totalAddress = (IntPtr)((void*)fil) + (k + 8) * 16;
			*(long*)totalAddress = *(long*)totalAddress + elapsed;
		}

		internal unsafe static FATFEL GetFileError(CBlockFil* self)
		{
			return (FATFEL)(*(int*)((IntPtr)((void*)self) + 112));
		}

		internal unsafe static ushort GetBlockLength(CBlockFil* self)
		{
			return *(ushort*)((IntPtr)((void*)self) + 116);
		}

		internal unsafe static std.bh* CreateHeadNodeBh(std.bf* _Al)
		{
			// A new head node links to itself through all three pointer fields and has both flag
			// bytes set to 1; the erase walks stop at any node whose byte at offset 13 is nonzero,
			// so this node ends every walk.
			std.bh* node = Module1.AllocateNodesBh(_Al, 1U);
			*(int*)node = (int)node;
			*(int*)((IntPtr)node + 4) = (int)node;
			*(int*)((IntPtr)node + 8) = (int)node;
			*(sbyte*)((IntPtr)node + 12) = 1;
			*(sbyte*)((IntPtr)node + 13) = 1;
			return node;
		}

		internal unsafe static std.bb* CreateHeadNodeBb(std.bg* _Al)
		{
			std.bb* node = Module1.AllocateNodesBb(_Al, 1U);
			*(int*)node = (int)node;
			*(int*)((IntPtr)node + 4) = (int)node;
			*(int*)((IntPtr)node + 8) = (int)node;
			*(sbyte*)((IntPtr)node + 12) = 1;
			*(sbyte*)((IntPtr)node + 13) = 1;
			return node;
		}

		internal unsafe static std.bh* AllocateNodesBh(std.bf* self, uint _Count)
		{
			// 178956970 is the largest count whose 24-byte node size still fits in 32 bits; above
			// it ThrowBadArrayNewLength raises.
			if (_Count > 178956970U)
			{
				Module1.ThrowBadArrayNewLength();
			}
			// Sizes of 4096 bytes or more go through AllocateAligned, smaller sizes through new,
			// and a zero count returns null without allocating.
			uint size = _Count * 24U;
			void* memory;
			if (size >= 4096U)
			{
				memory = Module1.AllocateAligned(size);
			}
			else if (size != 0U)
			{
				memory = Module1.@new(size);
			}
			else
			{
				memory = null;
			}
			return (std.bh*)memory;
		}

		internal unsafe static std.bb* AllocateNodesBb(std.bg* self, uint _Count)
		{
			// Same limit as AllocateNodesBh: 178956970 × 24 is the largest multiple of 24 below
			// 2^32.
			if (_Count > 178956970U)
			{
				Module1.ThrowBadArrayNewLength();
			}
			uint size = _Count * 24U;
			void* memory;
			if (size >= 4096U)
			{
				memory = Module1.AllocateAligned(size);
			}
			else if (size != 0U)
			{
				memory = Module1.@new(size);
			}
			else
			{
				memory = null;
			}
			return (std.bb*)memory;
		}

		internal unsafe static void EraseSubtreeBh(std.be* self, std.bf* _Al, std.bh* _Rootnode)
		{
			// Nodes whose byte at offset 13 is zero are real ones. The loop recurses into the
			// subtree linked at offset 8, then follows the link at offset 0 and frees the node it
			// left, so recursion runs down one side only and the walk ends at the head node. Each
			// node is freed with size 24, the size AllocateNodesBh hands out.
			if (*(sbyte*)((IntPtr)_Rootnode + 13) == 0)
			{
				do
				{
					Module1.EraseSubtreeBh(self, _Al, (std.bh*)(*(int*)((IntPtr)_Rootnode + 8)));
					std.bh* node = _Rootnode;
					_Rootnode = (std.bh*)(*(int*)_Rootnode);
					Module1.delete((void*)node, 24U);
				}
				while (*(sbyte*)((IntPtr)_Rootnode + 13) == 0);
			}
		}

		internal unsafe static void EraseSubtreeBb(std.bc* self, std.bg* _Al, std.bb* _Rootnode)
		{
			// Same walk as EraseSubtreeBh, for 24-byte nodes from AllocateNodesBb.
			if (*(sbyte*)((IntPtr)_Rootnode + 13) == 0)
			{
				do
				{
					Module1.EraseSubtreeBb(self, _Al, (std.bb*)(*(int*)((IntPtr)_Rootnode + 8)));
					std.bb* node = _Rootnode;
					_Rootnode = (std.bb*)(*(int*)_Rootnode);
					Module1.delete((void*)node, 24U);
				}
				while (*(sbyte*)((IntPtr)_Rootnode + 13) == 0);
			}
		}

		internal unsafe static void* AllocateAligned(uint _Bytes)
		{
			// The 35 extra bytes leave room to round up to a 32-byte boundary and still keep 4
			// bytes below it; an add that wraps past 2^32 is caught by blockSize <= _Bytes.
			uint blockSize = _Bytes + 35U;
			void* result;
			if (blockSize <= _Bytes)
			{
				Module1.ThrowBadArrayNewLength();
			}
			uint raw = (uint)Module1.@new(blockSize);
			if (raw != 0U)
			{
				// Masking with ~31 rounds raw + 35 down to a multiple of 32, and the raw address
				// is saved just below it: raw 0x1004 gives 0x1027, then 0x1020, with 0x1004 stored
				// at 0x101C.
				void* aligned = (void*)(raw + 35U & 4294967264U);
				*(int*)((IntPtr)aligned - 4) = (int)raw;
				result = aligned;
			}
			else
			{
				// A null from new ends in the no-return invalid-parameter handler.
				Module1._invalid_parameter_noinfo_noreturn();
				result = null;
			}
			return result;
		}

		internal unsafe static void DestroyErrorMessage(Felhantering.CErrorMessage* self)
		{
			Module1.ReleaseString((ATL.ak*)self);
		}

		internal unsafe static void ClearTreeAy(std.ay* self)
		{
			// Frees every node under the root held at offset 4 of the head, then points all three
			// head links back at the head and zeroes the field at offset 4 of the tree object; the
			// head node itself stays allocated.
			std.bh* head = (std.bh*)(*(int*)self);
			Module1.EraseSubtreeBh((std.be*)self, (std.bf*)self, (std.bh*)(*(int*)((IntPtr)head + 4)));
			*(int*)((IntPtr)head + 4) = (int)head;
			*(int*)head = (int)head;
			*(int*)((IntPtr)head + 8) = (int)head;
			*(int*)((IntPtr)self + 4) = 0;
		}

		internal unsafe static void ClearTreeAz(std.az* self)
		{
			std.bb* head = (std.bb*)(*(int*)self);
			Module1.EraseSubtreeBb((std.bc*)self, (std.bg*)self, (std.bb*)(*(int*)((IntPtr)head + 4)));
			*(int*)((IntPtr)head + 4) = (int)head;
			*(int*)head = (int)head;
			*(int*)((IntPtr)head + 8) = (int)head;
			*(int*)((IntPtr)self + 4) = 0;
		}

		internal unsafe static std.ce* InitTreeIteratorCe(std.ce* self, std.bh* _Pnode, std.be* _Plist)
		{
			*(int*)self = (int)_Pnode;
			return self;
		}

		internal unsafe static void ReleaseNodeHolderCk(std.ck* self)
		{
			// The Ck and Co holders both free through FreeNodeCl, and Cm and Cp through
			// FreeNodeCn.
			Module1.FreeNodeCl((std.cl*)self);
		}

		internal unsafe static void ReleaseNodeHolderCm(std.cm* self)
		{
			Module1.FreeNodeCn((std.cn*)self);
		}

		internal unsafe static void ReleaseNodeHolderCo(std.co* self)
		{
			Module1.FreeNodeCl((std.cl*)self);
		}

		internal unsafe static void ReleaseNodeHolderCp(std.cp* self)
		{
			Module1.FreeNodeCn((std.cn*)self);
		}

		internal unsafe static void FreeNodeCl(std.cl* self)
		{
			// The holder's node pointer sits at offset 4; zero means nothing is held, and a set
			// pointer is freed with the 24-byte node size.
			uint node = *(uint*)((IntPtr)self + 4);
			if (node != 0U)
			{
				Module1.delete((void*)node, 24U);
			}
		}

		internal unsafe static void FreeNodeCn(std.cn* self)
		{
			uint node = *(uint*)((IntPtr)self + 4);
			if (node != 0U)
			{
				Module1.delete((void*)node, 24U);
			}
		}

		internal unsafe static ushort FindBitPair(CBlockFil* self, ushort* start, ushort* end, ushort pattern)
		{
			ushort* word = start;
			// Words in which every 2-bit field has its high bit set (mask 0xAAAA) are skipped
			// before the range check against end.
			if ((int)(*start & 43690) == 43690)
			{
				do
				{
					word += 1;
				}
				while ((int)(*word & 43690) == 43690);
			}
			while (word < end)
			{
				// Each 16-bit word holds eight 2-bit fields, tested from the low bits up by
				// shifting mask and pattern together. A match returns word index × 8 + field
				// index, counted from start, so field 3 of the second word gives 1 × 8 + 3 = 11;
				// no match before end returns 65535.
				ushort mask = 3;
				ushort wanted = pattern;
				byte index = 0;
				ushort value = *word;
				do
				{
					if ((int)(value & mask) == (int)wanted)
					{
						return (ushort)(((int)((byte*)word - (byte*)start) >> 1) * 8 + (int)index);
					}
					mask = (ushort)((uint)mask << 2);
					wanted = (ushort)((uint)wanted << 2);
					index = (byte)(index + 1);
				}
				while (index < 8);
				word += 1;
			}
			return 65535;
		}

		internal unsafe static void ClearCache(CBlockFil* self)
		{
			Module1.ClearBlockCache((BlockCache*)((IntPtr)((void*)self) + 4));
		}

		internal unsafe static void ReleaseCacheBlock(CBlockFil* self, ushort blockNumber)
		{
			Module1.ReleaseBlockInCache((BlockCache*)((IntPtr)((void*)self) + 4), blockNumber);
		}

		internal unsafe static void FlushBuffer(CBlockFil* self, void* buffer)
		{
			// The cache entry is found by the address 2 bytes before the buffer, where the block
			// header sits. The entry's first 16 bits name the block to write and its data begins
			// at offset 12; the byte at offset 8 is cleared only after WriteBlock returns.
			buffert_info* info = Module1.FindCacheEntry((BlockCache*)((IntPtr)((void*)self) + 4), (void*)((IntPtr)buffer - 2));
			Module1.WriteBlock(self, *(ushort*)info, (void*)((IntPtr)((void*)info) + 12));
			*(sbyte*)((IntPtr)((void*)info) + 8) = 0;
		}

		internal unsafe static void PushBack(std.dc* self, ushort* _Val)
		{
			Module1.EmplaceBack(self, _Val);
		}

		internal unsafe static void ClearVector(std.dc* self)
		{
			Module1.afk(self);
		}

		internal unsafe static void DestroyRange(std.dc* self, ushort* _First, ushort* _Last)
		{
		}

		internal unsafe static uint CalculateGrowth(std.dc* self, uint _Newsize)
		{
			// Capacity in 16-bit elements is the byte distance from the first pointer to the field
			// at offset 8, halved.
			uint capacity = (uint)(*(int*)((IntPtr)((void*)self) + 8) - *(int*)self >> 1);
			uint half = capacity >> 1;
			uint result;
			// Growth is 1.5 times the capacity, and 2^31 - 1 is returned when that would pass 2^31
			// - 1; otherwise the result is at least _Newsize. Capacity 10 with need 11 gives 15,
			// need 20 gives 20.
			if (capacity > 2147483647U - half)
			{
				result = 2147483647U;
			}
			else
			{
				uint geometric = half + capacity;
				uint value;
				if (geometric >= _Newsize)
				{
					value = geometric;
				}
				else
				{
					value = _Newsize;
				}
				result = value;
			}
			return result;
		}

		internal unsafe static ushort* AllocateUShorts(std.dd* self, uint _Count)
		{
			// Counts above 2^31 - 1 would overflow the 2-byte size and are rejected by ThrowBadArrayNewLength.
			if (_Count > 2147483647U)
			{
				Module1.ThrowBadArrayNewLength();
			}
			// The size rules match the node allocators: 4096 bytes or more go aligned, zero gives
			// null.
			uint size = _Count * 2U;
			void* memory;
			if (size >= 4096U)
			{
				memory = Module1.AllocateAligned(size);
			}
			else if (size != 0U)
			{
				memory = Module1.@new(size);
			}
			else
			{
				memory = null;
			}
			return (ushort*)memory;
		}

		internal unsafe static ushort* MoveUShorts(ushort* _First, ushort* _Last, ushort* _Dest, std.dd* _Al)
		{
			// Overlapping ranges are handled because memmove is used; the return points just past
			// the last element written at _Dest.
			int byteCount = (int)((byte*)_Last - (byte*)_First);
			Module1.memmove((void*)_Dest, (void*)_First, (uint)byteCount);
			return (ushort*)((IntPtr)((void*)_Dest) + (byteCount >> 1) * 2);
		}

		internal unsafe static void EmptyHandler(CBlockFil* self)
		{
		}

		internal static NETTYP LS_hemta_nettyp()
		{
			// Both LS_ accessors read or write a static field shared by every caller of Module1.
			return Module1.LS_nettyp;
		}

		internal static void LS_sett_program_id(ushort programid)
		{
			Module1.LS_program = programid;
		}

		internal unsafe static void MarkChanged(CBlockFil* self)
		{
			*(sbyte*)((IntPtr)((void*)self) + 90) = 1;
		}

		internal unsafe static uint GetCounter(CBlockFil* self)
		{
			return (uint)(*(int*)((IntPtr)((void*)self) + 84));
		}

		internal unsafe static ATL.aj* ConstructStringFrom(ATL.aj* self, sbyte* pszSrc)
		{
			sbyte* end;
			int length;
			if (pszSrc == null)
			{
				length = 0;
			}
			else
			{
				end = pszSrc;
				if (*pszSrc != 0)
				{
					do
					{
						end += 1;
					}
					while (*(sbyte*)end != 0);
				}
				length = (int)(end - pszSrc);
			}
			Module1.SetStringFrom((ATL.ak*)self, pszSrc, length);
			return self;
		}

		internal unsafe static void FreeReadBuffer(CBlockFil* self)
		{
			// The byte at offset 100 marks the buffer at offset 104 as held. Freeing resets the
			// mark, the pointer and the field at offset 108, so a second call does nothing.
			if (*(byte*)((IntPtr)((void*)self) + 100) != 0)
			{
				Module1.free((void*)(*(int*)((IntPtr)((void*)self) + 104)));
				*(sbyte*)((IntPtr)((void*)self) + 100) = 0;
				*(int*)((IntPtr)((void*)self) + 104) = 0;
				*(int*)((IntPtr)((void*)self) + 108) = 0;
			}
		}

		/// <summary>
		/// Writes the same byte value into all six address bytes and returns 1 without querying any
		/// adapter.
		/// </summary>
		internal unsafe static byte LS_DetekteraNIC(NICADDR* nicaddr)
		{
			*(sbyte*)((IntPtr)nicaddr) = 77;
			*(sbyte*)((IntPtr)nicaddr + 1) = 77;
			*(sbyte*)((IntPtr)nicaddr + 2) = 77;
			*(sbyte*)((IntPtr)nicaddr + 3) = 77;
			*(sbyte*)((IntPtr)nicaddr + 4) = 77;
			*(sbyte*)((IntPtr)nicaddr + 5) = 77;
			return 1;
		}

		internal unsafe static void DestroyTreeBn(std.bn* self)
		{
			Module1.ahy((std.br*)self, (std.bs*)self);
		}

		internal unsafe static COpenFileInfo* AssignOpenFileInfo(COpenFileInfo* self, COpenFileInfo* other)
		{
			// When self and other differ, self's tree is emptied and the two trees are swapped, so
			// self takes other's nodes and other keeps the emptied tree. The string at offset 8 is
			// then assigned from other in both cases.
			if (self != other)
			{
				Module1.ClearTreeBp((std.bp*)self);
				Module1.SwapTreesBp((std.bp*)self, (std.bp*)other);
			}
			Module1.AssignString((ATL.ak*)((IntPtr)((void*)self) + 8), (ATL.ak*)((IntPtr)((void*)other) + 8));
			return self;
		}

		internal unsafe static void DestroyOpenFilesException(COpenFilesException* self)
		{
			Module1.ReleaseString((ATL.ak*)self);
		}

		[SpecialName]
		internal unsafe static COpenFilesException* CopyOpenFilesException(COpenFilesException* self, COpenFilesException* other)
		{
			// The same header sharing as CopyConstructString, for the string held in the
			// exception's first field.
			ATL.CStringData* data = Module1.CloneStringData((ATL.CStringData*)(*(int*)other - 16));
			*(int*)self = (int)data + 16;
			return self;
		}

		internal unsafe static std.dv* InitTreeIteratorDv(std.dv* self, std.ec* _Pnode, std.bq* _Plist)
		{
			*(int*)self = (int)_Pnode;
			return self;
		}

		internal unsafe static void ClearTreeBp(std.bp* self)
		{
			std.bt* head = (std.bt*)(*(int*)self);
			Module1.EraseSubtreeBt((std.br*)self, (std.bs*)self, (std.bt*)(*(int*)((IntPtr)head + 4)));
			*(int*)((IntPtr)head + 4) = (int)head;
			*(int*)head = (int)head;
			*(int*)((IntPtr)head + 8) = (int)head;
			*(int*)((IntPtr)self + 4) = 0;
		}

		internal unsafe static void SwapTreesBp(std.bp* self, std.bp* _Right)
		{
			// Only the head pointers and the counts at offset 4 trade places; no node is touched.
			std.bt* head = (std.bt*)(*(int*)self);
			*(int*)self = *(int*)_Right;
			*(int*)_Right = (int)head;
			uint size = *(uint*)((IntPtr)self + 4);
			*(int*)((IntPtr)self + 4) = *(int*)((IntPtr)_Right + 4);
			*(int*)((IntPtr)_Right + 4) = (int)size;
		}

		internal unsafe static std.bt* CreateHeadNodeBt(std.bs* _Al)
		{
			std.bt* node = Module1.AllocateNodesBt(_Al, 1U);
			*(int*)node = (int)node;
			*(int*)((IntPtr)node + 4) = (int)node;
			*(int*)((IntPtr)node + 8) = (int)node;
			*(sbyte*)((IntPtr)node + 12) = 1;
			*(sbyte*)((IntPtr)node + 13) = 1;
			return node;
		}

		internal unsafe static void EraseSubtreeBt(std.br* self, std.bs* _Al, std.bt* _Rootnode)
		{
			if (*(sbyte*)((IntPtr)_Rootnode + 13) == 0)
			{
				do
				{
					Module1.EraseSubtreeBt(self, _Al, (std.bt*)(*(int*)((IntPtr)_Rootnode + 8)));
					std.bt* node = _Rootnode;
					_Rootnode = (std.bt*)(*(int*)_Rootnode);
					// Nodes of this tree are 28 bytes, so the size here must match AllocateNodesBt
					// and FreeNodeEh.
					Module1.delete((void*)node, 28U);
				}
				while (*(sbyte*)((IntPtr)_Rootnode + 13) == 0);
			}
		}

		internal unsafe static void ReleaseNodeHolderEg(std.eg* self)
		{
			Module1.FreeNodeEh((std.eh*)self);
		}

		internal unsafe static std.ec* AllocateNodesEc(std.ed* self, uint _Count)
		{
			// 134217727 × 32 is the largest multiple of 32 below 2^32.
			if (_Count > 134217727U)
			{
				Module1.ThrowBadArrayNewLength();
			}
			uint size = _Count * 32U;
			void* memory;
			if (size >= 4096U)
			{
				memory = Module1.AllocateAligned(size);
			}
			else if (size != 0U)
			{
				memory = Module1.@new(size);
			}
			else
			{
				memory = null;
			}
			return (std.ec*)memory;
		}

		internal unsafe static std.bt* AllocateNodesBt(std.bs* self, uint _Count)
		{
			// 153391689 × 28 is the largest multiple of 28 below 2^32.
			if (_Count > 153391689U)
			{
				Module1.ThrowBadArrayNewLength();
			}
			uint size = _Count * 28U;
			void* memory;
			if (size >= 4096U)
			{
				memory = Module1.AllocateAligned(size);
			}
			else if (size != 0U)
			{
				memory = Module1.@new(size);
			}
			else
			{
				memory = null;
			}
			return (std.bt*)memory;
		}

		internal unsafe static void ReleaseNodeHolderEk(std.ek* self)
		{
			Module1.FreeNodeEh((std.eh*)self);
		}

		internal unsafe static void ReleaseNodeHolderEl(std.el* self)
		{
			Module1.FreeNodeEj((std.ej*)self);
		}

		/// <summary>
		/// FreeNodeEh releases 28-byte nodes from AllocateNodesBt, and FreeNodeEj releases 32-byte
		/// nodes from AllocateNodesEc.
		/// </summary>
		internal unsafe static void FreeNodeEh(std.eh* self)
		{
			uint node = *(uint*)((IntPtr)self + 4);
			if (node != 0U)
			{
				Module1.delete((void*)node, 28U);
			}
		}

		internal unsafe static void FreeNodeEj(std.ej* self)
		{
			uint node = *(uint*)((IntPtr)self + 4);
			if (node != 0U)
			{
				Module1.delete((void*)node, 32U);
			}
		}

		internal unsafe static void EraseSubtreeEc(std.bq* self, std.ed* _Al, std.ec* _Rootnode)
		{
			if (*(sbyte*)((IntPtr)_Rootnode + 13) == 0)
			{
				do
				{
					Module1.EraseSubtreeEc(self, _Al, (std.ec*)(*(int*)((IntPtr)_Rootnode + 8)));
					std.ec* rootnode = _Rootnode;
					_Rootnode = (std.ec*)(*(int*)_Rootnode);
					// Unlike the other walks, each node goes through DestroyNodeEc, so the payload
					// at offset 16 is handed to aiz before the 32-byte block is freed.
					Module1.DestroyNodeEc(_Al, rootnode);
				}
				while (*(sbyte*)((IntPtr)_Rootnode + 13) == 0);
			}
		}

		internal unsafe static void DestroyNodeEc(std.ed* _Al, std.ec* _Ptr)
		{
			Module1.aiz((std.eb*)((IntPtr)_Ptr + 16));
			Module1.delete((void*)_Ptr, 32U);
		}

		internal unsafe static int CompareString(ATL.aj* self, sbyte* psz)
		{
			// A null comparand raises through ThrowHResult instead of reaching _mbscmp, which
			// returns a negative, zero or positive result.
			if (psz == null)
			{
				Module1.ThrowHResult(-2147467259);
			}
			return Module1._mbscmp((byte*)(*(int*)self), (byte*)psz);
		}

		internal unsafe static ushort DA_atoi(sbyte* instr, short* helt)
		{
			// Accepts leading spaces and tabs, an optional '-' followed by an optional '+',
			// decimal digits, then trailing spaces only. Any other character left over returns 1
			// and leaves *helt unwritten, and a value outside -32768..32767 writes 0 and returns
			// 1. For example, " -123 " stores -123 and returns 0, "12a" returns 1, and an empty
			// string stores 0 and returns 0.
			sbyte* cursor = instr;
			int value = 0;
			sbyte ch;
			for (;;)
			{
				ch = *(sbyte*)cursor;
				if (ch != 32)
				{
					if (ch != 9)
					{
						break;
					}
				}
				cursor += 1;
			}
			bool negative = false;
			if (*(sbyte*)cursor == 45)
			{
				negative = true;
				cursor += 1;
			}
			if (*(sbyte*)cursor == 43)
			{
				cursor += 1;
			}
			ch = *(sbyte*)cursor;
			if (ch >= 48)
			{
				while (ch <= 57)
				{
					// A digit's character code minus 48 is its decimal value.
					value = (int)ch + value * 10 - 48;
					cursor += 1;
					ch = *(sbyte*)cursor;
					if (ch < 48)
					{
						break;
					}
				}
			}
			if (*(sbyte*)cursor == 32)
			{
				do
				{
					cursor += 1;
				}
				while (*(sbyte*)cursor == 32);
			}
			ushort result;
			if (*(sbyte*)cursor != 0)
			{
				result = 1;
			}
			else
			{
				if (negative)
				{
					value = -value;
				}
				if (value > 32767)
				{
					*helt = 0;
					result = 1;
				}
				else if (value < -32768)
				{
					*helt = 0;
					result = 1;
				}
				else
				{
					*helt = (short)value;
					result = 0;
				}
			}
			return result;
		}

		internal unsafe static ushort DA_atol(sbyte* instr, int* helt)
		{
			// Same grammar as DA_atoi, but the value builds up in 64 bits and is range-checked
			// against the 32-bit int range.
			sbyte* cursor = instr;
			long value = 0L;
			sbyte ch;
			for (;;)
			{
				ch = *(sbyte*)cursor;
				if (ch != 32)
				{
					if (ch != 9)
					{
						break;
					}
				}
				cursor += 1;
			}
			bool negative = false;
			if (*(sbyte*)cursor == 45)
			{
				negative = true;
				cursor += 1;
			}
			if (*(sbyte*)cursor == 43)
			{
				cursor += 1;
			}
			ch = *(sbyte*)cursor;
			if (ch >= 48)
			{
				while (ch <= 57)
				{
					value = (long)ch - 48 + value * 10L;
					cursor += 1;
					ch = *(sbyte*)cursor;
					if (ch < 48)
					{
						break;
					}
				}
			}
			if (*(sbyte*)cursor == 32)
			{
				do
				{
					cursor += 1;
				}
				while (*(sbyte*)cursor == 32);
			}
			ushort result;
			if (*(sbyte*)cursor != 0)
			{
				result = 1;
			}
			else
			{
				if (negative)
				{
					value = -value;
				}
				if (value > 2147483647L)
				{
					*helt = 0;
					result = 1;
				}
				else if (value < -2147483648L)
				{
					*helt = 0;
					result = 1;
				}
				else
				{
					*helt = (int)value;
					result = 0;
				}
			}
			return result;
		}

		internal unsafe static int DA_jemfor_belopp(INTERN_BELOPP* belopp1, INTERN_BELOPP* belopp2)
		{
			// Amounts compare by the whole part at offset 0 first, and by the signed hundredths
			// byte only when the whole parts are equal.
			int kronor1 = *(int*)((void*)belopp1);
			int kronor2 = *(int*)((void*)belopp2);
			int result;
			if (kronor1 < kronor2)
			{
				result = -1;
			}
			else if (kronor1 > kronor2)
			{
				result = 1;
			}
			else
			{
				sbyte oren1 = *(sbyte*)((IntPtr)((void*)belopp1) + 4);
				sbyte oren2 = *(sbyte*)((IntPtr)((void*)belopp2) + 4);
				if (oren1 < oren2)
				{
					result = -1;
				}
				else if (oren1 > oren2)
				{
					result = 1;
				}
				else
				{
					result = 0;
				}
			}
			return result;
		}

		internal unsafe static void DA_nollstell_belopp(INTERN_BELOPP* belopp)
		{
			*(int*)((void*)belopp) = 0;
			*(sbyte*)((IntPtr)((void*)belopp) + 4) = 0;
		}

		/// <summary>
		/// oren is narrowed to a signed byte, so only values from -128 to 127 are kept as given.
		/// </summary>
		internal unsafe static void DA_tilldela_belopp(INTERN_BELOPP* belopp, int kronor, int oren)
		{
			*(int*)((void*)belopp) = kronor;
			*(sbyte*)((IntPtr)((void*)belopp) + 4) = (sbyte)oren;
		}

		internal unsafe static byte DA_belopp_noll(INTERN_BELOPP* belopp)
		{
			byte result;
			// A null amount counts as zero; otherwise both parts must be zero.
			if (belopp == null)
			{
				result = 1;
			}
			else if (*(int*)((void*)belopp) != 0)
			{
				result = 0;
			}
			else
			{
				byte isZero;
				if (*(sbyte*)((IntPtr)((void*)belopp) + 4) == 0)
				{
					isZero = 1;
				}
				else
				{
					isZero = 0;
				}
				result = isZero;
			}
			return result;
		}

		internal unsafe static byte DA_overflow(INTERN_BELOPP* belopp)
		{
			byte result;
			if (belopp == null)
			{
				result = 0;
			}
			else
			{
				// The limit 999999499 applies to the whole part alone, in both directions; a null
				// amount reports no overflow.
				int kronor = *(int*)((void*)belopp);
				if (kronor > 999999499)
				{
					result = 1;
				}
				else
				{
					result = (byte)((kronor < -999999499) ? 1 : 0);
				}
			}
			return result;
		}

		internal unsafe static ushort DA_belopp_str_lengd(void* infopek, ushort intern_len)
		{
			// The result comes only from the 16-bit value at offset 6 of the info block.
			return *(ushort*)((IntPtr)infopek + 6);
		}

		internal unsafe static void DA_dividera_belopp(INTERN_BELOPP* belopp1, INTERN_BELOPP* belopp2, INTERN_BELOPP* resultat)
		{
			// Each amount becomes whole + hundredths / 100 as a double, so 12 and 50 give 12.5.
			double dividend = (double)(*(sbyte*)((IntPtr)((void*)belopp1) + 4)) / 100.0 + (double)(*(int*)((void*)belopp1));
			double divisor = (double)(*(sbyte*)((IntPtr)((void*)belopp2) + 4)) / 100.0 + (double)(*(int*)((void*)belopp2));
			// Division by zero saturates to ±2147483647 whole and ±99 hundredths with the
			// dividend's sign, and a zero dividend takes the negative sign.
			if (divisor == 0.0)
			{
				int sign;
				if (dividend > 0.0)
				{
					sign = 1;
				}
				else
				{
					sign = -1;
				}
				*(int*)((void*)resultat) = sign * 2147483647;
				*(sbyte*)((IntPtr)((void*)resultat) + 4) = (sbyte)(sign * 99);
			}
			else
			{
				double quotient = dividend / divisor;
				// Quotients within ±999999999 are rounded to hundredths by DA_float_to_bel, so
				// 10.00 / 4.00 = 2.5 stores 2 and 50; larger ones saturate as in the zero-divisor
				// case.
				if (quotient <= 999999999.0 && quotient >= -999999999.0)
				{
					Module1.DA_float_to_bel(resultat, quotient);
				}
				else
				{
					int sign;
					if (quotient > 0.0)
					{
						sign = 1;
					}
					else
					{
						sign = -1;
					}
					*(int*)((void*)resultat) = sign * 2147483647;
					*(sbyte*)((IntPtr)((void*)resultat) + 4) = (sbyte)(sign * 99);
				}
			}
		}

		internal unsafe static void DA_dividera_belopp_100(INTERN_BELOPP* belopp1, INTERN_BELOPP* belopp2, INTERN_BELOPP* resultat)
		{
			double dividend = (double)(*(sbyte*)((IntPtr)((void*)belopp1) + 4)) / 100.0 + (double)(*(int*)((void*)belopp1));
			double divisor = (double)(*(sbyte*)((IntPtr)((void*)belopp2) + 4)) / 100.0 + (double)(*(int*)((void*)belopp2));
			if (divisor == 0.0)
			{
				int sign;
				if (dividend > 0.0)
				{
					sign = 1;
				}
				else
				{
					sign = -1;
				}
				*(int*)((void*)resultat) = sign * 2147483647;
				*(sbyte*)((IntPtr)((void*)resultat) + 4) = (sbyte)(sign * 99);
			}
			else
			{
				// The quotient is scaled by 100 before the range check, so 1.00 / 4.00 stores 25
				// and 0.
				double quotient = dividend / divisor * 100.0;
				if (quotient <= 999999999.0 && quotient >= -999999999.0)
				{
					Module1.DA_float_to_bel(resultat, quotient);
				}
				else
				{
					int sign;
					if (quotient > 0.0)
					{
						sign = 1;
					}
					else
					{
						sign = -1;
					}
					*(int*)((void*)resultat) = sign * 2147483647;
					*(sbyte*)((IntPtr)((void*)resultat) + 4) = (sbyte)(sign * 99);
				}
			}
		}

		internal unsafe static void DA_multiplicera_belopp(INTERN_BELOPP* belopp1, INTERN_BELOPP* belopp2, INTERN_BELOPP* resultat, int* avr)
		{
			double factor2 = (double)(*(sbyte*)((IntPtr)((void*)belopp2) + 4)) / 100.0 + (double)(*(int*)((void*)belopp2));
			double factor1 = (double)(*(sbyte*)((IntPtr)((void*)belopp1) + 4)) / 100.0 + (double)(*(int*)((void*)belopp1));
			double product = factor2 * factor1;
			// The product is rounded into resultat, and what rounding dropped goes to *avr in
			// units of 1/10000, truncated toward zero. 1.23 × 1.11 = 1.3653 rounds to 1.37,
			// leaving about -0.0047, so *avr is near -47. Out-of-range products saturate and set
			// *avr to 0.
			if (product <= 999999999.0 && product >= -999999999.0)
			{
				Module1.DA_float_to_bel(resultat, product);
				double remainder = product - ((double)(*(sbyte*)((IntPtr)((void*)resultat) + 4)) / 100.0 + (double)(*(int*)((void*)resultat)));
				*avr = (int)(remainder * 10000.0);
			}
			else
			{
				int sign;
				if (product > 0.0)
				{
					sign = 1;
				}
				else
				{
					sign = -1;
				}
				*(int*)((void*)resultat) = sign * 2147483647;
				*(sbyte*)((IntPtr)((void*)resultat) + 4) = (sbyte)(sign * 99);
				*avr = 0;
			}
		}

		internal unsafe static void DA_multiplicera_belopp_100(INTERN_BELOPP* belopp1, INTERN_BELOPP* belopp2, INTERN_BELOPP* resultat, int* avr)
		{
			double factor2 = (double)(*(sbyte*)((IntPtr)((void*)belopp2) + 4)) / 100.0 + (double)(*(int*)((void*)belopp2));
			double factor1 = (double)(*(sbyte*)((IntPtr)((void*)belopp1) + 4)) / 100.0 + (double)(*(int*)((void*)belopp1));
			// The product is divided by 100, and the dropped remainder goes to *avr in millionths.
			// It is first nudged 0.1 away from zero, so a remainder that float error leaves at
			// 46.99999 still truncates to 47.
			double product = factor2 * factor1 / 100.0;
			if (product <= 999999999.0 && product >= -999999999.0)
			{
				Module1.DA_float_to_bel(resultat, product);
				double remainder = product - ((double)(*(sbyte*)((IntPtr)((void*)resultat) + 4)) / 100.0 + (double)(*(int*)((void*)resultat)));
				double rounding;
				if (remainder > 0.0)
				{
					rounding = 0.1;
				}
				else
				{
					rounding = -0.1;
				}
				*avr = (int)(remainder * 1000000.0 + rounding);
			}
			else
			{
				int sign;
				if (product > 0.0)
				{
					sign = 1;
				}
				else
				{
					sign = -1;
				}
				*(int*)((void*)resultat) = sign * 2147483647;
				*(sbyte*)((IntPtr)((void*)resultat) + 4) = (sbyte)(sign * 99);
				*avr = 0;
			}
		}

		/// <summary>
		/// Turns a remainder in millionths back into an amount, adding 5000 to the magnitude to
		/// round half a hundredth away from zero. For -1234567 the magnitude becomes 1239567,
		/// giving 1 whole and 23 hundredths, both then negated.
		/// </summary>
		internal unsafe static void DA_restbelopp(int rest, INTERN_BELOPP* belopp)
		{
			int sign;
			if (rest < 0)
			{
				sign = -1;
				rest = -rest;
			}
			else
			{
				sign = 1;
			}
			rest += 5000;
			int kronor = rest / 1000000;
			*(int*)((void*)belopp) = kronor * sign;
			*(sbyte*)((IntPtr)((void*)belopp) + 4) = (sbyte)((rest - kronor * 1000000) / 10000 * sign);
		}

		internal unsafe static void DA_float_to_bel(INTERN_BELOPP* belopp, double float1)
		{
			double rounded;
			// Rounds half away from zero at hundredths by moving 0.005 outward, then splits off
			// the fraction with %, which keeps the sign: 2.346 stores 2 and 35, and -2.346 stores
			// -2 and -35.
			if (float1 >= 0.0)
			{
				rounded = float1 + 0.005;
			}
			else
			{
				rounded = float1 - 0.005;
			}
			double fraction = rounded % 1.0;
			*(int*)((void*)belopp) = (int)(rounded - fraction);
			*(sbyte*)((IntPtr)((void*)belopp) + 4) = (sbyte)(int)(fraction * 100.0);
		}

		internal unsafe static double DA_bel_to_float(INTERN_BELOPP* belopp)
		{
			return (double)(*(sbyte*)((IntPtr)((void*)belopp) + 4)) / 100.0 + (double)(*(int*)((void*)belopp));
		}

		internal unsafe static void DA_les_felt(tabell_str* Tabell, ushort Feltnr, DATATYPSTR* Pres_format, sbyte* Buf, ushort Maxlen)
		{
			DATATYPSTR* format;
			// Without a presentation format, the field's own data type is used; the raw field
			// bytes and their stored length then go to DA_intern_till_str together with Buf and
			// Maxlen.
			if (Pres_format == null)
			{
				format = Module1.DA_felt_datatyp(Tabell, Feltnr);
			}
			else
			{
				format = Pres_format;
			}
			ushort intern_len = Module1.TA_felt_lengd(Tabell, Feltnr);
			sbyte* intern = (sbyte*)Module1.TA_les_felt(Tabell, Feltnr);
			Module1.DA_intern_till_str(format, (void*)intern, intern_len, Buf, Maxlen);
		}

		internal unsafe static byte DA_datum_intern_till_str(void* infopek, void* buf, ushort buflen, sbyte* utstr, ushort max_lengd)
		{
			byte result;
			// A null source writes an empty string and returns 1, and a limit under 7 writes an
			// empty string and returns 0. Otherwise the 16-bit value at buf is formatted through
			// DA_dagnr_till_str.
			if (buf == null)
			{
				*(sbyte*)((void*)utstr) = 0;
				result = 1;
			}
			else if ((int)max_lengd < 7)
			{
				*(sbyte*)((void*)utstr) = 0;
				result = 0;
			}
			else
			{
				Module1.DA_dagnr_till_str(*(ushort*)((void*)buf), utstr);
				result = 1;
			}
			return result;
		}
	}
}
