/*
 * The base wrapper over a native schedule list. It exposes the date, read-only state, database ID,
 * serialization, time recalculation and block search. Blocks are listed by walking the native
 * block chain and wrapping each one in a new ScheduleBlockImpl. Dispose uses the usual pattern,
 * calling hooks that are empty here, and closing is left to the derived classes' overrides.
 * SetByJSON here does nothing and returns false.
 */
using Solrovan.AirSchedule;
using NativeText;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Solrovan.AirSchedule
{
	internal partial class ScheduleImplBase : ISchedule, IVCSerializable
	{
		/// <summary>
		/// Each GetEnumerator call makes a new BlocksEnumerator, so each foreach restarts at the
		/// first block.
		/// </summary>
		public class EnumerableBlocks : System.Collections.IEnumerable
		{
			private ScheduleImplBase Schedule;

			public EnumerableBlocks(ScheduleImplBase cont)
			{
				Schedule = cont;
			}

			public virtual System.Collections.IEnumerator GetEnumerator()
			{
				return new BlocksEnumerator(Schedule);
			}
		}

		public class BlocksEnumerator : System.Collections.IEnumerator
		{
			private ScheduleImplBase Schedule;

			private unsafe P_BLOCK* CurrentBlock;

			public unsafe BlocksEnumerator(ScheduleImplBase sch)
			{
				Schedule = sch;
				CurrentBlock = null;
			}

			public virtual unsafe object Current
			{
				get
				{
					// Each read builds a separate ScheduleBlockImpl over the same native block, so
					// two reads give two different objects.
					if (CurrentBlock != null)
					{
						return new ScheduleBlockImpl(CurrentBlock);
					}
					throw new DigiException("No current block. Can't return Current property.");
				}
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public virtual unsafe bool MoveNext()
			{
				// The first call starts from the block list at offset 204, and a null schedule
				// counts as empty. Later calls follow each block's link at offset 172. At the end
				// the cursor stays on the last block, so further calls return false.
				if (CurrentBlock == null)
				{
					P_LIST* nativeSchedule = Schedule.GetNativeSchedule();
					CurrentBlock = ((nativeSchedule == null) ? null : Module1.GetLastBlock((BlockList*)((long)nativeSchedule + 204L)));
					if (CurrentBlock == null)
					{
						return false;
					}
					return true;
				}
				if (Module1.GetTailBlock((BlockLinkElements*)((long)CurrentBlock + 172L)) == null)
				{
					return false;
				}
				CurrentBlock = Module1.GetTailBlock((BlockLinkElements*)((long)CurrentBlock + 172L));
				GC.KeepAlive(this);
				return true;
			}

			public virtual unsafe void Reset()
			{
				CurrentBlock = null;
			}
		}

		protected unsafe P_LIST* NativeSchedule;

		public virtual unsafe System.DateTime Date
		{
			get
			{
				// Day, month and year come from the CTime at offset 164, so the result is midnight
				// of that date. The DateTime constructor throws if the three parts do not form a
				// valid date.
				int day = Module1.xuk((CTime*)((long)NativeSchedule + 164L));
				int month = Module1.xuj((CTime*)((long)NativeSchedule + 164L));
				int year = Module1.xui((CTime*)((long)NativeSchedule + 164L));
				System.DateTime result = new System.DateTime(year, month, day);
				GC.KeepAlive(this);
				return result;
			}
		}

		public virtual unsafe bool ReadOnly
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Read-only is true exactly when GetPListFlag returns 0.
				int num = ((Module1.GetPListFlag(NativeSchedule) == 0) ? 1 : 0);
				bool result = (byte)num != 0;
				GC.KeepAlive(this);
				return result;
			}
		}

		public virtual unsafe uint DbId
		{
			get
			{
				uint dbId = Module1.znx(NativeSchedule);
				GC.KeepAlive(this);
				return dbId;
			}
		}

		protected unsafe ScheduleImplBase(P_LIST* nsch)
		{
			if (nsch == null)
			{
				throw new DigiException("ScheduleImpl: Zero schedule pointer!");
			}
			NativeSchedule = nsch;
		}

		internal unsafe P_LIST* GetNativeSchedule()
		{
			return NativeSchedule;
		}

		private void DisposeManaged()
		{
		}

		private void DisposeUnmanaged()
		{
		}

		/// <summary>
		/// The explicit path runs DisposeManaged and the finalizer path runs DisposeUnmanaged. Both
		/// are empty here, so real cleanup lives in the overrides, which call this afterwards.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				DisposeManaged();
			}
			else
			{
				DisposeUnmanaged();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Suppressing finalization means a derived ReportNotDisposed runs only for instances
			// that were never disposed.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		~ScheduleImplBase()
		{
			Dispose(false);
		}

		public virtual unsafe void SaveTo(IValueContainer dst, ISerializeOptions options)
		{
			ScheduleSerializeOptions scheduleSerializeOptions = null;
			// A non-null options object must be a ScheduleSerializeOptions, or the cast throws.
			// Null gets defaults: IDs, subject text, file names, calculated fields and children
			// are saved, while the gain list and RMT are not.
			if (options != null)
			{
				scheduleSerializeOptions = (ScheduleSerializeOptions)options;
			}
			else
			{
				scheduleSerializeOptions = new ScheduleSerializeOptions();
				scheduleSerializeOptions.PElemSaveID = true;
				scheduleSerializeOptions.PElemSaveSubjectText = true;
				scheduleSerializeOptions.BlkSaveFileName = true;
				scheduleSerializeOptions.PElemSaveCalculatedFields = true;
				scheduleSerializeOptions.SaveBlockCalculatedFields = true;
				scheduleSerializeOptions.SaveGainlist = false;
				scheduleSerializeOptions.SaveRMT = false;
				scheduleSerializeOptions.SaveChildren = true;
			}
			Module1.yaw(NativeSchedule, dst, scheduleSerializeOptions);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool SetByJSON(string str)
		{
			return false;
		}

		public virtual unsafe void UpdateTimeValues([MarshalAs(UnmanagedType.U1)] bool ignore_wrong_state)
		{
			Module1.zns(NativeSchedule, ignore_wrong_state ? 1 : 0);
			GC.KeepAlive(this);
		}

		public virtual unsafe IScheduleBlock FindBlock(uint? find_after, System.TimeSpan time_in_day, BlockType? type, EBlockBehaviour? behaviour)
		{
			// Null arguments become defaults: find_after becomes 0, type becomes the BlockType
			// value 0, and behaviour becomes -1. The time is cut to whole milliseconds as an int,
			// so 10:30 becomes 37,800,000. A non-null block comes back as a new wrapper, and no
			// match returns null.
			uint findAfter = find_after ?? 0;
			int totalMilliseconds = (int)time_in_day.TotalMilliseconds;
			global::P_BLOCK_TYPES nativeType = (global::P_BLOCK_TYPES)(type ?? default(BlockType));
			global::BLOCK_BEHAVIOUR nativeBehaviour = behaviour.HasValue ? (global::BLOCK_BEHAVIOUR)behaviour.Value : (global::BLOCK_BEHAVIOUR)(-1);
			P_BLOCK* ptr = Module1.znr(NativeSchedule, findAfter, totalMilliseconds, nativeType, nativeBehaviour);
			if (ptr != null)
			{
				GC.KeepAlive(this);
				return new ScheduleBlockImpl(ptr);
			}
			return null;
		}

		public virtual System.Collections.IEnumerable Blocks
		{
			get
			{
				return new EnumerableBlocks(this);
			}
		}
	}
}
