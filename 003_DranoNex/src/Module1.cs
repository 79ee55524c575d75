/*
 * Links native memory slots to managed objects. For each delegate kind, a set of static helpers
 * allocates a GCHandle and stores its value as a raw 8-byte word in a native slot. Later helpers
 * turn that word back into a GCHandle to set or read the managed target, and a final helper frees
 * it and zeroes the slot. Other per-kind helpers forward lists and blocks to other routines, pass
 * 40-byte nodes to jiw, copy raw pointer words, return fixed maximum sizes, and act on guards only
 * when they hold a nonzero word. A handle slot is used in order: Alloc, then Set, then any number
 * of Get calls, then Free, and every step after Alloc rebuilds the handle from the word Alloc
 * wrote.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using NativeLayouts;
using Ixvalin;

internal partial class Module1
{
    /// <summary>
    /// Frees the GCHandle whose value sits in the first 8 bytes of slot, then writes zero there so
    /// the slot no longer carries the freed value. The word is turned straight back into a GCHandle
    /// with no check, so it must be one written by AllocGcHandle and not yet freed.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void ReleaseGcHandle(VoiceInputConnectorHandle* slot)
    {
        // The stored word is widened through long into an IntPtr, and the explicit conversion
        // rebuilds the same GCHandle that Alloc produced. A zero word is rejected by that
        // conversion with InvalidOperationException.
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Free();
        *(ulong*)slot = 0uL;
    }

    /// <summary>
    /// Creates a handle with a null target and writes its value into slot as a raw ulong,
    /// overwriting whatever word was there. It returns the same slot pointer, so the call can sit
    /// inside the expression that uses the slot.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static VoiceInputConnectorHandle* AllocGcHandle(VoiceInputConnectorHandle* slot)
    {
        // GCHandle.Alloc(null) gives a normal handle that keeps nothing alive yet. Converting it
        // to IntPtr yields the value that the other helpers later read back from the slot.
        IntPtr allocated = (IntPtr)GCHandle.Alloc(null);
        *(ulong*)slot = (ulong)allocated.ToPointer();
        return slot;
    }

    /// <summary>
    /// Forwards the block unchanged to row; nothing is read or written here.
    /// </summary>
    internal unsafe static void ClearBmgStorage(NativeBlock24Slot72* block)
    {
        row(block);
    }

    /// <summary>
    /// Only delegates to ClearBmhElements, so both names have the same effect.
    /// </summary>
    internal unsafe static void ClearBmhStorage(NativeNodeList72* block)
    {
        ClearBmhElements(block);
    }

    /// <summary>
    /// Hands the pointer stored in the list's first 8 bytes to two routines in turn, with the list
    /// pointer reinterpreted as its allocator both times.
    /// </summary>
    internal unsafe static void ClearBmhElements(NativeNodeList72* block)
    {
        // rph runs first, with the allocator view and the head pointer read from the list's first
        // word.
        rph((NativeNodeAllocator72*)block, (OpaqueBlock40Seq49*)(*(long*)block));
        // The first word is read again here, after rph has returned, so whatever it holds at that
        // moment is what DeallocateBmlBlock receives. The node is handed over last, after rph is
        // finished with it.
        DeallocateBmlBlock((NativeNodeAllocator72*)block, (OpaqueBlock40Seq49*)(*(long*)block));
    }

    /// <summary>
    /// The allocator argument is never used; only the node pointer and the fixed size reach jiw.
    /// </summary>
    internal unsafe static void DeallocateBmlBlock(NativeNodeAllocator72* _Al, OpaqueBlock40Seq49* _Ptr)
    {
        // Every Deallocate...Block helper in this class passes this same size of 40 with its node
        // pointer.
        jiw(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies one 8-byte pointer value from source into _Obj. The node it points to is not copied,
    /// so afterwards both locations refer to the same node.
    /// </summary>
    internal unsafe static void CopyBmjPointer(OpaqueBlock40Seq49** _Obj, OpaqueBlock40Seq49** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// The body is empty, so calling it leaves the block exactly as it was.
    /// </summary>
    internal unsafe static void ResetBmnState(NativeEmptyState72* block)
    { }

    /// <summary>
    /// The cast to NativeBlock131 changes only the pointer type, not the memory, before the block
    /// is passed to rpz.
    /// </summary>
    internal unsafe static void ClearBmcStorage(OpaqueBlock16Bytes70* block)
    {
        rpz((NativeBlock131*)block);
    }

    /// <summary>
    /// Returns a fixed constant whatever the list holds. The argument is never dereferenced, so
    /// even null is accepted.
    /// </summary>
    internal unsafe static ulong GetBmhMaxSize(NativeNodeList72* block)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// Reads the guard's first word and passes it to rqg only when it is nonzero. A guard whose
    /// word is zero is left alone.
    /// </summary>
    internal unsafe static void ReleaseBmaGuard(NativeGuardOwner72._Clear_guard* guard)
    {
        ulong owned = *(ulong*)guard;
        // Zero means nothing to hand on: owned = 0 skips the call, and any other value goes to rqg
        // as is.
        if (owned != 0uL)
        {
            rqg(owned);
        }
    }

    /// <summary>
    /// Also a constant that ignores its argument, but its value differs from GetBmhMaxSize, so the
    /// two kinds report different limits.
    /// </summary>
    internal unsafe static ulong GetBmgMaxSize(NativeBlock24Slot72* block)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Does the same raw 8-byte copy as CopyBmjPointer and leaves source untouched.
    /// </summary>
    internal unsafe static void CopyBmjPointerRef(OpaqueBlock40Seq49** _Obj, OpaqueBlock40Seq49** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// Reads a managed reference from the memory source points to, casts it to
    /// IVoiceInputConnectorDelegate, and passes it with _Obj to roc. If the object does not
    /// implement that interface, the cast throws before roc runs; a null reference passes through
    /// as null.
    /// </summary>
    internal unsafe static void SetVoiceInputConnectorDelegateHandle(IVoiceInputConnectorDelegateCsCppImpl* _Obj, IVoiceInputConnectorDelegate* source)
    {
        // Dereferencing source as object* treats it as the address of a reference field, so it
        // must point at managed reference storage rather than a native struct.
        roc(_Obj, (IVoiceInputConnectorDelegate)(*(object*)source));
    }

    /// <summary>
    /// Takes the address stored in the block's first 8 bytes and steps 16 bytes past it; a stored
    /// 0x1000 gives 0x1010. Only arithmetic happens here, and nothing at the result is read.
    /// </summary>
    internal unsafe static NativeBlock24Item071* GetBncDataOffset(Inline8Record71* block)
    {
        // The 16-byte step is fixed, so the item data must begin exactly 16 bytes after the stored
        // address.
        return (NativeBlock24Item071*)(*(long*)block + 16L);
    }

    /// <summary>
    /// Rebuilds the handle from the slot word and casts its target to
    /// IVoiceInputControllerDelegate. Until SetVoiceInputControllerDelegate runs, the target is
    /// still the null given at allocation, so this returns null.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IVoiceInputControllerDelegate GetVoiceInputControllerDelegate(VoiceInputControllerHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        // Casting a null target to an interface gives null without an exception. A target of
        // another type throws InvalidCastException.
        return (IVoiceInputControllerDelegate)gcHandle.Target;
    }

    /// <summary>
    /// Replaces the handle's target in place and returns slot for chaining. The handle value in the
    /// slot stays the same, so native code holding the slot sees the same word while the managed
    /// object behind it changes.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static VoiceInputControllerHandle* SetVoiceInputControllerDelegate(VoiceInputControllerHandle* slot, IVoiceInputControllerDelegate target)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        // Assigning Target keeps target reachable for as long as the handle lives. Assigning null
        // drops that reference without freeing the handle.
        gcHandle.Target = target;
        return slot;
    }

    /// <summary>
    /// Follows the release order of ReleaseGcHandle for a controller slot: free first, then zero
    /// the word. A second call on the same slot finds zero, which the GCHandle conversion rejects.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeVoiceInputControllerHandle(VoiceInputControllerHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Free();
        *(ulong*)slot = 0uL;
    }

    /// <summary>
    /// This must run before Get, Set or Free on the same controller slot, because they all rebuild
    /// the handle from the word written here.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static VoiceInputControllerHandle* AllocVoiceInputControllerHandle(VoiceInputControllerHandle* slot)
    {
        IntPtr allocated = (IntPtr)GCHandle.Alloc(null);
        *(ulong*)slot = (ulong)allocated.ToPointer();
        return slot;
    }

    /// <summary>
    /// Passes the block unchanged to rsf.
    /// </summary>
    internal unsafe static void ClearBnfStorage(NativeBlock24Slot73* block)
    {
        rsf(block);
    }

    /// <summary>
    /// Thin forwarder to ClearBngElements.
    /// </summary>
    internal unsafe static void ClearBngStorage(NativeNodeList73* block)
    {
        ClearBngElements(block);
    }

    /// <summary>
    /// Follows the two-step order of ClearBmhElements, using rsq and then DeallocateBnkBlock. The
    /// head word is read again between the steps.
    /// </summary>
    internal unsafe static void ClearBngElements(NativeNodeList73* block)
    {
        rsq((NativeNodeAllocator73*)block, (OpaqueBlock40Seq50*)(*(long*)block));
        DeallocateBnkBlock((NativeNodeAllocator73*)block, (OpaqueBlock40Seq50*)(*(long*)block));
    }

    /// <summary>
    /// _Al is ignored; the node goes to jiw with the 40-byte size.
    /// </summary>
    internal unsafe static void DeallocateBnkBlock(NativeNodeAllocator73* _Al, OpaqueBlock40Seq50* _Ptr)
    {
        jiw(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies an 8-byte pointer. The old value at _Obj is overwritten and nothing is done with it.
    /// </summary>
    internal unsafe static void CopyBniPointer(OpaqueBlock40Seq50** _Obj, OpaqueBlock40Seq50** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// No-op; the block is not touched.
    /// </summary>
    internal unsafe static void ResetBnmState(NativeEmptyState73* block)
    { }

    /// <summary>
    /// Passes the block to rti under the NativeBlock133 view.
    /// </summary>
    internal unsafe static void ClearBnbStorage(OpaqueBlock16Bytes71* block)
    {
        rti((NativeBlock133*)block);
    }

    /// <summary>
    /// Returns the same fixed value as GetBmhMaxSize, whatever the list contains.
    /// </summary>
    internal unsafe static ulong GetBngMaxSize(NativeNodeList73* block)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// Calls rtp with the guard's word unless that word is zero.
    /// </summary>
    internal unsafe static void ReleaseBmzGuard(NativeGuardOwner73._Clear_guard* guard)
    {
        ulong owned = *(ulong*)guard;
        if (owned != 0uL)
        {
            rtp(owned);
        }
    }

    /// <summary>
    /// Returns the same fixed value as GetBmgMaxSize; the block is not read.
    /// </summary>
    internal unsafe static ulong GetBnfMaxSize(NativeBlock24Slot73* block)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Identical in effect to CopyBniPointer.
    /// </summary>
    internal unsafe static void CopyBniPointerRef(OpaqueBlock40Seq50** _Obj, OpaqueBlock40Seq50** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// Casts the referenced object to IVoiceInputControllerDelegate and passes it with _Obj to rro.
    /// An object of the wrong type throws before rro is reached.
    /// </summary>
    internal unsafe static void SetVoiceInputControllerDelegateHandle(IVoiceInputControllerDelegateCsCppImpl* _Obj, IVoiceInputControllerDelegate* source)
    {
        rro(_Obj, (IVoiceInputControllerDelegate)(*(object*)source));
    }

    /// <summary>
    /// Adds 16 to the address in the first word; for example, 0x2000 becomes 0x2010.
    /// </summary>
    internal unsafe static NativeBlock24Item033* GetBoeDataOffset(Inline8Record33* block)
    {
        return (NativeBlock24Item033*)(*(long*)block + 16L);
    }

    /// <summary>
    /// Follows the read path of GetVoiceInputControllerDelegate for breakout room slots. The result
    /// reflects the last SetBreakoutRoomDelegate call on the slot.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IBreakoutRoomViewModelControllerDelegate GetBreakoutRoomDelegate(BreakoutRoomDelegateHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        return (IBreakoutRoomViewModelControllerDelegate)gcHandle.Target;
    }

    /// <summary>
    /// Swaps the target; the handle value written by AllocBreakoutRoomHandle stays in the slot
    /// unchanged.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static BreakoutRoomDelegateHandle* SetBreakoutRoomDelegate(BreakoutRoomDelegateHandle* slot, IBreakoutRoomViewModelControllerDelegate target)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Target = target;
        return slot;
    }

    /// <summary>
    /// Zero is written only after Free returns, so if Free throws, the slot keeps its old word.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeBreakoutRoomHandle(BreakoutRoomDelegateHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Free();
        *(ulong*)slot = 0uL;
    }

    /// <summary>
    /// Writes a new empty handle into the slot by plain overwrite. A slot that already holds a live
    /// handle has to go through FreeBreakoutRoomHandle first.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static BreakoutRoomDelegateHandle* AllocBreakoutRoomHandle(BreakoutRoomDelegateHandle* slot)
    {
        IntPtr allocated = (IntPtr)GCHandle.Alloc(null);
        *(ulong*)slot = (ulong)allocated.ToPointer();
        return slot;
    }

    /// <summary>
    /// Forwards the block to rvq.
    /// </summary>
    internal unsafe static void ClearBohStorage(NativeBlock24Slot35* block)
    {
        rvq(block);
    }

    /// <summary>
    /// Forwards the list to ClearBoiElements.
    /// </summary>
    internal unsafe static void ClearBoiStorage(NativeNodeList35* block)
    {
        ClearBoiElements(block);
    }

    /// <summary>
    /// Calls rwb and then DeallocateBomBlock, each with the head pointer read from the list's first
    /// word at the time of the call.
    /// </summary>
    internal unsafe static void ClearBoiElements(NativeNodeList35* block)
    {
        rwb((NativeNodeAllocator35*)block, (OpaqueBlock40Seq12*)(*(long*)block));
        DeallocateBomBlock((NativeNodeAllocator35*)block, (OpaqueBlock40Seq12*)(*(long*)block));
    }

    /// <summary>
    /// Passes the node pointer and 40 to jiw; _Al is unused.
    /// </summary>
    internal unsafe static void DeallocateBomBlock(NativeNodeAllocator35* _Al, OpaqueBlock40Seq12* _Ptr)
    {
        jiw(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies the 8-byte pointer word from source to _Obj.
    /// </summary>
    internal unsafe static void CopyBokPointer(OpaqueBlock40Seq12** _Obj, OpaqueBlock40Seq12** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// Does nothing.
    /// </summary>
    internal unsafe static void ResetBooState(NativeEmptyState35* block)
    { }

    /// <summary>
    /// Reinterprets the block as NativeBlock053 and passes it to rwt.
    /// </summary>
    internal unsafe static void ClearBodStorage(OpaqueBlock16Bytes33* block)
    {
        rwt((NativeBlock053*)block);
    }

    /// <summary>
    /// Returns a constant; the list argument is never read.
    /// </summary>
    internal unsafe static ulong GetBoiMaxSize(NativeNodeList35* block)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// Passes a nonzero word to rxa; a zero word skips the call.
    /// </summary>
    internal unsafe static void ReleaseBobGuard(NativeGuardOwner35._Clear_guard* guard)
    {
        ulong owned = *(ulong*)guard;
        if (owned != 0uL)
        {
            rxa(owned);
        }
    }

    /// <summary>
    /// Returns a constant; the block is never read.
    /// </summary>
    internal unsafe static ulong GetBohMaxSize(NativeBlock24Slot35* block)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Performs the same raw copy as CopyBokPointer.
    /// </summary>
    internal unsafe static void CopyBokPointerRef(OpaqueBlock40Seq12** _Obj, OpaqueBlock40Seq12** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// Casts the reference stored at source to IBreakoutRoomViewModelControllerDelegate before
    /// passing it to rva.
    /// </summary>
    internal unsafe static void SetBreakoutRoomDelegateHandle(IBreakoutRoomViewModelControllerDelegateCsCppImpl* _Obj, IBreakoutRoomViewModelControllerDelegate* source)
    {
        rva(_Obj, (IBreakoutRoomViewModelControllerDelegate)(*(object*)source));
    }

    /// <summary>
    /// Returns the stored first-word address plus 16.
    /// </summary>
    internal unsafe static NativeBlock24Item034* GetBphDataOffset(Inline8Record34* block)
    {
        return (NativeBlock24Item034*)(*(long*)block + 16L);
    }

    /// <summary>
    /// Returns the common provider handle's current target, or null if no target has been set since
    /// allocation.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static ICommonProviderControllerDelegate GetCommonProviderDelegate(CommonProviderDelegateHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        return (ICommonProviderControllerDelegate)gcHandle.Target;
    }

    /// <summary>
    /// Changes only the target; the slot word written by AllocCommonProviderHandle is kept.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static CommonProviderDelegateHandle* SetCommonProviderDelegate(CommonProviderDelegateHandle* slot, ICommonProviderControllerDelegate target)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Target = target;
        return slot;
    }

    /// <summary>
    /// Frees the common provider handle and then zeroes the slot word.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeCommonProviderHandle(CommonProviderDelegateHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Free();
        *(ulong*)slot = 0uL;
    }

    /// <summary>
    /// Allocates an empty handle for a common provider slot and returns that same slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static CommonProviderDelegateHandle* AllocCommonProviderHandle(CommonProviderDelegateHandle* slot)
    {
        IntPtr allocated = (IntPtr)GCHandle.Alloc(null);
        *(ulong*)slot = (ulong)allocated.ToPointer();
        return slot;
    }

    /// <summary>
    /// Forwards the block to rza.
    /// </summary>
    internal unsafe static void ClearBpkStorage(NativeBlock24Slot36* block)
    {
        rza(block);
    }

    /// <summary>
    /// Forwards the list to ClearBplElements.
    /// </summary>
    internal unsafe static void ClearBplStorage(NativeNodeList36* block)
    {
        ClearBplElements(block);
    }

    /// <summary>
    /// rzl runs before DeallocateBppBlock, and the list's first word is read separately for each.
    /// </summary>
    internal unsafe static void ClearBplElements(NativeNodeList36* block)
    {
        rzl((NativeNodeAllocator36*)block, (OpaqueBlock40Seq13*)(*(long*)block));
        DeallocateBppBlock((NativeNodeAllocator36*)block, (OpaqueBlock40Seq13*)(*(long*)block));
    }

    /// <summary>
    /// Releases a single node through jiw with size 40.
    /// </summary>
    internal unsafe static void DeallocateBppBlock(NativeNodeAllocator36* _Al, OpaqueBlock40Seq13* _Ptr)
    {
        jiw(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies the pointer word only, not the node behind it.
    /// </summary>
    internal unsafe static void CopyBpnPointer(OpaqueBlock40Seq13** _Obj, OpaqueBlock40Seq13** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// Empty body.
    /// </summary>
    internal unsafe static void ResetBprState(NativeEmptyState36* block)
    { }

    /// <summary>
    /// Passes the block to sad as NativeBlock055.
    /// </summary>
    internal unsafe static void ClearBpgStorage(OpaqueBlock16Bytes34* block)
    {
        sad((NativeBlock055*)block);
    }

    /// <summary>
    /// Returns a fixed value that is independent of the argument.
    /// </summary>
    internal unsafe static ulong GetBplMaxSize(NativeNodeList36* block)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// Calls sak only for a nonzero guard word.
    /// </summary>
    internal unsafe static void ReleaseBpeGuard(NativeGuardOwner36._Clear_guard* guard)
    {
        ulong owned = *(ulong*)guard;
        if (owned != 0uL)
        {
            sak(owned);
        }
    }

    /// <summary>
    /// Returns a fixed value that is independent of the argument.
    /// </summary>
    internal unsafe static ulong GetBpkMaxSize(NativeBlock24Slot36* block)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Matches CopyBpnPointer.
    /// </summary>
    internal unsafe static void CopyBpnPointerRef(OpaqueBlock40Seq13** _Obj, OpaqueBlock40Seq13** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// Casts to ICommonProviderControllerDelegate, then calls ryl with _Obj.
    /// </summary>
    internal unsafe static void SetCommonProviderDelegateHandle(ICommonProviderControllerDelegateCsCppImpl* _Obj, ICommonProviderControllerDelegate* source)
    {
        ryl(_Obj, (ICommonProviderControllerDelegate)(*(object*)source));
    }

    /// <summary>
    /// Returns the address in the block's first word plus 16.
    /// </summary>
    internal unsafe static NativeBlock24Item035* GetBqlDataOffset(Inline8Record35* block)
    {
        return (NativeBlock24Item035*)(*(long*)block + 16L);
    }

    /// <summary>
    /// Reads the connector paircode target through the rebuilt GCHandle, giving null before any
    /// target is set.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IConnectorPaircodeViewModelControllerDelegate GetConnectorPaircodeDelegate(ConnectorPaircodeDelegateHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        return (IConnectorPaircodeViewModelControllerDelegate)gcHandle.Target;
    }

    /// <summary>
    /// Retargets the existing handle and returns slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static ConnectorPaircodeDelegateHandle* SetConnectorPaircodeDelegate(ConnectorPaircodeDelegateHandle* slot, IConnectorPaircodeViewModelControllerDelegate target)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Target = target;
        return slot;
    }

    /// <summary>
    /// Frees, then clears the slot word to zero.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeConnectorPaircodeHandle(ConnectorPaircodeDelegateHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Free();
        *(ulong*)slot = 0uL;
    }

    /// <summary>
    /// Stores a fresh handle with a null target in the connector paircode slot.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static ConnectorPaircodeDelegateHandle* AllocConnectorPaircodeHandle(ConnectorPaircodeDelegateHandle* slot)
    {
        IntPtr allocated = (IntPtr)GCHandle.Alloc(null);
        *(ulong*)slot = (ulong)allocated.ToPointer();
        return slot;
    }

    /// <summary>
    /// Forwards the block to sco.
    /// </summary>
    internal unsafe static void ClearBqoStorage(NativeBlock24Slot37* block)
    {
        sco(block);
    }

    /// <summary>
    /// Forwards the list to ClearBqpElements.
    /// </summary>
    internal unsafe static void ClearBqpStorage(NativeNodeList37* block)
    {
        ClearBqpElements(block);
    }

    /// <summary>
    /// Calls scz first, then DeallocateBqtBlock, each with the head pointer taken from the list's
    /// first word.
    /// </summary>
    internal unsafe static void ClearBqpElements(NativeNodeList37* block)
    {
        scz((NativeNodeAllocator37*)block, (OpaqueBlock40Seq14*)(*(long*)block));
        DeallocateBqtBlock((NativeNodeAllocator37*)block, (OpaqueBlock40Seq14*)(*(long*)block));
    }

    /// <summary>
    /// Passes the node to jiw with size 40.
    /// </summary>
    internal unsafe static void DeallocateBqtBlock(NativeNodeAllocator37* _Al, OpaqueBlock40Seq14* _Ptr)
    {
        jiw(_Ptr, 40uL);
    }

    /// <summary>
    /// Duplicates the pointer word from source into _Obj.
    /// </summary>
    internal unsafe static void CopyBqrPointer(OpaqueBlock40Seq14** _Obj, OpaqueBlock40Seq14** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// No effect.
    /// </summary>
    internal unsafe static void ResetBqvState(NativeEmptyState37* block)
    { }

    /// <summary>
    /// Passes the block to sdr as NativeBlock057.
    /// </summary>
    internal unsafe static void ClearBqkStorage(OpaqueBlock16Bytes35* block)
    {
        sdr((NativeBlock057*)block);
    }

    /// <summary>
    /// Returns the same constant as the other node-list getters.
    /// </summary>
    internal unsafe static ulong GetBqpMaxSize(NativeNodeList37* block)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// A zero guard word skips sdy.
    /// </summary>
    internal unsafe static void ReleaseBqiGuard(NativeGuardOwner37._Clear_guard* guard)
    {
        ulong owned = *(ulong*)guard;
        if (owned != 0uL)
        {
            sdy(owned);
        }
    }

    /// <summary>
    /// Returns the same constant as the other 24-slot getters.
    /// </summary>
    internal unsafe static ulong GetBqoMaxSize(NativeBlock24Slot37* block)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Matches CopyBqrPointer.
    /// </summary>
    internal unsafe static void CopyBqrPointerRef(OpaqueBlock40Seq14** _Obj, OpaqueBlock40Seq14** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// Casts to IConnectorPaircodeViewModelControllerDelegate and forwards the result to sbs.
    /// </summary>
    internal unsafe static void SetConnectorPaircodeDelegateHandle(IConnectorPaircodeViewModelControllerDelegateCsCppImpl* _Obj, IConnectorPaircodeViewModelControllerDelegate* source)
    {
        sbs(_Obj, (IConnectorPaircodeViewModelControllerDelegate)(*(object*)source));
    }

    /// <summary>
    /// Returns the first-word address plus 16.
    /// </summary>
    internal unsafe static NativeBlock24Item036* GetBrlDataOffset(Inline8Record36* block)
    {
        return (NativeBlock24Item036*)(*(long*)block + 16L);
    }

    /// <summary>
    /// Gets the connector statistics target from the slot's handle, which is null until it has been
    /// set.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IConnectorStatisticsControllerDelegate GetConnectorStatisticsDelegate(ConnectorStatisticsDelegateHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        return (IConnectorStatisticsControllerDelegate)gcHandle.Target;
    }

    /// <summary>
    /// Sets the target on the connector statistics handle in place.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static ConnectorStatisticsDelegateHandle* SetConnectorStatisticsDelegate(ConnectorStatisticsDelegateHandle* slot, IConnectorStatisticsControllerDelegate target)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Target = target;
        return slot;
    }

    /// <summary>
    /// Releases the handle and resets the slot word to zero.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeConnectorStatisticsHandle(ConnectorStatisticsDelegateHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Free();
        *(ulong*)slot = 0uL;
    }

    /// <summary>
    /// Begins the connector statistics slot's lifetime with an empty handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static ConnectorStatisticsDelegateHandle* AllocConnectorStatisticsHandle(ConnectorStatisticsDelegateHandle* slot)
    {
        IntPtr allocated = (IntPtr)GCHandle.Alloc(null);
        *(ulong*)slot = (ulong)allocated.ToPointer();
        return slot;
    }

    /// <summary>
    /// Forwards the block to sfu.
    /// </summary>
    internal unsafe static void ClearBroStorage(NativeBlock24Slot38* block)
    {
        sfu(block);
    }

    /// <summary>
    /// Forwards the list to ClearBrpElements.
    /// </summary>
    internal unsafe static void ClearBrpStorage(NativeNodeList38* block)
    {
        ClearBrpElements(block);
    }

    /// <summary>
    /// Calls sgf first, then DeallocateBrvBlock, using the head pointer from the list's first word.
    /// </summary>
    internal unsafe static void ClearBrpElements(NativeNodeList38* block)
    {
        sgf((NativeNodeAllocator38*)block, (OpaqueBlock40Seq15*)(*(long*)block));
        DeallocateBrvBlock((NativeNodeAllocator38*)block, (OpaqueBlock40Seq15*)(*(long*)block));
    }

    /// <summary>
    /// Releases a single node through jiw with size 40.
    /// </summary>
    internal unsafe static void DeallocateBrvBlock(NativeNodeAllocator38* _Al, OpaqueBlock40Seq15* _Ptr)
    {
        jiw(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies the pointer word from source into _Obj.
    /// </summary>
    internal unsafe static void CopyBrtPointer(OpaqueBlock40Seq15** _Obj, OpaqueBlock40Seq15** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// Intentionally empty; no state changes.
    /// </summary>
    internal unsafe static void ResetBrxState(NativeEmptyState38* block)
    { }

    /// <summary>
    /// Passes the block to sgx as NativeBlock059.
    /// </summary>
    internal unsafe static void ClearBrkStorage(OpaqueBlock16Bytes36* block)
    {
        sgx((NativeBlock059*)block);
    }

    /// <summary>
    /// Returns the fixed node-list constant.
    /// </summary>
    internal unsafe static ulong GetBrpMaxSize(NativeNodeList38* block)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// Calls she only for a nonzero word.
    /// </summary>
    internal unsafe static void ReleaseBriGuard(NativeGuardOwner38._Clear_guard* guard)
    {
        ulong owned = *(ulong*)guard;
        if (owned != 0uL)
        {
            she(owned);
        }
    }

    /// <summary>
    /// Returns the fixed 24-slot constant.
    /// </summary>
    internal unsafe static ulong GetBroMaxSize(NativeBlock24Slot38* block)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Matches CopyBrtPointer.
    /// </summary>
    internal unsafe static void CopyBrtPointerRef(OpaqueBlock40Seq15** _Obj, OpaqueBlock40Seq15** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// Casts to IConnectorStatisticsControllerDelegate, then calls sfe.
    /// </summary>
    internal unsafe static void SetConnectorStatisticsDelegateHandle(IConnectorStatisticsControllerDelegateCsCppImpl* _Obj, IConnectorStatisticsControllerDelegate* source)
    {
        sfe(_Obj, (IConnectorStatisticsControllerDelegate)(*(object*)source));
    }

    /// <summary>
    /// Returns the address in the first word, advanced by 16.
    /// </summary>
    internal unsafe static NativeBlock24Item039* GetBucDataOffset(Inline8Record39* block)
    {
        return (NativeBlock24Item039*)(*(long*)block + 16L);
    }

    /// <summary>
    /// Returns the emoji picker target, or null if none has been assigned yet.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IEmojiPickerViewModelControllerDelegate GetEmojiPickerDelegate(EmojiPickerDelegateHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        return (IEmojiPickerViewModelControllerDelegate)gcHandle.Target;
    }

    /// <summary>
    /// Updates the emoji picker handle's target and returns the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static EmojiPickerDelegateHandle* SetEmojiPickerDelegate(EmojiPickerDelegateHandle* slot, IEmojiPickerViewModelControllerDelegate target)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Target = target;
        return slot;
    }

    /// <summary>
    /// Frees the emoji picker handle and then zeroes the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeEmojiPickerHandle(EmojiPickerDelegateHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Free();
        *(ulong*)slot = 0uL;
    }

    /// <summary>
    /// Allocates the empty emoji picker handle and records its value in the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static EmojiPickerDelegateHandle* AllocEmojiPickerHandle(EmojiPickerDelegateHandle* slot)
    {
        IntPtr allocated = (IntPtr)GCHandle.Alloc(null);
        *(ulong*)slot = (ulong)allocated.ToPointer();
        return slot;
    }

    /// <summary>
    /// Forwards the block to slm.
    /// </summary>
    internal unsafe static void ClearBufStorage(NativeBlock24Slot41* block)
    {
        slm(block);
    }

    /// <summary>
    /// Forwards the list to ClearBugElements.
    /// </summary>
    internal unsafe static void ClearBugStorage(NativeNodeList41* block)
    {
        ClearBugElements(block);
    }

    /// <summary>
    /// slx runs before DeallocateBukBlock; each receives the list's first-word pointer.
    /// </summary>
    internal unsafe static void ClearBugElements(NativeNodeList41* block)
    {
        slx((NativeNodeAllocator41*)block, (OpaqueBlock40Seq18*)(*(long*)block));
        DeallocateBukBlock((NativeNodeAllocator41*)block, (OpaqueBlock40Seq18*)(*(long*)block));
    }

    /// <summary>
    /// Sends the node to jiw with size 40.
    /// </summary>
    internal unsafe static void DeallocateBukBlock(NativeNodeAllocator41* _Al, OpaqueBlock40Seq18* _Ptr)
    {
        jiw(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies an 8-byte pointer.
    /// </summary>
    internal unsafe static void CopyBuiPointer(OpaqueBlock40Seq18** _Obj, OpaqueBlock40Seq18** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// No-op.
    /// </summary>
    internal unsafe static void ResetBumState(NativeEmptyState41* block)
    { }

    /// <summary>
    /// Passes the block to smp as NativeBlock067.
    /// </summary>
    internal unsafe static void ClearBubStorage(OpaqueBlock16Bytes39* block)
    {
        smp((NativeBlock067*)block);
    }

    /// <summary>
    /// Returns a constant; the list is not read.
    /// </summary>
    internal unsafe static ulong GetBugMaxSize(NativeNodeList41* block)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// Forwards a nonzero guard word to smw.
    /// </summary>
    internal unsafe static void ReleaseBtxGuard(NativeGuardOwner41._Clear_guard* guard)
    {
        ulong owned = *(ulong*)guard;
        if (owned != 0uL)
        {
            smw(owned);
        }
    }

    /// <summary>
    /// Returns a constant; the block is not read.
    /// </summary>
    internal unsafe static ulong GetBufMaxSize(NativeBlock24Slot41* block)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Matches CopyBuiPointer.
    /// </summary>
    internal unsafe static void CopyBuiPointerRef(OpaqueBlock40Seq18** _Obj, OpaqueBlock40Seq18** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// Casts to IEmojiPickerViewModelControllerDelegate and passes the result to skv.
    /// </summary>
    internal unsafe static void SetEmojiPickerDelegateHandle(IEmojiPickerViewModelControllerDelegateCsCppImpl* _Obj, IEmojiPickerViewModelControllerDelegate* source)
    {
        skv(_Obj, (IEmojiPickerViewModelControllerDelegate)(*(object*)source));
    }

    /// <summary>
    /// Passes this differently typed 24-byte block straight to snu.
    /// </summary>
    internal unsafe static void ClearButStorage(Block24_02* block)
    {
        snu(block);
    }

    /// <summary>
    /// Returns the stored address plus 16.
    /// </summary>
    internal unsafe static NativeBlock24Item037* GetBvfDataOffset(Inline8Record37* block)
    {
        return (NativeBlock24Item037*)(*(long*)block + 16L);
    }

    /// <summary>
    /// Reads the debug setting target from the handle in the slot.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IDebugSettingViewModelControllerDelegate GetDebugSettingDelegate(DebugSettingDelegateHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        return (IDebugSettingViewModelControllerDelegate)gcHandle.Target;
    }

    /// <summary>
    /// Changes the debug setting handle's target without touching the slot word.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static DebugSettingDelegateHandle* SetDebugSettingDelegate(DebugSettingDelegateHandle* slot, IDebugSettingViewModelControllerDelegate target)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Target = target;
        return slot;
    }

    /// <summary>
    /// Frees the handle, then zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeDebugSettingHandle(DebugSettingDelegateHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Free();
        *(ulong*)slot = 0uL;
    }

    /// <summary>
    /// Puts a new null-target handle in the debug setting slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static DebugSettingDelegateHandle* AllocDebugSettingHandle(DebugSettingDelegateHandle* slot)
    {
        IntPtr allocated = (IntPtr)GCHandle.Alloc(null);
        *(ulong*)slot = (ulong)allocated.ToPointer();
        return slot;
    }

    /// <summary>
    /// Forwards the block to sph.
    /// </summary>
    internal unsafe static void ClearBviStorage(NativeBlock24Slot39* block)
    {
        sph(block);
    }

    /// <summary>
    /// Forwards the list to ClearBvjElements.
    /// </summary>
    internal unsafe static void ClearBvjStorage(NativeNodeList39* block)
    {
        ClearBvjElements(block);
    }

    /// <summary>
    /// Calls sps and then DeallocateBvnBlock, in that order, on the list's head pointer.
    /// </summary>
    internal unsafe static void ClearBvjElements(NativeNodeList39* block)
    {
        sps((NativeNodeAllocator39*)block, (OpaqueBlock40Seq16*)(*(long*)block));
        DeallocateBvnBlock((NativeNodeAllocator39*)block, (OpaqueBlock40Seq16*)(*(long*)block));
    }

    /// <summary>
    /// Releases the node through jiw with size 40.
    /// </summary>
    internal unsafe static void DeallocateBvnBlock(NativeNodeAllocator39* _Al, OpaqueBlock40Seq16* _Ptr)
    {
        jiw(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies the pointer word.
    /// </summary>
    internal unsafe static void CopyBvlPointer(OpaqueBlock40Seq16** _Obj, OpaqueBlock40Seq16** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// Empty.
    /// </summary>
    internal unsafe static void ResetBvpState(NativeEmptyState39* block)
    { }

    /// <summary>
    /// Passes the block to sqk as NativeBlock062.
    /// </summary>
    internal unsafe static void ClearBveStorage(OpaqueBlock16Bytes37* block)
    {
        sqk((NativeBlock062*)block);
    }

    /// <summary>
    /// Returns the node-list constant regardless of contents.
    /// </summary>
    internal unsafe static ulong GetBvjMaxSize(NativeNodeList39* block)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// Passes a nonzero word to sqr; a zero word is ignored.
    /// </summary>
    internal unsafe static void ReleaseBvcGuard(NativeGuardOwner39._Clear_guard* guard)
    {
        ulong owned = *(ulong*)guard;
        if (owned != 0uL)
        {
            sqr(owned);
        }
    }

    /// <summary>
    /// Returns the 24-slot constant regardless of contents.
    /// </summary>
    internal unsafe static ulong GetBviMaxSize(NativeBlock24Slot39* block)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Matches CopyBvlPointer.
    /// </summary>
    internal unsafe static void CopyBvlPointerRef(OpaqueBlock40Seq16** _Obj, OpaqueBlock40Seq16** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// Casts to IDebugSettingViewModelControllerDelegate before calling sol.
    /// </summary>
    internal unsafe static void SetDebugSettingDelegateHandle(IDebugSettingViewModelControllerDelegateCsCppImpl* _Obj, IDebugSettingViewModelControllerDelegate* source)
    {
        sol(_Obj, (IDebugSettingViewModelControllerDelegate)(*(object*)source));
    }

    /// <summary>
    /// Returns the first-word address plus 16.
    /// </summary>
    internal unsafe static NativeBlock24Item038* GetBwcDataOffset(Inline8Record38* block)
    {
        return (NativeBlock24Item038*)(*(long*)block + 16L);
    }

    /// <summary>
    /// Returns the dynamic brand target via the handle stored in the slot.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IDynamicBrandControllerDelegate GetDynamicBrandDelegate(DynamicBrandDelegateHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        return (IDynamicBrandControllerDelegate)gcHandle.Target;
    }

    /// <summary>
    /// Retargets the dynamic brand handle; the slot word stays the same.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static DynamicBrandDelegateHandle* SetDynamicBrandDelegate(DynamicBrandDelegateHandle* slot, IDynamicBrandControllerDelegate target)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Target = target;
        return slot;
    }

    /// <summary>
    /// Frees the dynamic brand handle, then writes zero to the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeDynamicBrandHandle(DynamicBrandDelegateHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Free();
        *(ulong*)slot = 0uL;
    }

    /// <summary>
    /// Allocates the empty dynamic brand handle and returns the slot.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static DynamicBrandDelegateHandle* AllocDynamicBrandHandle(DynamicBrandDelegateHandle* slot)
    {
        IntPtr allocated = (IntPtr)GCHandle.Alloc(null);
        *(ulong*)slot = (ulong)allocated.ToPointer();
        return slot;
    }

    /// <summary>
    /// Forwards the block to ssl.
    /// </summary>
    internal unsafe static void ClearBwfStorage(NativeBlock24Slot40* block)
    {
        ssl(block);
    }

    /// <summary>
    /// Forwards the list to ClearBwgElements.
    /// </summary>
    internal unsafe static void ClearBwgStorage(NativeNodeList40* block)
    {
        ClearBwgElements(block);
    }

    /// <summary>
    /// Calls ssw first, then DeallocateBwkBlock, on the head pointer from the first word.
    /// </summary>
    internal unsafe static void ClearBwgElements(NativeNodeList40* block)
    {
        ssw((NativeNodeAllocator40*)block, (OpaqueBlock40Seq17*)(*(long*)block));
        DeallocateBwkBlock((NativeNodeAllocator40*)block, (OpaqueBlock40Seq17*)(*(long*)block));
    }

    /// <summary>
    /// Passes the node to jiw with size 40.
    /// </summary>
    internal unsafe static void DeallocateBwkBlock(NativeNodeAllocator40* _Al, OpaqueBlock40Seq17* _Ptr)
    {
        jiw(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies the pointer word only.
    /// </summary>
    internal unsafe static void CopyBwiPointer(OpaqueBlock40Seq17** _Obj, OpaqueBlock40Seq17** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// No-op.
    /// </summary>
    internal unsafe static void ResetBwmState(NativeEmptyState40* block)
    { }

    /// <summary>
    /// Passes the block to stp as NativeBlock065.
    /// </summary>
    internal unsafe static void ClearBwbStorage(OpaqueBlock16Bytes38* block)
    {
        stp((NativeBlock065*)block);
    }

    /// <summary>
    /// Returns a fixed value.
    /// </summary>
    internal unsafe static ulong GetBwgMaxSize(NativeNodeList40* block)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// Calls stw only when the guard word is nonzero.
    /// </summary>
    internal unsafe static void ReleaseBvzGuard(NativeGuardOwner40._Clear_guard* guard)
    {
        ulong owned = *(ulong*)guard;
        if (owned != 0uL)
        {
            stw(owned);
        }
    }

    /// <summary>
    /// Returns a fixed value.
    /// </summary>
    internal unsafe static ulong GetBwfMaxSize(NativeBlock24Slot40* block)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Matches CopyBwiPointer.
    /// </summary>
    internal unsafe static void CopyBwiPointerRef(OpaqueBlock40Seq17** _Obj, OpaqueBlock40Seq17** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// Casts to IDynamicBrandControllerDelegate and passes the result to srv.
    /// </summary>
    internal unsafe static void SetDynamicBrandDelegateHandle(IDynamicBrandControllerDelegateCsCppImpl* _Obj, IDynamicBrandControllerDelegate* source)
    {
        srv(_Obj, (IDynamicBrandControllerDelegate)(*(object*)source));
    }

    /// <summary>
    /// Returns the stored address plus 16.
    /// </summary>
    internal unsafe static NativeBlock24Item041* GetBxbDataOffset(Inline8Record41* block)
    {
        return (NativeBlock24Item041*)(*(long*)block + 16L);
    }

    /// <summary>
    /// Reads the host paircode target, which stays null until SetHostPaircodeDelegate runs.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IHostPaircodeViewModelControllerDelegate GetHostPaircodeDelegate(HostPaircodeDelegateHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        return (IHostPaircodeViewModelControllerDelegate)gcHandle.Target;
    }

    /// <summary>
    /// Sets the host paircode target in place.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static HostPaircodeDelegateHandle* SetHostPaircodeDelegate(HostPaircodeDelegateHandle* slot, IHostPaircodeViewModelControllerDelegate target)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Target = target;
        return slot;
    }

    /// <summary>
    /// Frees the host paircode handle and then zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeHostPaircodeHandle(HostPaircodeDelegateHandle* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Free();
        *(ulong*)slot = 0uL;
    }

    /// <summary>
    /// Writes a fresh empty handle into the host paircode slot.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static HostPaircodeDelegateHandle* AllocHostPaircodeHandle(HostPaircodeDelegateHandle* slot)
    {
        IntPtr allocated = (IntPtr)GCHandle.Alloc(null);
        *(ulong*)slot = (ulong)allocated.ToPointer();
        return slot;
    }

    /// <summary>
    /// Forwards the block to swb.
    /// </summary>
    internal unsafe static void ClearBxeStorage(NativeBlock24Slot43* block)
    {
        swb(block);
    }

    /// <summary>
    /// Forwards the list to ClearBxfElements.
    /// </summary>
    internal unsafe static void ClearBxfStorage(NativeNodeList43* block)
    {
        ClearBxfElements(block);
    }

    /// <summary>
    /// Calls swm before DeallocateBxjBlock, on the list's first-word pointer.
    /// </summary>
    internal unsafe static void ClearBxfElements(NativeNodeList43* block)
    {
        swm((NativeNodeAllocator43*)block, (OpaqueBlock40Seq20*)(*(long*)block));
        DeallocateBxjBlock((NativeNodeAllocator43*)block, (OpaqueBlock40Seq20*)(*(long*)block));
    }

    /// <summary>
    /// Releases the node through jiw with size 40.
    /// </summary>
    internal unsafe static void DeallocateBxjBlock(NativeNodeAllocator43* _Al, OpaqueBlock40Seq20* _Ptr)
    {
        jiw(_Ptr, 40uL);
    }

    /// <summary>
    /// Copies the pointer word from source into _Obj.
    /// </summary>
    internal unsafe static void CopyBxhPointer(OpaqueBlock40Seq20** _Obj, OpaqueBlock40Seq20** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// Empty body.
    /// </summary>
    internal unsafe static void ResetBxlState(NativeEmptyState43* block)
    { }

    /// <summary>
    /// Passes the block to sxe as NativeBlock071.
    /// </summary>
    internal unsafe static void ClearBxaStorage(OpaqueBlock16Bytes41* block)
    {
        sxe((NativeBlock071*)block);
    }

    /// <summary>
    /// Returns the node-list constant.
    /// </summary>
    internal unsafe static ulong GetBxfMaxSize(NativeNodeList43* block)
    {
        return 461168601842738790uL;
    }

    /// <summary>
    /// Forwards a nonzero word to sxl.
    /// </summary>
    internal unsafe static void ReleaseBwyGuard(NativeGuardOwner43._Clear_guard* guard)
    {
        ulong owned = *(ulong*)guard;
        if (owned != 0uL)
        {
            sxl(owned);
        }
    }

    /// <summary>
    /// Returns the 24-slot constant.
    /// </summary>
    internal unsafe static ulong GetBxeMaxSize(NativeBlock24Slot43* block)
    {
        return 2305843009213693951uL;
    }

    /// <summary>
    /// Matches CopyBxhPointer.
    /// </summary>
    internal unsafe static void CopyBxhPointerRef(OpaqueBlock40Seq20** _Obj, OpaqueBlock40Seq20** source)
    {
        *(ulong*)_Obj = *(ulong*)source;
    }

    /// <summary>
    /// Casts to IHostPaircodeViewModelControllerDelegate, then calls svc.
    /// </summary>
    internal unsafe static void SetHostPaircodeDelegateHandle(IHostPaircodeViewModelControllerDelegateCsCppImpl* _Obj, IHostPaircodeViewModelControllerDelegate* source)
    {
        svc(_Obj, (IHostPaircodeViewModelControllerDelegate)(*(object*)source));
    }

    /// <summary>
    /// Forwards the block unchanged to syi.
    /// </summary>
    internal unsafe static void ClearBrqStorage(Block24_19* block)
    {
        syi(block);
    }

    /// <summary>
    /// Passes the array pointer to jiw with a byte size of _Count times 160; 3 participants give
    /// 480, and a count of 0 gives 0. The allocator argument is not used.
    /// </summary>
    internal unsafe static void DeallocateStatisticsParticipants(StatisticsParticipantAllocator* allocator, NativeStatisticsParticipantData* _Ptr, ulong _Count)
    {
        jiw(_Ptr, _Count * 160uL);
    }

    /// <summary>
    /// Returns the first-word address plus 16.
    /// </summary>
    internal unsafe static NativeBlock24Item042* GetBxyDataOffset(Inline8Record42* block)
    {
        return (NativeBlock24Item042*)(*(long*)block + 16L);
    }

    /// <summary>
    /// Reads the first 8 bytes of an EmptyHandleSlot as a handle word, just as the other getters
    /// read their slots, so that memory must hold a live handle value.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IHostStatisticsControllerDelegate GetHostStatisticsDelegate(EmptyHandleSlot* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        return (IHostStatisticsControllerDelegate)gcHandle.Target;
    }

    /// <summary>
    /// Sets the host statistics target on the handle stored in the slot and returns the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static EmptyHandleSlot* SetHostStatisticsDelegate(EmptyHandleSlot* slot, IHostStatisticsControllerDelegate target)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Target = target;
        return slot;
    }

    /// <summary>
    /// Frees the host statistics handle and then zeroes the slot word, in the same order as the
    /// other Free helpers.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeHostStatisticsHandle(EmptyHandleSlot* slot)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr((long)(*(ulong*)slot));
        gcHandle.Free();
        *(ulong*)slot = 0uL;
    }
}
