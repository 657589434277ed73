/*
 * Answers each request with a JSONP body: the callback query value wrapped around an empty array.
 * GetData throws an HttpException with status 400 for a bad name, and Page_Load turns that into
 * the response status.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace MoveBus
{
    public partial class VehicleTpVehDataToUserIDCph : System.Web.UI.Page
    {
        /// <summary>
        /// Accepts identifiers of letters, digits, _ and $ that don't start with a digit,
        /// optionally joined by dots, such as "cb" or "app.done", but not "1cb" or "a..b".
        /// </summary>
        internal static readonly Regex CallbackPattern = new Regex(@"^[A-Za-z_$][A-Za-z0-9_$]*(\.[A-Za-z_$][A-Za-z0-9_$]*)*$");

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                Response.Write(GetData());
            }
            catch (HttpException ex)
            {
                Response.StatusCode = ex.GetHttpCode();
            }
            Response.End();
        }

        [System.Web.Services.WebMethod]
        public string GetData()
        {
            // Appending "" turns a missing parameter into an empty string, which the pattern
            // rejects.
            var callback = Request.QueryString["callback"] + "";
            if (!CallbackPattern.IsMatch(callback))
            {
                throw new HttpException(400, "Invalid callback name.");
            }
            return callback + "([])";
        }
    }
}
