using System;

namespace Keysight.BenchVue.Common.TypeSystem
{
    /// <summary>
    /// Names the text shown for an enum member: a key into the application's string table (STR_*,
    /// LBL_*) or the text itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class GUITextAttribute : Attribute
    {
        public GUITextAttribute(string text)
        {
            this.Text = text;
        }

        public string Text { get; private set; }
    }
}
