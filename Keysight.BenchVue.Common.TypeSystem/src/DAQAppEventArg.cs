/*
 * Holds a DAQ application status, which defaults to eNone, and an optional sender object, and can
 * pack the status as an integer into a protocol ArgMap.
 */
using Keysight.CommunicationsFabric.Protocol;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
  public class DAQAppEventArg
  {
    public object Sender { get; set; }

    public DAQAppEventArg() => this.Init();

    public DAQAppEventArg(enumDAQAppStatus AppStatus, object sender = null)
    {
      this.Init();
      this._enumAppStatus = AppStatus;
      this.Sender = sender;
    }

    private void Init() => this._enumAppStatus = enumDAQAppStatus.eNone;

    public enumDAQAppStatus EventType => this._enumAppStatus;

    /// <summary>
    /// The enum is cast to int under the key enumSaAppStatus; derived classes may override to add
    /// entries.
    /// </summary>
    public virtual ArgMap ToArgMap() => new ArgMap()
    {
      ["enumSaAppStatus"] = (int) this._enumAppStatus
    };

    protected enumDAQAppStatus _enumAppStatus;
  }
}
