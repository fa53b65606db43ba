/*
 * Checks the form definitions built for contacts and accounts: system ID fields are absent,
 * captions are resource macros, and each field names its editing control. Each country field holds
 * its state field under DataCom.StateField and, for contacts, the state's name under
 * DataCom.StateFieldName; the state field is hidden and left out of GetFields(true, false), so it
 * is edited only through its country.
 */
using System.Linq;

using CMS.DataCom;
using CMS.FormEngine;
using Xunit;

public class FormInfoTests
{
    [Fact]
    public void ContactFormDropsSystemFieldsAndPairsTheCountryWithTheState()
    {
        var formInfo = DataComHelper.GetContactFormInfo();

        Assert.Null(formInfo.GetFormField("ContactID"));
        Assert.Null(formInfo.GetFormField("ContactSiteID"));
        Assert.Equal(3, formInfo.ItemsList.OfType<FormCategoryInfo>().Count());
        var firstName = formInfo.GetFormField("ContactFirstName");
        Assert.Equal("{$om.contact.firstname$}", firstName.Caption);
        Assert.Equal("textboxcontrol", firstName.Settings["controlname"]);
        Assert.Equal("htmlareacontrol", formInfo.GetFormField("ContactNotes").Settings["controlname"]);
        var country = formInfo.GetFormField("ContactCountryID");
        var state = formInfo.GetFormField("ContactStateID");
        // Assert.Same proves the setting holds the state's own FormFieldInfo object, the same one
        // GetFormField returns.
        Assert.Same(state, country.Settings["DataCom.StateField"]);
        Assert.Equal("ContactStateID", country.Settings["DataCom.StateFieldName"]);
        Assert.False(state.Visible);
        Assert.DoesNotContain(state, formInfo.GetFields(true, false));
    }

    [Fact]
    public void AccountFormDropsSystemFieldsAndPairsTheCountryWithTheState()
    {
        var formInfo = DataComHelper.GetAccountFormInfo();

        Assert.Null(formInfo.GetFormField("AccountID"));
        Assert.Equal("{$om.accountstatus$}", formInfo.GetFormField("AccountStatusID").Caption);
        Assert.Equal("accountstatusselector", formInfo.GetFormField("AccountStatusID").Settings["controlname"]);
        Assert.Equal("{$om.account.name$}", formInfo.GetFormField("AccountName").Caption);
        Assert.Same(formInfo.GetFormField("AccountStateID"), formInfo.GetFormField("AccountCountryID").Settings["DataCom.StateField"]);
    }
}
