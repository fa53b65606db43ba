/*
 * Runs the DataComForm control through a real ASP.NET request pipeline in a separate application
 * domain and drives it with GET and POST round trips. ContactPage wires the form on each load to a
 * contact form definition, a four-pair attribute-to-field mapping, a fixed service-side Contact
 * and the shared stored ContactInfo, and its buttons call Store, Merge and Restore.
 * ContactPageHost is created by ApplicationHost in a temporary application directory. It seeds and
 * saves the contact, serves one request per call through a SimpleWorkerRequest subclass, and
 * exposes contact values and window items across the domain boundary. The test scrapes the
 * rendered fields with regular expressions, edits them and posts them back, so each step depends
 * on the HTML of the one before.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;

using CMS.DataCom;
using CMS.GlobalHelper;
using CMS.OnlineMarketing;
using Xunit;

/// <summary>
/// The host's contact page (Contact.aspx below): the merge form in a server form, and a Save button that stores it.
/// </summary>
public class ContactPage : Page
{
    /// <summary>
    /// Static, so it lives for the whole host domain: a value stored by one postback is what the
    /// next request loads and what GetContactValue reads.
    /// </summary>
    public static readonly ContactInfo Contact = new ContactInfo { ContactSiteID = 1, ContactFirstName = "Alicia", ContactLastName = "Smith" };

    /// <summary>
    /// Filled by the page parser with the control whose ID in Markup is dataComForm, so the field
    /// name and that ID must stay equal.
    /// </summary>
    protected DataComForm dataComForm;

    /// <summary>
    /// Runs on every request, GET or postback, so the form is rebuilt from the same definition,
    /// mapping and service contact before any button's click handler runs.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        var entityInfo = DataComHelper.GetContactEntityInfo();
        var formInfo = DataComHelper.GetContactFormInfo();
        var mapping = new EntityMapping();
        // Each entry is split at the colon: the left side names the service attribute, the right
        // side the form field, e.g. "ZipCode:ContactZIP" maps the service ZIP onto ContactZIP.
        foreach (var pair in new[] { "FirstName:ContactFirstName", "LastName:ContactLastName", "ZipCode:ContactZIP", "Country:ContactCountryID" })
        {
            mapping.Add(entityInfo.GetAttributeInfo(pair.Split(':')[0]), formInfo.GetFormField(pair.Split(':')[1]));
        }

        dataComForm.FormInformation = formInfo;
        dataComForm.EntityInfo = entityInfo;
        dataComForm.EntityMapping = mapping;
        dataComForm.EntityAttributeMapperFactory = DataComHelper.GetContactAttributeMapperFactory();
        dataComForm.EntityAttributeFormatter = DataComHelper.GetEntityAttributeFormatter();
        // Its first name and ZIP differ from the stored contact's, so the page can show both
        // sides; ContactId 1001 is what the callback payload is later checked for.
        dataComForm.Entity = new Contact { ContactId = 1001, FirstName = "Alice", LastName = "Smith", ZipCode = "94105", Country = "United States", State = "CA", Owned = false };
        dataComForm.LoadData(Contact);
        base.OnLoad(e);
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        dataComForm.Store();
    }

    protected void btnMerge_Click(object sender, EventArgs e)
    {
        dataComForm.Merge();
    }

    protected void btnRestore_Click(object sender, EventArgs e)
    {
        dataComForm.Restore(Contact);
    }
}

/// <summary>
/// Serves Contact.aspx through Mono's System.Web in the application's own domain.
/// </summary>
public class ContactPageHost : MarshalByRefObject
{
    /// <summary>
    /// The control and button IDs here fix the posted names the test uses, e.g. the ZIP text box
    /// posts as dataComForm$ContactZIP$txtText and the Save button as btnSave.
    /// </summary>
    public const string Markup = @"<%@ Page Language=""C#"" Inherits=""ContactPage"" %>
<%@ Register TagPrefix=""cms"" Namespace=""CMS.DataCom"" Assembly=""CMS.DataCom"" %>
<html><body><form id=""form1"" runat=""server"">
<cms:DataComForm ID=""dataComForm"" runat=""server"" MergeHint=""true"" BuyContactEnabled=""true"" />
<asp:Button ID=""btnSave"" runat=""server"" Text=""Save"" OnClick=""btnSave_Click"" />
<asp:Button ID=""btnMerge"" runat=""server"" Text=""Merge"" OnClick=""btnMerge_Click"" />
<asp:Button ID=""btnRestore"" runat=""server"" Text=""Restore"" OnClick=""btnRestore_Click"" />
</form></body></html>";

    /// <summary>
    /// Runs once, inside the new domain, when ApplicationHost creates the host; the seeded ZIP
    /// 10001 differs from the service's 94105, and state ID 1 is what the last save step expects
    /// back.
    /// </summary>
    public ContactPageHost()
    {
        ContactPage.Contact["ContactZIP"] = "10001";
        ContactPage.Contact["ContactCountryID"] = 1;
        ContactPage.Contact["ContactStateID"] = 1;
        ContactInfoProvider.SetContactInfo(ContactPage.Contact);
    }

    /// <summary>
    /// Gets the page, or posts the given form fields to it, and returns what it rendered.
    /// </summary>
    public string Request(string form)
    {
        // Processing may finish after ProcessRequest returns, so the call waits for EndOfRequest
        // to set Ended; after 60 seconds it returns whatever was written so far.
        var output = new StringWriter();
        var request = new Worker(form, output);
        HttpRuntime.ProcessRequest(request);
        request.Ended.WaitOne(TimeSpan.FromSeconds(60));
        return output.ToString();
    }

    public object GetContactValue(string column)
    {
        return ContactPage.Contact[column];
    }

    public Hashtable GetWindowItem(string key)
    {
        return (Hashtable)WindowHelper.GetItem(key);
    }

    /// <summary>
    /// A null form makes a GET with no body; any other string, even an empty one, makes a POST of
    /// its UTF-8 bytes.
    /// </summary>
    private class Worker : SimpleWorkerRequest
    {
        private readonly byte[] mBody;

        public Worker(string form, TextWriter output)
            : base("Contact.aspx", "", output)
        {
            mBody = form == null ? null : Encoding.UTF8.GetBytes(form);
        }

        public ManualResetEvent Ended { get; } = new ManualResetEvent(false);

        public override string GetHttpVerbName()
        {
            return mBody == null ? "GET" : "POST";
        }

        public override string GetKnownRequestHeader(int index)
        {
            // Only Content-Type and Content-Length are answered, and only for a POST; a body "a=1"
            // reports length "3".
            return mBody == null ? null : index == HeaderContentType ? "application/x-www-form-urlencoded" : index == HeaderContentLength ? mBody.Length.ToString() : null;
        }

        public override byte[] GetPreloadedEntityBody()
        {
            return mBody;
        }

        public override void EndOfRequest()
        {
            // The event is set after the base call, so the waiting Request resumes only once the
            // request has ended.
            base.EndOfRequest();
            Ended.Set();
        }
    }
}

public class DataComFormTests
{
    /// <summary>
    /// The fields that a browser posts from the rendered form: inputs, checked checkboxes and selected options.
    /// </summary>
    private static Dictionary<string, string> GetFormFields(string html)
    {
        var fields = new Dictionary<string, string>();
        // Attribute values must be double-quoted to be seen, every input needs type and name, and
        // a repeated attribute makes ToDictionary throw.
        foreach (Match input in Regex.Matches(html, "<input [^>]*>"))
        {
            var attributes = Regex.Matches(input.Value, "(\\w+)=\"([^\"]*)\"").Cast<Match>().ToDictionary(x => x.Groups[1].Value, x => HttpUtility.HtmlDecode(x.Groups[2].Value));
            // Submit inputs are skipped so only the button the test adds is posted, and unchecked
            // checkboxes are left out as a browser would; a checked box without a value posts
            // "on".
            if (attributes["type"] != "submit" && (attributes["type"] != "checkbox" || attributes.ContainsKey("checked")))
            {
                fields[attributes["name"]] = attributes.ContainsKey("value") ? attributes["value"] : attributes["type"] == "checkbox" ? "on" : "";
            }
        }

        // The name must be the first attribute after "<select"; the value comes from an option
        // written as selected="selected" value="…", and an empty string is used when none matches.
        foreach (Match select in Regex.Matches(html, "<select name=\"([^\"]*)\".*?</select>", RegexOptions.Singleline))
        {
            fields[select.Groups[1].Value] = Regex.Match(select.Value, "selected=\"selected\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        return fields;
    }

    private static string Encode(Dictionary<string, string> fields)
    {
        // Keys and values are URL-encoded and joined with "&", e.g. btnSave=Save and a b=x give
        // "btnSave=Save&a+b=x".
        return string.Join("&", fields.Select(x => HttpUtility.UrlEncode(x.Key) + "=" + HttpUtility.UrlEncode(x.Value)));
    }

    [Fact]
    public void MergeFormShowsDataComValuesAndSavesThemOnPostback()
    {
        // A fresh directory per run; its bin folder gets every DLL of the test output, so the new
        // domain can load CMS.DataCom and the assembly holding ContactPage and ContactPageHost.
        var directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(directory, "bin"));
        foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
        {
            File.Copy(file, Path.Combine(directory, "bin", Path.GetFileName(file)));
        }

        File.WriteAllText(Path.Combine(directory, "Contact.aspx"), ContactPageHost.Markup);
        // The returned object is a proxy; its constructor ran in the new domain, so the seeded
        // contact lives there and is read only through the host's methods.
        var host = (ContactPageHost)ApplicationHost.CreateApplicationHost(typeof(ContactPageHost), "/", directory);

        var html = host.Request(null);
        Assert.Contains("id=\"dataComForm_ContactFirstName_dcl\">Alice</span>", html);
        Assert.Contains("id=\"dataComForm_ContactCountryID_dcl\">United States, CA</span>", html);
        Assert.Contains("datacom.buycontact", html);
        var fields = GetFormFields(html);
        // Only the first-name and ZIP merge checkboxes come back checked; the country's is
        // rendered unchecked.
        Assert.Equal(new[] { "dataComForm$ContactFirstName_dcc", "dataComForm$ContactZIP_dcc" }, fields.Keys.Where(x => x.EndsWith("_dcc")));

        // The user keeps a ZIP code of their own, chooses another state and saves.
        fields.Remove("dataComForm$ContactZIP_dcc");
        // Removing the ZIP checkbox unchecks it, so the typed ZIP is saved, while the
        // still-checked first-name box makes Save store the service's first name.
        fields["dataComForm$ContactZIP$txtText"] = "10002";
        fields["dataComForm$ContactCountryID$uniSelectorState$drpStates"] = "NewYork";
        fields["btnSave"] = "Save";
        html = host.Request(Encode(fields));
        Assert.Equal("Alice", host.GetContactValue("ContactFirstName"));
        Assert.Equal("10002", host.GetContactValue("ContactZIP"));
        // The country stays 1 and the chosen state is stored as ID 2.
        Assert.Equal(1, host.GetContactValue("ContactCountryID"));
        Assert.Equal(2, host.GetContactValue("ContactStateID"));
        // The response's text box still carries the first name the page loaded, while the stored
        // contact already holds the service value.
        Assert.Contains("value=\"Alicia\" name=\"dataComForm$ContactFirstName$txtText\"", html);

        // Merged, the form shows the Data.com value; restored, the contact's own again.
        fields = GetFormFields(html);
        fields["btnMerge"] = "Merge";
        html = host.Request(Encode(fields));
        Assert.Contains("value=\"94105\" name=\"dataComForm$ContactZIP$txtText\"", html);
        fields = GetFormFields(html);
        fields["btnRestore"] = "Restore";
        html = host.Request(Encode(fields));
        Assert.Contains("value=\"10002\" name=\"dataComForm$ContactZIP$txtText\"", html);

        // Checked, the country and state come from Data.com.
        fields = GetFormFields(html);
        // With the country box checked, Save takes country and state from the service, which sets
        // the state back to 1.
        fields["dataComForm$ContactCountryID_dcc"] = "on";
        fields["btnSave"] = "Save";
        html = host.Request(Encode(fields));
        Assert.Equal(1, host.GetContactValue("ContactStateID"));

        // The buy-contact button's callback stores the contact for the buy page under the page's identifier.
        fields = GetFormFields(html);
        // These fields make ASP.NET run the control's client callback instead of a button click;
        // the response is ignored and the result is read through the window item.
        fields["__CALLBACKID"] = "dataComForm";
        fields["__CALLBACKPARAM"] = "";
        host.Request(Encode(fields));
        // The item key is the first pid value in the previous response's HTML.
        var parameters = host.GetWindowItem(Regex.Match(html, "pid=(\\w+)").Groups[1].Value);
        Assert.Contains("\"contactId\":1001", (string)parameters["Contact"]);
        Assert.Equal(1, parameters["SiteID"]);
        // Reached only when every assertion above has passed.
        Directory.Delete(directory, true);
    }
}
