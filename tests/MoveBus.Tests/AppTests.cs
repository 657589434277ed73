/*
 * Exercises the running service over HTTP through the Http client and the Call and Post helpers.
 * Covered are uploading an Android package via the WebForm1.aspx postback and reading it back
 * through GetAndroidSystem, the Android and iOS version answers, the banner images and the JSONP
 * page. The upload test also writes and deletes files in the service's Folder directory directly,
 * so it relies on the test output sitting five directory levels below the folder that holds src.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;
using static MoveBus.Tests.Service;

namespace MoveBus.Tests
{
    public class AppTests
    {
        /// <summary>Posts the upload page back as a browser does: its hidden fields, the password and (maybe) a file.</summary>
        static string Upload(string password, byte[] file)
        {
            // Fetching the page first supplies the hidden form fields that a WebForms postback
            // must send back.
            var page = Http.GetStringAsync("WebForm1.aspx").Result;
            var form = new MultipartFormDataContent();
            // The pattern expects the attributes in the order type, name, id, value. A hidden
            // field rendered any other way would be skipped.
            foreach (Match hidden in Regex.Matches(page, "type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                form.Add(new StringContent(hidden.Groups[2].Value), hidden.Groups[1].Value);
            form.Add(new StringContent(password), "txtUserName");
            // Posting the button's name with its caption is what makes WebForms raise that
            // button's click handler.
            form.Add(new StringContent("上传"), "btnUpdate");
            if (file != null) form.Add(new ByteArrayContent(file), "filefolder", "system.apk");
            // The result is the text inside the first alert('…') in the response, or the empty
            // string when there is none.
            return Regex.Match(Http.PostAsync("WebForm1.aspx", form).Result.Content.ReadAsStringAsync().Result, @"alert\('([^']*)'\)").Groups[1].Value;
        }

        [Fact]
        public void An_uploaded_package_is_offered_by_GetAndroidSystem()
        {
            // A fresh GUID makes the content unique, so the byte comparison below can pass only
            // for the file this run uploaded.
            var bytes = System.Text.Encoding.ASCII.GetBytes("package " + System.Guid.NewGuid());
            Assert.Equal("上传成功!", Upload("movebus", bytes));
            // Version 0 asks for every package; Single requires that exactly one exists at this
            // point.
            var package = JsonNode.Parse(Call("GetAndroidSystem", ("version", 0))).AsArray().Single();
            var url = (string)package["url"];
            Assert.Matches(@"^http://127\.0\.0\.1:8080/Folder/MoveBusSystem\d+\.apk$", url);
            Assert.Equal(bytes, Http.GetByteArrayAsync(url).Result);
            // Asking with the package's own version yields the empty string, meaning nothing
            // newer.
            Assert.Equal("", Call("GetAndroidSystem", ("version", (string)package["version"])));
            int version = int.Parse((string)package["version"]);
            var folder = System.IO.Path.Combine(System.AppContext.BaseDirectory, "../../../../../src/MoveBus_CYLATROWebService/Folder/");
            // With the uploaded version v, the test writes files v+1 and v+2. Asking with v+1 must
            // return only v+2, which shows the comparison is strictly greater; asking with 0 then
            // returns all three.
            var newer = new[] { version + 1, version + 2 }.Select(v => folder + "MoveBusSystem" + v + ".apk").ToArray();
            foreach (var file in newer) System.IO.File.WriteAllText(file, "newer");
            var updates = JsonNode.Parse(Call("GetAndroidSystem", ("version", version + 1))).AsArray();
            Assert.Equal((version + 2).ToString(), (string)updates.Single()["version"]);
            Assert.Equal(3, JsonNode.Parse(Call("GetAndroidSystem", ("version", 0))).AsArray().Count);
            foreach (var file in newer) System.IO.File.Delete(file);
            Assert.Equal("口令错误!", Upload("wrong", bytes));
            Assert.Equal("请先浏览选择需要上传的文件", Upload("movebus", null));
        }

        [Fact]
        public void GetAndroidversion_answers_0_when_current_else_the_update()
        {
            // 1.0.0 counts as current, so the answer is the plain text 0. 0.9 is older and gets a
            // JSON object with desc and version.
            Assert.Equal("0", Call("GetAndroidversion", ("version", "1.0.0")));
            var update = JsonNode.Parse(Call("GetAndroidversion", ("version", "0.9")));
            Assert.Equal("新版本说明", (string)update["desc"]);
            Assert.Equal("1.0.0", (string)update["version"]);
        }

        [Fact]
        public void GetIOSversion_and_GetIOSURL_answer_the_configured_text()
        {
            // These two methods answer plain text, so the body is compared as is instead of being
            // parsed as JSON.
            Assert.Equal("1.0.0", Post("GetIOSversion").Content.ReadAsStringAsync().Result);
            Assert.Equal("/ios/MoveBus.ipa", Post("GetIOSURL").Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void GetBananar_answers_three_image_urls_on_this_host()
        {
            // The answer is a JSON object whose three member values are absolute image URLs on the
            // test host. Each one is fetched to check that it is served as PNG.
            var images = JsonNode.Parse(Call("GetBananar")).AsObject();
            Assert.Equal(3, images.Count);
            foreach (var image in images)
            {
                Assert.StartsWith("http://127.0.0.1:8080/images/", (string)image.Value);
                Assert.Equal("image/png", Http.GetAsync((string)image.Value).Result.Content.Headers.ContentType.MediaType);
            }
        }

        [Fact]
        public void The_jsonp_page_answers_the_callback_or_400_for_a_bad_name()
        {
            // A valid callback wraps the empty result as cb([]). A name starting with a digit is
            // not a JavaScript identifier and is refused with 400.
            Assert.Equal("cb([])", Http.GetStringAsync("VehicleTpVehDataToUserIDCph.aspx?callback=cb").Result);
            Assert.Equal(HttpStatusCode.BadRequest, Http.GetAsync("VehicleTpVehDataToUserIDCph.aspx?callback=1bad").Result.StatusCode);
        }
    }
}
