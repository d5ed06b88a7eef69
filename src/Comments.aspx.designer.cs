namespace Online_Math
{
    public partial class Comments
    {
        protected global::System.Web.UI.WebControls.Panel sendCommentsPanel;
        protected global::System.Web.UI.WebControls.TextBox commentsText;
        protected global::System.Web.UI.WebControls.TextBox nameText;
        protected global::System.Web.UI.WebControls.TextBox mailText;
        protected global::System.Web.UI.WebControls.Button sendCommentsButton;
        protected global::System.Web.UI.WebControls.Label thanksLabel;
    }
}
