<%@ Page Title="Comments" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="Online_Math.Comments" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="sendCommentsPanel" runat="server">
        <p>Name: <asp:TextBox ID="nameText" runat="server" /></p>
        <p>Email: <asp:TextBox ID="mailText" runat="server" /></p>
        <p>Comments:<br /><asp:TextBox ID="commentsText" runat="server" TextMode="MultiLine" Rows="8" Columns="60" /></p>
        <asp:Button ID="sendCommentsButton" runat="server" Text="Send" OnClick="sendCommentsButton_Clicked" />
    </asp:Panel>
    <asp:Label ID="thanksLabel" runat="server" />
</asp:Content>
