<%@ WebService Language="C#" Class="MoveBus.WebService" %>
