/*
 * Immutable record bundling a log trace context, a view type, an active viewport kind and the
 * viewport's view model. All four are fixed in the constructor, so an instance travels as one
 * unit.
 */
using DranoNex;

using RoomsHost.Common.Enums;

using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;

using System;

namespace RoomsHost.Common.Models
{
    public class ActiveViewPortTransEntity
    {
        public LogTransInfo LogTransInfo { get; }

        public ActiveViewPortType Type { get; }
        
        public IViewPortViewModel ViewPortView { get; }

        public ViewType ViewName { get; }

        public ActiveViewPortTransEntity(LogTransInfo logTransInfo, ViewType viewName, ActiveViewPortType type, IViewPortViewModel viewPortView)
        {
            this.LogTransInfo = logTransInfo;
            this.Type = type;
            this.ViewPortView = viewPortView;
            this.ViewName = viewName;
        }
    }
}
