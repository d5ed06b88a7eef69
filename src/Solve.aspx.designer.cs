namespace Online_Math
{
    public partial class Solve
    {
        protected global::System.Web.UI.ScriptManager scriptManager;
        protected global::System.Web.UI.UpdatePanel showExamplePanel;
        protected global::System.Web.UI.WebControls.LinkButton showExampleButton;
        protected global::System.Web.UI.WebControls.Image exampleImage;
        protected global::System.Web.UI.UpdatePanel updatePanel;
        protected global::System.Web.UI.WebControls.TextBox inputQueryText;
        protected global::System.Web.UI.WebControls.TextBox independentVariableText;
        protected global::System.Web.UI.WebControls.TextBox dependentVariableText;
        protected global::System.Web.UI.WebControls.Button findConstantsButton;
        protected global::System.Web.UI.WebControls.ListBox constantsList;
        protected global::System.Web.UI.WebControls.TextBox addConstantText;
        protected global::System.Web.UI.WebControls.Button addConstantButton;
        protected global::System.Web.UI.WebControls.Button deleteSelectedButton;
        protected global::System.Web.UI.WebControls.Button clearAllButton;
        protected global::System.Web.UI.WebControls.Button solveButton;
        protected global::System.Web.UI.WebControls.Label solutionText;
    }
}
