/*
 * Pairs a SIP viewport view model with its view type and builds a fixed log key word from its
 * owner.
 */
using RoomsHost.Utils.Base;

namespace RoomsHost.Common.Models;

public class SipViewPortEntity : RoomsBaseClass
{
    public DranoNex.ESipVideoViewType SipVideoViewType { get; }

    public DranoNex.IViewPortViewModel ViewPortViewModelSource { get; }

    public override string KeyWord => _keyWord;

    private string _keyWord = string.Empty;

    public SipViewPortEntity(RoomsBaseClass owner, DranoNex.ESipVideoViewType sipVideoViewType, DranoNex.IViewPortViewModel viewPortViewModel)
    {
        SipVideoViewType = sipVideoViewType;
        ViewPortViewModelSource = viewPortViewModel;
        // Joins owner type name, owner hash, view type and view-model hash, e.g.
        // Owner_<12>_Type<34>.
        _keyWord = $"{owner.TypeName}_<{owner.HashCode}>_{sipVideoViewType}<{ViewPortViewModelSource.GetHashCode()}>";
    }
}
