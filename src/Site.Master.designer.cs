namespace Online_Math
{
    public partial class SiteMaster
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;
        protected global::System.Web.UI.WebControls.HyperLink solveLink;
        protected global::System.Web.UI.WebControls.HyperLink commentsLink;
        protected global::System.Web.UI.WebControls.HyperLink bugLink;
        protected global::System.Web.UI.WebControls.HyperLink codeplexLink;
        protected global::System.Web.UI.WebControls.HyperLink aboutLink;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
    }
}
