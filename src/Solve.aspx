<%@ Page Title="Solve" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="Online_Math.Solve" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server">
    <script type="text/javascript">
        function goToResultsAnchor() { window.location.hash = "results"; }
    </script>
</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server" />
    <asp:UpdatePanel ID="showExamplePanel" runat="server">
        <ContentTemplate>
            <asp:LinkButton ID="showExampleButton" runat="server" Text="↓ Show Example" OnClick="showExampleButton_Click" /><br />
            <asp:Image ID="exampleImage" runat="server" ImageUrl="~/example.png" AlternateText="An example query" Visible="false" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="updatePanel" runat="server">
        <ContentTemplate>
            <p>Query: <asp:TextBox ID="inputQueryText" runat="server" Columns="60" />
                <asp:Button ID="findConstantsButton" runat="server" Text="Find constants" OnClick="findConstantsButton_Click" /></p>
            <p>Independent variable: <asp:TextBox ID="independentVariableText" runat="server" /></p>
            <p>Dependent variable: <asp:TextBox ID="dependentVariableText" runat="server" /></p>
            <p>Constants:<br /><asp:ListBox ID="constantsList" runat="server" Rows="6" Width="200" /></p>
            <p>New constant: <asp:TextBox ID="addConstantText" runat="server" />
                <asp:Button ID="addConstantButton" runat="server" Text="Add" OnClick="addConstantButton_Click" />
                <asp:Button ID="deleteSelectedButton" runat="server" Text="Delete selected" OnClick="deleteSelectedButton_Click" />
                <asp:Button ID="clearAllButton" runat="server" Text="Clear all" OnClick="clearAllButton_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:Button ID="solveButton" runat="server" Text="Solve" OnClick="solveButton_Click" />
    <a id="results"></a>
    <asp:Label ID="solutionText" runat="server" />
</asp:Content>
