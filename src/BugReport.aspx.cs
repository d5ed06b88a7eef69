/*
 * Collects a bug report from a form and appends it as an HTML fragment to bugs.html in the page's
 * folder. On click, the name, email and comments are HTML-encoded and joined with a separator. The
 * text is then written out and echoed under a thanks heading. An exception is reported through a
 * script alert instead.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

namespace Online_Math
{
    public partial class BugReport : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void sendBugReportButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                String text = "";
                // Append mode keeps earlier reports, and the file is created if it is missing.
                StreamWriter sw = new StreamWriter(Server.MapPath(".") + "/bugs.html", true); //append (true)

                text += "Name: " + HttpUtility.HtmlEncode(nameText.Text) + "<br/>";
                text += "Email: " + HttpUtility.HtmlEncode(mailText.Text) + "<br/>";
                text += "Comments:<br/>";
                text += HttpUtility.HtmlEncode(commentsText.Text) + "<br/>";
                text += "-----------------------------------------------<br/><br/><br/><br/><br/>";

                sw.Write(text);
                sw.Close();

                thanksLabel.Text = "<h1>Thanks!</h1><br/>" + text;
                // Hiding the panel leaves only the thanks label after a successful write.
                sendBugPanel.Visible = false;
            }
            catch (Exception exc)
            {
                Response.Write("<h1>ERROR</h1><script>alert('" + exc.Message + "');</script>");
            }
        }
    }
}
