/*
 * Connects native structures to managed objects. It handles window messages for an extender page
 * and forwards native progress calls to a managed IProgressCallback. Managed extension points and
 * progress callbacks are kept in native 4-byte slots as GCHandle values. It also copies, assigns
 * and destroys native gain lists, pixel-gain lists, strings, arrays and label records by reading
 * and writing fixed byte offsets. Every GCHandle helper keeps the handle's IntPtr as an int in the
 * first 4 bytes of its struct, so a slot must be allocated before it is read, retargeted or
 * copied, and freeing it zeroes the slot. The Destroy and Delete helpers run their cleanup,
 * release the memory block only when bit 0 of flags is set, and always return the original
 * pointer.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using Solrovan.Actions;
using Solrovan.Core2;
using Solrovan.Data.Mini;
using Solrovan.Core;
using Solrovan.Data.Mini.Importers;
using Solrovan.Media.SoundFile;
using Solrovan.MusicFace;
using Solrovan.MusicFace.RadioPlayer;
using Solrovan.MusicFace.SinusGenerator;
using Solrovan.Platforms;
using Solrovan.Plugins;
using Solrovan.Remote;
using Solrovan.Services;
using Solrovan.Video;
using Solrovan.Video.Converter;
using Solrovan.Windows;
using System.Web.UI.WebControls;
using Solrovan.Core.Plugins;
using NativeText;

internal partial class Module1
{
  /// <summary>
  /// For message 2, the Value at byte offset 236 of the page is converted to an IPropertyWnd and
  /// its DestroyWindow is called. For message 5, nty runs on the page first. Neither case returns
  /// early.
  /// </summary>
  internal  static unsafe int WindowProc(ExtenderPlugPage* page, uint msg, uint wParam, int lParam)
  {
    uint message = msg;
    int result;
    IPropertyWnd value = null;
    switch (message)
    {
      case 2U:
        value = Module1.ValueToObject<IPropertyWnd>((Value*)((long)((ulong)page)+236L));
        value.DestroyWindow();
        break;
      case 5U:
        Module1.nty(page);
        break;
    }
    // The switch has already run at this point, so messages 2 and 5 still reach yuy. Only message
    // 20 is answered with 0 without calling yuy.
    if (message == 20U)
    {
      result = 0;
    }
    else
    {
      // Every message except 20 ends up here, with the page pointer treated as a CWnd.
      result = Module1.yuy((CWnd*)page, msg, wParam, lParam);
    }
    return result;
  }

  /// <summary>
  /// Placement form of new. It allocates nothing and returns the caller's _Where pointer, so the
  /// size and tag play no part in the result.
  /// </summary>
  internal  static unsafe void* PlacementNew(uint size, void* _Where, aq.__clr_placement_new_t tag)
  {
    void* _RESULT = _Where;
    return _RESULT;
  }

  /// <summary>
  /// Placement delete that does nothing, matching placement new, which allocated nothing.
  /// </summary>
  internal  static unsafe void delete(void* pointer, void* where, aq.__clr_placement_new_t tag)
  {
  }

  /// <summary>
  /// Passes the Value embedded at byte offset 12 of the extension point to yqp.
  /// </summary>
  internal  static unsafe void ClearExtensionPointValue(CExtensionPoint* extensionPoint)
  {
    Module1.yqp((Value*)((long)((ulong)extensionPoint)+12L));
  }

  /// <summary>
  /// The managed callback is found through the GCHandle slot at byte offset 8 of the native
  /// callback. If that slot's target is null nothing happens; otherwise perc is converted to double
  /// and stored as Position.
  /// </summary>
  internal  static unsafe void SetProgressPosition(NativeProgressCallback* callback, int perc)
  {
    if (Module1.GetProgressCallback((NativeBlockAdc*)((long)((ulong)callback)+8L))!=null)
    {
      IProgressCallback obj = Module1.GetProgressCallback((NativeBlockAdc*)((long)((ulong)callback)+8L));
      obj.Position = (double)perc;
    }
    return;
  }

  /// <summary>
  /// The int at byte offset 4 acts as a mode. This method turns a negative mode into 0, while
  /// UpdateProgressRange turns it into 1. A mode that is already 0 or positive is left as it is.
  /// Then perc becomes the callback's To value when a callback exists.
  /// </summary>
  internal  static unsafe void SetProgressRange(NativeProgressCallback* callback, int perc, int time)
  {
    if (* (int*)((long)((ulong)callback)+4L)<0)
    {
      * (int*)((long)((ulong)callback)+4L) = 0;
    }
    if (Module1.GetProgressCallback((NativeBlockAdc*)((long)((ulong)callback)+8L))!=null)
    {
      IProgressCallback obj = Module1.GetProgressCallback((NativeBlockAdc*)((long)((ulong)callback)+8L));
      obj.To = (double)perc;
    }
    return;
  }

  /// <summary>
  /// Forwards perc only while the mode at offset 4 is exactly 1. Example: if SetProgressRange first
  /// turned a mode of -1 into 0, this method does nothing. If UpdateProgressRange turned -1 into 1,
  /// perc reaches Position.
  /// </summary>
  internal  static unsafe void UpdateProgressPosition(NativeProgressCallback* callback, int perc)
  {
    if (* (int*)((long)((ulong)callback)+4L)!=1)
    {
      return;
    }
    if (Module1.GetProgressCallback((NativeBlockAdc*)((long)((ulong)callback)+8L))!=null)
    {
      IProgressCallback obj = Module1.GetProgressCallback((NativeBlockAdc*)((long)((ulong)callback)+8L));
      obj.Position = (double)perc;
    }
    return;
  }

  /// <summary>
  /// The first call with a negative mode sets it to 1, which enables this method and
  /// UpdateProgressPosition. If SetProgressRange already set the mode to 0, this method returns
  /// before To is written.
  /// </summary>
  internal  static unsafe void UpdateProgressRange(NativeProgressCallback* callback, int perc, int time)
  {
    if (* (int*)((long)((ulong)callback)+4L)<0)
    {
      * (int*)((long)((ulong)callback)+4L) = 1;
    }
    if (* (int*)((long)((ulong)callback)+4L)!=1)
    {
      return;
    }
    if (Module1.GetProgressCallback((NativeBlockAdc*)((long)((ulong)callback)+8L))!=null)
    {
      IProgressCallback obj = Module1.GetProgressCallback((NativeBlockAdc*)((long)((ulong)callback)+8L));
      obj.To = (double)perc;
    }
  }

  /// <summary>
  /// The text is only read as a null-terminated UTF-16 string when a callback target exists.
  /// Without one, the pointer is never dereferenced.
  /// </summary>
  internal  static unsafe void SetProgressTitle(NativeProgressCallback* callback, char* text)
  {
    if (Module1.GetProgressCallback((NativeBlockAdc*)((long)((ulong)callback)+8L))!=null)
    {
      IProgressCallback obj = Module1.GetProgressCallback((NativeBlockAdc*)((long)((ulong)callback)+8L));
      string str = new string(text);
      obj.Title = str;
    }
    return;
  }

  /// <summary>
  /// Same pattern as SetProgressTitle, but the converted string goes to the callback's Text.
  /// </summary>
  internal  static unsafe void SetProgressText(NativeProgressCallback* callback, char* text)
  {
    if (Module1.GetProgressCallback((NativeBlockAdc*)((long)((ulong)callback)+8L))!=null)
    {
      IProgressCallback obj = Module1.GetProgressCallback((NativeBlockAdc*)((long)((ulong)callback)+8L));
      string str = new string(text);
      obj.Text = str;
    }
    return;
  }

  /// <summary>
  /// Returns a one-byte bool to native callers. It is true only when the callback exists, its
  /// Cancellable is non-null, and IsCancelRequested reports true. The &amp;&amp; chain
  /// short-circuits, so a missing callback or Cancellable gives false instead of a null
  /// dereference.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal  static unsafe bool IsProgressCancelRequested(NativeProgressCallback* callback)
  {
    return Module1.GetProgressCallback((NativeBlockAdc*)((long)((ulong)callback)+8L))!=null && Module1.GetProgressCallback((NativeBlockAdc*)((long)((ulong)callback)+8L)).Cancellable!=null && Module1.GetProgressCallback((NativeBlockAdc*)((long)((ulong)callback)+8L)).Cancellable.IsCancelRequested;
  }

  /// <summary>
  /// Rebuilds the GCHandle from the int in the first 4 bytes of the handle and casts its Target.
  /// The slot must hold a handle created by AllocExtensionPointInstance or
  /// CloneExtensionPointInstanceHandle. A zeroed slot makes GCHandle.FromIntPtr throw.
  /// </summary>
  [SecuritySafeCritical]
  internal  static unsafe ExtensionPointInstance GetExtensionPointInstance(ExtensionPointInstanceHandle* handle)
  {
    return (ExtensionPointInstance)GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Target;
  }

  /// <summary>
  /// Does the same as GetExtensionPointInstance. CopyExtensionPointInstanceHandle uses it to read
  /// the source slot.
  /// </summary>
  [SecuritySafeCritical]
  internal  static unsafe ExtensionPointInstance ReadExtensionPointInstance(ExtensionPointInstanceHandle* handle)
  {
    return (ExtensionPointInstance)GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Target;
  }

  /// <summary>
  /// Retargets the existing GCHandle and allocates no new one, so the int in the slot is unchanged
  /// and one Free still releases it. Returns the handle so calls can be chained.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal  static unsafe ExtensionPointInstanceHandle* SetExtensionPointInstance(ExtensionPointInstanceHandle* handle, ExtensionPointInstance t)
  {
    GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
    gchandle.Target = t;
    return handle;
  }

  /// <summary>
  /// Releases the GCHandle and writes 0 into the slot. A later Get or Free on the same slot then
  /// throws from GCHandle.FromIntPtr instead of using a released handle.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal  static unsafe void FreeExtensionPointInstance(ExtensionPointInstanceHandle* handle)
  {
    GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Free();
    *(int*)handle = 0;
    return;
  }

  /// <summary>
  /// Creates a normal GCHandle with a null target and stores its IntPtr as a 32-bit int. The target
  /// is filled in later by SetExtensionPointInstance or CopyExtensionPointInstanceHandle.
  /// </summary>
  [SecuritySafeCritical]
  [DebuggerStepThrough]
  internal  static unsafe ExtensionPointInstanceHandle* AllocExtensionPointInstance(ExtensionPointInstanceHandle* handle)
  {
    *(int*)handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToPointer();
    return handle;
  }

  /// <summary>
  /// Same slot layout as the instance handles: the first 4 bytes hold the GCHandle IntPtr, and the
  /// target is cast to ExtensionPoint.
  /// </summary>
  [SecuritySafeCritical]
  internal  static unsafe ExtensionPoint GetExtensionPoint(ExtensionPointHandle* handle)
  {
    return (ExtensionPoint)GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Target;
  }

  /// <summary>
  /// Does the same as GetExtensionPoint. CopyExtensionPointHandle reads its source through this
  /// method.
  /// </summary>
  [SecuritySafeCritical]
  internal  static unsafe ExtensionPoint ReadExtensionPoint(ExtensionPointHandle* handle)
  {
    return (ExtensionPoint)GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Target;
  }

  /// <summary>
  /// Frees the ExtensionPoint GCHandle and zeroes the slot, following the same rule as
  /// FreeExtensionPointInstance.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal  static unsafe void FreeExtensionPoint(ExtensionPointHandle* handle)
  {
    GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Free();
    *(int*)handle = 0;
    return;
  }

  /// <summary>
  /// Unlike AllocExtensionPointInstance, the handle is created already pointing at t, so no
  /// separate Set call is needed.
  /// </summary>
  internal  static unsafe ExtensionPointHandle* AllocExtensionPoint(ExtensionPointHandle* handle, ExtensionPoint t)
  {
    *(int*)handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(t)).ToPointer();
    return handle;
  }

  /// <summary>
  /// A slot whose GCHandle has a null target returns null. Each progress method above checks for
  /// that before using the callback.
  /// </summary>
  [SecuritySafeCritical]
  internal  static unsafe IProgressCallback GetProgressCallback(NativeBlockAdc* handle)
  {
    return (IProgressCallback)GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Target;
  }

  /// <summary>
  /// The handle starts with a null target. Until something retargets it, every progress setter does
  /// nothing and IsProgressCancelRequested returns false.
  /// </summary>
  [SecuritySafeCritical]
  [DebuggerStepThrough]
  internal  static unsafe NativeBlockAdc* AllocProgressCallback(NativeBlockAdc* handle)
  {
    *(int*)handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToPointer();
    return handle;
  }

  /// <summary>
  /// Returns its argument unchanged.
  /// </summary>
  internal  static unsafe std.StdVectorBase* GetVectorBase(std.StdVectorBase* _Val)
  {
    std.StdVectorBase* result = _Val;
    return result;
  }

  /// <summary>
  /// Returns its argument unchanged; nothing is read or copied.
  /// </summary>
  internal  static unsafe Value* GetValue(Value* _Arg)
  {
    Value* result = _Arg;
    return result;
  }

  /// <summary>
  /// Runs yqo on the Value. When flags is odd (for example 1 or 3), it also frees the 44-byte
  /// block; 0 or 2 keep the memory. The same pointer is returned either way, so after an odd flag
  /// it must not be dereferenced.
  /// </summary>
  internal  static unsafe void* DestroyValue(Value* value, uint flags)
  {
    Module1.yqo(value);
    if (flags % 2U != 0U)
    {
      Module1.delete(value, 44U);
    }
    void* result = (void*)value;
    return result;
  }

  /// <summary>
  /// Returns the double pointer unchanged.
  /// </summary>
  internal  static unsafe Value** GetValuePointer(Value** _Arg)
  {
    Value** result = _Arg;
    return result;
  }

  /// <summary>
  /// Returns its argument unchanged.
  /// </summary>
  internal  static unsafe Value* GetValueRef(Value* _Arg)
  {
    Value* result = _Arg;
    return result;
  }

  /// <summary>
  /// Returns the same pointer it receives; no Value is duplicated.
  /// </summary>
  internal  static unsafe Value* GetValueCopy(Value* _Arg)
  {
    Value* result = _Arg;
    return result;
  }

  /// <summary>
  /// Returns its argument unchanged.
  /// </summary>
  internal  static unsafe Value* GetValueAlias(Value* _Arg)
  {
    Value* result = _Arg;
    return result;
  }

  /// <summary>
  /// Frees the GCHandle first, then frees the 4-byte handle block when bit 0 of flags is set.
  /// </summary>
  internal  static unsafe void* DestroyExtensionPointInstanceHandle(ExtensionPointInstanceHandle* handle, uint flags)
  {
    Module1.FreeExtensionPointInstance(handle);
    if (flags % 2U != 0U)
    {
      Module1.delete(handle, 4U);
    }
    void* result = (void*)handle;
    return result;
  }

  /// <summary>
  /// Same sequence as DestroyExtensionPointInstanceHandle, for an ExtensionPoint slot.
  /// </summary>
  internal  static unsafe void* DestroyExtensionPointHandle(ExtensionPointHandle* handle, uint flags)
  {
    Module1.FreeExtensionPoint(handle);
    if (flags % 2U != 0U)
    {
      Module1.delete(handle, 4U);
    }
    void* result = (void*)handle;
    return result;
  }

  /// <summary>
  /// Both slots must already hold live GCHandles. The source's target is written into the
  /// destination's existing handle. Afterward the two slots share one target but are still separate
  /// handles, and each must be freed.
  /// </summary>
  internal  static unsafe ExtensionPointInstanceHandle* CopyExtensionPointInstanceHandle(ExtensionPointInstanceHandle* handle, ExtensionPointInstanceHandle* r)
  {
    ExtensionPointInstance value = null;
    value = Module1.ReadExtensionPointInstance(r);
    ExtensionPointInstanceHandle* result;
    GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
    gchandle.Target = value;
    result = handle;
    return result;
  }

  /// <summary>
  /// Allocates a new GCHandle for r's target and writes it into the slot. Whatever the slot held is
  /// overwritten, not freed, so this is meant for a slot that holds no live handle yet.
  /// </summary>
  [SpecialName]
  internal  static unsafe ExtensionPointInstanceHandle* CloneExtensionPointInstanceHandle(ExtensionPointInstanceHandle* handle, ExtensionPointInstanceHandle* r)
  {
    *(int*)handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(GCHandle.FromIntPtr(new IntPtr(*(int*)r)).Target)).ToPointer();
    return handle;
  }

  /// <summary>
  /// Same behavior as CopyExtensionPointInstanceHandle, for ExtensionPoint slots.
  /// </summary>
  internal  static unsafe ExtensionPointHandle* CopyExtensionPointHandle(ExtensionPointHandle* handle, ExtensionPointHandle* r)
  {
    ExtensionPoint value = null;
    value = Module1.ReadExtensionPoint(r);
    ExtensionPointHandle* result;
    GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
    gchandle.Target = value;
    result = handle;
    return result;
  }

  /// <summary>
  /// Same behavior as CloneExtensionPointInstanceHandle. The destination slot gets its own newly
  /// allocated handle.
  /// </summary>
  [SpecialName]
  internal  static unsafe ExtensionPointHandle* CloneExtensionPointHandle(ExtensionPointHandle* handle, ExtensionPointHandle* r)
  {
    *(int*)handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(GCHandle.FromIntPtr(new IntPtr(*(int*)r)).Target)).ToPointer();
    return handle;
  }

  /// <summary>
  /// Placement new overload for the other tag type. It returns _Where and allocates nothing.
  /// </summary>
  internal  static unsafe void* PlacementNew(uint size, void* _Where, u.__clr_placement_new_t tag)
  {
    void* result = _Where;
    return result;
  }

  /// <summary>
  /// Does nothing, matching the placement new above it.
  /// </summary>
  internal  static unsafe void delete(void* pointer, void* where, u.__clr_placement_new_t tag)
  {
  }

  /// <summary>
  /// Zeroes both 4-byte fields of the point and returns it.
  /// </summary>
  internal  static unsafe CPoint* ResetPoint(CPoint* point)
  {
    *(int*)point = 0;
    *(int*)((long)((ulong)point)+4L) = 0;
    return point;
  }

  /// <summary>
  /// Returns the object pointer unchanged.
  /// </summary>
  internal  static unsafe CObject* GetNativeObject(CObject* obj)
  {
    return obj;
  }

  /// <summary>
  /// Does nothing.
  /// </summary>
  internal  static unsafe void DestroyNativeObject(CObject* obj)
  {
    return;
  }

  /// <summary>
  /// Returns early on self-assignment, because destroying the target's data first would also
  /// destroy the source's data. Otherwise the exception data after the first 4 bytes is destroyed
  /// and then copied from _Other.
  /// </summary>
  internal  static unsafe std.exception* AssignStdException(std.exception* target, std.exception* _Other)
  {
    std.exception* result;
    if (target == _Other)
    {
      result = target;
    }
    else
    {
      Module1.__std_exception_destroy((__std_exception_data*)((long)((ulong)target)+4L));
      Module1.__std_exception_copy((__std_exception_data*)((long)((ulong)_Other)+4L), (__std_exception_data*)((long)((ulong)target)+4L));
      result = target;
    }
    return result;
  }

  /// <summary>
  /// ypp handles the base part first. ypk then gets the string data at offset 4 together with the
  /// value that ypu returns for the target.
  /// </summary>
  internal static unsafe UStr* AssignUnicodeString(UStr* target, NativeBlockKt* stra)
  {
    Module1.ypp((NativeBlockKt*)target, stra);
    Module1.ypk((AtlStringData*)((long)((ulong)target)+4L), Module1.ypu((AtlStringBuffer*)target));
    UStr* result = target;
    return result;
  }

  /// <summary>
  /// The string base sits at offset 0, so only the pointer type changes.
  /// </summary>
  internal  static unsafe NativeBlockKt* GetStringBase(UStr* target)
  {
    NativeBlockKt* result = (NativeBlockKt*)target;
    return result;
  }

  /// <summary>
  /// Returns the address of the string data at byte offset 4; nothing is dereferenced.
  /// </summary>
  internal  static unsafe AtlStringData* GetStringData(UStr* target)
  {
    AtlStringData* result = (AtlStringData*)((long)((ulong)target)+4L);
    return result;
  }

  /// <summary>
  /// Passes the data at byte offset 4 to yqu and returns its character pointer.
  /// </summary>
  internal  static unsafe char* GetStringBuffer(UStr* target)
  {
    char* result = Module1.yqu((AtlStringCharBuffer*)((long)((ulong)target)+4L));
    return result;
  }

  /// <summary>
  /// Runs the same yqo call that DestroyValue uses, but never frees the parameters' memory.
  /// </summary>
  internal  static unsafe void DestroyActionParameters(ExtenderActionParameters* parameters)
  {
    Module1.yqo((Value*)parameters);
  }

  /// <summary>
  /// AssignActionParameters and CopyActionParameters both reduce to yqn on the two blocks treated
  /// as Values.
  /// </summary>
  [SpecialName]
  internal  static unsafe ExtenderActionParameters* AssignActionParameters(ExtenderActionParameters* parameters, ExtenderActionParameters* source)
  {
    Module1.yqn((Value*)parameters, (Value*)source);
    return parameters;
  }

  internal  static unsafe ExtenderActionParameters* CopyActionParameters(ExtenderActionParameters* parameters, ExtenderActionParameters* source)
  {
    Module1.yqn((Value*)parameters, (Value*)source);
    return parameters;
  }

  /// <summary>
  /// AssignActionParametersDeep and CopyActionParametersDeep both call yqq instead of yqn.
  /// </summary>
  internal  static unsafe ExtenderActionParameters* AssignActionParametersDeep(ExtenderActionParameters* parameters, ExtenderActionParameters* source)
  {
    Module1.yqq((Value*)parameters, (Value*)source);
    ExtenderActionParameters* result = parameters;
    return result;
  }

  internal  static unsafe ExtenderActionParameters* CopyActionParametersDeep(ExtenderActionParameters* parameters, ExtenderActionParameters* source)
  {
    Module1.yqq((Value*)parameters, (Value*)source);
    ExtenderActionParameters* result = parameters;
    return result;
  }

  /// <summary>
  /// Returns the destination without reading source; no fields are copied.
  /// </summary>
  internal  static unsafe BlockHadnlersHelper* AssignBlockHandlersHelper(BlockHadnlersHelper* helper, BlockHadnlersHelper* source)
  {
    BlockHadnlersHelper* result = helper;
    return result;
  }

  /// <summary>
  /// Like AssignBlockHandlersHelper, this leaves both blocks untouched.
  /// </summary>
  internal  static unsafe BlockHadnlersHelper* CopyBlockHandlersHelper(BlockHadnlersHelper* helper, BlockHadnlersHelper* source)
  {
    BlockHadnlersHelper* result = helper;
    return result;
  }

  /// <summary>
  /// Returns convertor unchanged and never reads source.
  /// </summary>
  internal  static unsafe HandlerObjConvertor* AssignHandlerObjConvertor(HandlerObjConvertor* convertor, HandlerObjConvertor* source)
  {
    HandlerObjConvertor* result = convertor;
    return result;
  }

  /// <summary>
  /// Returns convertor unchanged and never reads source.
  /// </summary>
  internal  static unsafe HandlerObjConvertor* CopyHandlerObjConvertor(HandlerObjConvertor* convertor, HandlerObjConvertor* source)
  {
    HandlerObjConvertor* result = convertor;
    return result;
  }

  /// <summary>
  /// Returns def_color as given; the element is never read.
  /// </summary>
  internal  static unsafe uint GetDefaultColor(LIST_WIN_ELEM* element, uint def_color)
  {
    uint result = def_color;
    return result;
  }

  /// <summary>
  /// Always returns 0 and never writes width or format, so callers must not rely on those outputs
  /// being set.
  /// </summary>
  internal  static unsafe int GetColumnInfo(LIST_WIN_ELEM* element, int column, int* width, uint* format)
  {
    int result = 0;
    return result;
  }

  /// <summary>
  /// Draws nothing.
  /// </summary>
  internal  static unsafe void DrawElement(LIST_WIN_ELEM* element, CDC* dc, int row, LW_COL_ID* columnId, tagRECT rect, tagRECT clipRect, uint state)
  {
    return;
  }

  /// <summary>
  /// Returns 0 without writing into text.
  /// </summary>
  internal  static unsafe int GetElementText(LIST_WIN_ELEM* element, AtlStringData* text, int row, LW_COL_ID* columnId)
  {
    return 0;
  }

  /// <summary>
  /// Always returns color 0, whatever the row, column or state.
  /// </summary>
  internal  static unsafe uint GetElementColor(LIST_WIN_ELEM* element, int row, LW_COL_ID* columnId, uint state)
  {
    return 0U;
  }

  /// <summary>
  /// Returns def_color unchanged for every row, column and state.
  /// </summary>
  internal  static unsafe uint GetElementColorOverride(LIST_WIN_ELEM* element, int row, LW_COL_ID* columnId, uint def_color, uint state)
  {
    uint result = def_color;
    return result;
  }

  /// <summary>
  /// Unlike AssignUnicodeString, the second argument to ypk is the source's own string data at
  /// offset 4.
  /// </summary>
  internal  static unsafe UStr* CopyUnicodeString(UStr* target, UStr* source)
  {
    Module1.ypp((NativeBlockKt*)target, (NativeBlockKt*)source);
    Module1.ypk((AtlStringData*)((long)((ulong)target)+4L), (AtlStringData*)((long)((ulong)source)+4L));
    UStr* result = target;
    return result;
  }

  /// <summary>
  /// Stores key_type in the first 4 bytes and the key pointer as a 32-bit int at byte offset 4.
  /// </summary>
  internal  static unsafe T_KEY_ELEM* SetKeyElement(T_KEY_ELEM* keyElem, void* key_val, uint key_type)
  {
    *(int*)((long)((ulong)keyElem)+4L) = (int)key_val;
    *(int*)keyElem = (int)key_type;
    return keyElem;
  }

  /// <summary>
  /// Calls pto with each source item in index order, re-reading the count from ptp on every pass.
  /// The target is not emptied here. Example: for arr holding 1 and 2, pto is called with 1 and
  /// then 2.
  /// </summary>
  internal  static unsafe void CopyDwordArrayItems(T_DWORD_ARR* target, T_DWORD_ARR* arr)
  {
    int index = 0;
    while (index < Module1.ptp((DwordArrayBase*)arr))
    {
      Module1.pto((DwordArrayBase*)target, (uint)(*(int*)Module1.ptl((DwordArrayBase*)arr, index)));
      index++;
    }
    return;
  }

  /// <summary>
  /// ptn runs on the target before CopyDwordArrayItems appends the source's items.
  /// </summary>
  internal  static unsafe T_DWORD_ARR* AssignDwordArray(T_DWORD_ARR* target, T_DWORD_ARR* arr)
  {
    Module1.ptn((DwordArrayBase*)target);
    Module1.CopyDwordArrayItems(target, arr);
    T_DWORD_ARR* result = target;
    return result;
  }

  /// <summary>
  /// Hands the array to ywa as a STR_ARR.
  /// </summary>
  internal  static unsafe void DestroyStringArray(STRING_ARRAY* array)
  {
    Module1.ywa((STR_ARR*)array);
    return;
  }

  /// <summary>
  /// Zeroes the two 4-byte fields at offsets 0 and 4.
  /// </summary>
  internal  static unsafe std.EntryTable* ResetStdAmrRange(std.EntryTable* table)
  {
    *(int*)table = 0;
    *(int*)((long)((ulong)table)+4L) = 0;
    return table;
  }

  /// <summary>
  /// Forwards to ptd with both tracks treated as std.CursorSource.
  /// </summary>
  [SpecialName]
  internal  static unsafe NMedia.MediaTrack* AssignMediaTrack(NMedia.MediaTrack* target, NMedia.MediaTrack* source)
  {
    Module1.ptd((std.CursorSource*)target, (std.CursorSource*)source);
    return target;
  }

  /// <summary>
  /// Forwards to ptb with both lists treated as std.RecordSource.
  /// </summary>
  [SpecialName]
  internal  static unsafe NMedia.MediaBlock* AssignMediaList(NMedia.MediaBlock* target, NMedia.MediaBlock* source)
  {
    Module1.ptb((std.RecordSource*)target, (std.RecordSource*)source);
    return target;
  }

  /// <summary>
  /// Writes the same value to channel 0 and channel 1 through ocz.
  /// </summary>
  internal  static unsafe void SetGainBothChannels(GAIN_ELEM* element, double value)
  {
    Module1.ocz(element, 0, value);
    Module1.ocz(element, 1, value);
    return;
  }

  /// <summary>
  /// Reads the channel's current gain with yzb, adds delta and writes the sum back. Example: 2.5
  /// with delta -1.0 becomes 1.5.
  /// </summary>
  internal  static unsafe void AddGainToChannel(GAIN_ELEM* element, int chan, double delta)
  {
    Module1.ocz(element, chan, Module1.yzb(element, chan) + delta);
    return;
  }

  /// <summary>
  /// Each channel changes separately, so their difference is kept. Example: 1.0 and 3.0 with delta
  /// 0.5 become 1.5 and 3.5.
  /// </summary>
  internal  static unsafe void AddGainToBothChannels(GAIN_ELEM* element, double delta)
  {
    Module1.AddGainToChannel(element, 0, delta);
    Module1.AddGainToChannel(element, 1, delta);
    return;
  }

  /// <summary>
  /// Runs yvq on the element's base part.
  /// </summary>
  internal  static unsafe void ClearListElementBase(NativeBlockAnn* element)
  {
    Module1.yvq((CList2ElBs*)element);
    return;
  }

  /// <summary>
  /// AssignListElementBase and CopyListElementBase both call ywe.
  /// </summary>
  internal  static unsafe NativeBlockAnn* AssignListElementBase(NativeBlockAnn* element, NativeBlockAnn* source)
  {
    Module1.ywe((CList2ElBs*)element, (CList2ElBs*)source);
    NativeBlockAnn* result = element;
    return result;
  }

  internal  static unsafe NativeBlockAnn* CopyListElementBase(NativeBlockAnn* element, NativeBlockAnn* source)
  {
    Module1.ywe((CList2ElBs*)element, (CList2ElBs*)source);
    NativeBlockAnn* result = element;
    return result;
  }

  /// <summary>
  /// Only the base part needs clearing; the gain fields are plain ints.
  /// </summary>
  internal  static unsafe void DestroyGainElement(GAIN_ELEM* element)
  {
    Module1.ClearListElementBase((NativeBlockAnn*)element);
    return;
  }

  /// <summary>
  /// After the base, it copies the int at offset 12, the two ints at 16 and 20 in a loop, and the
  /// int at 24. These fields fill the 28 bytes that DeleteGainElement frees.
  /// </summary>
  internal  static unsafe GAIN_ELEM* AssignGainElement(GAIN_ELEM* element, GAIN_ELEM* source)
  {
    Module1.CopyListElementBase((NativeBlockAnn*)element, (NativeBlockAnn*)source);
    *(int*)((long)((ulong)element)+12L) = *(int*)((long)((ulong)source)+12L);
    uint index = 0U;
    while (index < 2U)
    {
      *(int*)((long)((ulong)element)+16L+(long)(index * 4U)) = *(int*)((long)((ulong)source)+16L+(long)(index * 4U));
      index += 1U;
    }
    *(int*)((long)((ulong)element)+24L) = *(int*)((long)((ulong)source)+24L);
    GAIN_ELEM* result = element;
    return result;
  }

  /// <summary>
  /// Copies the same fields as AssignGainElement. It goes through AssignListElementBase, which uses
  /// the same ywe call.
  /// </summary>
  internal  static unsafe GAIN_ELEM* CopyGainElement(GAIN_ELEM* element, GAIN_ELEM* source)
  {
    Module1.AssignListElementBase((NativeBlockAnn*)element, (NativeBlockAnn*)source);
    *(int*)((long)((ulong)element)+12L) = *(int*)((long)((ulong)source)+12L);
    uint index = 0U;
    while (index < 2U)
    {
      *(int*)((long)((ulong)element)+16L+(long)(index * 4U)) = *(int*)((long)((ulong)source)+16L+(long)(index * 4U));
      index += 1U;
    }
    *(int*)((long)((ulong)element)+24L) = *(int*)((long)((ulong)source)+24L);
    GAIN_ELEM* result = element;
    return result;
  }

  /// <summary>
  /// Clears the element, then frees 28 bytes when bit 0 of flags is set.
  /// </summary>
  internal  static unsafe void* DeleteGainElement(GAIN_ELEM* element, uint flags)
  {
    Module1.DestroyGainElement(element);
    if (flags % 2U != 0U)
    {
      Module1.delete(element, 28U);
    }
    void* result = (void*)element;
    return result;
  }

  /// <summary>
  /// Frees only the 12-byte base block when flags is odd.
  /// </summary>
  internal  static unsafe void* DeleteListElementBase(NativeBlockAnn* element, uint flags)
  {
    Module1.ClearListElementBase(element);
    if (flags % 2U != 0U)
    {
      Module1.delete(element, 12U);
    }
    void* result = (void*)element;
    return result;
  }

  /// <summary>
  /// Uses the element's int at offset 24 when the element is non-null and that value is not
  /// negative; otherwise it uses the list's int at offset 12. Example: element -1 and list 5 give
  /// 5, while element 0 gives 0.
  /// </summary>
  internal  static unsafe int GetGainOrDefault(GAIN_LIST* list, GAIN_ELEM* el)
  {
    return (el!=null && *(int*)((long)((ulong)el)+24L)>=0) ? (*(int*)((long)((ulong)el)+24L)) : (*(int*)((long)((ulong)list)+12L));
  }

  /// <summary>
  /// Runs yvu on the list part at byte offset 4.
  /// </summary>
  internal  static unsafe void ClearGainListBase(NativeBlockAno* list)
  {
    Module1.yvu((CList2Base*)((long)((ulong)list)+4L));
    return;
  }

  /// <summary>
  /// Clears only the list part; the int fields at 12 to 20 need no cleanup.
  /// </summary>
  internal  static unsafe void DestroyGainList(GAIN_LIST* list)
  {
    Module1.ClearGainListBase((NativeBlockAno*)list);
    return;
  }

  /// <summary>
  /// aanc copies the list part, then the three ints at 12, 16 and 20 are copied one by one.
  /// </summary>
  internal  static unsafe GAIN_LIST* AssignGainList(GAIN_LIST* list, GAIN_LIST* source)
  {
    Module1.aanc((NativeBlockAno*)list, (NativeBlockAno*)source);
    *(int*)((long)((ulong)list)+12L) = *(int*)((long)((ulong)source)+12L);
    *(int*)((long)((ulong)list)+16L) = *(int*)((long)((ulong)source)+16L);
    *(int*)((long)((ulong)list)+20L) = *(int*)((long)((ulong)source)+20L);
    GAIN_LIST* result = list;
    return result;
  }

  /// <summary>
  /// Same field copies as AssignGainList, but the list part goes through odo instead of aanc.
  /// </summary>
  internal  static unsafe GAIN_LIST* CopyGainList(GAIN_LIST* list, GAIN_LIST* source)
  {
    Module1.odo((NativeBlockAno*)list, (NativeBlockAno*)source);
    *(int*)((long)((ulong)list)+12L) = *(int*)((long)((ulong)source)+12L);
    *(int*)((long)((ulong)list)+16L) = *(int*)((long)((ulong)source)+16L);
    *(int*)((long)((ulong)list)+20L) = *(int*)((long)((ulong)source)+20L);
    GAIN_LIST* result = list;
    return result;
  }

  /// <summary>
  /// Clears the pixel-gain element base with yvq, just like the gain element base.
  /// </summary>
  internal  static unsafe void ClearPixelGainElementBase(NativeBlockAnp* element)
  {
    Module1.yvq((CList2ElBs*)element);
    return;
  }

  /// <summary>
  /// AssignPixelGainElementBase and CopyPixelGainElementBase both use ywe.
  /// </summary>
  internal  static unsafe NativeBlockAnp* AssignPixelGainElementBase(NativeBlockAnp* element, NativeBlockAnp* source)
  {
    Module1.ywe((CList2ElBs*)element, (CList2ElBs*)source);
    NativeBlockAnp* result = element;
    return result;
  }

  internal  static unsafe NativeBlockAnp* CopyPixelGainElementBase(NativeBlockAnp* element, NativeBlockAnp* source)
  {
    Module1.ywe((CList2ElBs*)element, (CList2ElBs*)source);
    NativeBlockAnp* result = element;
    return result;
  }

  /// <summary>
  /// Only the base needs clearing; the other fields are plain values.
  /// </summary>
  internal  static unsafe void DestroyPixelGainElement(PIX_GAIN_ELEM* element)
  {
    Module1.ClearPixelGainElementBase((NativeBlockAnp*)element);
    return;
  }

  /// <summary>
  /// After the base, it copies ints at 12 and 16, a double at 24, and ints at 32 and 36. Offsets 20
  /// to 23 are not copied. The last field ends at byte 40, the size DeletePixelGainElement frees.
  /// </summary>
  internal  static unsafe PIX_GAIN_ELEM* AssignPixelGainElement(PIX_GAIN_ELEM* element, PIX_GAIN_ELEM* source)
  {
    Module1.CopyPixelGainElementBase((NativeBlockAnp*)element, (NativeBlockAnp*)source);
    *(int*)((long)((ulong)element)+12L) = *(int*)((long)((ulong)source)+12L);
    *(int*)((long)((ulong)element)+16L) = *(int*)((long)((ulong)source)+16L);
    *(double*)((long)((ulong)element)+24L) = *(double*)((long)((ulong)source)+24L);
    *(int*)((long)((ulong)element)+32L) = *(int*)((long)((ulong)source)+32L);
    *(int*)((long)((ulong)element)+36L) = *(int*)((long)((ulong)source)+36L);
    PIX_GAIN_ELEM* result = element;
    return result;
  }

  /// <summary>
  /// Copies the same fields as AssignPixelGainElement, starting from AssignPixelGainElementBase.
  /// </summary>
  internal  static unsafe PIX_GAIN_ELEM* CopyPixelGainElement(PIX_GAIN_ELEM* element, PIX_GAIN_ELEM* source)
  {
    Module1.AssignPixelGainElementBase((NativeBlockAnp*)element, (NativeBlockAnp*)source);
    *(int*)((long)((ulong)element)+12L) = *(int*)((long)((ulong)source)+12L);
    *(int*)((long)((ulong)element)+16L) = *(int*)((long)((ulong)source)+16L);
    *(double*)((long)((ulong)element)+24L) = *(double*)((long)((ulong)source)+24L);
    *(int*)((long)((ulong)element)+32L) = *(int*)((long)((ulong)source)+32L);
    *(int*)((long)((ulong)element)+36L) = *(int*)((long)((ulong)source)+36L);
    PIX_GAIN_ELEM* result = element;
    return result;
  }

  /// <summary>
  /// Clears the element, then frees 40 bytes when flags is odd.
  /// </summary>
  internal  static unsafe void* DeletePixelGainElement(PIX_GAIN_ELEM* element, uint flags)
  {
    Module1.DestroyPixelGainElement(element);
    if (flags % 2U != 0U)
    {
      Module1.delete(element, 40U);
    }
    void* result = (void*)element;
    return result;
  }

  /// <summary>
  /// Frees only the 12-byte base when bit 0 of flags is set.
  /// </summary>
  internal  static unsafe void* DeletePixelGainElementBase(NativeBlockAnp* element, uint flags)
  {
    Module1.ClearPixelGainElementBase(element);
    if (flags % 2U != 0U)
    {
      Module1.delete(element, 12U);
    }
    void* result = (void*)element;
    return result;
  }

  /// <summary>
  /// Runs yvu on the list part at byte offset 4, as ClearGainListBase does.
  /// </summary>
  internal  static unsafe void ClearPixelGainListBase(NativeBlockAnq* list)
  {
    Module1.yvu((CList2Base*)((long)((ulong)list)+4L));
    return;
  }

  /// <summary>
  /// Clears only the list part of the pixel-gain list.
  /// </summary>
  internal  static unsafe void DestroyPixelGainList(PIX_GAIN_LIST* list)
  {
    Module1.ClearPixelGainListBase((NativeBlockAnq*)list);
    return;
  }

  /// <summary>
  /// aank copies the list part, then the thirteen ints from offset 12 to 56 are copied one by one.
  /// </summary>
  internal  static unsafe PIX_GAIN_LIST* AssignPixelGainList(PIX_GAIN_LIST* list, PIX_GAIN_LIST* source)
  {
    Module1.aank((NativeBlockAnq*)list, (NativeBlockAnq*)source);
    *(int*)((long)((ulong)list)+12L) = *(int*)((long)((ulong)source)+12L);
    *(int*)((long)((ulong)list)+16L) = *(int*)((long)((ulong)source)+16L);
    *(int*)((long)((ulong)list)+20L) = *(int*)((long)((ulong)source)+20L);
    *(int*)((long)((ulong)list)+24L) = *(int*)((long)((ulong)source)+24L);
    *(int*)((long)((ulong)list)+28L) = *(int*)((long)((ulong)source)+28L);
    *(int*)((long)((ulong)list)+32L) = *(int*)((long)((ulong)source)+32L);
    *(int*)((long)((ulong)list)+36L) = *(int*)((long)((ulong)source)+36L);
    *(int*)((long)((ulong)list)+40L) = *(int*)((long)((ulong)source)+40L);
    *(int*)((long)((ulong)list)+44L) = *(int*)((long)((ulong)source)+44L);
    *(int*)((long)((ulong)list)+48L) = *(int*)((long)((ulong)source)+48L);
    *(int*)((long)((ulong)list)+52L) = *(int*)((long)((ulong)source)+52L);
    *(int*)((long)((ulong)list)+56L) = *(int*)((long)((ulong)source)+56L);
    PIX_GAIN_LIST* result = list;
    return result;
  }

  /// <summary>
  /// Same thirteen int copies as AssignPixelGainList, but the list part goes through oed.
  /// </summary>
  internal  static unsafe PIX_GAIN_LIST* CopyPixelGainList(PIX_GAIN_LIST* list, PIX_GAIN_LIST* source)
  {
    Module1.oed((NativeBlockAnq*)list, (NativeBlockAnq*)source);
    *(int*)((long)((ulong)list)+12L) = *(int*)((long)((ulong)source)+12L);
    *(int*)((long)((ulong)list)+16L) = *(int*)((long)((ulong)source)+16L);
    *(int*)((long)((ulong)list)+20L) = *(int*)((long)((ulong)source)+20L);
    *(int*)((long)((ulong)list)+24L) = *(int*)((long)((ulong)source)+24L);
    *(int*)((long)((ulong)list)+28L) = *(int*)((long)((ulong)source)+28L);
    *(int*)((long)((ulong)list)+32L) = *(int*)((long)((ulong)source)+32L);
    *(int*)((long)((ulong)list)+36L) = *(int*)((long)((ulong)source)+36L);
    *(int*)((long)((ulong)list)+40L) = *(int*)((long)((ulong)source)+40L);
    *(int*)((long)((ulong)list)+44L) = *(int*)((long)((ulong)source)+44L);
    *(int*)((long)((ulong)list)+48L) = *(int*)((long)((ulong)source)+48L);
    *(int*)((long)((ulong)list)+52L) = *(int*)((long)((ulong)source)+52L);
    *(int*)((long)((ulong)list)+56L) = *(int*)((long)((ulong)source)+56L);
    PIX_GAIN_LIST* result = list;
    return result;
  }

  /// <summary>
  /// Runs yyc on the sound file, then frees its 4-byte block when flags is odd.
  /// </summary>
  internal  static unsafe void* DeleteSoundFile(ISoundFile* soundFile, uint flags)
  {
    Module1.yyc(soundFile);
    if (flags % 2U != 0U)
    {
      Module1.delete(soundFile, 4U);
    }
    void* result = (void*)soundFile;
    return result;
  }

  /// <summary>
  /// The beat info is a pointer stored as an int at byte offset 96; a stored 0 gives null. The
  /// pointed-to record is not copied.
  /// </summary>
  internal  static unsafe BEAT_INFO* GetBeatInfo(FONO_LABEL_INFO* label)
  {
    BEAT_INFO* result = (BEAT_INFO*)(*(int*)((long)((ulong)label)+96L));
    return result;
  }

  /// <summary>
  /// Reads the same stored pointer as GetBeatInfo.
  /// </summary>
  internal  static unsafe BEAT_INFO* GetBeatInfoReference(FONO_LABEL_INFO* label)
  {
    BEAT_INFO* result = (BEAT_INFO*)(*(int*)((long)((ulong)label)+96L));
    return result;
  }

  /// <summary>
  /// The gain list is embedded at byte offset 100. Its address is computed, not loaded, so it is
  /// never null for a non-null label.
  /// </summary>
  internal  static unsafe GAIN_LIST* GetLabelGainList(FONO_LABEL_INFO* label)
  {
    GAIN_LIST* result = (GAIN_LIST*)((long)((ulong)label)+100L);
    return result;
  }

  /// <summary>
  /// Returns the same embedded address as GetLabelGainList.
  /// </summary>
  internal  static unsafe GAIN_LIST* GetLabelGainListReference(FONO_LABEL_INFO* label)
  {
    GAIN_LIST* result = (GAIN_LIST*)((long)((ulong)label)+100L);
    return result;
  }

  /// <summary>
  /// Overwrites every flag bit at offset 92.
  /// </summary>
  internal  static unsafe void SetLabelFlags(FONO_LABEL_INFO* label, uint flgs)
  {
    *(int*)((long)((ulong)label)+92L) = (int)flgs;
    return;
  }

  internal  static unsafe uint GetLabelFlags(FONO_LABEL_INFO* label)
  {
    return (uint)(*(int*)((long)((ulong)label)+92L));
  }

  /// <summary>
  /// Clears remove_flgs before setting set_flgs, so a bit in both ends up set. Example: flags 0110,
  /// set 0001 and remove 0100 give 0011, which is also returned.
  /// </summary>
  internal  static unsafe uint UpdateLabelFlags(FONO_LABEL_INFO* label, uint set_flgs, uint remove_flgs)
  {
    *(int*)((long)((ulong)label)+92L) = *(int*)((long)((ulong)label)+92L) & ~(int)remove_flgs;
    *(int*)((long)((ulong)label)+92L) = *(int*)((long)((ulong)label)+92L) | (int)set_flgs;
    return (uint)(*(int*)((long)((ulong)label)+92L));
  }

  /// <summary>
  /// Returns 1 only when every bit of and_flg is set. Example: flags 0101 and mask 0011 give 0. A
  /// mask of 0 always gives 1.
  /// </summary>
  internal  static unsafe int HasLabelFlags(FONO_LABEL_INFO* label, uint and_flg)
  {
    return ((*(int*)((long)((ulong)label)+92L) & (int)and_flg) == (int)and_flg) ? 1 : 0;
  }

  internal  static unsafe int GetLabelStart(FONO_LABEL_INFO* label)
  {
    return *(int*)((long)((ulong)label)+84L);
  }

  /// <summary>
  /// Adds the argument to the start at offset 84. Example: start 1000 plus 250 gives 1250.
  /// </summary>
  internal  static unsafe int GetLabelEndWithNext(FONO_LABEL_INFO* label, int next_start_this)
  {
    return *(int*)((long)((ulong)label)+84L) + next_start_this;
  }

  /// <summary>
  /// Writes start at offset 84.
  /// </summary>
  internal  static unsafe void SetLabelStart(FONO_LABEL_INFO* label, int start, int manual_edited)
  {
    *(int*)((long)((ulong)label)+84L) = start;
    return;
  }

  /// <summary>
  /// Tests bit 0x1 through HasLabelFlags.
  /// </summary>
  internal  static unsafe int IsLabelFlagSet(FONO_LABEL_INFO* label)
  {
    return (Module1.HasLabelFlags(label, 1U)!=0) ? 1 : 0;
  }

  /// <summary>
  /// Writes pos at offset 88.
  /// </summary>
  internal unsafe static void SetLabelPosition(FONO_LABEL_INFO* label, int pos)
  {
    *(int*)((long)((ulong)label)+88L) = pos;
    return;
  }

  /// <summary>
  /// The three offsets at 72, 76 and 80 are read raw here, with no clamping.
  /// </summary>
  internal unsafe static int GetLabelOffsetA(FONO_LABEL_INFO* label)
  {
    return *(int*)((long)((ulong)label)+72L);
  }

  internal unsafe static int GetLabelOffsetB(FONO_LABEL_INFO* label)
  {
    return *(int*)((long)((ulong)label)+76L);
  }

  internal unsafe static int GetLabelOffsetC(FONO_LABEL_INFO* label)
  {
    return *(int*)((long)((ulong)label)+80L);
  }

  /// <summary>
  /// A negative offset reads as 0. Example: -5 gives 0 and 7 gives 7.
  /// </summary>
  internal unsafe static int GetClampedOffsetA(FONO_LABEL_INFO* label)
  {
    int sum = *(int*)((long)((ulong)label)+72L);
    int result;
    if (0 > sum)
    {
      result = 0;
    }
    else
    {
      result = sum;
    }
    return result;
  }

  /// <summary>
  /// Only the sum is clamped, so a negative part can cancel a positive one. Example: 10 plus -15
  /// gives 0.
  /// </summary>
  internal unsafe static int GetClampedOffsetAB(FONO_LABEL_INFO* label)
  {
    int sum = *(int*)((long)((ulong)label)+72L) + *(int*)((long)((ulong)label)+76L);
    int result;
    if (0 > sum)
    {
      result = 0;
    }
    else
    {
      result = sum;
    }
    return result;
  }

  /// <summary>
  /// Sums all three offsets and clamps only the total at 0.
  /// </summary>
  internal unsafe static int GetClampedOffsetABC(FONO_LABEL_INFO* label)
  {
    int sum = *(int*)((long)((ulong)label)+72L) + *(int*)((long)((ulong)label)+76L) + *(int*)((long)((ulong)label)+80L);
    int result;
    if (0 > sum)
    {
      result = 0;
    }
    else
    {
      result = sum;
    }
    return result;
  }

  /// <summary>
  /// Returns the clamped value only when the last offset in the chain is nonzero. Example: A=10 and
  /// B=0 make GetEnabledOffsetAB return 0 even though A is 10.
  /// </summary>
  internal unsafe static int GetEnabledOffsetA(FONO_LABEL_INFO* label)
  {
    return (Module1.GetLabelOffsetA(label)!=0) ? Module1.GetClampedOffsetA(label) : 0;
  }

  internal unsafe static int GetEnabledOffsetAB(FONO_LABEL_INFO* label)
  {
    return (Module1.GetLabelOffsetB(label)!=0) ? Module1.GetClampedOffsetAB(label) : 0;
  }

  internal unsafe static int GetEnabledOffsetABC(FONO_LABEL_INFO* label)
  {
    return (Module1.GetLabelOffsetC(label)!=0) ? Module1.GetClampedOffsetABC(label) : 0;
  }

  /// <summary>
  /// Unlike GetEnabledOffsetABC, this returns the clamped sum even when C is 0.
  /// </summary>
  internal unsafe static int GetTotalOffset(FONO_LABEL_INFO* label)
  {
    return Module1.GetClampedOffsetABC(label);
  }

  /// <summary>
  /// These getters return the raw ints at offsets 52, 64, 44, 68, 48, 56 and 60, with no clamping
  /// or conversion.
  /// </summary>
  internal unsafe static int GetLabelValue52(FONO_LABEL_INFO* label)
  {
    return *(int*)((long)((ulong)label)+52L);
  }

  internal unsafe static int GetLabelValue64(FONO_LABEL_INFO* label)
  {
    return *(int*)((long)((ulong)label)+64L);
  }

  internal unsafe static int GetLabelValue44(FONO_LABEL_INFO* label)
  {
    return *(int*)((long)((ulong)label)+44L);
  }

  internal unsafe static int GetLabelValue68(FONO_LABEL_INFO* label)
  {
    return *(int*)((long)((ulong)label)+68L);
  }

  internal unsafe static int GetLabelValue48(FONO_LABEL_INFO* label)
  {
    return *(int*)((long)((ulong)label)+48L);
  }

  internal unsafe static int GetLabelValue56(FONO_LABEL_INFO* label)
  {
    return *(int*)((long)((ulong)label)+56L);
  }

  internal unsafe static int GetLabelValue60(FONO_LABEL_INFO* label)
  {
    return *(int*)((long)((ulong)label)+60L);
  }
}
