<%@ Page Language="C#" Inherits="Example.Web.Default" %>
<html>
<body>
<p>Session visits: <%= SessionVisits %></p>
<p>Application visits: <%= ApplicationVisits %></p>
</body>
</html>
