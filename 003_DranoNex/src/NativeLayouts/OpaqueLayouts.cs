using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Opaque native layouts of the meeting core: sizes as the thunks in Module1 use them; where the code
// reads only the first 8 bytes (a pointer), 8 is declared. Nothing here is read field by field.
namespace NativeLayouts
{
    /// <summary>
    /// With a single field, sequential layout puts the long at offset 0, and the long fixes the
    /// struct's alignment at 8. Size = 40 pads the struct to the full block. Since 40 is 5 × 8,
    /// alignment and size agree, and an array of these steps exactly 40 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq12 { private long alignment; }
    /// <summary>
    /// Each numbered block is its own managed type even though the layouts match. Merging two would
    /// let a pointer meant for one block type be passed as the other without a cast.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq13 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq14 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq15 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq16 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq17 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq18 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq19 { private long alignment; }
    /// <summary>
    /// None of these structs has a constructor, so a new or default instance is zero across its
    /// full declared Size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq20 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq21 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq22 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq23 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq24 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq25 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq26 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq27 { private long alignment; }
    /// <summary>
    /// The suffixes jump from 27 to 29 and from 30 to 49. They are only part of the names, so the
    /// gaps carry no layout meaning.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq29 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq30 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq49 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct OpaqueBlock40Seq50 { private long alignment; }
    /// <summary>
    /// The same pattern holds at 16 bytes (2 × 8): the long covers the first half and Size supplies
    /// the second.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes33 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes34 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes35 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes36 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes37 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes38 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes39 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes40 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes41 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes42 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes43 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes44 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes45 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes46 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes47 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes48 { private long alignment; }
    /// <summary>
    /// This run skips 49 and continues at 70 and 71. As with the 40-byte set, the number changes
    /// nothing but the type name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes50 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes51 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes70 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct OpaqueBlock16Bytes71 { private long alignment; }
    // 16-byte headers of the node sets, seen by the native teardown as its own block type.
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock053 { private long alignment; }
    /// <summary>
    /// The three-digit suffixes (053, 055, … 131, 133) are irregular, but every type in the run has
    /// the same 16-byte layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock055 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock057 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock059 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock062 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock065 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock067 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock069 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock071 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock073 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock075 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock077 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock079 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock082 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock089 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock090 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock093 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock094 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock131 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeBlock133 { private long alignment; }
    /// <summary>
    /// 56 bytes is 7 × 8, the largest block in this file after the 160-byte data block. As
    /// elsewhere, only the first 8 bytes are a declared field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 56), NativeCppClass] internal struct OpaqueBlock56Seq80 { private long alignment; }
    /// <summary>
    /// These blocks are 24 bytes (3 × 8). The Slot, Item and Block24 runs differ only in name:
    /// sizeof is 24 for each, and a pointer to any of them steps 24 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot35 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot36 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot37 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot38 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot39 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot40 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot41 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot42 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot43 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot44 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot45 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot46 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot47 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot48 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot49 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot50 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot52 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot53 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot72 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Slot73 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item033 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item034 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item035 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item036 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item037 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item038 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item039 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item040 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item041 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item042 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item043 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item044 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item045 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item046 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item047 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item048 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item050 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item051 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item052 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct NativeBlock24Item071 { private long alignment; }
    /// <summary>
    /// These three use an underscore naming scheme unlike the runs above, but their 24-byte layout
    /// is identical.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct Block24_02 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct Block24_14 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct Block24_19 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct Inline24Record13 { private long alignment; }
    /// <summary>
    /// In the 8-byte records the long fills the whole struct, so Size = 8 only restates it. These
    /// are the pointer-sized entries the opening comment describes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record33 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record34 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record35 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record36 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record37 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record38 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record39 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record40 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record41 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record42 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record43 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record44 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record45 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record46 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record47 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record48 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record50 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record51 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record52 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Inline8Record71 { private long alignment; }
    /// <summary>
    /// The node list, node allocator, empty-state and guard-owner runs all use the suffixes 35–41,
    /// 43, 72 and 73. Types that share a suffix can be found together by that number.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeList35 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeList36 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeList37 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeList38 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeList39 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeList40 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeList41 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeList43 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeList72 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeList73 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeAllocator35 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeAllocator36 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeAllocator37 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeAllocator38 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeAllocator39 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeAllocator40 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeAllocator41 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeAllocator43 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeAllocator72 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeNodeAllocator73 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeEmptyState35 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeEmptyState36 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeEmptyState37 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeEmptyState38 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeEmptyState39 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeEmptyState40 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeEmptyState41 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeEmptyState43 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeEmptyState72 { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeEmptyState73 { private long alignment; }
    /// <summary>
    /// Vector, iterator and allocator types come in runs by name prefix, each 8 bytes. The
    /// KibanaReport run has no allocator of its own; KibanaReportVectorAllocator is declared
    /// further down.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct HostPacVector { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct HostPacIterator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct HostPacAllocator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct KibanaReportVector { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct KibanaReportIterator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LayoutConnectorVector { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LayoutConnectorIterator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LayoutConnectorAllocator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LayoutControllerVector { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LayoutControllerIterator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LayoutControllerAllocator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LcMonitorVector { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LcMonitorIterator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LcMonitorAllocator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RebootVector { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RebootIterator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RebootAllocator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RingtoneVector { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RingtoneIterator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RingtoneAllocator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RoomsDeleteVector { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RoomsDeleteIterator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RoomsDeleteAllocator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RoomsExistVector { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RoomsExistIterator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RoomsExistAllocator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct KibanaReportVectorAllocator { private long alignment; }
    /// <summary>
    /// The Slot run pairs a vector and an iterator with SlotVectorAllocator, all three with the
    /// same 8-byte layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct SlotVector { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct SlotIterator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct SlotVectorAllocator { private long alignment; }
    /// <summary>
    /// These five are 8 bytes each. MeetingReactionModelPointer is half the size of
    /// NativeMeetingReactionModel in NativeHandles.cs, so the two cannot stand in for each other.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct MeetingReactionAllocator { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct MeetingReactionBlockBase { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct MeetingReactionModelPointer { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct MeetingReactionSlot { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct MeetingReactionVector { private long alignment; }
    /// <summary>
    /// The same split applies here: both pointer types are 8 bytes, while the
    /// NativePlatformCommunicationProvider types in NativeHandles.cs are 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct PlatformCommunicationProviderPointer { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct PlatformCommunicationProviderDelegatePointer { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct StatisticsParticipantAllocator { private long alignment; }
    /// <summary>
    /// 160 bytes is 20 × 8. Only the first long is declared, so managed code sees no individual
    /// field. An array of these steps 160 bytes, and copying one by value moves all 160 bytes as
    /// one block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 160), NativeCppClass] internal struct NativeStatisticsParticipantData { private long alignment; }
    /// <summary>
    /// The nested _Clear_guard is a type, not a field, so it adds nothing to the outer size.
    /// NativeGuardOwner35 stays 8 bytes, and so does its _Clear_guard.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeGuardOwner35 { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    /// <summary>
    /// Every owner declares its own _Clear_guard, so NativeGuardOwner35._Clear_guard and
    /// NativeGuardOwner36._Clear_guard are distinct types despite the shared name. Code outside an
    /// owner has to name its guard through the outer type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeGuardOwner36 { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeGuardOwner37 { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeGuardOwner38 { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeGuardOwner39 { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeGuardOwner40 { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeGuardOwner41 { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeGuardOwner43 { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeGuardOwner72 { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NativeGuardOwner73 { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    /// <summary>
    /// The named owners repeat the same shape. In each nested guard the long is called pending
    /// rather than alignment, but the size is 8 either way.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct HostPacOwner { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct KibanaReportOwner { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LayoutConnectorOwner { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LayoutControllerOwner { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LcMonitorOwner { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RebootOwner { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RingtoneOwner { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RoomsDeleteOwner { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RoomsExistOwner { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NodeSetOwner { private long alignment; [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long pending; } }
}
