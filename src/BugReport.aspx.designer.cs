namespace Online_Math
{
    public partial class BugReport
    {
        protected global::System.Web.UI.WebControls.Panel sendBugPanel;
        protected global::System.Web.UI.WebControls.TextBox commentsText;
        protected global::System.Web.UI.WebControls.TextBox nameText;
        protected global::System.Web.UI.WebControls.TextBox mailText;
        protected global::System.Web.UI.WebControls.Button sendBugReportButton;
        protected global::System.Web.UI.WebControls.Label thanksLabel;
    }
}
