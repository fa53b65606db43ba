using System.Collections;
using System.IO;
using System.Web;
using System.Web.UI;

using CMS.DataCom;
using CMS.GlobalHelper;
using CMS.OnlineMarketing;
using Xunit;

public class DataComFormTests
{
    /// <summary>
    /// The host's contact page, without the server form that a request without a browser can't render.
    /// </summary>
    private class ContactPage : Page
    {
        public override void VerifyRenderingInServerForm(Control control)
        {
        }
    }

    [Fact]
    public void MergeFormShowsDataComValuesAndStoresTheCheckedOnes()
    {
        var contact = new ContactInfo { ContactSiteID = 1, ContactFirstName = "Alicia", ContactLastName = "Smith" };
        contact["ContactZIP"] = "10001";
        contact["ContactCountryID"] = 2;
        contact["ContactStateID"] = 3;
        ContactInfoProvider.SetContactInfo(contact);
        var entityInfo = DataComHelper.GetContactEntityInfo();
        var formInfo = DataComHelper.GetContactFormInfo();
        var mapping = new EntityMapping();
        foreach (var pair in new[] { "FirstName:ContactFirstName", "LastName:ContactLastName", "ZipCode:ContactZIP", "Country:ContactCountryID" })
        {
            mapping.Add(entityInfo.GetAttributeInfo(pair.Split(':')[0]), formInfo.GetFormField(pair.Split(':')[1]));
        }

        var form = new DataComForm
        {
            ID = "dataComForm",
            FormInformation = formInfo,
            EntityInfo = entityInfo,
            EntityMapping = mapping,
            EntityAttributeMapperFactory = DataComHelper.GetContactAttributeMapperFactory(),
            EntityAttributeFormatter = DataComHelper.GetEntityAttributeFormatter(),
            Entity = new Contact { ContactId = 1001, FirstName = "Alice", LastName = "Smith", ZipCode = "94105", Country = "United States", State = "CA", Owned = false },
            MergeHint = true,
            BuyContactEnabled = true
        };
        var page = new ContactPage();
        page.Controls.Add(form);
        page.Load += (sender, e) => form.LoadData(contact);
        var html = new StringWriter();
        page.ProcessRequest(new HttpContext(new HttpRequest("Contact.aspx", "http://localhost/Contact.aspx", ""), new HttpResponse(html)));

        Assert.Equal("Alice", form.Items["ContactFirstName"].LabelControl.Text);
        Assert.Equal("United States, CA", form.Items["ContactCountryID"].LabelControl.Text);
        Assert.True(form.Items["ContactFirstName"].CheckboxControl.Checked);
        Assert.False(form.Items["ContactLastName"].CheckboxControl.Checked);
        Assert.True(form.Items["ContactCountryID"].CheckboxControl.Checked);
        Assert.True(form.Items["ContactZIP"].CheckboxControl.Checked);
        Assert.Contains("datacom.buycontact", html.ToString());

        form.Items["ContactZIP"].CheckboxControl.Checked = false;
        Assert.True(form.Store());
        Assert.Equal("Alice", contact.ContactFirstName);
        Assert.Equal("10001", contact["ContactZIP"]);
        Assert.Equal(1, contact["ContactCountryID"]);
        Assert.Equal(1, contact["ContactStateID"]);
        Assert.Equal("Alicia", form.FieldEditingControls["ContactFirstName"].Value);

        ((ICallbackEventHandler)form).RaiseCallbackEvent(null);
        var parameters = (Hashtable)WindowHelper.GetItem(form.ParametersIdentifier);
        Assert.Contains("\"contactId\":1001", (string)parameters["Contact"]);
        Assert.Equal(1, parameters["SiteID"]);
    }
}
