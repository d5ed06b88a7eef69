<%@ Page Title="Bug report" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="Online_Math.BugReport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="sendBugPanel" runat="server">
        <p>Name: <asp:TextBox ID="nameText" runat="server" /></p>
        <p>Email: <asp:TextBox ID="mailText" runat="server" /></p>
        <p>Comments:<br /><asp:TextBox ID="commentsText" runat="server" TextMode="MultiLine" Rows="8" Columns="60" /></p>
        <asp:Button ID="sendBugReportButton" runat="server" Text="Send" OnClick="sendBugReportButton_Clicked" />
    </asp:Panel>
    <asp:Label ID="thanksLabel" runat="server" />
</asp:Content>
