using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Online_Math.Tests
{
    // Drives the site that start.sh serves as a browser does: GET a page, post its form back with its hidden fields.
    class Browser
    {
        /// <summary>
        /// UTF-8 is set so downloaded pages decode characters such as the arrows in "↑ Hide
        /// Example" correctly.
        /// </summary>
        private readonly WebClient client = new WebClient { Encoding = Encoding.UTF8 };
        /// <summary>
        /// Remembers the last page fetched by Get, so every Post goes back to that same page, as a
        /// postback does.
        /// </summary>
        private string url;
        public string Page;

        public string Get(string path)
        {
            url = "http://127.0.0.1:8080/" + path;
            return Page = client.DownloadString(url);
        }

        // Fields come as name, value pairs; names without the master page's prefix.
        public string Post(params string[] fields)
        {
            var form = new NameValueCollection();
            // Only hidden inputs written with their attributes in exactly the order name, id,
            // value are matched; their values are HTML-decoded because the markup encodes them.
            foreach (Match hidden in Regex.Matches(Page, "<input type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
                form[hidden.Groups[1].Value] = WebUtility.HtmlDecode(hidden.Groups[2].Value);
            // Fields are read in pairs, so an odd count throws on fields[i + 1]; for example
            // ("inputQueryText", "x") becomes ctl00$MainContent$inputQueryText=x, while a name
            // starting "__" such as __EVENTTARGET is sent as is, and either kind overrides a
            // hidden field of the same name.
            for (int i = 0; i < fields.Length; i += 2)
                form[fields[i].StartsWith("__") ? fields[i] : "ctl00$MainContent$" + fields[i]] = fields[i + 1];
            return Page = Encoding.UTF8.GetString(client.UploadValues(url, form));
        }

        public string[] Constants
        {
            // Takes the text of every option element on the current page, in page order, so an
            // empty list gives an empty array.
            get { return Regex.Matches(Page, "<option[^>]*>([^<]*)</option>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray(); }
        }
    }

    public class SiteTests
    {
        private readonly Browser browser = new Browser();

        [Fact]
        public void AboutOpensThroughTheMasterPageWithItsFiveLinks()
        {
            string page = browser.Get("About.aspx");
            Assert.Contains("<h2>About</h2>", page);
            // Every link must appear as an href, but only the site's own pages are also fetched,
            // so a page that fails to load makes DownloadString throw and fails the test.
            foreach (string link in new[] { "Solve.aspx", "Comments.aspx", "BugReport.aspx", "https://www.codeplex.com/", "About.aspx" })
            {
                Assert.Contains("href=\"" + link + "\"", page);
                if (!link.StartsWith("https:"))
                    browser.Get(link);
            }
            // An empty path must serve the page that holds the solve button.
            Assert.Contains("solveButton", browser.Get(""));
        }

        [Fact]
        public void FindConstantsListsEveryWordOfTheQuery()
        {
            browser.Get("Solve.aspx");
            browser.Post("inputQueryText", "mass*accel = force", "findConstantsButton", "Find constants");
            Assert.Equal(new[] { "mass", "accel", "force" }, browser.Constants);
        }

        [Fact]
        public void ConstantsAreAddedDeletedAndCleared()
        {
            browser.Get("Solve.aspx");
            browser.Post("addConstantText", "mass", "addConstantButton", "Add");
            browser.Post("addConstantText", "accel", "addConstantButton", "Add");
            Assert.Equal(new[] { "mass", "accel" }, browser.Constants);
            // Deleting with nothing selected must leave both constants in place; the next post
            // selects "mass" in constantsList and deletes only it.
            browser.Post("deleteSelectedButton", "Delete selected");
            Assert.Equal(new[] { "mass", "accel" }, browser.Constants);
            browser.Post("constantsList", "mass", "deleteSelectedButton", "Delete selected");
            Assert.Equal(new[] { "accel" }, browser.Constants);
            browser.Post("clearAllButton", "Clear all");
            Assert.Empty(browser.Constants);
        }

        [Fact]
        public void ShowExampleShowsAndHidesTheImage()
        {
            browser.Get("Solve.aspx");
            // Posting the button's full control name as __EVENTTARGET raises its postback without
            // a button field; the second identical post toggles the image off again.
            browser.Post("__EVENTTARGET", "ctl00$MainContent$showExampleButton");
            Assert.Contains("src=\"example.png\"", browser.Page);
            Assert.Contains("↑ Hide Example", browser.Page);
            browser.Post("__EVENTTARGET", "ctl00$MainContent$showExampleButton");
            Assert.DoesNotContain("example.png", browser.Page);
            Assert.Contains("↓ Show Example", browser.Page);
            // Fetching the image directly checks that the file is served; a missing file makes the
            // download throw.
            browser.Get("example.png");
        }

        /// <summary>
        /// Each constant costs one Add post before the final solve post, so constants build up in
        /// the page's state and the returned page holds the answer.
        /// </summary>
        private string Solve(string query, string dependent, string independent, params string[] constants)
        {
            browser.Get("Solve.aspx");
            foreach (string constant in constants)
                browser.Post("addConstantText", constant, "addConstantButton", "Add");
            return browser.Post("inputQueryText", query, "dependentVariableText", dependent,
                "independentVariableText", independent, "solveButton", "Solve");
        }

        [Fact]
        public void SolveAnswersInTheNamesOfTheConstants()
        {
            string page = Solve("mass*accel = force", "", "", "mass", "accel", "force");
            Assert.Contains("<p>mass = force/accel</p>", page);
            Assert.Contains("goToResultsAnchor();", page);
            // Letters that are also constants' names don't merge, an empty constant is passed over, the query shows as text.
            Assert.Contains("<p>b = 2*a + 1</p>", Solve("b = 2*a + 1", "", "", "b", "", "a"));
            page = Solve("y < 5", "", "");
            Assert.Contains("| y &lt; 5<br/>", page);
            Assert.Contains("<p>y &lt; 5</p>", page);
        }

        [Fact]
        public void SolveAnswersADifferentialEquationInTheNamesOfItsVariables()
        {
            string page = Solve("theta'' + omega^2 theta = 0", "theta", "t", "omega");
            // The pattern needs theta written as a function of t, with C1, omega*t and C2 in that
            // order inside one paragraph.
            Assert.Matches(@"<p>theta\(t\) = [^<]*C1[^<]*omega\*t[^<]*C2", page);
        }

        [Fact]
        public void SolveShowsErrorForAQueryTheServiceCannotParse()
        {
            Assert.Contains("<b>ERROR</b>", Solve("((", "", ""));
        }

        [Theory]
        [InlineData("Comments.aspx", "sendCommentsButton", "comments.html")]
        [InlineData("BugReport.aspx", "sendBugReportButton", "bugs.html")]
        public void SentTextIsThankedAndAppendedToTheFile(string page, string button, string file)
        {
            // Random GUIDs keep each run's texts unique, so the file check finds this run's
            // entries even if the file already holds older ones.
            string first = Guid.NewGuid().ToString(), second = Guid.NewGuid().ToString();
            foreach (string text in new[] { first, second })
            {
                browser.Get(page);
                // The text carries "<" and "&" to check that the thanks page HTML-encodes what was
                // sent.
                browser.Post("nameText", "Ann", "mailText", "ann@example.com", "commentsText", text + " x < y & z", button, "Send");
                Assert.Contains("<h1>Thanks!</h1>", browser.Page);
                Assert.Contains(text + " x &lt; y &amp; z", browser.Page);
                // The form's text box must be gone once the thanks page is shown.
                Assert.DoesNotContain("commentsText", browser.Page);
            }
            string saved = browser.Get(file);
            // Passes only if the first text is in the file and ends up no later than the second; a
            // missing second text gives -1 and an empty range, which fails.
            Assert.InRange(saved.IndexOf(first), 0, saved.IndexOf(second));
        }
    }
}
