// The game's own namespaces that files import but that hold nothing they call.
namespace BaseData { }
namespace Classes { }
namespace Common.DataCenter { }
namespace Common.Event { }
namespace Game.UI { }
namespace HowinUtil { }
namespace JalbeRix { }
namespace LanguageData { }
namespace LocalRank { }
namespace Logic { }
namespace LT.Tools { }
namespace LtInspectorSystem { }
namespace MissionSystem { }
namespace Data { }
namespace Stage { }
namespace UEditor { }
namespace UI { }
namespace UPanelUI { }
namespace UT { }
namespace Utils { }
namespace UTools { }
namespace ViewSystem { }
namespace Howin.Data { }
namespace Howin.PushSystem { }

// Howin.HowinLog and [Howin.HowinInspectorLabel] as some files write them: the global classes under this name.
namespace Howin
{
    public class HowinLog : global::HowinLog { }

    public class HowinInspectorLabelAttribute : global::HowinInspectorLabelAttribute
    {
        public HowinInspectorLabelAttribute(string label) : base(label) { }
    }
}
