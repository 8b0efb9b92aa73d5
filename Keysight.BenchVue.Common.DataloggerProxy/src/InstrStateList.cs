using System.Collections;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    /// <summary>
    /// One stored instrument state: its number, name and whether it holds a state.
    /// </summary>
    public class InstrumentStateItem
    {
        public int StateNo { get; set; }
        public string StateName { get; set; }
        public bool ValidState { get; set; }
    }

    /// <summary>
    /// The instrument's stored states 1 to 5.
    /// </summary>
    public class InstrStateList
    {
        public InstrStateList()
        {
            StateList = new ArrayList();
            for (int state = 1; state <= 5; state++)
            {
                StateList.Add(new InstrumentStateItem { StateNo = state, StateName = "" });
            }
        }

        public ArrayList StateList { get; private set; }
    }

    internal enum enumErrorCode
    {
        OK = 0
    }
}
