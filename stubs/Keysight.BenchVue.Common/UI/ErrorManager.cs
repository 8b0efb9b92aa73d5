// Stand-in for the outside notification service Keysight.BenchVue.Common.UI.ErrorManager
// (assembly Keysight.BenchVue.Common): elements register under a tag, and notifications raised
// for a tag are kept with the element they are anchored to.
using System.Collections.Generic;
using System.Windows;

namespace Keysight.BenchVue.Common.UI.ErrorManager
{
    public enum CommonErrorSeverity
    {
        Informational
    }

    public class NotificationMessageModel
    {
        public NotificationMessageModel(string anchorTag, CommonErrorSeverity severity, string message)
        {
            AnchorTag = anchorTag;
            Severity = severity;
            Message = message;
        }

        public string AnchorTag { get; private set; }
        public CommonErrorSeverity Severity { get; private set; }
        public string Message { get; private set; }
    }

    public class CommonUIErrorManager
    {
        static readonly CommonUIErrorManager instance = new CommonUIErrorManager();
        readonly Dictionary<string, UIElement> anchors = new Dictionary<string, UIElement>();
        readonly List<NotificationMessageModel> notifications = new List<NotificationMessageModel>();

        public static CommonUIErrorManager Instance
        {
            get { return instance; }
        }

        public void AddErrorAnchor(string tag, UIElement anchor)
        {
            anchors[tag] = anchor;
        }

        public void RemoveAnchor(string tag)
        {
            anchors.Remove(tag);
            notifications.RemoveAll(n => n.AnchorTag == tag);
        }

        /// <summary>
        /// Keeps the notification while its anchor is registered; one for an unknown tag is dropped.
        /// </summary>
        public void AddNotification(NotificationMessageModel notification)
        {
            if (anchors.ContainsKey(notification.AnchorTag))
            {
                notifications.Add(notification);
            }
        }
    }
}
