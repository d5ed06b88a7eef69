<%@ Page Title="About" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="Online_Math.About" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>About</h2>
    <p>Online Math solves math queries written with long variable names, such as "mass*accel = force".</p>
    <p>On the Solve page, name the constants and the dependent and independent variables of your query.
        The site rewrites them as single letters, asks Wolfram|Alpha, and shows the answer with your names put back.</p>
</asp:Content>
