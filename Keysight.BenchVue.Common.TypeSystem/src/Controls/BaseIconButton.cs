using System.Windows.Controls;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
    /// <summary>
    /// An extra button a gadget may show in the header of its holder.
    /// </summary>
    public class BaseIconButton : Button
    {
    }
}
