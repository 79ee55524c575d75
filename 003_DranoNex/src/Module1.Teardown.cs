/*
 * Manages the GCHandles that let native memory refer to managed callback and delegate objects, and
 * releases the native buffers that go with them, repeating one pattern for several families.
 * Within a family, the Alloc method stores a null-target handle in the first 8 bytes of a handle
 * slot. Set fills that handle with a managed object, Get reads it back, and Free releases it and
 * zeroes the slot, so the order is Alloc, then Set or Get, then Free. Vector release reads the
 * first word of the vector as its buffer pointer, runs the range helper and then frees the block.
 * Guard release frees only a nonzero pending word. The MaxCount helpers return the largest element
 * count whose byte size still fits in an unsigned 64-bit value.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Allocates a GCHandle whose target is null, stores its raw value in the first 8 bytes of the
    /// slot and returns the same slot pointer so the call can be chained. The handle keeps a table
    /// entry in use until something frees it.
    /// </summary>
    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static unsafe EmptyHandleSlot* AllocEmptyHandle(EmptyHandleSlot* handle)
    {
        // GCHandle.Alloc(null) creates a Normal handle. The explicit IntPtr conversion exposes its
        // value so native code can hold it as a plain 64-bit word.
        global::System.IntPtr allocated = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handle = (long)allocated.ToPointer();
        return handle;
    }

    /// <summary>
    /// Release is left entirely to TidySlotBuffer, and no null check is made here, so the slot
    /// pointer must point at a live slot.
    /// </summary>
    internal static unsafe void ReleaseSlotBuffer(NativeLayouts.NativeBlock24Slot44* slot)
    {
        TidySlotBuffer(slot);
    }

    /// <summary>
    /// Adds nothing beyond FreeVectorBuffer. It lets callers release the vector's storage through
    /// one named step.
    /// </summary>
    internal static unsafe void ReleaseVectorStorage(NativeLayouts.SlotVector* vector)
    {
        FreeVectorBuffer(vector);
    }

    /// <summary>
    /// The vector's first 8 bytes hold its buffer pointer. That word is read twice: first to hand
    /// the buffer to the range helper, then to return the memory.
    /// </summary>
    internal static unsafe void FreeVectorBuffer(NativeLayouts.SlotVector* vector)
    {
        DestroySlotRange((NativeLayouts.SlotVectorAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq21*)(*(long*)vector));
        // Deallocation comes second because the range helper is still handed the buffer. Swapping
        // the two calls would give it memory that has already been released.
        DeallocateBuffer40((NativeLayouts.SlotVectorAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq21*)(*(long*)vector));
    }

    /// <summary>
    /// Ignores the allocator argument and returns the block to DeallocateBytes with a fixed size of
    /// 40 bytes.
    /// </summary>
    internal static unsafe void DeallocateBuffer40(NativeLayouts.SlotVectorAllocator* _Al, NativeLayouts.OpaqueBlock40Seq21* _Ptr)
    {
        DeallocateBytes(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies one pointer-sized word from source into _Obj. The block it points at is not touched,
    /// so both locations end up referring to the same block.
    /// </summary>
    internal static unsafe void CopyIteratorPointer(NativeLayouts.OpaqueBlock40Seq21** _Obj, NativeLayouts.OpaqueBlock40Seq21** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Has an empty body, so calling it leaves the iterator exactly as it was.
    /// </summary>
    internal static unsafe void ResetEmptyIterator(NativeLayouts.SlotIterator* iterator)
    {
    }

    /// <summary>
    /// Reinterprets the 16-byte node holder as NativeBlock073 and passes it to DestroyNodeSet. The
    /// cast keeps the same address.
    /// </summary>
    internal static unsafe void ReleaseNodeSet(NativeLayouts.OpaqueBlock16Bytes42* nodes)
    {
        DestroyNodeSet((NativeLayouts.NativeBlock073*)nodes);
    }

    /// <summary>
    /// Returns the unsigned 64-bit maximum divided by 40, rounded down. 461168601842738790 × 40 =
    /// 18446744073709551600, and one more element would pass 18446744073709551615. The vector
    /// argument is not read.
    /// </summary>
    internal static unsafe ulong MaxCountFor40ByteElements(NativeLayouts.SlotVector* vector)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// The guard's first word is a pending buffer address, and zero means it holds nothing.
    /// </summary>
    internal static unsafe void ReleaseGuardedBuffer(NativeLayouts.NodeSetOwner._Clear_guard* guard)
    {
        ulong pending = (ulong)(*(long*)guard);
        // Skipping on zero means a guard that was cleared or never filled is released without
        // calling the free helper.
        if (pending != 0uL)
        {
            FreeNodeSetGuardBuffer(pending);
        }
    }

    /// <summary>
    /// 2305843009213693951 is 2^61 − 1. Times 8 it gives 18446744073709551608, the last multiple of
    /// 8 within ulong, and the slot argument is not read.
    /// </summary>
    internal static unsafe ulong MaxCountFor8ByteElements(NativeLayouts.NativeBlock24Slot44* slot)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Performs the same single-word copy as CopyIteratorPointer, leaving source unchanged.
    /// </summary>
    internal static unsafe void CopyPointerFromSource(NativeLayouts.OpaqueBlock40Seq21** _Obj, NativeLayouts.OpaqueBlock40Seq21** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Reads a managed reference through source, casts it to the delegate interface and hands it to
    /// ConstructHostStatisticsDelegate to initialise _Obj.
    /// </summary>
    internal static unsafe void WrapHostStatisticsDelegate(Ixvalin.IHostStatisticsControllerDelegateCsCppImpl* _Obj, Ixvalin.IHostStatisticsControllerDelegate* source)
    {
        // A null reference passes the cast as null. An object of another type throws
        // InvalidCastException before construction begins.
        ConstructHostStatisticsDelegate(_Obj, (Ixvalin.IHostStatisticsControllerDelegate)(*(object*)source));
    }

    /// <summary>
    /// Returns the unsigned 64-bit maximum divided by 160, rounded down. 115292150460684697 × 160 =
    /// 18446744073709551520, and this is the same bound AllocateStatisticsParticipantData checks.
    /// </summary>
    internal static unsafe ulong MaxCountFor160ByteElements(NativeLayouts.Block24_19* block)
    {
        return 115292150460684697uL;
    }

    /// <summary>
    /// Reads the requested element count, rejects counts whose 160-byte-per-element size would not
    /// fit in ulong, and returns the raw storage from AllocateBytes.
    /// </summary>
    internal static unsafe NativeLayouts.NativeStatisticsParticipantData* AllocateStatisticsParticipantData(NativeLayouts.StatisticsParticipantAllocator* _Al, ulong* _Count)
    {
        // The count is stored as a signed long and reinterpreted here, so a stored −1 becomes
        // 18446744073709551615 and is caught by the bound below.
        ulong count = (ulong)(*(long*)_Count);
        // A count of 3 passes and requests 480 bytes. A count of 115292150460684698 fails, because
        // times 160 it would wrap past 2^64.
        if (count > 115292150460684697uL)
        {
            ThrowArrayTooLong();
        }
        // The product is computed in ulong, and the check above keeps any count that passes from
        // wrapping.
        return (NativeLayouts.NativeStatisticsParticipantData*)AllocateBytes(count * 160);
    }

    /// <summary>
    /// Loads the pointer stored in the record and steps 16 bytes past it; for example, a stored
    /// 0x2000 yields 0x2010. The record itself is not modified.
    /// </summary>
    internal static unsafe NativeLayouts.NativeBlock24Item043* OffsetPastHeader(NativeLayouts.Inline8Record43* record)
    {
        return (NativeLayouts.NativeBlock24Item043*)(*(long*)record + 16L);
    }

    /// <summary>
    /// Turns the stored word back into a GCHandle and returns its target cast to the delegate
    /// interface. A handle whose target is still null returns null.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe Ixvalin.IKibanaReportControllerDelegate GetKibanaReportControllerDelegate(KibanaReportHandle* handle)
    {
        // If the slot was zeroed by the matching Free method, this conversion from IntPtr.Zero
        // throws InvalidOperationException.
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        return (Ixvalin.IKibanaReportControllerDelegate)gcHandle.Target;
    }

    /// <summary>
    /// Replaces the target of the existing handle in place. The slot value stays the same, so every
    /// native copy of it now reaches the new object.
    /// </summary>
    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static unsafe KibanaReportHandle* SetKibanaReportControllerDelegate(KibanaReportHandle* handle, Ixvalin.IKibanaReportControllerDelegate value)
    {
        // The slot must already hold a handle from the matching Alloc method, because this
        // conversion does not create one.
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Target = value;
        return handle;
    }

    /// <summary>
    /// Frees the handle, then writes 0 to the slot, so a later Get or Free on it throws at the
    /// conversion instead of acting on a released handle value.
    /// </summary>
    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static unsafe void FreeKibanaReportControllerHandle(KibanaReportHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        // Free needs the handle value just read, so the slot can only be zeroed after it.
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Begins this family's lifecycle by storing a null-target handle, so Set can later fill it
    /// without allocating again.
    /// </summary>
    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static unsafe KibanaReportHandle* AllocKibanaReportControllerHandle(KibanaReportHandle* handle)
    {
        // Before anything is set, Get returns null, because the handle is created with no target.
        global::System.IntPtr allocated = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handle = (long)allocated.ToPointer();
        return handle;
    }

    /// <summary>
    /// Delegates release to TidyKibanaReportBuffer without checking the slot pointer first.
    /// </summary>
    internal static unsafe void ReleaseKibanaReportBuffer(NativeLayouts.NativeBlock24Slot45* slot)
    {
        TidyKibanaReportBuffer(slot);
    }

    /// <summary>
    /// Adds nothing beyond FreeKibanaReportVectorBuffer.
    /// </summary>
    internal static unsafe void ReleaseKibanaReportStorage(NativeLayouts.KibanaReportVector* vector)
    {
        FreeKibanaReportVectorBuffer(vector);
    }

    /// <summary>
    /// Reads the buffer pointer from the vector's first 8 bytes, hands it to the range helper, and
    /// only then frees it.
    /// </summary>
    internal static unsafe void FreeKibanaReportVectorBuffer(NativeLayouts.KibanaReportVector* vector)
    {
        DestroyKibanaReportRange((NativeLayouts.KibanaReportVectorAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq22*)(*(long*)vector));
        // Must stay after the range call, since that helper was given this same buffer.
        DeallocateKibanaReportBlock((NativeLayouts.KibanaReportVectorAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq22*)(*(long*)vector));
    }

    /// <summary>
    /// Frees a fixed 40 bytes and does not use the allocator argument.
    /// </summary>
    internal static unsafe void DeallocateKibanaReportBlock(NativeLayouts.KibanaReportVectorAllocator* _Al, NativeLayouts.OpaqueBlock40Seq22* _Ptr)
    {
        DeallocateBytes(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies the stored pointer word from source to _Obj, so both refer to one block afterwards.
    /// </summary>
    internal static unsafe void CopyKibanaReportPointer(NativeLayouts.OpaqueBlock40Seq22** _Obj, NativeLayouts.OpaqueBlock40Seq22** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Its empty body means calling it changes nothing.
    /// </summary>
    internal static unsafe void ResetKibanaReportIterator(NativeLayouts.KibanaReportIterator* iterator)
    {
    }

    /// <summary>
    /// Passes the node holder on as NativeBlock075, keeping the same address.
    /// </summary>
    internal static unsafe void ReleaseKibanaReportNodes(NativeLayouts.OpaqueBlock16Bytes43* nodes)
    {
        DestroyKibanaReportNodeSet((NativeLayouts.NativeBlock075*)nodes);
    }

    /// <summary>
    /// Returns 461168601842738790, the unsigned 64-bit maximum divided by 40 and rounded down,
    /// without reading the vector.
    /// </summary>
    internal static unsafe ulong MaxCountFor40ByteReportElements(NativeLayouts.KibanaReportVector* vector)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// Frees the pending buffer word only when it is nonzero. A zero word means the guard holds
    /// nothing.
    /// </summary>
    internal static unsafe void ReleaseKibanaReportGuard(NativeLayouts.KibanaReportOwner._Clear_guard* guard)
    {
        ulong pending = (ulong)(*(long*)guard);
        if (pending != 0uL)
        {
            FreeKibanaReportGuardBuffer(pending);
        }
    }

    /// <summary>
    /// 2305843009213693951 × 8 = 18446744073709551608, the largest count of 8-byte elements that
    /// fits in ulong.
    /// </summary>
    internal static unsafe ulong MaxCountForReportElements8(NativeLayouts.NativeBlock24Slot45* slot)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Copies the stored pointer word from source to _Obj and leaves source unchanged.
    /// </summary>
    internal static unsafe void CopyKibanaReportPointerRef(NativeLayouts.OpaqueBlock40Seq22** _Obj, NativeLayouts.OpaqueBlock40Seq22** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Casts the managed reference read through source to the delegate interface, where null passes
    /// through and any other type throws InvalidCastException. It then constructs _Obj from it.
    /// </summary>
    internal static unsafe void WrapKibanaReportDelegate(Ixvalin.IKibanaReportControllerDelegateCsCppImpl* _Obj, Ixvalin.IKibanaReportControllerDelegate* source)
    {
        ConstructKibanaReportDelegate(_Obj, (Ixvalin.IKibanaReportControllerDelegate)(*(object*)source));
    }

    /// <summary>
    /// Returns the stored pointer advanced by 16 bytes; for example, 0x3000 becomes 0x3010.
    /// </summary>
    internal static unsafe NativeLayouts.NativeBlock24Item044* OffsetPastLayoutConnectorHeader(NativeLayouts.Inline8Record44* record)
    {
        return (NativeLayouts.NativeBlock24Item044*)(*(long*)record + 16L);
    }

    /// <summary>
    /// Reads the handle value back and returns its target as the connector delegate. A zeroed slot
    /// throws InvalidOperationException at the conversion.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe Ixvalin.ILayoutModeSettingConnectorDelegate GetLayoutModeSettingConnectorDelegate(LayoutConnectorHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        return (Ixvalin.ILayoutModeSettingConnectorDelegate)gcHandle.Target;
    }

    /// <summary>
    /// Swaps the handle's target in place, keeping the slot value that native code already holds.
    /// </summary>
    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static unsafe LayoutConnectorHandle* SetLayoutModeSettingConnectorDelegate(LayoutConnectorHandle* handle, Ixvalin.ILayoutModeSettingConnectorDelegate value)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Target = value;
        return handle;
    }

    /// <summary>
    /// The handle is released first and only then is the slot zeroed, because Free needs the value
    /// read from the slot.
    /// </summary>
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe void FreeLayoutModeSettingConnectorHandle(LayoutConnectorHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Stores a null-target Normal handle in the slot so that Set and Get have a handle to work on.
    /// </summary>
    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static unsafe LayoutConnectorHandle* AllocLayoutModeSettingConnectorHandle(LayoutConnectorHandle* handle)
    {
        global::System.IntPtr allocated = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handle = (long)allocated.ToPointer();
        return handle;
    }

    /// <summary>
    /// Release is passed to TidyLayoutConnectorSlot with no checks of its own.
    /// </summary>
    internal static unsafe void ReleaseLayoutConnectorSlot(NativeLayouts.NativeBlock24Slot46* slot)
    {
        TidyLayoutConnectorSlot(slot);
    }

    /// <summary>
    /// Adds nothing beyond FreeLayoutConnectorVectorBuffer.
    /// </summary>
    internal static unsafe void ReleaseLayoutConnectorStorage(NativeLayouts.LayoutConnectorVector* vector)
    {
        FreeLayoutConnectorVectorBuffer(vector);
    }

    /// <summary>
    /// As with the other vectors, the first word is the buffer: the range helper runs on it before
    /// the block is freed.
    /// </summary>
    internal static unsafe void FreeLayoutConnectorVectorBuffer(NativeLayouts.LayoutConnectorVector* vector)
    {
        DestroyLayoutConnectorRange((NativeLayouts.LayoutConnectorAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq23*)(*(long*)vector));
        DeallocateLayoutConnectorBlock((NativeLayouts.LayoutConnectorAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq23*)(*(long*)vector));
    }

    /// <summary>
    /// Returns 40 bytes to DeallocateBytes and ignores the allocator.
    /// </summary>
    internal static unsafe void DeallocateLayoutConnectorBlock(NativeLayouts.LayoutConnectorAllocator* _Al, NativeLayouts.OpaqueBlock40Seq23* _Ptr)
    {
        DeallocateBytes(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies one pointer word from source to _Obj.
    /// </summary>
    internal static unsafe void CopyLayoutConnectorPointer(NativeLayouts.OpaqueBlock40Seq23** _Obj, NativeLayouts.OpaqueBlock40Seq23** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Its empty body leaves the iterator unchanged.
    /// </summary>
    internal static unsafe void ResetLayoutConnectorIterator(NativeLayouts.LayoutConnectorIterator* iterator)
    {
    }

    /// <summary>
    /// Passes the node holder on as NativeBlock077 at the same address.
    /// </summary>
    internal static unsafe void ReleaseLayoutConnectorNodes(NativeLayouts.OpaqueBlock16Bytes44* nodes)
    {
        DestroyLayoutConnectorNodeSet((NativeLayouts.NativeBlock077*)nodes);
    }

    /// <summary>
    /// Returns the unsigned 64-bit maximum divided by 40; one element more than this would make the
    /// byte size pass 2^64 − 1.
    /// </summary>
    internal static unsafe ulong MaxCountFor40ByteLayoutElements(NativeLayouts.LayoutConnectorVector* vector)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// A zero pending word skips the free call, so an empty guard costs nothing to release.
    /// </summary>
    internal static unsafe void ReleaseLayoutConnectorGuard(NativeLayouts.LayoutConnectorOwner._Clear_guard* guard)
    {
        ulong pending = (ulong)(*(long*)guard);
        if (pending != 0uL)
        {
            FreeLayoutConnectorGuardBuffer(pending);
        }
    }

    /// <summary>
    /// Returns 2^61 − 1, the most 8-byte elements whose size fits in ulong.
    /// </summary>
    internal static unsafe ulong MaxCountForLayoutElements8(NativeLayouts.NativeBlock24Slot46* slot)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Copies one pointer word from source to _Obj.
    /// </summary>
    internal static unsafe void CopyLayoutConnectorPointerRef(NativeLayouts.OpaqueBlock40Seq23** _Obj, NativeLayouts.OpaqueBlock40Seq23** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Unwraps the managed reference read through source and constructs _Obj from it. An object of
    /// the wrong type throws InvalidCastException.
    /// </summary>
    internal static unsafe void WrapLayoutModeSettingConnectorDelegate(Ixvalin.ILayoutModeSettingConnectorDelegateCsCppImpl* _Obj, Ixvalin.ILayoutModeSettingConnectorDelegate* source)
    {
        ConstructLayoutModeSettingConnectorDelegate(_Obj, (Ixvalin.ILayoutModeSettingConnectorDelegate)(*(object*)source));
    }

    /// <summary>
    /// Returns the stored pointer plus 16 bytes.
    /// </summary>
    internal static unsafe NativeLayouts.NativeBlock24Item045* OffsetPastLayoutControllerHeader(NativeLayouts.Inline8Record45* record)
    {
        return (NativeLayouts.NativeBlock24Item045*)(*(long*)record + 16L);
    }

    /// <summary>
    /// Returns the handle's target as the controller delegate, or null if nothing has been set
    /// since Alloc.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe Ixvalin.ILayoutModeSettingControllerDelegate GetLayoutModeSettingControllerDelegate(LayoutControllerHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        return (Ixvalin.ILayoutModeSettingControllerDelegate)gcHandle.Target;
    }

    /// <summary>
    /// Sets the target on the same handle, so the slot word does not change.
    /// </summary>
    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static unsafe LayoutControllerHandle* SetLayoutModeSettingControllerDelegate(LayoutControllerHandle* handle, Ixvalin.ILayoutModeSettingControllerDelegate value)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Target = value;
        return handle;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot, and after that a Get on this slot throws at the IntPtr
    /// conversion.
    /// </summary>
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe void FreeLayoutModeSettingControllerHandle(LayoutControllerHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Stores a null-target handle's value in the slot and returns the slot pointer.
    /// </summary>
    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static unsafe LayoutControllerHandle* AllocLayoutModeSettingControllerHandle(LayoutControllerHandle* handle)
    {
        global::System.IntPtr allocated = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handle = (long)allocated.ToPointer();
        return handle;
    }

    /// <summary>
    /// Leaves the release to TidyLayoutControllerSlot.
    /// </summary>
    internal static unsafe void ReleaseLayoutControllerSlot(NativeLayouts.NativeBlock24Slot47* slot)
    {
        TidyLayoutControllerSlot(slot);
    }

    /// <summary>
    /// Adds nothing beyond FreeLayoutControllerVectorBuffer.
    /// </summary>
    internal static unsafe void ReleaseLayoutControllerStorage(NativeLayouts.LayoutControllerVector* vector)
    {
        FreeLayoutControllerVectorBuffer(vector);
    }

    /// <summary>
    /// Reads the buffer pointer from the vector's first word, runs the range helper on it, then
    /// deallocates it.
    /// </summary>
    internal static unsafe void FreeLayoutControllerVectorBuffer(NativeLayouts.LayoutControllerVector* vector)
    {
        DestroyLayoutControllerRange((NativeLayouts.LayoutControllerAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq24*)(*(long*)vector));
        DeallocateLayoutControllerBlock((NativeLayouts.LayoutControllerAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq24*)(*(long*)vector));
    }

    /// <summary>
    /// Frees a fixed 40 bytes regardless of the allocator argument.
    /// </summary>
    internal static unsafe void DeallocateLayoutControllerBlock(NativeLayouts.LayoutControllerAllocator* _Al, NativeLayouts.OpaqueBlock40Seq24* _Ptr)
    {
        DeallocateBytes(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies the pointer word from source to _Obj.
    /// </summary>
    internal static unsafe void CopyLayoutControllerPointer(NativeLayouts.OpaqueBlock40Seq24** _Obj, NativeLayouts.OpaqueBlock40Seq24** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Its empty body makes calling it have no effect.
    /// </summary>
    internal static unsafe void ResetLayoutControllerIterator(NativeLayouts.LayoutControllerIterator* iterator)
    {
    }

    /// <summary>
    /// Passes the node holder on as NativeBlock079 at the same address.
    /// </summary>
    internal static unsafe void ReleaseLayoutControllerNodes(NativeLayouts.OpaqueBlock16Bytes45* nodes)
    {
        DestroyLayoutControllerNodeSet((NativeLayouts.NativeBlock079*)nodes);
    }

    /// <summary>
    /// Returns 461168601842738790; times 40 this gives 18446744073709551600, still within ulong.
    /// </summary>
    internal static unsafe ulong MaxCountFor40ByteLayoutControllerElements(NativeLayouts.LayoutControllerVector* vector)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// Frees the pending buffer only when the guard's first word is not zero.
    /// </summary>
    internal static unsafe void ReleaseLayoutControllerGuard(NativeLayouts.LayoutControllerOwner._Clear_guard* guard)
    {
        ulong pending = (ulong)(*(long*)guard);
        if (pending != 0uL)
        {
            FreeLayoutControllerGuardBuffer(pending);
        }
    }

    /// <summary>
    /// Returns 2305843009213693951, which times 8 still fits in ulong.
    /// </summary>
    internal static unsafe ulong MaxCountForLayoutControllerElements8(NativeLayouts.NativeBlock24Slot47* slot)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Copies the pointer word from source to _Obj.
    /// </summary>
    internal static unsafe void CopyLayoutControllerPointerRef(NativeLayouts.OpaqueBlock40Seq24** _Obj, NativeLayouts.OpaqueBlock40Seq24** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Casts the referenced managed object to the controller delegate interface and constructs _Obj
    /// from it.
    /// </summary>
    internal static unsafe void WrapLayoutModeSettingControllerDelegate(Ixvalin.ILayoutModeSettingControllerDelegateCsCppImpl* _Obj, Ixvalin.ILayoutModeSettingControllerDelegate* source)
    {
        ConstructLayoutModeSettingControllerDelegate(_Obj, (Ixvalin.ILayoutModeSettingControllerDelegate)(*(object*)source));
    }

    /// <summary>
    /// Hands the slot to TidyLcMonitorSlot unchanged. Unlike the sibling slot releases, it takes a
    /// Block24_14 pointer.
    /// </summary>
    internal static unsafe void ReleaseLcMonitorSlot(NativeLayouts.Block24_14* slot)
    {
        TidyLcMonitorSlot(slot);
    }

    /// <summary>
    /// Adds 16 bytes to the pointer held in the record and returns the result.
    /// </summary>
    internal static unsafe NativeLayouts.NativeBlock24Item046* OffsetPastLcMonitorHeader(NativeLayouts.Inline8Record46* record)
    {
        return (NativeLayouts.NativeBlock24Item046*)(*(long*)record + 16L);
    }

    /// <summary>
    /// Reads the stored handle back and casts its target to the monitor delegate interface. A
    /// target of another type throws InvalidCastException.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe Ixvalin.ILcMonitorControllerDelegate GetLcMonitorControllerDelegate(LcMonitorHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        return (Ixvalin.ILcMonitorControllerDelegate)gcHandle.Target;
    }

    /// <summary>
    /// Retargets the existing handle, so native holders of the slot value reach the new object.
    /// </summary>
    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static unsafe LcMonitorHandle* SetLcMonitorControllerDelegate(LcMonitorHandle* handle, Ixvalin.ILcMonitorControllerDelegate value)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Target = value;
        return handle;
    }

    /// <summary>
    /// Releases the handle, then zeroes the slot so later conversions of it fail instead of using
    /// the freed value.
    /// </summary>
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe void FreeLcMonitorControllerHandle(LcMonitorHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Fills the slot with a fresh null-target handle before any Set.
    /// </summary>
    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static unsafe LcMonitorHandle* AllocLcMonitorControllerHandle(LcMonitorHandle* handle)
    {
        global::System.IntPtr allocated = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handle = (long)allocated.ToPointer();
        return handle;
    }

    /// <summary>
    /// Leaves the release of the element slot to TidyLcMonitorElement.
    /// </summary>
    internal static unsafe void ReleaseLcMonitorElement(NativeLayouts.NativeBlock24Slot48* slot)
    {
        TidyLcMonitorElement(slot);
    }

    /// <summary>
    /// Adds nothing beyond FreeLcMonitorVectorBuffer.
    /// </summary>
    internal static unsafe void ReleaseLcMonitorStorage(NativeLayouts.LcMonitorVector* vector)
    {
        FreeLcMonitorVectorBuffer(vector);
    }

    /// <summary>
    /// Runs the range helper on the buffer taken from the vector's first word, and only then frees
    /// that buffer.
    /// </summary>
    internal static unsafe void FreeLcMonitorVectorBuffer(NativeLayouts.LcMonitorVector* vector)
    {
        DestroyLcMonitorRange((NativeLayouts.LcMonitorAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq25*)(*(long*)vector));
        DeallocateLcMonitorBlock((NativeLayouts.LcMonitorAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq25*)(*(long*)vector));
    }

    /// <summary>
    /// Frees a fixed 40 bytes and does not use the allocator argument.
    /// </summary>
    internal static unsafe void DeallocateLcMonitorBlock(NativeLayouts.LcMonitorAllocator* _Al, NativeLayouts.OpaqueBlock40Seq25* _Ptr)
    {
        DeallocateBytes(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies the pointer word from source to _Obj.
    /// </summary>
    internal static unsafe void CopyLcMonitorPointer(NativeLayouts.OpaqueBlock40Seq25** _Obj, NativeLayouts.OpaqueBlock40Seq25** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Its empty body means the call leaves the iterator unchanged.
    /// </summary>
    internal static unsafe void ResetLcMonitorIterator(NativeLayouts.LcMonitorIterator* iterator)
    {
    }

    /// <summary>
    /// Passes the node holder on as NativeBlock082.
    /// </summary>
    internal static unsafe void ReleaseLcMonitorNodes(NativeLayouts.OpaqueBlock16Bytes46* nodes)
    {
        DestroyLcMonitorNodeSet((NativeLayouts.NativeBlock082*)nodes);
    }

    /// <summary>
    /// Returns the count limit for 40-byte elements, which is the unsigned 64-bit maximum divided
    /// by 40.
    /// </summary>
    internal static unsafe ulong MaxCountFor40ByteLcMonitorElements(NativeLayouts.LcMonitorVector* vector)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// Releases the pending buffer only when the guard word is nonzero.
    /// </summary>
    internal static unsafe void ReleaseLcMonitorGuard(NativeLayouts.LcMonitorOwner._Clear_guard* guard)
    {
        ulong pending = (ulong)(*(long*)guard);
        if (pending != 0uL)
        {
            FreeLcMonitorGuardBuffer(pending);
        }
    }

    /// <summary>
    /// Returns the count limit for 8-byte elements, which is 2^61 − 1.
    /// </summary>
    internal static unsafe ulong MaxCountForLcMonitorElements8(NativeLayouts.NativeBlock24Slot48* slot)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Copies the pointer word from source to _Obj.
    /// </summary>
    internal static unsafe void CopyLcMonitorPointerRef(NativeLayouts.OpaqueBlock40Seq25** _Obj, NativeLayouts.OpaqueBlock40Seq25** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Turns the managed reference read through source into the monitor delegate interface and
    /// constructs _Obj from it.
    /// </summary>
    internal static unsafe void WrapLcMonitorControllerDelegate(Ixvalin.ILcMonitorControllerDelegateCsCppImpl* _Obj, Ixvalin.ILcMonitorControllerDelegate* source)
    {
        ConstructLcMonitorControllerDelegate(_Obj, (Ixvalin.ILcMonitorControllerDelegate)(*(object*)source));
    }

    /// <summary>
    /// Copies the native pointer held by a managed model into cppVal. A null clrVal writes nothing,
    /// so cppVal keeps whatever it held before.
    /// </summary>
    internal static unsafe void MarshalMeetingReactionModel(Ixvalin.IMeetingReactionModel clrVal, NativeLayouts.MeetingReactionModelPointer* cppVal)
    {
        if (clrVal is not null)
        {
            // Only the CsCppImpl class carries m_ptr, so any other implementation of the interface
            // throws InvalidCastException here.
            AssignMeetingReactionModel(cppVal, (NativeLayouts.MeetingReactionModelPointer*)((Ixvalin.IMeetingReactionModelCsCppImpl)clrVal).m_ptr);
        }
    }

    /// <summary>
    /// Leaves the release of the reaction slot to TidyMeetingReactionSlot.
    /// </summary>
    internal static unsafe void ReleaseMeetingReactionSlot(NativeLayouts.MeetingReactionSlot* slot)
    {
        TidyMeetingReactionSlot(slot);
    }

    /// <summary>
    /// Adds nothing beyond FreeMeetingReactionVectorBuffer.
    /// </summary>
    internal static unsafe void ReleaseMeetingReactionStorage(NativeLayouts.MeetingReactionVector* vector)
    {
        FreeMeetingReactionVectorBuffer(vector);
    }

    /// <summary>
    /// Follows the same destroy-then-free order as the other vectors. Here the buffer is typed as
    /// Inline24Record13 and is released as 24 bytes.
    /// </summary>
    internal static unsafe void FreeMeetingReactionVectorBuffer(NativeLayouts.MeetingReactionVector* vector)
    {
        DestroyMeetingReactionRange((NativeLayouts.MeetingReactionAllocator*)vector, (NativeLayouts.Inline24Record13*)(*(long*)vector));
        DeallocateMeetingReactionBlock24((NativeLayouts.MeetingReactionAllocator*)vector, (NativeLayouts.Inline24Record13*)(*(long*)vector));
    }

    /// <summary>
    /// Returns a block to DeallocateBytes as 56 bytes, with the allocator argument ignored.
    /// </summary>
    internal static unsafe void DeallocateMeetingReactionBlock56(NativeLayouts.MeetingReactionBlockBase* _Al, NativeLayouts.OpaqueBlock56Seq80* _Ptr)
    {
        DeallocateBytes(_Ptr, 56uL);
    }

    /// <summary>
    /// Returns a block to DeallocateBytes as 24 bytes, with the allocator argument ignored.
    /// </summary>
    internal static unsafe void DeallocateMeetingReactionBlock24(NativeLayouts.MeetingReactionAllocator* _Al, NativeLayouts.Inline24Record13* _Ptr)
    {
        DeallocateBytes(_Ptr, 24uL);
    }

    /// <summary>
    /// Returns the record's stored pointer advanced by 16 bytes; for example, 0x4000 becomes
    /// 0x4010.
    /// </summary>
    internal static unsafe NativeLayouts.NativeBlock24Item040* OffsetPastHostPacHeader(NativeLayouts.Inline8Record40* record)
    {
        return (NativeLayouts.NativeBlock24Item040*)(*(long*)record + 16L);
    }

    /// <summary>
    /// Casts the stored handle's target to the host delegate interface. This returns null before
    /// any Set and throws at the conversion after Free.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe Ixvalin.IHostPacControllerDelegate GetHostPacControllerDelegate(HostPacHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        return (Ixvalin.IHostPacControllerDelegate)gcHandle.Target;
    }

    /// <summary>
    /// Assigns the target of the existing handle and leaves the slot word unchanged.
    /// </summary>
    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static unsafe HostPacHandle* SetHostPacControllerDelegate(HostPacHandle* handle, Ixvalin.IHostPacControllerDelegate value)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Target = value;
        return handle;
    }

    /// <summary>
    /// Frees the handle, then clears the slot to 0.
    /// </summary>
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe void FreeHostPacControllerHandle(HostPacHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Allocates a null-target handle and records its value in the slot.
    /// </summary>
    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static unsafe HostPacHandle* AllocHostPacControllerHandle(HostPacHandle* handle)
    {
        global::System.IntPtr allocated = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handle = (long)allocated.ToPointer();
        return handle;
    }

    /// <summary>
    /// Leaves the release to TidyHostPacSlot.
    /// </summary>
    internal static unsafe void ReleaseHostPacSlot(NativeLayouts.NativeBlock24Slot42* slot)
    {
        TidyHostPacSlot(slot);
    }

    /// <summary>
    /// Adds nothing beyond FreeHostPacVectorBuffer.
    /// </summary>
    internal static unsafe void ReleaseHostPacStorage(NativeLayouts.HostPacVector* vector)
    {
        FreeHostPacVectorBuffer(vector);
    }

    /// <summary>
    /// Takes the buffer from the vector's first word, runs the range helper on it, and then frees
    /// the 40-byte block.
    /// </summary>
    internal static unsafe void FreeHostPacVectorBuffer(NativeLayouts.HostPacVector* vector)
    {
        DestroyHostPacRange((NativeLayouts.HostPacAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq19*)(*(long*)vector));
        DeallocateHostPacBlock((NativeLayouts.HostPacAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq19*)(*(long*)vector));
    }

    /// <summary>
    /// Frees 40 bytes and ignores the allocator.
    /// </summary>
    internal static unsafe void DeallocateHostPacBlock(NativeLayouts.HostPacAllocator* _Al, NativeLayouts.OpaqueBlock40Seq19* _Ptr)
    {
        DeallocateBytes(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies the pointer word from source to _Obj.
    /// </summary>
    internal static unsafe void CopyHostPacPointer(NativeLayouts.OpaqueBlock40Seq19** _Obj, NativeLayouts.OpaqueBlock40Seq19** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Its empty body makes it a no-op.
    /// </summary>
    internal static unsafe void ResetHostPacIterator(NativeLayouts.HostPacIterator* iterator)
    {
    }

    /// <summary>
    /// Passes the node holder on as NativeBlock069.
    /// </summary>
    internal static unsafe void ReleaseHostPacNodes(NativeLayouts.OpaqueBlock16Bytes40* nodes)
    {
        DestroyHostPacNodeSet((NativeLayouts.NativeBlock069*)nodes);
    }

    /// <summary>
    /// Returns the unsigned 64-bit maximum divided by 40.
    /// </summary>
    internal static unsafe ulong MaxCountFor40ByteHostPacElements(NativeLayouts.HostPacVector* vector)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// A nonzero guard word is freed, and zero is skipped.
    /// </summary>
    internal static unsafe void ReleaseHostPacGuard(NativeLayouts.HostPacOwner._Clear_guard* guard)
    {
        ulong pending = (ulong)(*(long*)guard);
        if (pending != 0uL)
        {
            FreeHostPacGuardBuffer(pending);
        }
    }

    /// <summary>
    /// Returns the unsigned 64-bit maximum divided by 8.
    /// </summary>
    internal static unsafe ulong MaxCountForHostPacElements8(NativeLayouts.NativeBlock24Slot42* slot)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Copies the pointer word from source to _Obj.
    /// </summary>
    internal static unsafe void CopyHostPacPointerRef(NativeLayouts.OpaqueBlock40Seq19** _Obj, NativeLayouts.OpaqueBlock40Seq19** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Casts the managed reference through source to the host delegate interface and constructs
    /// _Obj from it.
    /// </summary>
    internal static unsafe void WrapHostPacControllerDelegate(Ixvalin.IHostPacControllerDelegateCsCppImpl* _Obj, Ixvalin.IHostPacControllerDelegate* source)
    {
        ConstructHostPacControllerDelegate(_Obj, (Ixvalin.IHostPacControllerDelegate)(*(object*)source));
    }

    /// <summary>
    /// Passes the native pointer of a non-null provider to AssignPlatformCommunicationProvider. A
    /// null provider leaves cppVal untouched.
    /// </summary>
    internal static unsafe void MarshalPlatformCommunicationProvider(Ixvalin.IPlatformCommunicationProvider clrVal, NativeLayouts.PlatformCommunicationProviderPointer* cppVal)
    {
        if (clrVal is not null)
        {
            // The cast requires the CsCppImpl class, since only it supplies m_ptr, and any other
            // implementation throws InvalidCastException.
            AssignPlatformCommunicationProvider(cppVal, (NativeLayouts.PlatformCommunicationProviderPointer*)((Ixvalin.IPlatformCommunicationProviderCsCppImpl)clrVal).m_ptr);
        }
    }

    /// <summary>
    /// Does the same as the provider marshaller, but for the provider delegate, and also skips null
    /// values.
    /// </summary>
    internal static unsafe void MarshalPlatformCommunicationProviderDelegate(Ixvalin.IPlatformCommunicationProviderDelegate clrVal, NativeLayouts.PlatformCommunicationProviderDelegatePointer* cppVal)
    {
        if (clrVal is not null)
        {
            AssignPlatformCommunicationProviderDelegate(cppVal, (NativeLayouts.PlatformCommunicationProviderDelegatePointer*)((Ixvalin.IPlatformCommunicationProviderDelegateCsCppImpl)clrVal).m_ptr);
        }
    }

    /// <summary>
    /// Returns the stored pointer plus 16 bytes.
    /// </summary>
    internal static unsafe NativeLayouts.NativeBlock24Item047* OffsetPastRebootHeader(NativeLayouts.Inline8Record47* record)
    {
        return (NativeLayouts.NativeBlock24Item047*)(*(long*)record + 16L);
    }

    /// <summary>
    /// Reads the slot's handle and returns its target as the connector delegate. The slot must not
    /// have been freed.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe Ixvalin.IRebootConnectorDelegate GetRebootConnectorDelegate(RebootConnectorHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        return (Ixvalin.IRebootConnectorDelegate)gcHandle.Target;
    }

    /// <summary>
    /// Retargets the stored handle without changing the slot word.
    /// </summary>
    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static unsafe RebootConnectorHandle* SetRebootConnectorDelegate(RebootConnectorHandle* handle, Ixvalin.IRebootConnectorDelegate value)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Target = value;
        return handle;
    }

    /// <summary>
    /// Frees the handle, then zeroes the slot so it no longer holds the released value.
    /// </summary>
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe void FreeRebootConnectorHandle(RebootConnectorHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Stores a null-target handle in the slot, ready for Set.
    /// </summary>
    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static unsafe RebootConnectorHandle* AllocRebootConnectorHandle(RebootConnectorHandle* handle)
    {
        global::System.IntPtr allocated = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handle = (long)allocated.ToPointer();
        return handle;
    }

    /// <summary>
    /// Leaves the release to TidyRebootSlot.
    /// </summary>
    internal static unsafe void ReleaseRebootSlot(NativeLayouts.NativeBlock24Slot49* slot)
    {
        TidyRebootSlot(slot);
    }

    /// <summary>
    /// Adds nothing beyond FreeRebootVectorBuffer.
    /// </summary>
    internal static unsafe void ReleaseRebootStorage(NativeLayouts.RebootVector* vector)
    {
        FreeRebootVectorBuffer(vector);
    }

    /// <summary>
    /// Runs the range helper before deallocation on the buffer read from the vector's first word.
    /// </summary>
    internal static unsafe void FreeRebootVectorBuffer(NativeLayouts.RebootVector* vector)
    {
        DestroyRebootRange((NativeLayouts.RebootAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq26*)(*(long*)vector));
        DeallocateRebootBlock((NativeLayouts.RebootAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq26*)(*(long*)vector));
    }

    /// <summary>
    /// Frees 40 bytes and ignores the allocator.
    /// </summary>
    internal static unsafe void DeallocateRebootBlock(NativeLayouts.RebootAllocator* _Al, NativeLayouts.OpaqueBlock40Seq26* _Ptr)
    {
        DeallocateBytes(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies the pointer word from source to _Obj.
    /// </summary>
    internal static unsafe void CopyRebootPointer(NativeLayouts.OpaqueBlock40Seq26** _Obj, NativeLayouts.OpaqueBlock40Seq26** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Its empty body means calling it does nothing.
    /// </summary>
    internal static unsafe void ResetRebootIterator(NativeLayouts.RebootIterator* iterator)
    {
    }

    /// <summary>
    /// Passes the node holder on as NativeBlock089.
    /// </summary>
    internal static unsafe void ReleaseRebootNodes(NativeLayouts.OpaqueBlock16Bytes47* nodes)
    {
        DestroyRebootNodeSet((NativeLayouts.NativeBlock089*)nodes);
    }

    /// <summary>
    /// Returns 461168601842738790, the 40-byte element limit.
    /// </summary>
    internal static unsafe ulong MaxCountFor40ByteRebootElements(NativeLayouts.RebootVector* vector)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// Frees the pending buffer only when the guard word is nonzero.
    /// </summary>
    internal static unsafe void ReleaseRebootGuard(NativeLayouts.RebootOwner._Clear_guard* guard)
    {
        ulong pending = (ulong)(*(long*)guard);
        if (pending != 0uL)
        {
            FreeRebootGuardBuffer(pending);
        }
    }

    /// <summary>
    /// Returns 2305843009213693951, the 8-byte element limit.
    /// </summary>
    internal static unsafe ulong MaxCountForRebootElements8(NativeLayouts.NativeBlock24Slot49* slot)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Copies the pointer word from source to _Obj.
    /// </summary>
    internal static unsafe void CopyRebootPointerRef(NativeLayouts.OpaqueBlock40Seq26** _Obj, NativeLayouts.OpaqueBlock40Seq26** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Casts the managed reference to the connector delegate interface and constructs _Obj from it.
    /// </summary>
    internal static unsafe void WrapRebootConnectorDelegate(Ixvalin.IRebootConnectorDelegateCsCppImpl* _Obj, Ixvalin.IRebootConnectorDelegate* source)
    {
        ConstructRebootConnectorDelegate(_Obj, (Ixvalin.IRebootConnectorDelegate)(*(object*)source));
    }

    /// <summary>
    /// Returns the stored pointer plus 16 bytes.
    /// </summary>
    internal static unsafe NativeLayouts.NativeBlock24Item048* OffsetPastRingtoneHeader(NativeLayouts.Inline8Record48* record)
    {
        return (NativeLayouts.NativeBlock24Item048*)(*(long*)record + 16L);
    }

    /// <summary>
    /// Returns the handle's target as the provider interface, or null when it has not been set.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe Ixvalin.IRingtoneProvider GetRingtoneProvider(RingtoneProviderHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        return (Ixvalin.IRingtoneProvider)gcHandle.Target;
    }

    /// <summary>
    /// Assigns a new target to the existing handle.
    /// </summary>
    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static unsafe RingtoneProviderHandle* SetRingtoneProvider(RingtoneProviderHandle* handle, Ixvalin.IRingtoneProvider value)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Target = value;
        return handle;
    }

    /// <summary>
    /// Frees the handle, then writes 0 to the slot.
    /// </summary>
    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static unsafe void FreeRingtoneProviderHandle(RingtoneProviderHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Allocates a null-target handle and stores it in the slot.
    /// </summary>
    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static unsafe RingtoneProviderHandle* AllocRingtoneProviderHandle(RingtoneProviderHandle* handle)
    {
        global::System.IntPtr allocated = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handle = (long)allocated.ToPointer();
        return handle;
    }

    /// <summary>
    /// Leaves the release to TidyRingtoneSlot.
    /// </summary>
    internal static unsafe void ReleaseRingtoneSlot(NativeLayouts.NativeBlock24Slot50* slot)
    {
        TidyRingtoneSlot(slot);
    }

    /// <summary>
    /// Adds nothing beyond FreeRingtoneVectorBuffer.
    /// </summary>
    internal static unsafe void ReleaseRingtoneStorage(NativeLayouts.RingtoneVector* vector)
    {
        FreeRingtoneVectorBuffer(vector);
    }

    /// <summary>
    /// Runs the range helper on the buffer from the vector's first word, then frees the buffer.
    /// </summary>
    internal static unsafe void FreeRingtoneVectorBuffer(NativeLayouts.RingtoneVector* vector)
    {
        DestroyRingtoneRange((NativeLayouts.RingtoneAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq27*)(*(long*)vector));
        DeallocateRingtoneBlock((NativeLayouts.RingtoneAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq27*)(*(long*)vector));
    }

    /// <summary>
    /// Frees a fixed 40 bytes.
    /// </summary>
    internal static unsafe void DeallocateRingtoneBlock(NativeLayouts.RingtoneAllocator* _Al, NativeLayouts.OpaqueBlock40Seq27* _Ptr)
    {
        DeallocateBytes(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies the pointer word from source to _Obj.
    /// </summary>
    internal static unsafe void CopyRingtonePointer(NativeLayouts.OpaqueBlock40Seq27** _Obj, NativeLayouts.OpaqueBlock40Seq27** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Its empty body makes it a no-op.
    /// </summary>
    internal static unsafe void ResetRingtoneIterator(NativeLayouts.RingtoneIterator* iterator)
    {
    }

    /// <summary>
    /// Passes the node holder on as NativeBlock090.
    /// </summary>
    internal static unsafe void ReleaseRingtoneNodes(NativeLayouts.OpaqueBlock16Bytes48* nodes)
    {
        DestroyRingtoneNodeSet((NativeLayouts.NativeBlock090*)nodes);
    }

    /// <summary>
    /// Returns the 40-byte element limit.
    /// </summary>
    internal static unsafe ulong MaxCountFor40ByteRingtoneElements(NativeLayouts.RingtoneVector* vector)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// Frees the guard's pending buffer if its word is not zero.
    /// </summary>
    internal static unsafe void ReleaseRingtoneGuard(NativeLayouts.RingtoneOwner._Clear_guard* guard)
    {
        ulong pending = (ulong)(*(long*)guard);
        if (pending != 0uL)
        {
            FreeRingtoneGuardBuffer(pending);
        }
    }

    /// <summary>
    /// Returns the 8-byte element limit.
    /// </summary>
    internal static unsafe ulong MaxCountForRingtoneElements8(NativeLayouts.NativeBlock24Slot50* slot)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Copies the pointer word from source to _Obj.
    /// </summary>
    internal static unsafe void CopyRingtonePointerRef(NativeLayouts.OpaqueBlock40Seq27** _Obj, NativeLayouts.OpaqueBlock40Seq27** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Casts the managed reference to the provider interface and constructs _Obj from it.
    /// </summary>
    internal static unsafe void WrapRingtoneProvider(Ixvalin.IRingtoneProviderCsCppImpl* _Obj, Ixvalin.IRingtoneProvider* source)
    {
        ConstructRingtoneProvider(_Obj, (Ixvalin.IRingtoneProvider)(*(object*)source));
    }

    /// <summary>
    /// Returns the stored pointer plus 16 bytes.
    /// </summary>
    internal static unsafe NativeLayouts.NativeBlock24Item050* OffsetPastRoomsDeleteHeader(NativeLayouts.Inline8Record50* record)
    {
        return (NativeLayouts.NativeBlock24Item050*)(*(long*)record + 16L);
    }

    /// <summary>
    /// Returns the stored handle's target as the delete callback. Reading a zeroed slot throws at
    /// the conversion.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe Ixvalin.IRoomsDeleteCallback GetRoomsDeleteCallback(RoomsDeleteCallbackHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        return (Ixvalin.IRoomsDeleteCallback)gcHandle.Target;
    }

    /// <summary>
    /// Replaces the callback held by the existing handle.
    /// </summary>
    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static unsafe RoomsDeleteCallbackHandle* SetRoomsDeleteCallback(RoomsDeleteCallbackHandle* handle, Ixvalin.IRoomsDeleteCallback value)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Target = value;
        return handle;
    }

    /// <summary>
    /// Frees the handle, then clears the slot to 0.
    /// </summary>
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe void FreeRoomsDeleteCallbackHandle(RoomsDeleteCallbackHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Stores a null-target handle for a callback that Set can assign later.
    /// </summary>
    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static unsafe RoomsDeleteCallbackHandle* AllocRoomsDeleteCallbackHandle(RoomsDeleteCallbackHandle* handle)
    {
        global::System.IntPtr allocated = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handle = (long)allocated.ToPointer();
        return handle;
    }

    /// <summary>
    /// Leaves the release to TidyRoomsDeleteSlot.
    /// </summary>
    internal static unsafe void ReleaseRoomsDeleteSlot(NativeLayouts.NativeBlock24Slot52* slot)
    {
        TidyRoomsDeleteSlot(slot);
    }

    /// <summary>
    /// Adds nothing beyond FreeRoomsDeleteVectorBuffer.
    /// </summary>
    internal static unsafe void ReleaseRoomsDeleteStorage(NativeLayouts.RoomsDeleteVector* vector)
    {
        FreeRoomsDeleteVectorBuffer(vector);
    }

    /// <summary>
    /// Calls the range helper and then the deallocation, both on the buffer from the vector's first
    /// word.
    /// </summary>
    internal static unsafe void FreeRoomsDeleteVectorBuffer(NativeLayouts.RoomsDeleteVector* vector)
    {
        DestroyRoomsDeleteRange((NativeLayouts.RoomsDeleteAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq29*)(*(long*)vector));
        DeallocateRoomsDeleteBlock((NativeLayouts.RoomsDeleteAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq29*)(*(long*)vector));
    }

    /// <summary>
    /// Frees 40 bytes and ignores the allocator.
    /// </summary>
    internal static unsafe void DeallocateRoomsDeleteBlock(NativeLayouts.RoomsDeleteAllocator* _Al, NativeLayouts.OpaqueBlock40Seq29* _Ptr)
    {
        DeallocateBytes(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies the pointer word from source to _Obj.
    /// </summary>
    internal static unsafe void CopyRoomsDeletePointer(NativeLayouts.OpaqueBlock40Seq29** _Obj, NativeLayouts.OpaqueBlock40Seq29** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Its empty body leaves the iterator unchanged.
    /// </summary>
    internal static unsafe void ResetRoomsDeleteIterator(NativeLayouts.RoomsDeleteIterator* iterator)
    {
    }

    /// <summary>
    /// Passes the node holder on as NativeBlock093.
    /// </summary>
    internal static unsafe void ReleaseRoomsDeleteNodes(NativeLayouts.OpaqueBlock16Bytes50* nodes)
    {
        DestroyRoomsDeleteNodeSet((NativeLayouts.NativeBlock093*)nodes);
    }

    /// <summary>
    /// Returns the 40-byte element limit.
    /// </summary>
    internal static unsafe ulong MaxCountFor40ByteRoomsDeleteElements(NativeLayouts.RoomsDeleteVector* vector)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// Skips the free call when the guard word is zero.
    /// </summary>
    internal static unsafe void ReleaseRoomsDeleteGuard(NativeLayouts.RoomsDeleteOwner._Clear_guard* guard)
    {
        ulong pending = (ulong)(*(long*)guard);
        if (pending != 0uL)
        {
            FreeRoomsDeleteGuardBuffer(pending);
        }
    }

    /// <summary>
    /// Returns the 8-byte element limit.
    /// </summary>
    internal static unsafe ulong MaxCountForRoomsDeleteElements8(NativeLayouts.NativeBlock24Slot52* slot)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Copies the pointer word from source to _Obj.
    /// </summary>
    internal static unsafe void CopyRoomsDeletePointerRef(NativeLayouts.OpaqueBlock40Seq29** _Obj, NativeLayouts.OpaqueBlock40Seq29** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Casts the managed reference to the delete callback interface and constructs _Obj from it.
    /// </summary>
    internal static unsafe void WrapRoomsDeleteCallback(Ixvalin.IRoomsDeleteCallbackCsCppImpl* _Obj, Ixvalin.IRoomsDeleteCallback* source)
    {
        ConstructRoomsDeleteCallback(_Obj, (Ixvalin.IRoomsDeleteCallback)(*(object*)source));
    }

    /// <summary>
    /// Returns the stored pointer plus 16 bytes.
    /// </summary>
    internal static unsafe NativeLayouts.NativeBlock24Item051* OffsetPastRoomsExistHeader(NativeLayouts.Inline8Record51* record)
    {
        return (NativeLayouts.NativeBlock24Item051*)(*(long*)record + 16L);
    }

    /// <summary>
    /// Returns the handle's target as the exist-check callback, which is null until Set has been
    /// called.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe Ixvalin.IRoomsExistCheckCallback GetRoomsExistCheckCallback(RoomsExistCheckHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        return (Ixvalin.IRoomsExistCheckCallback)gcHandle.Target;
    }

    /// <summary>
    /// Retargets the existing handle to the new callback.
    /// </summary>
    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static unsafe RoomsExistCheckHandle* SetRoomsExistCheckCallback(RoomsExistCheckHandle* handle, Ixvalin.IRoomsExistCheckCallback value)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Target = value;
        return handle;
    }

    /// <summary>
    /// Frees the handle, then zeroes the slot.
    /// </summary>
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe void FreeRoomsExistCheckHandle(RoomsExistCheckHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Allocates a null-target handle and stores its value in the slot.
    /// </summary>
    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static unsafe RoomsExistCheckHandle* AllocRoomsExistCheckHandle(RoomsExistCheckHandle* handle)
    {
        global::System.IntPtr allocated = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handle = (long)allocated.ToPointer();
        return handle;
    }

    /// <summary>
    /// Leaves the release to TidyRoomsExistSlot.
    /// </summary>
    internal static unsafe void ReleaseRoomsExistSlot(NativeLayouts.NativeBlock24Slot53* slot)
    {
        TidyRoomsExistSlot(slot);
    }

    /// <summary>
    /// Adds nothing beyond FreeRoomsExistVectorBuffer.
    /// </summary>
    internal static unsafe void ReleaseRoomsExistStorage(NativeLayouts.RoomsExistVector* vector)
    {
        FreeRoomsExistVectorBuffer(vector);
    }

    /// <summary>
    /// Runs the range helper first and then frees the buffer read from the vector's first word.
    /// </summary>
    internal static unsafe void FreeRoomsExistVectorBuffer(NativeLayouts.RoomsExistVector* vector)
    {
        DestroyRoomsExistRange((NativeLayouts.RoomsExistAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq30*)(*(long*)vector));
        DeallocateRoomsExistBlock((NativeLayouts.RoomsExistAllocator*)vector, (NativeLayouts.OpaqueBlock40Seq30*)(*(long*)vector));
    }

    /// <summary>
    /// Frees a fixed 40 bytes.
    /// </summary>
    internal static unsafe void DeallocateRoomsExistBlock(NativeLayouts.RoomsExistAllocator* _Al, NativeLayouts.OpaqueBlock40Seq30* _Ptr)
    {
        DeallocateBytes(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies the pointer word from source to _Obj.
    /// </summary>
    internal static unsafe void CopyRoomsExistPointer(NativeLayouts.OpaqueBlock40Seq30** _Obj, NativeLayouts.OpaqueBlock40Seq30** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Its empty body makes it a no-op.
    /// </summary>
    internal static unsafe void ResetRoomsExistIterator(NativeLayouts.RoomsExistIterator* iterator)
    {
    }

    /// <summary>
    /// Passes the node holder on as NativeBlock094.
    /// </summary>
    internal static unsafe void ReleaseRoomsExistNodes(NativeLayouts.OpaqueBlock16Bytes51* nodes)
    {
        DestroyRoomsExistNodeSet((NativeLayouts.NativeBlock094*)nodes);
    }

    /// <summary>
    /// Returns the 40-byte element limit.
    /// </summary>
    internal static unsafe ulong MaxCountFor40ByteRoomsExistElements(NativeLayouts.RoomsExistVector* vector)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// Frees the pending buffer only when the guard word is nonzero.
    /// </summary>
    internal static unsafe void ReleaseRoomsExistGuard(NativeLayouts.RoomsExistOwner._Clear_guard* guard)
    {
        ulong pending = (ulong)(*(long*)guard);
        if (pending != 0uL)
        {
            FreeRoomsExistGuardBuffer(pending);
        }
    }

    /// <summary>
    /// Returns the 8-byte element limit.
    /// </summary>
    internal static unsafe ulong MaxCountForRoomsExistElements8(NativeLayouts.NativeBlock24Slot53* slot)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Copies the pointer word from source to _Obj.
    /// </summary>
    internal static unsafe void CopyRoomsExistPointerRef(NativeLayouts.OpaqueBlock40Seq30** _Obj, NativeLayouts.OpaqueBlock40Seq30** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Casts the managed reference to the exist-check callback interface and constructs _Obj from
    /// it.
    /// </summary>
    internal static unsafe void WrapRoomsExistCheckCallback(Ixvalin.IRoomsExistCheckCallbackCsCppImpl* _Obj, Ixvalin.IRoomsExistCheckCallback* source)
    {
        ConstructRoomsExistCheckCallback(_Obj, (Ixvalin.IRoomsExistCheckCallback)(*(object*)source));
    }

    /// <summary>
    /// Returns the stored pointer plus 16 bytes.
    /// </summary>
    internal static unsafe NativeLayouts.NativeBlock24Item052* OffsetPastRoomsFeatureHeader(NativeLayouts.Inline8Record52* record)
    {
        return (NativeLayouts.NativeBlock24Item052*)(*(long*)record + 16L);
    }

    /// <summary>
    /// Reads the stored handle value and returns its target as the feature-flag delegate. It
    /// returns null if no target has been set, and the conversion throws InvalidOperationException
    /// if the slot holds zero.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe Ixvalin.IRoomsFeatureFlagControllerDelegate GetRoomsFeatureFlagControllerDelegate(FeatureFlagDelegateHandle* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(long*)handle);
        return (Ixvalin.IRoomsFeatureFlagControllerDelegate)gcHandle.Target;
    }
}
