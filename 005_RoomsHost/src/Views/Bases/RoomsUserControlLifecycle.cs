/*
 * Publishes the inherited init flag as a read-only IsInit property.
 */
using System.Windows.Controls;
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Views.Bases;

public class RoomsUserControlLifecycle : RoomsUserControl, IRoomsViewLifecycle, IRoomsBase
{
    public bool IsInit => isInit;
}
