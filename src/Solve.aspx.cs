/*
 * Turns a math query with multi-letter names into single-letter form, sends it to Wolfram|Alpha
 * and maps the answers back. The Solve page reads the constants and the two variable names from
 * its controls and builds a MathOnlineConverter. It then calls ConvertQuery and Search on that
 * same instance. The private replace map, filled by the Constants setter, drives the forward
 * rewrite, the legend above the results and the reverse rewrite in ConvertSolution, so constants
 * must be set before converting. Other buttons fill, edit or clear the constants list box, and one
 * toggles an example image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// Holds one query's naming scheme: the dependent variable becomes y, the independent one x, and
/// each constant a spare lowercase letter.
/// </summary>
public class MathOnlineConverter
{
    /// <summary>
    /// The same value goes to the engine constructor and to each query's APIKey.
    /// </summary>
    private const string AppID = "YOUR_WOLFRAM_ALPHA_APPID";
    /// <summary>
    /// Builds the pool of placeholder letters, in alphabetical order, that constants are mapped
    /// onto.
    /// </summary>
    private static List<String> acceptedVariables()
    {
        List<String> result = new List<String>();
        for (int i = 0; i < 26; i++)
        {
            string letter = "" + (char)('a' + i);
            result.Add(letter);
        }
        // With x, y, e and i removed, 22 letters remain, starting a, b, c, d, f; keeping x and y
        // out stops a constant's placeholder from clashing with the two variables.
        result.Remove("x");
        result.Remove("y");
        result.Remove("e");
        result.Remove("i");
        return result;
    }

    /// <summary>
    /// Only ASCII letters count, so accented or other Unicode letters end a name instead of joining
    /// it.
    /// </summary>
    private static bool isLetter(char c)
    {
        if (c >= 'a' && c <= 'z')
            return true;
        if (c >= 'A' && c <= 'Z')
            return true;

        return false;
    }

    private static bool isNumber(char c)
    {
        if (c >= '0' && c <= '9')
            return true;

        return false;
    }

    /// <summary>
    /// The getter hands out a copy, so the list changes only through the setter, which rebuilds the
    /// placeholder map.
    /// </summary>
    public List<String> Constants
    {
        get { return new List<string>(constants); }
        set
        {
            constants.Clear();

            if (value != null)
            {
                this.constants.AddRange(value);
                List<String> possibleVars = acceptedVariables();
                int x = 0;

                replace.Clear();
                // Each distinct name takes the next pool letter in list order, and repeats are
                // skipped. Example: [mass, g, mass] gives mass→a and g→b, with x ending at 2.
                foreach (String c in constants)
                {
                    if (!replace.ContainsKey(c))
                    {
                        replace.Add(c, possibleVars[x]);
                        x++;
                    }
                }

                if (x >= 23)
                    throw new Exception("Too many vars!");
            }
        }
    }

    public string DependentVariable
    {
        get { return dependentVariable; }
        set { dependentVariable = value; }
    }

    public string IndependentVariable
    {
        get { return independentVariable; }
        set { independentVariable = value; }
    }

    /// <summary>
    /// Maps each constant name to its placeholder letter in insertion order; ConvertQuery,
    /// ConvertSolution and the result legend all read it.
    /// </summary>
    private Dictionary<String, String> replace = new Dictionary<string, string>();
    private List<String> constants = new List<String>();
    private string dependentVariable = "";
    private string independentVariable = "";

    /// <summary>
    /// Assigning through the properties runs the Constants setter, so the map is ready as soon as
    /// the object exists.
    /// </summary>
    public MathOnlineConverter(
        List<String> constants = null,
        string dependentVar = "",
        string independentVar = "")
    {
        this.Constants = constants;
        this.DependentVariable = dependentVar;
        this.IndependentVariable = independentVar;
    }

    /// <summary>
    /// Returns each maximal run of ASCII letters once, in first-seen order and case-sensitive;
    /// digits, spaces and operators split runs. Variable names are returned too, since the variable
    /// text boxes are not consulted. Example: "y = m*x + 2b" gives [y, m, x, b].
    /// </summary>
    public static List<String> FindConstants(string query)
    {
        List<String> result = new List<String>();

        string current = "";
        // Running one step past the end lets the else branch flush a name that ends the string.
        for (int i = 0; i <= query.Length; i++)
        {
            if (i < query.Length && isLetter(query[i]))
            {
                current += query[i];
            }
            else
            {
                if (current != "")
                {
                    if (!result.Contains(current))
                    {
                        result.Add(current);
                    }
                }
                current = "";
            }
        }

        return result;
    }

    /// <summary>
    /// Rewrites the user's query into placeholder letters before it is sent.
    /// </summary>
    public string ConvertQuery(string query)
    {
        if (DependentVariable != "")
        {
            // String.Replace changes every occurrence, including ones inside longer words; the
            // variables are handled before the constants.
            query = query.Replace(DependentVariable, "y");
        }
        if (IndependentVariable != "")
        {
            query = query.Replace(IndependentVariable, "x");
        }

        // An empty key is dropped because an empty alternative would match at every position;
        // Regex.Escape makes names containing regex symbols match literally.
        string names = string.Join("|", replace.Keys.Where(key => key != "").Select(Regex.Escape));
        if (names != "")
        {
            // Alternatives are tried in map order, so at any one position an earlier constant wins
            // over a later one. Example: constants mass, g and query "F = mass*g" give "F = a*b".
            query = Regex.Replace(query, names, match => replace[match.Value]);
        }

        return query;
    }

    /// <summary>
    /// Restores implicit multiplication in answer text: a space becomes * only when both neighbours
    /// are letters, digits or parentheses. Example: "2 x (a b)" becomes "2*x*(a*b)", while the
    /// spaces in "a + b" stay because their neighbours are +.
    /// </summary>
    private string convertSpacesToAsteriscs(string answer)
    {
        char[] answerChars = answer.ToCharArray();
        for (int z = 0; z < answerChars.Length; z++)
        {
            char c = answerChars[z];
            // Outside the string the neighbour is taken as '=', which fails every test, so a
            // leading or trailing space is kept.
            char p = '=';
            char n =  '=';
            if (z - 1 >= 0)
            {
                p = answerChars[z - 1];
            }
            if (z + 1 < answerChars.Length)
            {
                n = answerChars[z + 1];
            }
            if (c == ' ')
            {
                if ((isLetter(p)
                    || p == '(' | p == ')'
                    || isNumber(p)) 
                    && ( (isLetter(n)
                    || n == '(' | n == ')'
                    || isNumber(n))
                    ))
                {
                    answerChars[z] = '*';
                }
            }
        }

        return new string(answerChars);
    }

    /// <summary>
    /// Replaces each standalone letter found in names with its full name, scanning left to right.
    /// Example: names {a: mass} turns "2*a" into "2*mass".
    /// </summary>
    private static string replaceFromWolfram(string text, Dictionary<char, string> names)
    {
        char[] textChars = text.ToCharArray();
        for (int z = 0; z < textChars.Length; z++)
        {
            char c = textChars[z];
            char p = '=';
            char n = '=';
            if (z - 1 >= 0)
            {
                p = textChars[z - 1];
            }
            if (z + 1 < textChars.Length)
            {
                n = textChars[z + 1];
            }
            if (isLetter(c) && names.ContainsKey(c))
            {

                // Only letters whose neighbours are not letters are replaced, so letters inside
                // words such as sin are left alone.
                if (!isLetter(p) && !isLetter(n))
                {
                    text = text.Substring(0, z) + names[c] + text.Substring(z+1);
                    // The array is rebuilt and z moves to the last inserted character, so the
                    // inserted name is not rescanned, and the loop bound reads the new length. In
                    // the example, z goes from 2 to 5.
                    textChars = text.ToCharArray();
                    z += names[c].Length - 1;
                }
            }
        }

        return text;
    }

    /// <summary>
    /// Reverses ConvertQuery on an answer: spaces become multiplications first, then y, x and every
    /// placeholder letter map back to the user's names.
    /// </summary>
    public string ConvertSolution(string answer)
    {
        answer = convertSpacesToAsteriscs(answer);
        Dictionary<char, string> names = new Dictionary<char, string>();

        if (DependentVariable != "")
        {
            names['y'] = DependentVariable;
        }
        if (IndependentVariable != "")
        {
            names['x'] = IndependentVariable;
        }

        foreach (string key in replace.Keys)
        {
            // Placeholders are single letters, so their first character is the key; x and y are
            // never placeholders, so these entries cannot overwrite the variables.
            names[replace[key][0]] = key;
        }

        return replaceFromWolfram(answer, names);
    }

    /*
     * RETURNS
     * HTML with images
     */
    public string newSearch(string query)
    {
        // Create the Wolfram|Alpha Engine with your appid.
        var engine = new WrapperCore.WolframAlphaEngine(AppID);

        // Create a new query.
        var queryObject = new WrapperCore.WolframAlphaQuery()
        {
            Query = HttpUtility.UrlEncodeUnicode(query),
            APIKey = AppID
        };
        // newSearch returns HTML with each pod's title, converted plain text and returned image.
        // The query is URL-encoded, the request string is built and run, and the answer is read
        // from engine.QueryResult. A missing result, an error flag or zero pods yields the ERROR
        // fragment.
        var queryString = engine.GetStringRequest(queryObject);
        engine.GetWolframAlphaQueryResult(queryString);

        // Check data
        if (engine.QueryResult == null || engine.QueryResult.Error ||
           engine.QueryResult.NumberOfPods == 0)
        {
            //no results
            return "<b>ERROR</b>";
        }

        string result = "";

        result += "<br/>";
        // The legend lists each placeholder with the constant it stands for, then the converted
        // query, so a reader can decode the answers.
        foreach (string key in replace.Keys)
        {
            result += "<b>" + replace[key] + "</b> = " + HttpUtility.HtmlEncode(key) + ", ";
        }
        result+= " | " + HttpUtility.HtmlEncode(query);

        result += "<br/><br/><br/><br/>";

        result += "<table><tr><td>";
        foreach (var pod in engine.QueryResult.Pods)
        {
            // Write out Pod title, subpod plaintext and subpod image.
            result += "<p><b>" + pod.Title + "</b></p>";
            foreach (var subpod in pod.SubPods)
            {
                // Pod text is mapped back to the user's names before encoding; the image size,
                // source and alt text come from the pod image.
                result += "<p>" + HttpUtility.HtmlEncode(ConvertSolution(subpod.PodText)) + "</p>";
                result += "<p><img width=" + subpod.PodImage.Width + " height=" + subpod.PodImage.Height + " src='" + subpod.PodImage.Location.ToString() + "' alt='" + HttpUtility.HtmlEncode(subpod.PodImage.HoverText) + "' /></p>";
            }
        }
        result += "</td></tr></table>";

        return result;
    }


    /*
     * RETURNS
     * HTML with UNORDERED LISTS
     */
    public string Search(string query)
    {
        // Returns the same legend and pods as nested unordered lists, one item per pod and one
        // inner item per subpod. Each subpod gets a rendered formula image instead of the returned
        // image, and failures are handled as in newSearch.
        string result = "";

        // Create the Wolfram|Alpha Engine with your appid.
        var engine = new WrapperCore.WolframAlphaEngine(AppID);

        // Create a new query.
        var queryObject = new WrapperCore.WolframAlphaQuery()
        {
            Query = HttpUtility.UrlEncodeUnicode(query),
            APIKey = AppID
        };
        var queryString = engine.GetStringRequest(queryObject);
        engine.GetWolframAlphaQueryResult(queryString);

        // Check data
        if (engine.QueryResult == null || engine.QueryResult.Error ||
           engine.QueryResult.NumberOfPods == 0)
        {
            //no results
            return "<b>ERROR</b>";
        }

        result += "<br/>";
        foreach (string key in replace.Keys)
        {
            result += "<b>" + replace[key] + "</b> = " + HttpUtility.HtmlEncode(key) + ", ";
        }
        result += " | " + HttpUtility.HtmlEncode(query);

        result += "<br/>";

        result += "<table><tr><td><ul>";
        foreach (var pod in engine.QueryResult.Pods)
        {
            // Write out Pod title and subpod plaintext.

            result += "<li>";
            result += "<b>" + pod.Title + "</b>";
            result += "<ul>";
            foreach (var subpod in pod.SubPods)
            {
                result += "<li>";
                result += "<p>" + HttpUtility.HtmlEncode(ConvertSolution(subpod.PodText)) + "</p>";
                // The converted text goes URL-encoded into the chart service's chl parameter with
                // cht=tx, so the image shows that text as a formula.
                result += "<img src='https://chart.googleapis.com/chart?cht=tx&chs=20&chf=bg,s,FFFFFF00&chl=" + HttpUtility.UrlEncodeUnicode(ConvertSolution(subpod.PodText) ) + "' />";

                result += "</li>";
            }
            result += "</ul>";
            result += "</li>";
        }
        result += "</ul></td></tr></table>";

        return result;
    }
}


namespace Online_Math
{
    public partial class Solve : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Copies the list-box items into the constants list, builds the converter and writes the
        /// resulting HTML into the solution label.
        /// </summary>
        protected void solveButton_Click(object sender, EventArgs e)
        {
            List<String> constants = new List<String>();

            foreach (ListItem item in constantsList.Items)
            {
                constants.Add(item.ToString());
            }
            string depVar = dependentVariableText.Text;
            string indVar = independentVariableText.Text;

            MathOnlineConverter newQuery = new MathOnlineConverter(constants, depVar, indVar);

            // ConvertQuery and Search run on the same instance, so the legend and the
            // back-conversion use the mapping this query was built with.
            string wolframQuery = newQuery.ConvertQuery(inputQueryText.Text);
            string answer = newQuery.Search(wolframQuery);
            // Registers a startup script keyed hash that calls goToResultsAnchor when the page
            // renders.
            ClientScript.RegisterStartupScript(this.GetType(), "hash", "goToResultsAnchor();", true);
            solutionText.Text = answer;
        }

        protected void addConstantButton_Click(object sender, EventArgs e)
        {
            // Empty or repeated entries are accepted here; the Constants setter later skips
            // repeats.
            constantsList.Items.Add(addConstantText.Text);
            addConstantText.Text = "";
        }

        protected void deleteSelectedButton_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so no removal is attempted.
            int selected = constantsList.SelectedIndex;
            if (selected != -1)
            {
                constantsList.Items.RemoveAt(selected);
            }
        }

        protected void clearAllButton_Click(object sender, EventArgs e)
        {
            constantsList.Items.Clear();
        }

        /// <summary>
        /// Replaces the whole list with the names found in the query text, variables included.
        /// </summary>
        protected void findConstantsButton_Click(object sender, EventArgs e)
        {
            List<String> constants = MathOnlineConverter.FindConstants(inputQueryText.Text);
            constantsList.Items.Clear();
            foreach (string s in constants)
            {
                constantsList.Items.Add(s);
            }
        }

        /// <summary>
        /// Each click flips the example image's visibility and sets the link text to the opposite
        /// action.
        /// </summary>
        protected void showExampleButton_Click(object sender, EventArgs e)
        {
            if (exampleImage.Visible)
            {
                exampleImage.Visible = false;
                showExampleButton.Text = "↓ Show Example";
            }
            else
            {
                exampleImage.Visible = true;
                showExampleButton.Text = "↑ Hide Example";
            }
        }
    }
}
