<%@ Application Language="C#" Inherits="Online_Math.Global" %>
