/*
 * Lets a user upload a file into the site's Folder directory after typing a passcode that must
 * equal the UpAndroidSystempass setting. The button handler reads the base name and suffix from
 * settings, checks the passcode, and then Upload removes earlier numbered copies and saves the
 * posted file under the next number.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace MoveBus
{
    public partial class WebForm1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        public bool Getuser()
        {
            if (txtUserName.Text==System.Configuration.ConfigurationManager.AppSettings["UpAndroidSystempass"])
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Upload(FileUpload filedoc,string FileName,string FileSuffix)
        {
            if (filedoc.HasFile)
            {
                var upload = Server.MapPath("~/Folder/");
                // The wildcard matches every name starting with FileName, so the loop must skip
                // names without a number after the prefix.
                string[] oldFils = System.IO.Directory.GetFiles(upload, FileName + "*");
                int i = 1;
                foreach (var fil in oldFils)
                {
                    // For FileName "app" and file "app3.x", str is "3.x", VerInt is 3, and the
                    // saved file becomes "app4" plus the suffix.
                    var str = fil.Substring(Server.MapPath("~/Folder/" + FileName).Length);
                    int VerInt;
                    if (!int.TryParse(str.Split('.')[0], out VerInt)) continue;
                    if (System.IO.File.Exists(fil))
                    {
                        System.IO.File.Delete(fil);
                    }
                    // The new version follows the last numbered file handled; with none, i stays
                    // 1.
                    i = VerInt + 1;
                }
                var curScriptPath = FileName + (i) + FileSuffix;
                upload = upload + curScriptPath;
                filedoc.PostedFile.SaveAs(upload);
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "", "alert('请先浏览选择需要上传的文件');", true);
            }
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            var FileName = System.Configuration.ConfigurationManager.AppSettings["AndroidSystemName"];
            var FileSuffix = System.Configuration.ConfigurationManager.AppSettings["AndroidSystemNameSuffix"];
            if (Getuser())
            {
                Upload(filefolder, FileName, FileSuffix);
                Page.ClientScript.RegisterStartupScript(this.GetType(), "", "alert('上传成功!');", true);
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "", "alert('口令错误!');", true);
            }
        }                   
    }
}
