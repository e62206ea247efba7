/*
 * Presents a native schedule block as a managed, editable block. Numeric properties read and write
 * 32-bit fields at fixed byte offsets in the native record. Strings are copied out through Module1
 * helpers, and editing and serialization go to native routines. Elements are listed lazily: the
 * enumerator starts from the list at offset 160 and follows each element's link at offset 713,
 * wrapping each element in a MediaPElem whose destroy flag is false. InsertElement and
 * RemoveElement walk the same chain and match element IDs at offset 758.
 */
using NativeText;
using System;
using System.Collections;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Solrovan.AirSchedule
{
	internal partial class ScheduleBlockImpl : NcNodeVC, IScheduleBlock, IScheduleBlockEditable
	{
		/// <summary>
		/// Each GetEnumerator call makes a new ElementsEnumerator, so each foreach starts again at
		/// the first element.
		/// </summary>
		public class EnumerableElements : IEnumerable
		{
			private ScheduleBlockImpl ScheduleBlock;

			public EnumerableElements(ScheduleBlockImpl cont)
			{
				ScheduleBlock = cont;
			}

			public virtual IEnumerator GetEnumerator()
			{
				return new ElementsEnumerator(ScheduleBlock);
			}
		}

		public class ElementsEnumerator : IEnumerator
		{
			private ScheduleBlockImpl ScheduleBlock;

			/// <summary>
			/// Null means the walk has not started, either before the first MoveNext or after
			/// Reset.
			/// </summary>
			private unsafe P_ELEM* CurrentElement;

			public unsafe ElementsEnumerator(ScheduleBlockImpl sch_block)
			{
				ScheduleBlock = sch_block;
				CurrentElement = null;
			}

			public virtual unsafe object Current
			{
				get
				{
					// Before the first MoveNext, or after Reset, this throws. Each read builds a
					// new MediaPElem over the same native element.
					if (CurrentElement != null)
					{
						return new MediaPElem(CurrentElement, false);
					}
					throw new DigiException("No current block. Can't return Current property.");
				}
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public virtual unsafe bool MoveNext()
			{
				// On the first call the walk starts from the block's element list. A null native
				// block counts as empty, so the call returns false.
				if (CurrentElement == null)
				{
					P_BLOCK* nativeBlock = ScheduleBlock.GetNativeBlock();
					CurrentElement = ((nativeBlock == null) ? null : Module1.GetLastElement((BlockListHolder*)((long)nativeBlock + 160L)));
					if (CurrentElement == null)
					{
						return false;
					}
					return true;
				}
				// When there is no next link the cursor stays on the last element, so later calls
				// keep returning false and Current still yields that element.
				if (Module1.LastElement((ElementList*)((long)CurrentElement + 713L)) == null)
				{
					return false;
				}
				CurrentElement = Module1.LastElement((ElementList*)((long)CurrentElement + 713L));
				GC.KeepAlive(this);
				return true;
			}

			public virtual unsafe void Reset()
			{
				CurrentElement = null;
			}
		}

		/// <summary>
		/// Every property dereferences this pointer without a null check, so it must stay valid
		/// while the wrapper is in use.
		/// </summary>
		private unsafe P_BLOCK* NativeBlock;

		private bool Delete;

		internal unsafe P_BLOCK* GetNativeBlock()
		{
			return NativeBlock;
		}

		/// <summary>
		/// This is write-only and stores the enum's integer value at offset 196. Like it, each
		/// numeric property below maps to one 32-bit field. Unsigned values are reinterpreted bit
		/// for bit, so Flags = 0xFFFFFFFF is stored as int -1 and read back as 0xFFFFFFFF.
		/// </summary>
		public virtual unsafe EBlockBehaviour BlockBehaviour
		{
			set
			{
				*(int*)((long)NativeBlock + 196L) = (int)value;
			}
		}

		public virtual unsafe int Type
		{
			get
			{
				return *(int*)((long)NativeBlock + 544L);
			}
			set
			{
				*(int*)((long)NativeBlock + 544L) = value;
			}
		}

		public virtual unsafe uint Flags
		{
			get
			{
				return (uint)(*(int*)((long)NativeBlock + 508L));
			}
			set
			{
				*(int*)((long)NativeBlock + 508L) = (int)value;
			}
		}

		public virtual unsafe uint RetrFlags
		{
			get
			{
				return (uint)(*(int*)((long)NativeBlock + 524L));
			}
			set
			{
				*(int*)((long)NativeBlock + 524L) = (int)value;
			}
		}

		public virtual unsafe int Time
		{
			get
			{
				return *(int*)((long)NativeBlock + 512L);
			}
			set
			{
				*(int*)((long)NativeBlock + 512L) = value;
			}
		}

		public virtual unsafe int DeltaTimeMin
		{
			get
			{
				return *(int*)((long)NativeBlock + 516L);
			}
			set
			{
				*(int*)((long)NativeBlock + 516L) = value;
			}
		}

		public virtual unsafe int DeltaTimeMax
		{
			get
			{
				return *(int*)((long)NativeBlock + 520L);
			}
			set
			{
				*(int*)((long)NativeBlock + 520L) = value;
			}
		}

		public virtual unsafe int Size
		{
			get
			{
				return *(int*)((long)NativeBlock + 532L);
			}
			set
			{
				*(int*)((long)NativeBlock + 532L) = value;
			}
		}

		public virtual unsafe int RealSize
		{
			get
			{
				return *(int*)((long)NativeBlock + 536L);
			}
			set
			{
				*(int*)((long)NativeBlock + 536L) = value;
			}
		}

		public virtual unsafe string Name
		{
			get
			{
				// Each read copies the native text into a new managed string. Later native changes
				// do not alter a value already returned.
				string val = new string(Module1.yqu((AtlStringCharBuffer*)Module1.GetBlockNameW(NativeBlock)));
				GC.KeepAlive(this);
				return val;
			}
		}

		public virtual unsafe string Comment
		{
			get
			{
				string val = new string(Module1.ypu((AtlStringBuffer*)((long)NativeBlock + 364L)));
				GC.KeepAlive(this);
				return val;
			}
		}

		public virtual unsafe string Description
		{
			get
			{
				string val = new string(Module1.ypu((AtlStringBuffer*)((long)NativeBlock + 368L)));
				GC.KeepAlive(this);
				return val;
			}
		}

		public virtual unsafe string FileName
		{
			get
			{
				// FileName and ContentVersion cast the block pointer to P_FILE, so they read
				// through the same address as a file record.
				string val = new string(Module1.ypu((AtlStringBuffer*)Module1.zhf((P_FILE*)NativeBlock)));
				GC.KeepAlive(this);
				return val;
			}
		}

		public virtual unsafe int ContentVersion
		{
			get
			{
				int version = Module1.ywi((P_FILE*)NativeBlock);
				GC.KeepAlive(this);
				return version;
			}
		}

		public virtual unsafe uint GlobalId
		{
			get
			{
				return (uint)(*(int*)((long)NativeBlock + 556L));
			}
			set
			{
				*(int*)((long)NativeBlock + 556L) = (int)value;
			}
		}

		public virtual IEnumerable Elements
		{
			get
			{
				return new EnumerableElements(this);
			}
		}

		public virtual unsafe void SaveTo(IValueContainer dst, ISerializeOptions options)
		{
			// Unlike the schedule's SaveTo, this passes options through unchanged and fills in no
			// defaults when they are null.
			Module1.yav(NativeBlock, dst, options);
			GC.KeepAlive(this);
		}

		public virtual unsafe void CancelEdit()
		{
			Module1.zro((P_FILE*)NativeBlock);
			GC.KeepAlive(this);
		}

		public virtual unsafe void EndEdit()
		{
			// EndEdit passes a second argument of 0; CancelEdit takes only the pointer.
			Module1.zrn((P_FILE*)NativeBlock, 0);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool IsEdit()
		{
			// True only when zhg returns a positive value.
			int num = ((Module1.zhg((P_FILE*)NativeBlock) > 0) ? 1 : 0);
			bool result = (byte)num != 0;
			GC.KeepAlive(this);
			return result;
		}

		public virtual unsafe void InsertElement(IMediaElem elem, uint before_elem_id, uint in_block_id)
		{
			// The whole chain is scanned before anything is inserted. Any element whose ID equals
			// in_block_id makes the call throw. Every match on before_elem_id overwrites
			// beforeElem, so the last match wins, and no match leaves it null. Example: for IDs 5,
			// 7, 9 with in_block_id 8 and before_elem_id 7, element 7 becomes beforeElem; with
			// in_block_id 9 the call throws.
			P_ELEM* ptr = Module1.GetLastElement((BlockListHolder*)((long)NativeBlock + 160L));
			P_ELEM* beforeElem = null;
			while (ptr != null)
			{
				if (*(int*)((long)ptr + 758L) == (int)in_block_id)
				{
					throw new DigiException("Cannot insert new media elem into block using existing elem ID");
				}
				if (*(int*)((long)ptr + 758L) == (int)before_elem_id)
				{
					beforeElem = ptr;
				}
				ptr = Module1.LastElement((ElementList*)((long)ptr + 713L));
			}
			// The cast throws InvalidCastException for any IMediaElem that is not a MediaPElem.
			MediaPElem mediaElem = (MediaPElem)elem;
			P_BLOCK* nativeBlock = NativeBlock;
			P_ELEM* pElem = mediaElem.GetPElem();
			Module1.zql(nativeBlock, pElem, beforeElem);
			GC.KeepAlive(this);
		}

		public virtual unsafe void RemoveElement(uint mediaElemId)
		{
			// Only the first element with a matching ID is passed to FindElementBefore, and the
			// loop then stops. An ID that is not found does nothing.
			for (P_ELEM* ptr = Module1.GetLastElement((BlockListHolder*)((long)NativeBlock + 160L)); ptr != null; ptr = Module1.LastElement((ElementList*)((long)ptr + 713L)))
			{
				if (*(int*)((long)ptr + 758L) == (int)mediaElemId)
				{
					Module1.FindElementBefore((BlockListHolder*)((long)NativeBlock + 160L), ptr);
					break;
				}
			}
			GC.KeepAlive(this);
		}

		public static unsafe IBlockCloneInfo ToManaged(BLK_CLONE_INFO* src)
		{
			// Layout: byte 0 is Active (any nonzero value is true), offset 4 is DbId, offset 8 is
			// the 64-bit DbTimestamp, and offset 16 is RepeaterCrc.
			return (IBlockCloneInfo)new D3API.Common.BlockCloneInfo((*(sbyte*)src != 0) ? true : false, (uint)(*(int*)((long)src + 4L)), (ulong)(*(long*)((long)src + 8L)), (uint)(*(int*)((long)src + 16L)));
		}

		/// <summary>
		/// This writes the same layout as ToManaged, storing Active as exactly 1 or 0.
		/// </summary>
		public static unsafe void ToNative(IBlockCloneInfo src, BLK_CLONE_INFO* dst)
		{
			*(byte*)dst = (src.Active ? ((byte)1) : ((byte)0));
			*(int*)((long)dst + 4L) = (int)src.DbId;
			*(long*)((long)dst + 8L) = (long)src.DbTimestamp;
			*(int*)((long)dst + 16L) = (int)src.RepeaterCrc;
		}

		public virtual unsafe IBlockCloneInfo CloneInfo
		{
			get
			{
				// The getter builds a new object from the native bytes at offset 248 on every
				// read, so a change reaches the block only through the setter.
				IBlockCloneInfo result = ToManaged((BLK_CLONE_INFO*)((long)NativeBlock + 248L));
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				ToNative(value, (BLK_CLONE_INFO*)((long)NativeBlock + 248L));
				GC.KeepAlive(this);
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Because of the finally blocks, base disposal runs even if aaiq or aair throws. On
			// the explicit path, the return inside try still runs base.Dispose(true) first.
			if (disposing)
			{
				try
				{
					aaiq();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			try
			{
				aair();
			}
			finally
			{
				base.Dispose(false);
			}
		}
	}
}
