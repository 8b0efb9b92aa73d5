namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
	/// <summary>
	/// Interface view UI control should implement
	/// </summary>
	internal interface IControl : ILoader
	{

		/// <summary>
		/// Text shown in the control's header.
		/// </summary>
		string TopBanner { get; set; }

		enumGadgetType ControlType { get; set; }

		int UniqueKey { get; set; }


		/// <summary>
		/// Matches ParamChangedDelegate so it can be subscribed directly.
		/// </summary>
		void ParamChangedHandler(Loader loader);

		void DisposeMe();


	}
}
